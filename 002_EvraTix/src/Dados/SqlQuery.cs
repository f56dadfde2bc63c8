/*
 * Fetches a named string from the queries resources; unknown names yield null.
 */
using EvraTix.Dados;

namespace EvraTix.Dados
{
    public class SqlQuery
    {
        public static string GetQuery(string nome)
        {
            return queries.ResourceManager.GetString(nome);
        }
    }
}
