/*
 * Writes the body of a portfolio risk report into an iTextSharp PDF document supplied by the
 * caller, in a fixed order: a centered title and subtitle, a three-column table with portfolio
 * name, base date and generation time, then optional liquidity, credit-risk and return sections,
 * and a footer. Each optional section is written only when its sub-object on the dynamic risk data
 * is non-null. The credit section adds a debtor table only when its debtor list has entries.
 * Nothing here opens or closes the document; that stays with the caller.
 */
using System;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.HPSF;
using NPOI.HSSF.Util;
using System.Web;
using AutoMapper;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Because dadosRisco is dynamic, every property access and every ToString(format) call is
        /// bound at runtime. A missing member or a null dadosRisco throws a RuntimeBinderException
        /// at the line that touches it, not at compile time. Number formatting uses the current
        /// thread culture, so decimal and group separators follow the server's culture settings.
        /// </summary>
        private void AdicionarConteudoPDF(iTextSharp.text.Document document, dynamic dadosRisco, string nomeCarteira, DateTime dataBase)
        {
            // These four fonts are shared by every section: the two bold gray sizes are for the
            // report title and section headings, and the two black 10pt fonts are for table
            // headers and body text.
            var fonteTitulo = iTextSharp.text.FontFactory.GetFont(iTextSharp.text.FontFactory.HELVETICA_BOLD, 18, iTextSharp.text.BaseColor.DarkGray);
            var fonteSubtitulo = iTextSharp.text.FontFactory.GetFont(iTextSharp.text.FontFactory.HELVETICA_BOLD, 14, iTextSharp.text.BaseColor.DarkGray);
            var fonteNormal = iTextSharp.text.FontFactory.GetFont(iTextSharp.text.FontFactory.HELVETICA, 10, iTextSharp.text.BaseColor.Black);
            var fonteBold = iTextSharp.text.FontFactory.GetFont(iTextSharp.text.FontFactory.HELVETICA_BOLD, 10, iTextSharp.text.BaseColor.Black);

            // Cabeçalho
            var titulo = new iTextSharp.text.Paragraph("RiscoREC - Relatório de Gestão de Risco", fonteTitulo)
            {
                Alignment = iTextSharp.text.Element.ALIGN_CENTER,
                SpacingAfter = 10f
            };
            // Document.Add appends elements in call order, so the sequence of Add calls below is
            // the exact order of content on the page.
            document.Add(titulo);

            var subtitulo = new iTextSharp.text.Paragraph("Análise Completa dos Indicadores de Risco da Carteira", fonteNormal)
            {
                Alignment = iTextSharp.text.Element.ALIGN_CENTER,
                SpacingAfter = 20f
            };
            document.Add(subtitulo);

            // Tabela de Informações Gerais
            var tabelaInfo = new iTextSharp.text.pdf.PdfPTable(3) { WidthPercentage = 100, SpacingAfter = 20f };

            // Cabeçalhos
            tabelaInfo.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("CARTEIRA", fonteBold)) { HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER, BackgroundColor = iTextSharp.text.BaseColor.LightGray });
            tabelaInfo.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("DATA BASE", fonteBold)) { HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER, BackgroundColor = iTextSharp.text.BaseColor.LightGray });
            tabelaInfo.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("GERADO EM", fonteBold)) { HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER, BackgroundColor = iTextSharp.text.BaseColor.LightGray });

            // Dados
            tabelaInfo.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(nomeCarteira, fonteNormal)) { HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER });
            tabelaInfo.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dataBase.ToString("dd/MM/yyyy"), fonteNormal)) { HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER });
            // The generation time is read from DateTime.Now here and again in the footer. If a
            // minute boundary passes between the two reads, the two timestamps can differ by a
            // minute.
            tabelaInfo.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(DateTime.Now.ToString("dd/MM/yyyy HH:mm"), fonteNormal)) { HorizontalAlignment = iTextSharp.text.Element.ALIGN_CENTER });

            document.Add(tabelaInfo);

            // Seção de Liquidez
            if (dadosRisco.IndicadoresLiquidez != null)
            {
                var tituloLiquidez = new iTextSharp.text.Paragraph("📊 Indicadores de Liquidez", fonteSubtitulo)
                {
                    SpacingBefore = 20f,
                    SpacingAfter = 10f
                };
                document.Add(tituloLiquidez);

                // Same three-column layout as the info table: one gray header row, then one row
                // per indicator with label, value and signed variation.
                var tabelaLiquidez = new iTextSharp.text.pdf.PdfPTable(3) { WidthPercentage = 100, SpacingAfter = 15f };
                tabelaLiquidez.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Indicador", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                tabelaLiquidez.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Valor", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                tabelaLiquidez.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Variação", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });

                // AddCell with a bare Phrase uses the table's default cell, so body cells get no
                // gray background or centering, unlike the header cells built explicitly as
                // PdfPCell.
                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase("Caixa / Passivos CP", fonteNormal));
                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase(dadosRisco.IndicadoresLiquidez.CaixaPassivosCurtoPrazo.ToString("F2"), fonteNormal));
                // Negative numbers already carry "-" from ToString, so only values of zero or more
                // get a "+" prefix. For example, 0.153 prints "+0.15", -0.2 prints "-0.20", and
                // zero prints "+0.00".
                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase((dadosRisco.IndicadoresLiquidez.VariacaoCaixaPassivos >= 0 ? "+" : "") + dadosRisco.IndicadoresLiquidez.VariacaoCaixaPassivos.ToString("F2"), fonteNormal));

                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase("Resgates vs Captações (30d)", fonteNormal));
                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase(dadosRisco.IndicadoresLiquidez.ResgatesCaptacoes30Dias.ToString("F2"), fonteNormal));
                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase((dadosRisco.IndicadoresLiquidez.VariacaoResgatesCaptacoes >= 0 ? "+" : "") + dadosRisco.IndicadoresLiquidez.VariacaoResgatesCaptacoes.ToString("F2"), fonteNormal));

                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase("Tempo Médio Conversão", fonteNormal));
                // F0 rounds the conversion time to whole days, so 12.6 prints "13 dias". The
                // variation on the next line keeps one decimal with F1, so 1.26 prints "+1.3
                // dias".
                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase(dadosRisco.IndicadoresLiquidez.TempoMedioConversaoDias.ToString("F0") + " dias", fonteNormal));
                tabelaLiquidez.AddCell(new iTextSharp.text.Phrase((dadosRisco.IndicadoresLiquidez.VariacaoTempoConversao >= 0 ? "+" : "") + dadosRisco.IndicadoresLiquidez.VariacaoTempoConversao.ToString("F1") + " dias", fonteNormal));

                document.Add(tabelaLiquidez);
            }

            // Seção de Risco de Crédito
            if (dadosRisco.RiscoCredito != null)
            {
                var tituloCredito = new iTextSharp.text.Paragraph("🎯 Risco de Crédito", fonteSubtitulo)
                {
                    SpacingBefore = 20f,
                    SpacingAfter = 10f
                };
                document.Add(tituloCredito);

                var tabelaCredito = new iTextSharp.text.pdf.PdfPTable(3) { WidthPercentage = 100, SpacingAfter = 15f };
                tabelaCredito.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Indicador", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                tabelaCredito.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Valor", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                tabelaCredito.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Variação", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });

                tabelaCredito.AddCell(new iTextSharp.text.Phrase("Taxa de Inadimplência (%)", fonteNormal));
                // The percentage is printed as stored, with "%" appended and no scaling: a rate of
                // 2.5 shows "2.50%", while a fraction like 0.025 would show "0.03%".
                tabelaCredito.AddCell(new iTextSharp.text.Phrase(dadosRisco.RiscoCredito.TaxaInadimplencia.ToString("F2") + "%", fonteNormal));
                tabelaCredito.AddCell(new iTextSharp.text.Phrase((dadosRisco.RiscoCredito.VariacaoInadimplencia >= 0 ? "+" : "") + dadosRisco.RiscoCredito.VariacaoInadimplencia.ToString("F2") + "%", fonteNormal));

                tabelaCredito.AddCell(new iTextSharp.text.Phrase("Probabilidade de Default (%)", fonteNormal));
                tabelaCredito.AddCell(new iTextSharp.text.Phrase(dadosRisco.RiscoCredito.ProbabilidadeDefault.ToString("F2") + "%", fonteNormal));
                tabelaCredito.AddCell(new iTextSharp.text.Phrase((dadosRisco.RiscoCredito.VariacaoProbabilidadeDefault >= 0 ? "+" : "") + dadosRisco.RiscoCredito.VariacaoProbabilidadeDefault.ToString("F2") + "%", fonteNormal));

                document.Add(tabelaCredito);

                // Top Devedores (se houver)
                if (dadosRisco.RiscoCredito.DevedoresPrincipais != null && dadosRisco.RiscoCredito.DevedoresPrincipais.Count > 0)
                {
                    // The ">5%" in this heading is fixed text only. No filtering by percentage
                    // happens here; every debtor in the list is printed in the order the list
                    // yields them.
                    var tituloDevedores = new iTextSharp.text.Paragraph("Devedores Principais (>5% da carteira)", fonteBold)
                    {
                        SpacingBefore = 10f,
                        SpacingAfter = 5f
                    };
                    document.Add(tituloDevedores);

                    // Four columns, so each debtor's four cells fill exactly one row.
                    var tabelaDevedores = new iTextSharp.text.pdf.PdfPTable(4) { WidthPercentage = 100, SpacingAfter = 15f };
                    tabelaDevedores.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Devedor", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                    tabelaDevedores.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Valor Exposição", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                    tabelaDevedores.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("% Carteira", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                    tabelaDevedores.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Classificação", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });

                    foreach (var devedor in dadosRisco.RiscoCredito.DevedoresPrincipais)
                    {
                        tabelaDevedores.AddCell(new iTextSharp.text.Phrase(devedor.NomeDevedor, fonteNormal));
                        // N0 adds group separators and drops the decimals, so 1234567.8 prints as
                        // "R$ 1,234,568" under an English culture or "R$ 1.234.568" under pt-BR.
                        tabelaDevedores.AddCell(new iTextSharp.text.Phrase("R$ " + devedor.ValorExposicao.ToString("N0"), fonteNormal));
                        // F1 keeps one decimal, so 7.25 prints about "7.3%". No sign prefix is
                        // added here, unlike the variation columns.
                        tabelaDevedores.AddCell(new iTextSharp.text.Phrase(devedor.PercentualCarteira.ToString("F1") + "%", fonteNormal));
                        tabelaDevedores.AddCell(new iTextSharp.text.Phrase(devedor.ClassificacaoRisco, fonteNormal));
                    }

                    document.Add(tabelaDevedores);
                }
            }

            // Seção de Rentabilidade
            if (dadosRisco.TaxaRetorno != null)
            {
                var tituloRentabilidade = new iTextSharp.text.Paragraph("💹 Taxa de Retorno", fonteSubtitulo)
                {
                    SpacingBefore = 20f,
                    SpacingAfter = 10f
                };
                document.Add(tituloRentabilidade);

                var tabelaRentabilidade = new iTextSharp.text.pdf.PdfPTable(3) { WidthPercentage = 100, SpacingAfter = 15f };
                tabelaRentabilidade.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Indicador", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                tabelaRentabilidade.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Valor", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });
                tabelaRentabilidade.AddCell(new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Variação", fonteBold)) { BackgroundColor = iTextSharp.text.BaseColor.LightGray });

                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase("Rent. Bruta (% a.m.)", fonteNormal));
                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase(dadosRisco.TaxaRetorno.RentabilidadeBruta.ToString("F2") + "%", fonteNormal));
                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase((dadosRisco.TaxaRetorno.VariacaoRentabilidadeBruta >= 0 ? "+" : "") + dadosRisco.TaxaRetorno.VariacaoRentabilidadeBruta.ToString("F2") + "%", fonteNormal));

                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase("Rent. Líquida (% a.m.)", fonteNormal));
                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase(dadosRisco.TaxaRetorno.RentabilidadeLiquida.ToString("F2") + "%", fonteNormal));
                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase((dadosRisco.TaxaRetorno.VariacaoRentabilidadeLiquida >= 0 ? "+" : "") + dadosRisco.TaxaRetorno.VariacaoRentabilidadeLiquida.ToString("F2") + "%", fonteNormal));

                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase("vs Benchmark (CDI)", fonteNormal));
                // The benchmark comparison is formatted like the other return figures: two
                // decimals with "%" appended and no scaling.
                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase(dadosRisco.TaxaRetorno.VsBenchmarkCDI.ToString("F2") + "%", fonteNormal));
                tabelaRentabilidade.AddCell(new iTextSharp.text.Phrase((dadosRisco.TaxaRetorno.VariacaoBenchmark >= 0 ? "+" : "") + dadosRisco.TaxaRetorno.VariacaoBenchmark.ToString("F2") + "%", fonteNormal));

                document.Add(tabelaRentabilidade);
            }

            // Rodapé
            var rodape = new iTextSharp.text.Paragraph("RiscoREC - Sistema de Gestão de Risco | Relatório gerado automaticamente em " + DateTime.Now.ToString("dd/MM/yyyy 'às' HH:mm"), fonteNormal)
            {
                Alignment = iTextSharp.text.Element.ALIGN_CENTER,
                SpacingBefore = 30f
            };
            // In the footer's format string, the quoted 'às' is copied literally between the date
            // and the HH:mm time. SpacingBefore of 30 points separates the footer from whatever
            // section was added last.
            document.Add(rodape);
        }
    }
}
