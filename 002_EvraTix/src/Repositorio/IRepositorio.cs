/*
 * Defines the generic repository contract that the Negocio classes call, with T restricted to
 * BaseModel. Queries return IQueryable, so callers can chain OrderBy, Select and Distinct before
 * ToList. Add methods take a log flag that defaults to true. The contract extends IDisposable,
 * which is why each owner disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ALROREN.Model;

namespace EvraTix.Repositorio
{
    /// <summary>
    /// Operações de CRUD comuns aos repositórios do REC (Repositorio) e do SAT (RepositorioSat).
    /// </summary>
    public interface IRepositorio<T> : IDisposable where T : BaseModel
    {
        IQueryable<T> GetTodos();
        IQueryable<T> Get(Expression<Func<T, bool>> predicate);
        T Find(params object[] key);
        T First(Expression<Func<T, bool>> predicate);
        void Adicionar(T entity, bool log = true);
        void AdicionarLista(IEnumerable<T> entity, bool log = true);
        void Atualizar(T entity);
        void AtualizarLista(IEnumerable<T> entity);
        void Deletar(Expression<Func<T, bool>> predicate);
        void Commit();
        void BeginTransaction();
        void CommitTransaction();
        void RollBackTransaction();
    }
}
