using System.Web;
using System.Configuration;

namespace AtlasRec.Portal.Helpers
{
    /// <summary>
    /// Classe de apoio que centraliza a regra de recuperaçăo de strings de conexăo  
    /// com os bancos do AtlasRec.
    /// </summary>
    /// <remarks>
    /// <para><strong>Ordem de resoluçăo aplicada:</strong></para>
    /// <list type="number">
    ///   <item><description>
    ///     <b>Ambiente de desenvolvimento:</b> se a chave
    ///     &laquo;ClienteAtivoDebug&raquo; existir e năo estiver vazia, o método
    ///     procura a connection-string &laquo;<c>{Base}_{ClienteAtivoDebug}</c>&raquo;
    ///     (ex.: <c>AtlasRec_Dev</c>).
    ///   </description></item>
    ///   <item><description>
    ///     <b>Produçăo (padrăo):</b> se "ClienteAtivoDebug" estiver vazio, năo existir
    ///     ou a connection-string do cliente năo for encontrada, busca a
    ///     connection-string padrăo no <c>web.config</c> (ex.:<c>AtlasRec</c>).
    ///   </description></item>
    /// </list>
    /// </remarks>
    public static class ConnectionHelper
    {
        /// <summary>
        /// Resolution order is the client-specific entry first, then the default entry. Returns
        /// null when neither exists, because of the ?. on the default lookup.
        /// </summary>
        public static string GetAtlasRecConnectionString()
        {
            string clienteAtivo = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteAtivoDebug");
            
            if (!string.IsNullOrEmpty(clienteAtivo))
            {
                // The setting is used verbatim as a suffix: ClienteAtivoDebug = "Dev" looks up
                // "AtlasRec_Dev".
                string connectionName = $"AtlasRec_{clienteAtivo}";
                var connection = ConfigurationManager.ConnectionStrings[connectionName];
                // A missing client entry falls through to the default without error, so a
                // misspelled client silently uses the default database.
                if (connection != null)
                {
                    return connection.ConnectionString;
                }
            }
            
            // Fallback para connection string padrão
            return ConfigurationManager.ConnectionStrings["AtlasRec"]?.ConnectionString;
        }

        public static string GetAtlasPASConnectionString()
        {
            string clienteAtivo = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteAtivoDebug");
            
            if (!string.IsNullOrEmpty(clienteAtivo))
            {
                // Same rule with the AtlasPAS prefix: "Dev" looks up "AtlasPAS_Dev", falling back
                // to "AtlasPAS".
                string connectionName = $"AtlasPAS_{clienteAtivo}";
                var connection = ConfigurationManager.ConnectionStrings[connectionName];
                if (connection != null)
                {
                    return connection.ConnectionString;
                }
            }
            
            // Fallback para connection string padrão
            return ConfigurationManager.ConnectionStrings["AtlasPAS"]?.ConnectionString;
        }

        public static string GetAtlasSATConnectionString()
        {
            string clienteAtivo = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteAtivoDebug");
            
            if (!string.IsNullOrEmpty(clienteAtivo))
            {
                // Same rule with the AtlasSAT prefix: "Dev" looks up "AtlasSAT_Dev", falling back
                // to "AtlasSAT".
                string connectionName = $"AtlasSAT_{clienteAtivo}";
                var connection = ConfigurationManager.ConnectionStrings[connectionName];
                if (connection != null)
                {
                    return connection.ConnectionString;
                }
            }
            
            // Fallback para connection string padrão
            return ConfigurationManager.ConnectionStrings["AtlasSAT"]?.ConnectionString;
        }

        /// <summary>
        /// Retorna o cliente ativo atual (para debug)
        /// </summary>
        public static string GetClienteAtivo()
        {
            // The ?? only covers a null setting; an empty setting returns an empty string, not the
            // fallback text.
            return AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteAtivoDebug") ?? "Não configurado";
        }
    }
}
