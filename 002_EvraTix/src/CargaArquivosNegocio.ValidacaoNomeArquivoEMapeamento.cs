/*
 * Blocks an import when a file name was already used on an operation date, and defines the
 * AutoMapper maps from parsed cessão and baixa rows to standard import records. The duplicate
 * check throws on a nonzero database answer, so it must run before anything is written.
 */
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Sacado;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using Dapper;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;

namespace EvraTix
{
    public partial class CargaArquivosNegocio
    {
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        #region Validação de Nome de Arquivo
        private void ValidarNomeArquivoDia(string nomeArquivo, DateTime dataOp)
        {
            SATDao sATDao = new SATDao(connStr);
            // The file name and the date as yyyyMMdd are passed as the two arguments to the named
            // lookup.
            var consultaDuplicidade = sATDao.ConsultaSimples<int>(
                "ChecarDuplicidadeArquivoDia",
                nomeArquivo.ToString(), dataOp.ToString("yyyyMMdd"));

            // Any nonzero result blocks the import, not only 1; zero lets the method return
            // normally.
            if (consultaDuplicidade != 0)
            {
                throw new Exception($"Arquivo com nome: {nomeArquivo} ja importado para data: {dataOp.ToString("dd/MM/yy")}");
            }
        }
        #endregion

        /// <summary>
        /// Each read of this property builds a new configuration, and Guid.NewGuid runs once per
        /// mapped object, so two rows with equal data still get different Guids.
        /// </summary>
        private MapperConfiguration MapperConfig => new MapperConfiguration(cfg =>
        {
            cfg.CreateMap<RecCessaoDados, ArquivoPadraoRecCessao>()
                     .ForMember(dest => dest.Guid, opt => opt.MapFrom(x => Guid.NewGuid()));

            cfg.CreateMap<RecBaixaDados, ArquivoPadraoRecBaixa>()
                     .ForMember(dest => dest.Guid, opt => opt.MapFrom(x => Guid.NewGuid()));
        });
    }
}
