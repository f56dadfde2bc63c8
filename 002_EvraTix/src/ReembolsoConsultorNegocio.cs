/*
 * Creates, reads, deletes and lists consultant reimbursements through a generic repository that
 * the instance creates in its constructor and releases in Dispose. Each write method calls Commit
 * on that same repository right after the change. Listing by header and file type projects rows
 * into a view model ordered by reimbursement date. Listing by portfolio and date range returns the
 * entities themselves, with -1 meaning any portfolio.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Reembolsos ao consultor lançados num arquivo importado (header + tipo de arquivo), com o
    /// comprovante anexado.
    /// </summary>
    public class ReembolsoConsultorNegocio : IDisposable
    {
        private readonly Repositorio<ReembolsoConsultor> _repositorio;

        public ReembolsoConsultorNegocio()
        {
            _repositorio = new Repositorio<ReembolsoConsultor>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public void Criar(ReembolsoConsultor model)
        {
            // Only an empty Guid is replaced, so a record that arrives with a Guid already set
            // keeps it.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public ReembolsoConsultor ListarPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        public void Excluir(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }

        public void ExcluirPorIdHeader(int idHeader, string tipoArquivo, int idCarteira)
        {
            // All three keys must match, so rows with the same header and file type under another
            // portfolio stay in place.
            _repositorio.Deletar(x => x.IdHeaderArquivo == idHeader && x.TipoArquivo == tipoArquivo && x.IdCarteira == idCarteira);
            _repositorio.Commit();
        }

        /// <summary>
        /// Os reembolsos do arquivo, sem o comprovante.
        /// </summary>
        public List<ReembolsoConsultorVM> ListarTodosPorIdHeader(int idHeader, string tipoArquivo)
        {
            // Only the fields named in the projection are read, in ascending DataReembolso order.
            // Any other field of ReembolsoConsultor is left out of the view model.
            return _repositorio.Get(x => x.IdHeaderArquivo == idHeader && x.TipoArquivo == tipoArquivo)
                               .OrderBy(x => x.DataReembolso)
                               .Select(x => new ReembolsoConsultorVM
                               {
                                   Id = x.Id,
                                   Guid = x.Guid,
                                   IdHeaderArquivo = x.IdHeaderArquivo,
                                   TipoArquivo = x.TipoArquivo,
                                   Valor = x.Valor,
                                   Justificativa = x.Justificativa,
                                   UsuarioCadastro = x.UsuarioCadastro,
                                   NomeArquivo = x.NomeArquivo,
                                   DataInclusao = x.DataInclusao,
                                   IdCarteira = x.IdCarteira,
                                   DataReembolso = x.DataReembolso
                               }).ToList();
        }

        /// <summary>
        /// Reembolsos com data entre as datas (inclusive); carteira -1 são todas.
        /// </summary>
        public List<ReembolsoConsultor> ListarTodosPorIdCarteiraDataReembolso(int idCarteira, DateTime dataInicial, DateTime dataFinal)
        {
            // Unlike the day range in ResumoPortfolioNegocio, the bounds are compared as given,
            // with no Date truncation. If dataFinal is 31 Jan 00:00, a reimbursement stamped 31
            // Jan 10:00 falls outside the range.
            return _repositorio.Get(x => (idCarteira == -1 || x.IdCarteira == idCarteira) && x.DataReembolso >= dataInicial && x.DataReembolso <= dataFinal)
                               .OrderBy(x => x.DataReembolso).ToList();
        }
    }
}
