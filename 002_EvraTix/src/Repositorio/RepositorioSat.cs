/*
 * Generic Entity Framework repository that keeps one AtlasSatContext per instance. Reads return
 * no-tracking queries, while add, update and delete only stage changes in that context until
 * Commit writes them with SaveChanges. The transaction methods forward to the context, so a caller
 * opens a transaction, stages changes, calls Commit, then commits or rolls back the transaction.
 * Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using EvraTix.Context;
using EvraTix.Dados;
using EvraTix.Helpers;
using ALROREN.Model;

namespace EvraTix.Repositorio
{

    public class RepositorioSat<T> : IRepositorio<T> where T : BaseModel
    {
        /// <summary>
        /// Shared by every method of the instance; staged changes stay here until Commit.
        /// </summary>
        public AtlasSatContext Context;

        public RepositorioSat()
        {
            Context = new AtlasSatContext();
        }

        public IQueryable<T> GetTodos()
        {
            // AsNoTracking means returned entities are not tracked, so editing them changes
            // nothing in the database unless they are passed to Atualizar and committed.
            return Context.Set<T>().AsNoTracking();
        }

        public IQueryable<T> Get(Expression<Func<T, bool>> predicate)
        {
            return Context.Set<T>().AsNoTracking().Where(predicate);
        }

        public T Find(params object[] key)
        {
            // Unlike the other reads this uses the tracked set, so an entity already in the
            // context is returned without a query and the result stays tracked.
            return Context.Set<T>().Find(key);
        }

        /// <summary>
        /// Retorna o primeiro registro que atenda a condição
        /// </summary>
        /// <param name="predicate">Expressão de entrada </param>
        /// <returns>Retorna o Modelo </returns>
        public T First(Expression<Func<T, bool>> predicate)
        {
            return Context.Set<T>().AsNoTracking().FirstOrDefault(predicate);
        }

        public void Adicionar(T entity, bool log = true)
        {
            Context.Set<T>().Add(entity);

        }

        public void AdicionarLista(IEnumerable<T> entity, bool log = true)
        {
            Context.Set<T>().AddRange(entity);

        }

        public void Atualizar(T entity)
        {
            var oldModel = GetModelBefore(entity);

            // Attach followed by Modified marks every mapped property as changed, so SaveChanges
            // writes all columns from this object; Attach throws if another instance with the same
            // key is already tracked here.
            Context.Set<T>().Attach(entity);
            Context.Entry(entity).State = EntityState.Modified;

        }

        public void AtualizarLista(IEnumerable<T> entity)
        {
            // Every entity is attached first and only then marked modified, in a second pass over
            // the same sequence.
            foreach (var model in entity) Context.Set<T>().Attach(model);

            foreach (var model in entity)
            {
                Context.Entry(model).State = EntityState.Modified;
            }
        }

        public void Deletar(Expression<Func<T, bool>> predicate)
        {
            // Rows are loaded through the tracked set so the removed entities belong to this
            // context; the deletes apply only on Commit.
            var deleted = Context.Set<T>().Where(predicate).AsQueryable();
            var deletedArray = Get(predicate).ToArray();

            deleted.ToList().ForEach(del => Context.Set<T>().Remove(del));
        }

        public void Commit()
        {


            // Writes all staged adds, updates and removals in one SaveChanges call.
            Context.SaveChanges();
        }


        public void BeginTransaction()
        {
            Context.BeginTransaction();
        }

        public void CommitTransaction()
        {
            Context.CommitTransaction();
        }

        public void RollBackTransaction()
        {
            Context.RollBackTransaction();
        }

        public void Dispose()
        {
            if (Context != null)
            {
                Context.Dispose();
            }
            GC.SuppressFinalize(this);
        }

        private T GetModelBefore(T model)
        {
            // Builds a new instance of the context's runtime type with its parameterless
            // constructor and looks up model.Id through it, so the returned entity is not tracked
            // by Context.
            var type = Type.GetType(Context.GetType().FullName);
            var newEntity = Activator.CreateInstance(type);

            var mod = ((DbContext)newEntity).Set<T>().Find(model.Id);

            return mod;
        }



    }
}
