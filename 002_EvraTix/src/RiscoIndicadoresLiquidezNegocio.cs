/*
 * Provides liquidity-indicator risk rows for a portfolio through lookups on a repository field
 * released by Dispose. It also builds a monthly history from the twelve months up to a base date.
 * ProcessarIndicadoresLiquidez runs the GravarRiscoIndicadoresLiquidez template over the SAT
 * connection. Unlike the credit and gain/loss histories, this history has no fallback to older
 * rows: an empty window gives an empty list.
 */
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Repositorio;
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using Model = ALROREN.Model;

namespace EvraTix
{
    public class RiscoIndicadoresLiquidezNegocio : IDisposable
    {
        private readonly Repositorio<RiscoIndicadoresLiquidez> _repositorio;
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
               
        public RiscoIndicadoresLiquidezNegocio()
        {
            _repositorio = new Repositorio<RiscoIndicadoresLiquidez>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoIndicadoresLiquidez> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        /// <summary>
        /// All rows of the portfolio across base dates, as a list; empty when the portfolio has
        /// none.
        /// </summary>
        public IEnumerable<RiscoIndicadoresLiquidez> ListarPorCarteira(int idCarteira)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira).ToList();
        }

        public RiscoIndicadoresLiquidez ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            return _repositorio.First(x => x.IdCarteira == idCarteira && x.DataBase == data);
        }

        public RiscoIndicadoresLiquidez ListarPorData(DateTime data)
        {
            return _repositorio.First(x => x.DataBase == data);
        }


        public IEnumerable<ALROREN.Model.Dashboards.RiscoIndicadoresLiquidezHistorico> ObterHistorico(int idCarteira, DateTime dataBase)
        {
            try
            {
                var repoRiscoIndicadoresLiquidez = new Repositorio<RiscoIndicadoresLiquidez>();
                // Every liquidity row's Guid for the portfolio, whatever its base date; history
                // rows match on IdRiscoIndicadoresLiquidez.
                var riscoIndLiq = repoRiscoIndicadoresLiquidez.Get(x => x.IdCarteira == idCarteira).Select(x => x.Guid).ToList();
                var repository = new Repositorio<ALROREN.Model.Dashboards.RiscoIndicadoresLiquidezHistorico>();
                var dataInicio = dataBase.AddMonths(-12);

                // Both bounds are inclusive: a row dated exactly one year before the base, or on
                // the base itself, is kept.
                var listHistorico = repository.Get(h => h.DataReferencia >= dataInicio && h.DataReferencia <= dataBase && riscoIndLiq.Contains(h.IdRiscoIndicadoresLiquidez)).ToList();
                
                // The window is never widened here, so a portfolio whose history is all older than
                // a year returns nothing.
                if (!listHistorico.Any())
                {
                    return new List<Model.Dashboards.RiscoIndicadoresLiquidezHistorico>();
                }
                
                // Agrupar por mês e pegar o registro mais recente de cada mês
                var historicoPorMes = listHistorico
                    .GroupBy(h => new { h.DataReferencia.Year, h.DataReferencia.Month })
                    .Select(g => {
                        // Indicator values come from the row with the latest DataReferencia in the
                        // month.
                        var registroMaisRecente = g.OrderByDescending(x => x.DataReferencia).First();
                        // DataCriacao is the maximum across the whole month, so it can come from a
                        // different row than the values. Rows on the 3rd created late and on the
                        // 20th created earlier give the 20th's values with the 3rd's creation
                        // time.
                        return new ALROREN.Model.Dashboards.RiscoIndicadoresLiquidezHistorico {
                            IdRiscoIndicadoresLiquidez = registroMaisRecente.IdRiscoIndicadoresLiquidez,
                            DataReferencia = new DateTime(g.Key.Year, g.Key.Month, 1),
                            Periodo = registroMaisRecente.Periodo,
                            CaixaPassivos = registroMaisRecente.CaixaPassivos,
                            ResgatesCaptacoes = registroMaisRecente.ResgatesCaptacoes,
                            TempoConversao = registroMaisRecente.TempoConversao,
                            DataCriacao = g.Max(h => h.DataCriacao)
                        };
                    })
                    .OrderBy(h => h.DataReferencia)
                    .ToList();
                
                return historicoPorMes;
            }
            catch (Exception ex)
            {
                // Any exception during lookup or grouping yields an empty list, so an error and an
                // empty window produce the same result.
                return new List<ALROREN.Model.Dashboards.RiscoIndicadoresLiquidezHistorico>();
            }
        }

        public void Criar(RiscoIndicadoresLiquidez model)
        {
            model.Guid = Guid.NewGuid();
        }

        public void Atualizar(RiscoIndicadoresLiquidez model)
        {
        }

        public void Excluir(RiscoIndicadoresLiquidez model)
        {
        }

        /// <summary>
        /// Fills the template with the portfolio id and the base date as yyyyMMdd and executes it
        /// through a SATDao that is disposed after the call.
        /// </summary>
        public void ProcessarIndicadoresLiquidez(int idCarteira, DateTime dataBase)
        {
            try
            {
                string sqlQuery = string.Format(SqlQuery.GetQuery("GravarRiscoIndicadoresLiquidez"), idCarteira, dataBase.ToString("yyyyMMdd"));
                using (var satDao = new SATDao(ConnectionStringSat))
                {
                    satDao.Executar(sqlQuery, ConnectionStringSat);
                }
            }
            catch (Exception ex)
            {
                // Errors are rethrown as a new Exception with only the original message.
                throw new Exception("Erro ao processar indicadores de liquidez: " + ex.Message);
            }
        }
    }
}
