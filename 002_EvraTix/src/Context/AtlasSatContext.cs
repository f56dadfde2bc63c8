/*
 * Entity Framework 6 context for the SAT database that layers nested transactions over one real
 * database transaction. A counter tracks Begin calls: only the outermost Commit actually commits,
 * and any Rollback undoes everything and resets the counter. The connection-string name is chosen
 * by a static method because it is needed before the base constructor runs.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using ALROREN.Model;

namespace EvraTix.Context
{
    /// <summary>
    /// Contexto do Entity Framework do banco SAT (connection-string "AtlasSAT", ou
    /// "AtlasSAT_{ClienteAtivoDebug}" quando existir), com as mesmas regras de transação do AtlasRecContext.
    /// </summary>
    public class AtlasSatContext : DbContext
    {
        public DbContextTransaction CurrentTransaction { get; private set; } = null;

        private int _openedTransactions = 0;

        public AtlasSatContext()
            : base(GetConnectionStringName())
        {
        }

        public DbSet<SATDominio> SATDominio { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // A null initializer stops EF from creating or checking the database. The pluralizing
            // convention is removed so that table names match the entity class names, such as
            // SATDominio.
            Database.SetInitializer<AtlasSatContext>(null);
            base.OnModelCreating(modelBuilder);
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
        }

        public void BeginTransaction()
        {
            if (CurrentTransaction is null)
                CurrentTransaction = Database.BeginTransaction();

            _openedTransactions++;
        }

        public void CommitTransaction()
        {
            if (CurrentTransaction == null)
            {
                _openedTransactions = 0;
                throw new Exception("Transaction not opened to be commited!");
            }

            // Example: Begin, then Begin (counter 2); Commit (counter 1, nothing sent); Commit
            // (commits, counter 0).
            if (_openedTransactions == 1)
            {
                CurrentTransaction.Commit();
                CurrentTransaction = null;
            }
            _openedTransactions--;
        }

        public void RollBackTransaction()
        {
            if (CurrentTransaction != null)
            {
                try
                {
                    CurrentTransaction.Rollback();
                }
                finally
                {
                    CurrentTransaction = null;
                }
            }

            // The counter resets even when Rollback is called from an inner level, so a later
            // outer Commit finds no transaction and throws.
            _openedTransactions = 0;
        }

        private static string GetConnectionStringName()
        {
            var clienteAtivo = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteAtivoDebug");

            if (!string.IsNullOrEmpty(clienteAtivo))
            {
                string connectionName = "AtlasSAT_" + clienteAtivo;
                // The client-specific name is used only if that connection string is declared in
                // configuration; otherwise the method falls back to AtlasSAT.
                if (ConfigurationManager.ConnectionStrings[connectionName] != null)
                    return connectionName;
            }

            return "AtlasSAT";
        }
    }
}
