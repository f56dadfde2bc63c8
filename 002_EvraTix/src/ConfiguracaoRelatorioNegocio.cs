/*
 * Reads, creates, updates and deletes report display settings (ConfiguracaoRelatorio). Lookups,
 * inserts and updates go through a generic repository that the class owns and releases in Dispose.
 * Deletion runs a SQL statement through SATDao on the connection string from
 * ConnectionStringHelper. ListarPrimeiro gives callers one settings record even when none is
 * stored, and the write methods report failure as a returned message instead of throwing.
 */
using ALROREN.Model;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public class ConfiguracaoRelatorioNegocio : IDisposable
    {
        /// <summary>
        /// Used only by Deletar; every other member goes through _repositorio.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
        private readonly Repositorio<ConfiguracaoRelatorio> _repositorio;

        public ConfiguracaoRelatorioNegocio()
        {
            _repositorio = new Repositorio<ConfiguracaoRelatorio>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<ConfiguracaoRelatorio> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public ConfiguracaoRelatorio ListarPrimeiro()
        {
            // Only the first stored row is used; if the table is empty, a default is built in
            // memory and not saved, with every display flag set to 1, Id 0 and a fresh Guid.
            var model = _repositorio.GetTodos().FirstOrDefault();
            if (model == null)
            {
                model = new ConfiguracaoRelatorio();
                model.Exibir12Meses = 1;
                model.ExibirConcentracaoCedente = 1;
                model.ExibirConcentracaoPortfolio = 1;
                model.ExibirConcentracaoSacado = 1;
                model.ExibirConcentracaoTipoRecebivel = 1;
                model.ExibirDireitosCreditorios = 1;
                model.ExibirEvolucaoInadimplecia = 1;
                model.ExibirEvolucaoPDD = 1;
                model.ExibirFluxoLiquidezFuturo = 1;
                model.ExibirGrafico10MaioresPortfolios = 1;
                model.ExibirGrafico10MaioresCedentes = 1;
                model.ExibirGrafico10MaioresSacados = 1;
                model.ExibirGraficoMaximoPdd = 1;
                model.ExibirGraficoMinimoDC = 1;
                model.ExibirPatrimonio = 1;
                model.ExibirPdd = 1;                
                model.ExibirQuadroTaxas = 1;
                model.ExibirVencidosNaoPagos = 1;

                model.Id = 0;
                model.Guid = Guid.NewGuid();
            }            

            return model;
        }

        /// <summary>
        /// Gives the model a new Guid, overwriting any it had, then adds and commits; returns an
        /// empty string on success or the exception message on failure, so callers must check the
        /// result.
        /// </summary>
        public string Criar(ConfiguracaoRelatorio model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorio.Adicionar(model, true);
                _repositorio.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string Atualizar(ConfiguracaoRelatorio model)
        {
            try
            {
                _repositorio.Atualizar(model);
                _repositorio.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public void Deletar(int id)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                // Runs outside the repository through its own SATDao, disposed when the block
                // ends; an Id with no row deletes nothing.
                string sql = string.Format(@"delete from ConfiguracaoRelatorio where Id = {0}", id);
                dao.Executar(sql, ConnectionStringSat);
            }
        }
    }
}
