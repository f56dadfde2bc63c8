/*
 * Reads, creates and updates a portfolio summary, keyed by the PortFolio text and a day. Each
 * write is committed at once on a repository the instance owns until Dispose.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Comentário do gestor sobre a carteira (PortFolio = Id da carteira em texto) numa data.
    /// </summary>
    public class ResumoPortfolioNegocio : IDisposable
    {
        private readonly Repositorio<ResumoPortfolio> _repositorio;

        public ResumoPortfolioNegocio()
        {
            _repositorio = new Repositorio<ResumoPortfolio>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public ResumoPortfolio GetCarteiraByPortfolioData(string portfolio, DateTime data)
        {
            // The day becomes the half-open range [inicio, fim). For data 10 Mar 15:30 it matches
            // summaries from 10 Mar 00:00 up to, but not including, 11 Mar 00:00.
            var inicio = data.Date;
            var fim = inicio.AddDays(1);
            // If several summaries share the portfolio and day, the one with the highest Id is
            // returned; if none match, the result is null.
            return _repositorio.Get(x => x.PortFolio == portfolio && x.DataResumo >= inicio && x.DataResumo < fim)
                               .OrderByDescending(x => x.Id).FirstOrDefault();
        }

        public void Criar(ResumoPortfolio model)
        {
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public void Atualizar(ResumoPortfolio model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }
    }
}
