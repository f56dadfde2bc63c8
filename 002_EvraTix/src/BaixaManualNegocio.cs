/*
 * Reads, adds and deletes manual settlement records through a generic repository, calling Commit
 * right after each write. Date lookups and bulk deletes use the same window: the whole calendar
 * day of the given date for one carteira.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EvraTix
{
    /// <summary>
    /// Baixas (liquidações) lançadas à mão ou importadas em lote, por carteira e data.
    /// </summary>
    public class BaixaManualNegocio : IDisposable
    {
        private readonly Repositorio<BaixaManual> _repositorio;

        public BaixaManualNegocio()
        {
            _repositorio = new Repositorio<BaixaManual>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<BaixaManual> ListarPor(Expression<Func<BaixaManual, bool>> predicate)
        {
            return _repositorio.Get(predicate).ToList();
        }

        public List<BaixaManual> ListarPorIdCarteiraData(int idCarteira, DateTime data)
        {
            // The window is [midnight, next midnight), so any time of day in data selects the same
            // rows and nothing from the following day. For example, data at 14:30 covers 00:00 up
            // to, but not including, 00:00 of the next day.
            var inicio = data.Date;
            var fim = inicio.AddDays(1);
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataBaixa >= inicio && x.DataBaixa < fim).ToList();
        }

        public void Criar(BaixaManual model)
        {
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public void CriarListaImportacao(List<BaixaManual> lista)
        {
            // A null or empty list returns without touching the repository or calling Commit.
            if (lista == null || !lista.Any()) return;

            _repositorio.AdicionarLista(lista, true);
            _repositorio.Commit();
        }

        public void Deletar(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }

        public void DeletarTodos(int idCarteira, DateTime data)
        {
            var inicio = data.Date;
            var fim = inicio.AddDays(1);
            _repositorio.Deletar(x => x.IdCarteira == idCarteira && x.DataBaixa >= inicio && x.DataBaixa < fim);
            _repositorio.Commit();
        }
    }
}
