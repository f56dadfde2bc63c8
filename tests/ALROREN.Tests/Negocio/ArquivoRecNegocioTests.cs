/*
 * Tests two readers in ArquivoRecNegocio. The semicolon-separated settlement reader takes a
 * stream, skips the header line, maps each column to a typed value and stamps the given portfolio
 * id. The fixed-layout remittance reader, with the layout's header flag turned off, returns one
 * record per line that keeps the raw line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ALROREN.Model;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Tests.Importacao;
using EvraTix;
using Xunit;

namespace ALROREN.Tests.Negocio
{
    public class ArquivoRecNegocioTests
    {
        [Fact]
        public void GerarDetalheBaixaEvrilin_PulaOCabecalhoELeValoresEDatasDoRegistro()
        {
            var culturaAnterior = Thread.CurrentThread.CurrentCulture;
            // Under pt-BR the comma is the decimal separator, so getting 1234.56 from "1234.56"
            // shows the values are not parsed with the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                var arquivo = "NumeroDocumento;Vencimento;ValorParcela;QuantiaPaga;Cancelamento;Reportado;Reembolso;Fee;Arquivo;TotalBaixado;ValorAquisicao;DataAquisicao\n" +
                              "DOC-77;2026-01-15;1234.56;100.5;N;20260110;S;0;lote.csv;1234.56;1000.00;2025-12-01\n";

                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(arquivo)))
                {
                    var registros = new ArquivoRecNegocio().GerarDetalheBaixaEvrilin(stream, 42).ToList();

                    var registro = Assert.Single(registros);
                    Assert.Equal("DOC-77", registro.NumeroDocumento);
                    // The portfolio id comes from the method argument, not from the file.
                    Assert.Equal(42, registro.IdCarteira);
                    Assert.Equal(1234.56m, registro.ValorParcela);
                    Assert.Equal(100.5m, registro.QuantiaPaga);
                    Assert.Equal(1000.00m, registro.ValorAquisicaoEstoque);
                    Assert.Equal(new DateTime(2026, 1, 15), registro.DataVencimento);
                    // Reportado arrives as compact yyyyMMdd (20260110) while the other dates use
                    // yyyy-MM-dd, so both forms have to be read.
                    Assert.Equal(new DateTime(2026, 1, 10), registro.DataReportado);
                    Assert.Equal(new DateTime(2025, 12, 1), registro.DataAquisicao);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culturaAnterior;
            }
        }

        [Fact]
        public void GerarDetalheRemessaElvolix_LeOsDetalhesDeUmLayoutComOHeaderDesligado()
        {
            var negocio = new ArquivoRecNegocio(EnumLayoutArquivo.LayoutRemessaElvolix);
            // The flag is changed on this instance's layout, so the single line passed in is
            // expected back as a detail record.
            negocio._layoutArquivo.ConfiguracaoLayout.Header = false;
            var arquivo = new ArquivoLayout(EnumLayoutArquivo.LayoutRemessaElvolix, DateTime.Today).Registro<ArquivoRemessaElvolix>("DETAIL", "3410001300001P");
            // The generated record ends in CRLF, which is stripped so the line can be compared
            // with LinhaArquivo.
            var linha = Encoding.UTF8.GetString(arquivo.Bytes).Replace("\r\n", "");

            var registro = Assert.Single(negocio.GerarDetalheRemessaElvolix(new[] { linha }, EnumLayoutArquivo.LayoutRemessaElvolix, 42, DateTime.Today));

            Assert.Equal(linha, registro.LinhaArquivo);
        }
    }
}
