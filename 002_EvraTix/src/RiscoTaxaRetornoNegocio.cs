/*
 * Stores and reads return-rate risk figures for a portfolio. ProcessarTaxaRetorno formats the
 * named write query with the portfolio id and a yyyyMMdd date and executes it on the Rec database.
 * ObterHistorico collects history rows linked to any of the portfolio's risk records and keeps the
 * most recent row of each calendar month. Unlike the average-term history, its values are copied
 * from that single row rather than averaged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using EvraTix.Repositorio;
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Helpers;

namespace EvraTix
{
    public class RiscoTaxaRetornoNegocio : IDisposable
    {
        private readonly Repositorio<RiscoTaxaRetorno> _repositorio;
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public RiscoTaxaRetornoNegocio()
        {
            _repositorio = new Repositorio<RiscoTaxaRetorno>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoTaxaRetorno> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public RiscoTaxaRetorno ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            return _repositorio.First(x => x.IdCarteira == idCarteira && x.DataBase == data);
        }

        public IEnumerable<RiscoTaxaRetornoHistorico> ObterHistorico(int idcarteira, DateTime dataBase)
        {
            try
            {
                var repositorioRisco = new Repositorio<RiscoTaxaRetorno>();
                // Collects the Guids of every risk record of the portfolio, across all dates; when
                // there are none, no history row can match and the result is empty.
                var riscoTaxaRet = repositorioRisco.Get(x => x.IdCarteira == idcarteira).Select(x => x.Guid).ToList();

                var repositorioHistorico = new Repositorio<RiscoTaxaRetornoHistorico>();
                DateTime dataInicio = dataBase.AddMonths(-12);
                
                // Twelve months back from dataBase, inclusive at both ends, restricted to rows
                // belonging to the collected risk records.
                var historico = repositorioHistorico.Get(h => h.DataReferencia >= dataInicio && 
                        h.DataReferencia <= dataBase && riscoTaxaRet.Contains(h.IdRiscoTaxaRetorno)).ToList();
                
                // When the window is empty, the search falls back to every matching row up to
                // dataBase, so older months can appear.
                if (!historico.Any())
                {
                    // Tenta buscar sem filtro de data inicial
                    historico = repositorioHistorico.GetTodos()
                        .Where(h => h.DataReferencia <= dataBase && riscoTaxaRet.Contains(h.IdRiscoTaxaRetorno))
                        .ToList();
                }

                if (!historico.Any())
                {
                    return new List<RiscoTaxaRetornoHistorico>();
                }

                // Agrupa por mês e aplica valores mensais
                var resultado = historico
                    .GroupBy(h => new { h.DataReferencia.Year, h.DataReferencia.Month })
                    .Select(g => 
                    {
                        // Pega o último registro do mês (mais recente)
                        var ultimoRegistroMes = g.OrderByDescending(x => x.DataReferencia).First();
                        
                        // For rows on day 5 and day 28 of a month, the day-28 values are kept and
                        // stamped on day 1. Because the latest row may come from a different risk
                        // record each month, IdRiscoTaxaRetorno can vary from one entry to the
                        // next. The descending sort is stable, so ties keep the earlier row in
                        // input order.
                        return new RiscoTaxaRetornoHistorico
                        {
                            IdRiscoTaxaRetorno = ultimoRegistroMes.IdRiscoTaxaRetorno,
                            DataReferencia = new DateTime(g.Key.Year, g.Key.Month, 1),
                            Periodo = ultimoRegistroMes.Periodo,
                            RentabilidadeBruta = ultimoRegistroMes.RentabilidadeBruta,
                            RentabilidadeLiquida = ultimoRegistroMes.RentabilidadeLiquida,
                            Benchmark = ultimoRegistroMes.Benchmark,
                            DataCriacao = ultimoRegistroMes.DataCriacao
                        };
                    })
                    .OrderBy(h => h.DataReferencia)
                    .ToList();

                // Entries are returned in ascending month order.
                return resultado;
            }
            catch (Exception ex)
            {
                return new List<RiscoTaxaRetornoHistorico>();
            }
        }
        public void Criar(RiscoTaxaRetorno model)
        {
            // Sets the new Guid on the caller's instance.
            model.Guid = Guid.NewGuid();
        }

        public void Atualizar(RiscoTaxaRetorno model)
        {
        }

        public void Excluir(RiscoTaxaRetorno model)
        {
        }

        /// <summary>
        /// Placeholder order in the write query is {0} portfolio id and {1} base date as yyyyMMdd.
        /// </summary>
        public void ProcessarTaxaRetorno(int idCarteira, DateTime dataBase)
        {
            try
            {
                // Monto os parâmetros do SP
                var parametrosGravar = string.Format(SqlQuery.GetQuery("GravarRiscoTaxaRetorno"),
                    idCarteira, dataBase.ToString("yyyyMMdd")
                );

                using (SATDao dao = new SATDao(ConnectionStringSat))
                {
                    // Executo o SP de gravação do risco
                    dao.Executar(parametrosGravar, ConnectionStringSat);
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the original
                // message text.
                throw new Exception("Erro ao processar taxa de retorno: " + ex.Message);
            }
        }
    }
}
