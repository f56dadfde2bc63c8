/*
 * Reads LogIntegracao rows for one idCarteira and date range by running the named
 * "ConsultaIntegracoes" query through SATDao on the AtlasRec connection string.
 */
using AtlasRec.Model;
using AtlasRec.Negocio.Helpers;
using EvraTix.Dados;
using EvraTix.Helpers;
using ClosedXML.Excel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AtlasRec.Negocio.Integracoes
{
    public class IntegracaoNegocio
    {

        readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        public List<LogIntegracao> ConsultaIntegracoes(int idCarteira, DateTime dataDe, DateTime dataPos)
        {
            using (var satDao = new SATDao(connStr))
            {
                // Both dates are passed as eight-digit yyyyMMdd strings with no time part, and
                // ToList builds the list inside the using block before the DAO is disposed.
                return satDao.Consulta<LogIntegracao>("ConsultaIntegracoes", idCarteira.ToString(), dataDe.ToString("yyyyMMdd"), dataPos.ToString("yyyyMMdd")).ToList();
            }
        }
    }
}
