/*
 * Reads and writes credit-risk records for a portfolio. Simple lookups go through a repository
 * field that lives as long as the instance and is released only by Dispose. ObterHistorico builds
 * a month-by-month history over about the twelve months before a base date. ProcessarRiscoCredito
 * fills a stored SQL template and runs it against the connection string held in
 * ConnectionStringSat.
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
    public class RiscoCreditoNegocio : IDisposable
    {
        private readonly Repositorio<RiscoCredito> _repositorio;
        /// <summary>
        /// Resolved once when the instance is created, then passed both to the SATDao constructor
        /// and to its Executar call.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public RiscoCreditoNegocio()
        {
            _repositorio = new Repositorio<RiscoCredito>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoCredito> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }
        public RiscoCredito ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            return _repositorio.First(x => x.IdCarteira == idCarteira && x.DataBase == data);
        }
        public RiscoCredito ListarPorData(DateTime data)
        {
            return _repositorio.First(x => x.DataBase == data);
        }

        public IEnumerable<ALROREN.Model.Dashboards.RiscoCreditoHistorico> ObterHistorico(int idcarteira, DateTime dataBase)
        {
            try
            {
                var repoRiscoCredito = new Repositorio<RiscoCredito>();
                // Collects the Guid of every credit-risk row of the portfolio across all base
                // dates; history rows are then tied to the portfolio through these Guids.
                var riscoCred = repoRiscoCredito.Get(x => x.IdCarteira == idcarteira).Select(x => x.Guid).ToList();
                var repository = new Repositorio<ALROREN.Model.Dashboards.RiscoCreditoHistorico>();
                // Start of a window one year back: a base on the 15th gives a start on the 15th of
                // the same month a year earlier, so up to thirteen calendar months can fall inside
                // it.
                var dataInicio = dataBase.AddMonths(-12);
                
                var listHistorico = repository.Get(h => 
                    h.DataReferencia >= dataInicio && 
                    h.DataReferencia <= dataBase && 
                    riscoCred.Contains(h.IdRiscoCredito)).ToList();
                
                // Se não houver registros no intervalo, pegar todos os registros anteriores à dataBase
                if (!listHistorico.Any())
                {
                    // This fallback ignores the lower date bound, so older history of this
                    // portfolio can be returned.
                    listHistorico = repository.GetTodos()
                        .Where(h => h.DataReferencia <= dataBase && riscoCred.Contains(h.IdRiscoCredito))
                        .ToList();
                }
                
                // Se ainda não houver registros, retornar histórico vazio
                if (!listHistorico.Any())
                {
                    return new List<Model.Dashboards.RiscoCreditoHistorico>();
                }
                
                // Garantir um registro por mês (último registro de cada mês) - alinhar com RiscoGanhoPerda
                var historicoMensal = listHistorico
                    .GroupBy(h => new { h.DataReferencia.Year, h.DataReferencia.Month })
                    .Select(g => 
                    {
                        // The latest DataReferencia inside the month wins: with rows on the 5th
                        // and the 28th, the values come from the 28th while the date becomes the
                        // 1st.
                        var ultimoDoMes = g.OrderByDescending(x => x.DataReferencia).First();
                        return new ALROREN.Model.Dashboards.RiscoCreditoHistorico
                        {
                            IdRiscoCredito = ultimoDoMes.IdRiscoCredito,
                            DataReferencia = new DateTime(g.Key.Year, g.Key.Month, 1), // Normalizar para primeiro dia do mês
                            Periodo = ultimoDoMes.Periodo,
                            TaxaInadimplencia = ultimoDoMes.TaxaInadimplencia,
                            ProbabilidadeDefault = ultimoDoMes.ProbabilidadeDefault,
                            DataCriacao = ultimoDoMes.DataCriacao
                        };
                    })
                    .OrderBy(h => h.DataReferencia)
                    .ToList();
                
                // Sorted ascending by month, with at most one entry per calendar month.
                return historicoMensal;
            }
            catch (Exception ex)
            {
                // Em caso de erro, retornar histórico vazio em vez de falhar
                return new List<ALROREN.Model.Dashboards.RiscoCreditoHistorico>();
            }
        }

        /// <summary>
        /// Builds the GravarRiscoCredito command from the portfolio id, the base date as yyyyMMdd
        /// and the over-90-days amount, then executes it in a fresh SATDao that is disposed
        /// afterwards.
        /// </summary>
        public void ProcessarRiscoCredito(int idCarteira, DateTime dataBase, decimal venc90diasmais)
        {
            try
            {
                // The decimal is printed with the current culture, so a comma decimal separator is
                // swapped for a dot: 1234,56 becomes 1234.56 before it enters the SQL text.
                string sqlQuery = string.Format(SqlQuery.GetQuery("GravarRiscoCredito"), idCarteira, dataBase.ToString("yyyyMMdd"), venc90diasmais.ToString().Replace(',', '.'));
                using (var satDao = new SATDao(ConnectionStringSat))
                {
                    satDao.Executar(sqlQuery, ConnectionStringSat);
                }
            }
            catch (Exception ex)
            {
                // Any failure surfaces as a new Exception whose text carries only the original
                // message.
                throw new Exception("Erro ao processar risco de crédito: " + ex.Message);
            }
        }

        /// <summary>
        /// Only assigns a fresh Guid to the model; no repository call is made here.
        /// </summary>
        public void Criar(RiscoCredito model)
        {
            model.Guid = Guid.NewGuid();
        }
        public void Atualizar(RiscoCredito model)
        {

        }
        public void Excluir(RiscoCredito model)
        {

        }
    }
}
