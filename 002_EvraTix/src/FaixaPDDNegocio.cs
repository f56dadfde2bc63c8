/*
 * Manages PDD ranges, each tied to a portfolio or marked global, through one repository that the
 * instance owns. Listar adds the portfolio name and PAS code using a second repository opened for
 * that call. ListarFaixasPorId resolves a portfolio Guid to its id the same way before passing it
 * to ListarFaixasPorCarteira. Writes commit at once, and the two SAT domain methods pass through
 * to CarteiraNegocio.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Faixas de PDD (dias de atraso De/Até e percentual) por carteira, ou globais (IsGlobal).
    /// </summary>
    public class FaixaPDDNegocio : IDisposable
    {
        private readonly Repositorio<FaixaPDDModel> _repositorio;

        public FaixaPDDNegocio()
        {
            _repositorio = new Repositorio<FaixaPDDModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Todas as faixas, com o nome e o código PAS da carteira.
        /// </summary>
        public List<FaixaPDDModel> Listar()
        {
            // Sorted by portfolio id and then by the lower bound De, so each portfolio's ranges
            // appear in ascending order.
            var faixas = _repositorio.GetTodos().OrderBy(x => x.IdCarteira).ThenBy(x => x.De).ToList();
            using (var repositorioCarteira = new Repositorio<CarteiraModel>())
            {
                // All portfolios are loaded once with only three fields and matched in memory,
                // rather than looked up once per range.
                var carteiras = repositorioCarteira.GetTodos().Select(x => new { x.Id, x.Nome, x.CodigoPas }).ToList();
                // Ranges with no portfolio, and ranges whose portfolio id matches no portfolio,
                // keep their name and PAS code unset.
                foreach (var faixa in faixas.Where(x => x.IdCarteira.HasValue))
                {
                    var carteira = carteiras.FirstOrDefault(x => x.Id == faixa.IdCarteira.Value);
                    if (carteira == null) continue;
                    faixa.NomeCarteira = carteira.Nome;
                    faixa.CodigoCarteiraPas = carteira.CodigoPas;
                }
            }
            return faixas;
        }

        public List<FaixaPDDModel> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public List<FaixaPDDModel> ListarFaixasPorCarteira(int idCarteira)
        {
            // Global rows are left out even when they carry this portfolio id; ListaFaixasGlobais
            // returns those.
            return _repositorio.Get(x => x.IdCarteira == idCarteira && !x.IsGlobal).OrderBy(x => x.De).ToList();
        }

        /// <summary>
        /// Faixas da carteira de Guid informado.
        /// </summary>
        public List<FaixaPDDModel> ListarFaixasPorId(string guidCarteira)
        {
            // A malformed Guid string throws here, before either repository is queried.
            var guid = Guid.Parse(guidCarteira);
            int? idCarteira;
            using (var repositorioCarteira = new Repositorio<CarteiraModel>())
            {
                // The cast to int? makes FirstOrDefault give null instead of 0 when no portfolio
                // has this Guid, and that case returns an empty list.
                idCarteira = repositorioCarteira.Get(x => x.Guid == guid).Select(x => (int?)x.Id).FirstOrDefault();
            }
            return idCarteira.HasValue ? ListarFaixasPorCarteira(idCarteira.Value) : new List<FaixaPDDModel>();
        }

        public List<FaixaPDDModel> ListaFaixasGlobais()
        {
            return _repositorio.Get(x => x.IsGlobal).OrderBy(x => x.De).ToList();
        }

        /// <summary>
        /// A faixa de Guid informado.
        /// </summary>
        public FaixaPDDModel GetFaixasPorId(string guid)
        {
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        /// <summary>
        /// Grava e retorna o Id da faixa.
        /// </summary>
        public int Criar(FaixaPDDModel model)
        {
            // Only an empty Guid is replaced, so GetFaixasPorId and Deletar can find the range by
            // its Guid.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            // Returns the Id as it stands on the model after Commit.
            return model.Id;
        }

        public void Atualizar(FaixaPDDModel model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public void Deletar(string guid)
        {
            var id = Guid.Parse(guid);
            // Removes every range carrying this Guid, then commits.
            _repositorio.Deletar(x => x.Guid == id);
            _repositorio.Commit();
        }

        public IEnumerable<SATDominio> GetSATDominiosGenericos()
        {
            // A CarteiraNegocio is opened only for this call and disposed when the method returns.
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                return carteiraNegocio.GetSATDominiosGenericos();
            }
        }

        public IEnumerable<SATDominio> GetModalidadeBc()
        {
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                return carteiraNegocio.GetModalidadeBc();
            }
        }
    }
}
