/*
 * Reads, creates and updates the 3040 report configuration through a generic repository built in
 * the constructor, and commits each write at once.
 */
namespace EvraTix
{
    using System.Data.SqlClient;
    using System.Linq;
    using ALROREN.Model;
    using EvraTix.Dados;
    using EvraTix.Helpers;
    using ClosedXML.Excel;

    public class ConfiguracaoInforme3040Negocio
    {
        #region Repositorio
        private readonly Repositorio.Repositorio<ConfiguracaoInforme3040> _repositorio;

        public ConfiguracaoInforme3040Negocio()
        {
            _repositorio = new Repositorio.Repositorio<ConfiguracaoInforme3040>();
        }

        #endregion

        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        #region Metodos

        public ConfiguracaoInforme3040 ListaConfiguracao()
        {
            // Only the first stored record is used; with none stored, callers get a new default
            // instance instead of null.
            var result = _repositorio.GetTodos().FirstOrDefault ();
            return result == null ? new ConfiguracaoInforme3040() : result;
        }

        public bool Criar(ConfiguracaoInforme3040 model)
        {

            // Commit follows at once, so the record is saved before returning, and true comes back
            // whenever no exception is thrown.
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return true;
        }

        public void Atualizar(ConfiguracaoInforme3040 model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }
        #endregion
    }
}
