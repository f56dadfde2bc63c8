/*
 * Writes one log row to the SAT database. It builds an application name from the "AplicationIIS"
 * setting, fills the "InsertLogInfoSAT" query template with quote-escaped values, and runs it
 * through SATDao. Any exception is caught and discarded, so a logging failure never reaches the
 * caller.
 */
using System;
using System.Data.Common;
using Atlas.Rec.Utils.Utils;
using AtlasRec.Negocio.Helpers;
using EvraTix.Dados;
using EvraTix.Helpers;

namespace Atlas.Rec.Utils.Utils
{
    public class LogInfoSAT
    {
        public static void LogarInfoSAT(string tipoLog, string descricao, string erro, string stacktrace)
        {
            try
            {
                var iis = AppSettingsProvider.Get("AplicationIIS");
                var aplicationName = $"REC-{iis}";
                var connStr = ConnectionStringHelper.GetAtlasSATConnectionString();

                using (var satDao = new SATDao(connStr))
                {
                    var query = string.Format(SqlQuery.GetQuery("InsertLogInfoSAT"), EscaparSql(aplicationName), EscaparSql(tipoLog), EscaparSql(descricao), EscaparSql(erro), EscaparSql(stacktrace));
                    satDao.Executar(query, connStr);
                }
            }
            catch (Exception)
            {
            }
        }

        private static string EscaparSql(string valor)
        {
            // Doubles each single quote so the value fits inside a quoted SQL literal, so O'Neil
            // becomes O''Neil; null stays null.
            return valor?.Replace("'", "''");
        }
    }
}
