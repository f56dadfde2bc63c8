using System.Configuration;
using AtlasRec.Negocio.Helpers;

namespace EvraTix.Helpers
{
    /// <summary>
    /// Recupera as strings de conexão dos bancos do AtlasRec (REC, PAS e SAT).
    /// Com a chave "ClienteAtivoDebug" preenchida procura primeiro "{Base}_{ClienteAtivoDebug}"
    /// (ex.: AtlasRec_Dev); senão, ou se ela não existir, usa a connection-string padrão ("AtlasRec").
    /// </summary>
    public static class ConnectionStringHelper
    {
        public static string GetAtlasRecConnectionString()
        {
            return GetConnectionString("AtlasRec");
        }

        public static string GetAtlasPASConnectionString()
        {
            return GetConnectionString("AtlasPAS");
        }

        public static string GetAtlasSATConnectionString()
        {
            return GetConnectionString("AtlasSAT");
        }

        /// <summary>
        /// Retorna o cliente ativo atual (para debug)
        /// </summary>
        public static string GetClienteAtivo()
        {
            return AppSettingsProvider.Get("ClienteAtivoDebug") ?? "Não configurado";
        }

        private static string GetConnectionString(string nomeBase)
        {
            string clienteAtivo = AppSettingsProvider.Get("ClienteAtivoDebug");

            if (!string.IsNullOrEmpty(clienteAtivo))
            {
                var connection = ConfigurationManager.ConnectionStrings[$"{nomeBase}_{clienteAtivo}"];
                if (connection != null)
                {
                    return connection.ConnectionString;
                }
            }

            // Fallback para connection string padrão
            return ConfigurationManager.ConnectionStrings[nomeBase]?.ConnectionString;
        }
    }
}
