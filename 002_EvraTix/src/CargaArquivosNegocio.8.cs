using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.API.Importacao;
using ALROREN.Model.API.Importacao.PadraoRecBaixa;
using ALROREN.Model.API.Importacao.PadraoRecCessao;
using ALROREN.Model.ArquivosTemporarios;
using ALROREN.Model.Cedente;
using ALROREN.Model.EnumCA;
using ALROREN.Model.Fundo;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.BXBrasilRemessa;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Import.PA;
using ALROREN.Model.Sacado;
using ALROREN.Model.Template.Reports;
using ALROREN.Model.Wrappers;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Import.ImportReportBaixasDevolucoes;
using EvraTix.Model;
using EvraTix.Repositorio;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using Dapper;
using ALROREN.Model.Negocio.Fundo;
using Atlas.Rec.ExternalServices.SendGrid;
using System.ComponentModel.DataAnnotations;
using Atlas.Rec.ExternalServices.ConsultaCedente.Request;
using Atlas.Rec.ExternalServices.Arquivei;
using ALROREN.Model.Wrappers.OnboardingCedente;
using EvraTix.ExternalServices.Enrichment.Requests;
using Atlas.Rec.ExternalServices.Enrichment.Requests;
using EvraTix.Models.Base;
using ALROREN.ModelAPI.CobrancaBancaria;
using EvraTix.Enums;
using Atlas.Rec.ExternalServices.ConsultaCedente.Response;
using System.Data.Common;
using EvraTix.Auditoria;
using ALROREN.Model.Template.Garretix;
using ALROREN.Model.Exceptions;
using EvraTix.PorIdadeVencido;

namespace EvraTix
{
    public partial class CargaArquivosNegocio
    {
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        #region Validação de Nome de Arquivo
        private void ValidarNomeArquivoDia(string nomeArquivo, DateTime dataOp)
        {
            SATDao sATDao = new SATDao(connStr);
            // The stored procedure receives the date as yyyyMMdd, so only the calendar day of
            // dataOp matters; two imports of the same name on different days pass.
            var consultaDuplicidade = sATDao.ConsultaSimples<int>(
                "ChecarDuplicidadeArquivoDia",
                nomeArquivo.ToString(), dataOp.ToString("yyyyMMdd"));

            // Any nonzero count is treated as a prior import of this name on this day and aborts
            // the import by throwing.
            if (consultaDuplicidade != 0)
            {
                throw new Exception($"Arquivo com nome: {nomeArquivo} ja importado para data: {dataOp.ToString("dd/MM/yy")}");
            }
        }
        #endregion

        /// <summary>
        /// Each access builds a new MapperConfiguration, so callers holding it should reuse the
        /// instance instead of reading the property repeatedly.
        /// </summary>
        private MapperConfiguration MapperConfig => new MapperConfiguration(cfg =>
        {
            // Guid is never copied from the source record; every mapped cessão record gets a fresh
            // identifier, so mapping the same record twice yields two different Guids.
            cfg.CreateMap<RecCessaoDados, ArquivoPadraoRecCessao>()
                     .ForMember(dest => dest.Guid, opt => opt.MapFrom(x => Guid.NewGuid()));

            // Same rule for baixa records: a new Guid per mapping call.
            cfg.CreateMap<RecBaixaDados, ArquivoPadraoRecBaixa>()
                     .ForMember(dest => dest.Guid, opt => opt.MapFrom(x => Guid.NewGuid()));
        });
    }
}
