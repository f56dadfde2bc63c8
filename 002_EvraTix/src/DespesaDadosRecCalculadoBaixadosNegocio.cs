/*
 * Stores and reads expenses tied either to a settled title (IdDadosRecCalculado) or to a manual
 * inclusion, committing each write at once through one repository that the instance owns and
 * releases in Dispose. The import query reads every expense in a date range, loads the matching
 * settled titles through a second repository opened just for that call, and joins the two lists in
 * memory. The portfolio filter therefore comes from the titles, not from the expenses.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel.ImportacaoDespesa;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Despesas lançadas num título baixado (IdDadosRecCalculado) ou numa inclusão manual
    /// (IdInclusaoManual), com comprovante opcional.
    /// </summary>
    public class DespesaDadosRecCalculadoBaixadosNegocio : IDisposable
    {
        /// <summary>
        /// Created in the constructor and released in Dispose, so an instance belongs in a using
        /// block and is not reused after disposal.
        /// </summary>
        private readonly Repositorio<DespesaDadosRecCalculadoBaixados> _repositorio;

        public DespesaDadosRecCalculadoBaixadosNegocio()
        {
            _repositorio = new Repositorio<DespesaDadosRecCalculadoBaixados>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public void Criar(DespesaDadosRecCalculadoBaixados model)
        {
            // Only an empty Guid is replaced, so a Guid set by the caller is kept and
            // ListarPorGuid can find the row later.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public void CriarListaImportacao(List<DespesaDadosRecCalculadoBaixados> lista)
        {
            // A null or empty list returns before reaching the repository, so no empty commit is
            // issued.
            if (lista == null || !lista.Any()) return;

            // ToList takes a snapshot so ForEach can assign new Guids, and entries that already
            // carry one keep it.
            lista.Where(x => x.Guid == Guid.Empty).ToList().ForEach(x => x.Guid = Guid.NewGuid());
            _repositorio.AdicionarLista(lista, true);
            _repositorio.Commit();
        }

        public void Atualizar(DespesaDadosRecCalculadoBaixados model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public void DeletarPorId(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }

        public DespesaDadosRecCalculadoBaixados ListarPorGuid(string guid)
        {
            // A malformed string makes Guid.Parse throw FormatException before any query runs.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        public List<DespesaDadosRecCalculadoBaixados> ListarPorIdDadosRecBaixados(int idDadosRecCalculado)
        {
            return _repositorio.Get(x => x.IdDadosRecCalculado == idDadosRecCalculado).OrderBy(x => x.Data).ToList();
        }

        public List<DespesaDadosRecCalculadoBaixados> ListarPorIdInclusaoManual(int idInclusaoManual)
        {
            return _repositorio.Get(x => x.IdInclusaoManual == idInclusaoManual).OrderBy(x => x.Data).ToList();
        }

        /// <summary>
        /// Despesas dos títulos baixados da carteira com data entre as datas (dias inteiros).
        /// </summary>
        public List<ImportacaoDespesaVM> ConsultaDadosImportacaoDespesa(int idCarteira, DateTime dataInicial, DateTime dataFinal)
        {
            var inicio = dataInicial.Date;
            // Moving the end to the next midnight and comparing with < takes in every time on the
            // final day: for a range from day 1 to day 5, rows from day 1 00:00 up to, but not
            // including, day 6 00:00.
            var fim = dataFinal.Date.AddDays(1);
            var despesas = _repositorio.Get(x => x.Data >= inicio && x.Data < fim).ToList();
            // Distinct keeps the id list for the Contains filter short when several expenses share
            // a title.
            var ids = despesas.Select(x => x.IdDadosRecCalculado).Distinct().ToList();

            List<DadosRecCalculadoBaixados> titulos;
            using (var repositorioBaixados = new Repositorio<DadosRecCalculadoBaixados>())
            {
                // The portfolio is checked here and not on the expenses, so expenses of other
                // portfolios are dropped only by the join below.
                titulos = repositorioBaixados.Get(x => x.IdCarteira == idCarteira && ids.Contains(x.Id)).ToList();
            }

            // This is an inner join, so an expense whose title is missing or belongs to another
            // portfolio gives no row; the result is sorted by expense date.
            return despesas.Join(titulos, d => d.IdDadosRecCalculado, t => t.Id, (d, t) => new ImportacaoDespesaVM
            {
                IdDespesa = d.Id,
                IdCarteira = t.IdCarteira,
                Documento = t.NumeroDocumento,
                DataDespesa = d.Data,
                TipoDespesa = d.Tipo,
                DescricaoDespesa = d.Descricao,
                ValorDespesa = d.Valor
            }).OrderBy(x => x.DataDespesa).ToList();
        }
    }
}
