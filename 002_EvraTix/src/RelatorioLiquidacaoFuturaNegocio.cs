/*
 * Runs the "RelatorioLiquidacaoFutura" query through SATDao on the configured connection, passing
 * the wallet id and day count as string parameters, and returns the rows as view models.
 */
using ALROREN.Model.RelatorioLiquidacaoFinanceira;
using EvraTix.Dados;
using EvraTix.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public class RelatorioLiquidacaoFuturaNegocio
    {
        private readonly string _connectionStringRec = ConnectionStringHelper.GetAtlasRecConnectionString();

        public List<RelatorioLiquidacaoFuturaVM> MontarRelatorio(string idCarteira, int numeroDias)
        {
          return new SATDao(_connectionStringRec).Consulta<RelatorioLiquidacaoFuturaVM>("RelatorioLiquidacaoFutura", new[] { idCarteira, numeroDias.ToString() }).ToList();
        }
    }
}
