/*
 * Gives generic data access to BaseModel entities in one of two modes, chosen once in the
 * constructor: through the Entity Framework context, or by building SQL from T's name and writable
 * properties and sending it through ApiClient. Every insert, update and delete writes a
 * LogTransacao row with JSON snapshots of the entity, saved through the EF context in both modes.
 * In API mode each statement runs at once and Commit does nothing. Reads in API mode load the
 * whole table and filter in memory.
 */
using AtlasRec.Negocio.Helpers;
using ALROREN.Model;
using EvraTix.Context;
using EvraTix.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;


namespace EvraTix.Repositorio
{
    /// <summary>
    /// Classe repositorio Generica para as Entidades dos Modelos referentes ao Entity Framework.
    /// </summary>
    public class Repositorio<T> : IRepositorio<T>, IDisposable where T : BaseModel
    {
        /// <summary>
        /// Context referente ao Entity Framework.
        /// </summary>
        public AtlasRecContext Context;
        /// <summary>
        /// Login of the user read from the cookie in the constructor; empty when there is no
        /// request or cookie, and written to every log row.
        /// </summary>
        protected string _nameUserLogin;
        private readonly bool _useApi;
        /// <summary>
        /// Only created in API mode; in EF mode it stays null and no branch that uses it is
        /// reached.
        /// </summary>
        private readonly ApiClient _apiClient;
        /// <summary>
        /// Connection string from the connStrREC setting, passed to most ApiClient calls.
        /// </summary>
        private string _connectionStringDebug;

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public Repositorio()
        {
            // A missing or unparseable UseProductionData setting leaves _useApi false, so the
            // repository falls back to EF mode.
            bool.TryParse(AppSettingsProvider.Get("UseProductionData"), out _useApi);

            _connectionStringDebug = AppSettingsProvider.Get("connStrREC");
            if (_useApi)
            {
                // The EF context is still created in API mode because log rows are always saved
                // through it.
                _apiClient = new ApiClient(null);
                Context = new AtlasRecContext();
            }
            else
            {
                Context = new AtlasRecContext();
            }

            // if para previnir erro null em chamadas de triggers 
            if (HttpContext.Current?.Request.Cookies["nomeUsuarioLogado"] == null)
            {
                _nameUserLogin = string.Empty;
                return;
            }
            // The cookie value is decoded and, when the result is not null, deserialized as a
            // Usuario whose Login is kept.
            var cookie = HttpContext.Current.Request?.Cookies["nomeUsuarioLogado"].Value;
            var usuario = Atlas.Rec.Utils.Utils.Criptography.Decode(cookie);
            _nameUserLogin = usuario == null ? string.Empty : JsonConvert.DeserializeObject<Usuario>(usuario).Login;
        }

        /// <summary>
        /// Método para retornar uma lista da tabela referente a Model T.
        /// </summary>
        public IQueryable<T> GetTodos()
        {
            if (_useApi)
            {
                // The table name is the CLR type name, so T must be named exactly as its table.
                var tableName = typeof(T).Name;
                var query = $"SELECT * FROM {tableName}";
                var results = _apiClient.ExecuteQueryAsync<T>(query, null, _connectionStringDebug).GetAwaiter().GetResult();
                // The result is an in-memory sequence, so any further query operators run as LINQ
                // to Objects, not in the database.
                return results.AsQueryable();
            }
            else
            {
                return Context.Set<T>().AsNoTracking();
            }
        }

        /// <summary>
        /// Método para retornar a lista de um determinado Filtro da tabela referente a Model T.
        /// </summary>
        public IQueryable<T> Get(Expression<Func<T, bool>> predicate)
        {
            if (_useApi)
            {
                // The whole table is fetched and the compiled predicate runs in memory, so the
                // cost grows with table size, not with the number of matches.
                var allItems = GetTodos();
                return allItems.Where(predicate.Compile()).AsQueryable();
            }
            else
            {
                return Context.Set<T>().AsNoTracking().Where(predicate);
            }
        }

        /// <summary>
        /// Método para retornar uma entidade da tablea referente a Model T.
        /// </summary>
        public T Find(params object[] key)
        {
            if (_useApi)
            {
                var tableName = typeof(T).Name;
                // Only key[0] is used, so this branch supports a single Id key column.
                var query = $"SELECT * FROM {tableName} WHERE Id = @id";
                var parameters = new Dictionary<string, object>
                {
                    { "@id", key[0] }
                };
                var results = _apiClient.ExecuteQueryAsync<T>(query, parameters, _connectionStringDebug).GetAwaiter().GetResult();
                return results.FirstOrDefault();
            }
            else
            {
                return Context.Set<T>().Find(key);
            }
        }

        //
        // Resumo:
        //     Synchronously returns the first element of a sequence.
        //
        // Parâmetros:
        //   predicate:
        //     A function for filtering results
        //
        //
        // Returns:
        //     The first element of a sequence, matching any condition.
        public T First(Expression<Func<T, bool>> predicate)
        {
            if (_useApi)
            {
                var allItems = GetTodos();
                // Returns null when no row matches, not an exception.
                return allItems.FirstOrDefault(predicate.Compile());
            }
            else
            {
                return Context.Set<T>().AsNoTracking().FirstOrDefault(predicate);
            }
        }

        /// <summary>
        /// Método para Adicionar uma Entidade na tablea referente a Model T.
        /// </summary>
        public void Adicionar(T entity, bool log = true)
        {
            if (_useApi)
            {
                var tableName = typeof(T).Name;
                // In API mode, an entity whose type is named LogSistema (any letter case) is not
                // inserted at all.
                if (tableName.ToUpper().Equals("LOGSISTEMA")) return;

                // Every writable public property except Id becomes a column, so each of them must
                // match a column of the table.
                var properties = typeof(T).GetProperties().Where(p => p.CanWrite && p.Name != "Id").ToList();
                var columns = string.Join(", ", properties.Select(p => p.Name));
                var values = string.Join(", ", properties.Select(p => $"@{p.Name}"));
                // For a T with writable Nome and Ativo this builds "INSERT INTO T (Nome, Ativo)
                // VALUES (@Nome, @Ativo); SELECT SCOPE_IDENTITY()", and the scalar returned is the
                // new identity.
                var query = $"INSERT INTO {tableName} ({columns}) VALUES ({values}); SELECT SCOPE_IDENTITY()";
                var parameters = new Dictionary<string, object>();
                foreach (var prop in properties)
                {
                    // A null property is sent as DBNull.Value so the column receives SQL NULL.
                    parameters.Add($"@{prop.Name}", prop.GetValue(entity) ?? DBNull.Value);
                }              
                var id = _apiClient.ExecuteScalarQueryAsync<int>(query, parameters, _connectionStringDebug).GetAwaiter().GetResult();
                // The generated identity is written back so the log snapshot and the caller see
                // the new Id.
                entity.Id = id;
                if (log) AddLog(entity, default(T), Operation.Insert);

            }
            else
            {
                Context.Set<T>().Add(entity);
                // AddLog calls SaveChanges on the shared context, so with log true the added
                // entity is persisted here, not only at Commit.
                if (log) AddLog(entity, default(T), Operation.Insert);
            }
        }

        /// <summary>
        /// Adiciona a entidade e, com commitAfter, já persiste (Commit).
        /// </summary>
        public void Adicionar(T entity, bool commitAfter, bool log = true)
        {
            Adicionar(entity, log);
            // Commit only saves in EF mode; in API mode the insert already ran.
            if (commitAfter) Commit();
        }

        /// <summary>
        /// Método para Adicionar um Lista Entidades na tablea referente a Model T.
        /// </summary>
        public void AdicionarLista(IEnumerable<T> entity, bool log = true)
        {
            if (_useApi)
            {
                foreach (var item in entity)
                {
                    // Each row is inserted with log off so that logging happens in the separate
                    // loop below.
                    Adicionar(item,false);
                }
                if (log)
                {
                    foreach (var item in entity)
                    {
                        // Here each item is passed as the first snapshot and default(T) as the
                        // second.
                        AddLog(default(T), item, Operation.Insert);
                    }                    
                }                             
            }
            else
            {
                Context.Set<T>().AddRange(entity);
                if (log)
                {
                    foreach (var item in entity)
                    {
                        AddLog(default(T), item, Operation.Insert);
                    }
                }
            }
        }

        /// <summary>
        /// Método para atualizar uma Entidade na tablea referente a Model T.
        /// </summary>
        public void Atualizar(T entity)
        {
            // The previous state is read before any change so the log holds what the database had.
            var before = GetModelBefore(entity);
            if (_useApi)
            {
                var tableName = typeof(T).Name;
                var properties = typeof(T).GetProperties().Where(p => p.CanWrite && p.Name != "Id").ToList();
                var setClause = string.Join(", ", properties.Select(p => $"{p.Name} = @{p.Name}"));
                // For a T with writable Nome this builds "UPDATE T SET Nome = @Nome WHERE Id =
                // @Id", updating every writable column, not only changed ones.
                var query = $"UPDATE {tableName} SET {setClause} WHERE Id = @Id";
                var parameters = new Dictionary<string, object>();
                foreach (var prop in properties)
                {
                    parameters.Add($"@{prop.Name}", prop.GetValue(entity) ?? DBNull.Value);
                }
                parameters.Add("@Id", entity.Id);
                _apiClient.ExecuteNonQueryAsync(query, parameters, _connectionStringDebug).GetAwaiter().GetResult();
            }
            else
            {
                Context.Set<T>().Attach(entity);
                // Marking the entity Modified makes EF update all its columns on the next
                // SaveChanges, which AddLog below triggers.
                Context.Entry(entity).State = EntityState.Modified;
            }
            AddLog(before, entity, Operation.Update);
        }


        public void AtualizarV2(T entity)
        {
            var before = GetModelBefore(entity);
            if (_useApi)
            {
                var tableName = typeof(T).Name;
                var properties = typeof(T).GetProperties().Where(p => p.CanWrite && p.Name != "Id").ToList();
                var setClause = string.Join(", ", properties.Select(p => $"{p.Name} = @{p.Name}"));
                var query = $"UPDATE {tableName} SET {setClause} WHERE Id = @Id";
                var parameters = new Dictionary<string, object>();
                foreach (var prop in properties)
                {
                    parameters.Add($"@{prop.Name}", prop.GetValue(entity) ?? DBNull.Value);
                }
                parameters.Add("@Id", entity.Id);
                _apiClient.ExecuteNonQueryAsync(query, parameters, _connectionStringDebug).GetAwaiter().GetResult();
            }
            else
            {
                var dbSet = Context.Set<T>();

                // Detach any existing entity with the same key from the context
                var existingEntity = dbSet.Local.FirstOrDefault(e => e.Id == entity.Id);
                if (existingEntity != null)
                {
                    Context.Entry(existingEntity).State = EntityState.Detached;
                }

                // Attach the entity and set its state to modified
                dbSet.Attach(entity);
                Context.Entry(entity).State = EntityState.Modified;
                // Unlike Atualizar, this saves the update itself rather than relying on AddLog or
                // Commit.
                Context.SaveChanges();
            }
            AddLog(before, entity, Operation.Update);
        }

        /// <summary>
        /// Método para atualizar um Lista Entidade na tablea referente a Model T.
        /// </summary>
        public void AtualizarLista(IEnumerable<T> entity)
        {
            if (_useApi)
            {
                // Each item goes through Atualizar, so API mode reads a before-snapshot and writes
                // a log row per item.
                foreach (var item in entity)
                {
                    Atualizar(item);
                }
            }
            else
            {
                // All items are attached before any is marked Modified; this EF branch reads no
                // before-snapshot and writes no log rows.
                foreach (var item in entity) Context.Set<T>().Attach(item);
                foreach (var item in entity)
                {
                    Context.Entry(item).State = EntityState.Modified;
                }
            }
        }

        /// <summary>
        /// Método para deletar uma Entidade na tablea referente a Model T a partir de uma condição.
        /// </summary>
        public void Deletar(Expression<Func<T, bool>> predicate)
        {
            // Matches are read first so that each deleted row can be logged with its state before
            // deletion.
            var results = Get(predicate).ToArray();
            if (_useApi)
            {
                foreach (var item in results)
                {
                    var tableName = typeof(T).Name;
                    var query = $"DELETE FROM {tableName} WHERE Id = @Id";
                    var parameters = new Dictionary<string, object>
                    {
                        { "@Id", item.Id }
                    };
                    // This call passes null instead of _connectionStringDebug as the connection
                    // string.
                    _apiClient.ExecuteNonQueryAsync(query, parameters, null).GetAwaiter().GetResult();
                }
            }
            else
            {
                // Entities are queried again with tracking because Remove only accepts entities
                // the context tracks; the AsNoTracking results above cannot be removed.
                var values = Context.Set<T>().Where(predicate).AsQueryable();
                values.ToList().ForEach(del => Context.Set<T>().Remove(del));
            }

            foreach (var item in results)
            {
                AddLog(item, default(T), Operation.Delete);
            }
        }

        /// <summary>
        /// Persiste todas as transacoes na base de dados.
        /// </summary>
        public void Commit()
        {
            // In API mode every statement was already sent when it was built, so there is nothing
            // to save.
            if (!_useApi)
            {
                Context.SaveChanges();
            }
        }

        /// <summary>
        /// Transaction handling is delegated to the context, so it covers the EF context only.
        /// </summary>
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
                Context.Dispose();

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns the stored version of the entity so the update log can compare it with the new
        /// one.
        /// </summary>
        private T GetModelBefore(T model)
        {
            if (_useApi)
            {
                return Find(model.Id);
            }
            else
            {
                // A fresh context of the same concrete type is created because Find on the shared
                // context would return the tracked instance instead of the stored row; the type
                // needs a parameterless constructor.
                var type = Type.GetType(Context.GetType().FullName);
                var context = (DbContext)Activator.CreateInstance(type);
                return context.Set<T>().Find(model.Id);
            }          
        }

        private void AddLog(T originalEntity, T destinationEntity, Operation operation)
        {
            // No log row is written when both snapshots exist and Equals reports them equal; a
            // null on either side (insert or delete) always logs.
            if (originalEntity != null && destinationEntity != null && originalEntity.Equals(destinationEntity)) return;

            var list = Context.LogTransacao;
            var logTransacao = new LogTransacao()
            {
                Guid = Guid.NewGuid(),
                InsertDate = DateTime.Now,
                ObjectBefore = JsonConvert.SerializeObject(originalEntity, Formatting.Indented,
                    new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, ReferenceLoopHandling = ReferenceLoopHandling.Ignore }),
                ObjectAfter = JsonConvert.SerializeObject(destinationEntity, Formatting.Indented,
                    new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, ReferenceLoopHandling = ReferenceLoopHandling.Ignore }),
                ObjectType = typeof(T).Name,
                Operation = operation.ToString(),
                Username = _nameUserLogin ?? "",
            };
            list.Add(logTransacao);
            // SaveChanges saves every pending change of the shared context, not only this log row.
            Context.SaveChanges();
        }
        /// <summary>
        /// Member names are stored as text in LogTransacao.Operation, so renaming one changes the
        /// values written to the log.
        /// </summary>
        public enum Operation
        {
            Insert,
            Update,
            Delete,
        }
    }
}
