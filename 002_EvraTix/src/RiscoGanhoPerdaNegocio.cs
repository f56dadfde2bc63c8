/*
 * Serves gain/loss risk data for a portfolio: point lookups use the repository field released by
 * Dispose, and ObterHistorico condenses up to a year of history into one entry per calendar month.
 * ProcessarGanhoPerda runs the GravarRiscoGanhoPerda template for a portfolio and base date. The
 * history method first collects the portfolio's Guids and queries the window. If that finds
 * nothing, it falls back to all earlier rows, then keeps the latest row of each month.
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
    public class RiscoGanhoPerdaNegocio : IDisposable
    {
        private readonly Repositorio<RiscoGanhoPerda> _repositorio;
        /// <summary>
        /// Read once per instance; ProcessarGanhoPerda uses it both to open SATDao and to execute.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public RiscoGanhoPerdaNegocio()
        {
            _repositorio = new Repositorio<RiscoGanhoPerda>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoGanhoPerda> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }
        public RiscoGanhoPerda ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            return _repositorio.First(x => x.IdCarteira == idCarteira && x.DataBase == data);
        }

        public IEnumerable<ALROREN.Model.Dashboards.RiscoGanhoPerdaHistorico> ObterHistorico(int idcarteira, DateTime dataBase)
        {
            try
            {
                var repoRiscoGanhoPerda = new Repositorio<RiscoGanhoPerda>();
                // Guids of every gain/loss row of the portfolio link it to history rows through
                // IdRiscoGanhoPerda.
                var riscoGP = repoRiscoGanhoPerda.Get(x => x.IdCarteira == idcarteira).Select(x => x.Guid).ToList();
                var repository = new Repositorio<ALROREN.Model.Dashboards.RiscoGanhoPerdaHistorico>();
                // AddMonths keeps the day of month where it exists, so the window is one year wide
                // and its first and last months are usually partial.
                var dataInicio = dataBase.AddMonths(-12);

                var listHistorico = repository.Get(h => 
                    h.DataReferencia >= dataInicio && 
                    h.DataReferencia <= dataBase && 
                    riscoGP.Contains(h.IdRiscoGanhoPerda)).ToList();
                
                // Se não houver registros no intervalo, pegar todos os registros anteriores à dataBase
                if (!listHistorico.Any())
                {
                    // This fallback keeps the portfolio filter but drops the twelve-month lower
                    // bound.
                    listHistorico = repository.GetTodos()
                        .Where(h => h.DataReferencia <= dataBase && riscoGP.Contains(h.IdRiscoGanhoPerda))
                        .ToList();
                }
                
                // Se ainda não houver registros, retornar histórico vazio
                if (!listHistorico.Any())
                {
                    return new List<Model.Dashboards.RiscoGanhoPerdaHistorico>();
                }
                
                // Garantir um registro por mês (último registro de cada mês)
                var historicoMensal = listHistorico
                    .GroupBy(h => new { h.DataReferencia.Year, h.DataReferencia.Month })
                    .Select(g => 
                    {
                        // Results, percentage and creation date all come from the same latest row
                        // of the month. The liquidity history differs: it takes the newest
                        // creation date across the month.
                        var ultimoDoMes = g.OrderByDescending(x => x.DataReferencia).First();
                        return new ALROREN.Model.Dashboards.RiscoGanhoPerdaHistorico
                        {
                            IdRiscoGanhoPerda = ultimoDoMes.IdRiscoGanhoPerda,
                            DataReferencia = new DateTime(g.Key.Year, g.Key.Month, 1), // Normalizar para primeiro dia do mês
                            Periodo = ultimoDoMes.Periodo,
                            ResultadoBruto = ultimoDoMes.ResultadoBruto,
                            ResultadoLiquido = ultimoDoMes.ResultadoLiquido,
                            PercentualPatrimonio = ultimoDoMes.PercentualPatrimonio,
                            DataCriacao = ultimoDoMes.DataCriacao
                        };
                    })
                    .OrderBy(h => h.DataReferencia)
                    .ToList();
                
                // Ascending by month; the first entry is the oldest month found.
                return historicoMensal;
            }
            catch (Exception ex)
            {
                // Em caso de erro, retornar histórico vazio em vez de falhar
                return new List<ALROREN.Model.Dashboards.RiscoGanhoPerdaHistorico>();
            }
        }

        /// <summary>
        /// Sets only a new Guid on the model; no repository call is made.
        /// </summary>
        public void Criar(RiscoGanhoPerda model)
        {
            model.Guid = Guid.NewGuid();
        }
        public void Atualizar(RiscoGanhoPerda model)
        {

        }
        public void Excluir(RiscoGanhoPerda model)
        {

        }

        /// <summary>
        /// Takes no amount: only the portfolio id and the base date as yyyyMMdd fill the template,
        /// and the command runs in a SATDao disposed right after.
        /// </summary>
        public void ProcessarGanhoPerda(int idCarteira, DateTime dataBase)
        {
            try
            {
                string sqlQuery = string.Format(SqlQuery.GetQuery("GravarRiscoGanhoPerda"), idCarteira, dataBase.ToString("yyyyMMdd"));
                using (var satDao = new SATDao(ConnectionStringSat))
                {
                    satDao.Executar(sqlQuery, ConnectionStringSat);
                }
            }
            catch (Exception ex)
            {
                // Wraps any failure in a new Exception carrying only the original message text.
                throw new Exception("Erro ao processar ganho/perda: " + ex.Message);
            }
        }
    }
}
