/*
 * Pins two model behaviours. HeaderArquivo turns its paid, refund and repurchase amounts into a
 * ValorTotal text in Brazilian number format, whatever the thread culture. Newtonsoft.Json keeps
 * the cents of the stock value in the financier reconciliation reply.
 */
using System;
using System.Globalization;
using System.Threading;
using ALROREN.Model;
using ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.Financiador;
using Newtonsoft.Json;
using Xunit;

namespace ALROREN.Tests.Model
{
    public class ModelosTests
    {
        /// <summary>
        /// Switches the thread culture only while the action runs and restores the previous one in
        /// finally, so a failing assertion cannot leave en-US in place for later tests on the same
        /// thread.
        /// </summary>
        private static void ComCultura(string cultura, Action acao)
        {
            var anterior = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(cultura);
            try { acao(); }
            finally { Thread.CurrentThread.CurrentCulture = anterior; }
        }

        [Fact]
        public void HeaderArquivo_ValorTotal_DescontaReembolsoERecomprasEmFormatoBrasileiro()
        {
            // The settlement grid shows the net paid value; the formatting must not follow the
            // server culture.
            ComCultura("en-US", () =>
            {
                var header = new HeaderArquivo
                {
                    ValorTotalPagoNumber = 12345.60m,
                    ValorReembolsoNumber = 200m,
                    ValorRecomprasNumber = 145.10m
                };

                // 12345.60 - 200 - 145.10 = 12000.50, written with dot grouping and comma decimals
                // even though en-US is current.
                Assert.Equal("12.000,50", header.ValorTotal);

                header.ValorRecomprasNumber = 12345.60m;
                // When repurchases equal the paid value, 12345.60 - 200 - 12345.60 = -200.00, so
                // the result can go negative and keeps its sign.
                Assert.Equal("-200,00", header.ValorTotal);
            });
        }

        [Fact]
        public void ConciliacaoFinanciador_LeOValorDoEstoqueComCentavos()
        {
            // The registrar sends the stock value of the reconciliation reply in reais with cents.
            var resposta = JsonConvert.DeserializeObject<ConciliacaoFinanciadorResponseCercDto>(
                "{\"referenceDate\":\"2026-03-16\",\"invoices\":{\"stockCount\":3,\"stockValue\":1234.56}}");

            // Both the count and the decimal stock value come from the nested invoices object.
            Assert.Equal(3, resposta.Invoices.StockCount);
            Assert.Equal(1234.56m, resposta.Invoices.StockValue);
        }
    }
}
