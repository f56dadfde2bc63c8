/*
 * Builds the risk report for one portfolio ("carteira") on a base date and returns it as a stream.
 * MontarRiscoReport checks that the user may see the portfolio and loads its risk data through
 * RiscoNegocio. It fills a local Risco.rdlc report with formatted parameters and one data source
 * per section, then hands the report to Export. DefaultConcentracaoVencimentosDto,
 * SinalValorDecimal and MontarRiscoSubordinada are helpers for that method. MergePdfs joins PDF
 * streams page by page, and Conciliacao renders a separate view guarded by a permission attribute.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix;
using ALROREN.Portal.Models;
using Microsoft.Reporting.WebForms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Every report section adds the same parameter names and data source names whether or not
        /// it has data, so the set passed to the report never depends on which sections are
        /// present. Parameters are collected in plist and applied only once, after all data sources
        /// are attached.
        /// </summary>
        public MemoryStream MontarRiscoReport(string guidCarteira, DateTime dataBase)
        {
            var idCarteira = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(guidCarteira).Id;
            // Users for whom UsuarioSat() is false must have this portfolio id among their linked
            // portfolios, otherwise the request fails with HTTP 403 before any report work starts.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                throw new HttpException(403, "Carteira não autorizada.");
            // Local processing mode renders the RDLC on this server from in-memory data sources,
            // with no report server involved.
            ReportViewer rv = new ReportViewer()
            {
                ProcessingMode = ProcessingMode.Local,
                SizeToReportContent = false,
                AsyncRendering = false,
                Width = Unit.Percentage(100),
                Height = Unit.Percentage(100),
                BorderWidth = Unit.Pixel(0),
                BorderStyle = System.Web.UI.WebControls.BorderStyle.None,
            };

            string path = HostingEnvironment.MapPath("~/Reports");
            // The report definition is resolved from the application's physical "~/Reports"
            // folder.
            string spath = path + "\\Risco.rdlc";

            rv.LocalReport.ReportPath = spath;

            // The portfolio is loaded again by id to obtain the name shown in the "Carteira"
            // parameter.
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);

            List<ReportParameter> plist = new List<ReportParameter>();
            // Takes the first parameter record; with no record or no logo the logo is empty. The
            // logo is always labelled as JPEG.
            var parametros = new DadosParametrosNegocio().Listar().FirstOrDefault();
            // The logo bytes are passed to the report as a Base64 string.
            string base64 = parametros?.Logo != null ? Convert.ToBase64String(parametros.Logo, 0, parametros.Logo.Length) : "";
            plist.Add(new ReportParameter("LogoLamina", base64));
            var imageType = "image/jpeg";
            plist.Add(new ReportParameter("LogoLaminaTipoArquivo", imageType));
            plist.Add(new ReportParameter("Fonte", "Arial"));

            // ToShortDateString follows the current thread culture, so the date layout depends on
            // the server or request culture.
            var dataDia = dataBase.ToShortDateString();
            plist.Add(new ReportParameter("DataDia", dataDia));

            // A null name still yields the id and the dash, for example "42 - ".
            plist.Add(new ReportParameter("Carteira", $"{carteira.Id} - {carteira.Nome ?? ""}"));
            plist.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            var riscoNeg = new RiscoNegocio();
            // The base date stored on this result (risco.DataBase) is the one used below for every
            // history query.
            var risco = riscoNeg.ObterDadosRisco(idCarteira, dataBase);

            // The "+" is added only for positive changes, because negative values already carry
            // their own "-" from formatting and zero gets no sign. For example, 1.5 becomes
            // "+1.50" and -0.3 becomes "-0.30", with the decimal separator taken from the current
            // culture.
            if (risco.IndicadoresLiquidez != null)
            {
                plist.Add(new ReportParameter("IndicadorLiquidezCaixa", $"{risco.IndicadoresLiquidez.CaixaPassivosCurtoPrazo:F2}"));
                plist.Add(new ReportParameter("IndicadorLiquidezVariacaoCaixa", (risco.IndicadoresLiquidez.VariacaoCaixaPassivos > 0 ? "+" : "") + $"{risco.IndicadoresLiquidez.VariacaoCaixaPassivos:F2}"));
                plist.Add(new ReportParameter("IndicadorLiquidezResgate", $"{risco.IndicadoresLiquidez.ResgatesCaptacoes30Dias:F2}"));
                plist.Add(new ReportParameter("IndicadorLiquidezVariacaoResgate", (risco.IndicadoresLiquidez.VariacaoResgatesCaptacoes > 0 ? "+" : "") + $"{risco.IndicadoresLiquidez.VariacaoResgatesCaptacoes:F2}"));
                plist.Add(new ReportParameter("IndicadorLiquidezTempoMedio", $"{risco.IndicadoresLiquidez.TempoMedioConversaoDias:F0} dias"));
                plist.Add(new ReportParameter("IndicadorLiquidezVariacaoTempoMedio", (risco.IndicadoresLiquidez.VariacaoTempoConversao > 0 ? "+" : "") + $"{risco.IndicadoresLiquidez.VariacaoTempoConversao:F1} dias"));

                var riscoIndicadoresLiquidezNeg = new RiscoIndicadoresLiquidezNegocio();
                // ToList materialises the history before it is attached, so the report gets a
                // concrete list.
                var liquidezHistorico = riscoIndicadoresLiquidezNeg.ObterHistorico(idCarteira, risco.DataBase).ToList();
                rv.LocalReport.DataSources.Add(new ReportDataSource("EvolucaoIndicadorLiquidez", liquidezHistorico));
            }
            else
            {
                plist.Add(new ReportParameter("IndicadorLiquidezCaixa", "-"));
                plist.Add(new ReportParameter("IndicadorLiquidezVariacaoCaixa", "-"));
                plist.Add(new ReportParameter("IndicadorLiquidezResgate", "-"));
                plist.Add(new ReportParameter("IndicadorLiquidezVariacaoResgate", "-"));
                plist.Add(new ReportParameter("IndicadorLiquidezTempoMedio", "-"));
                plist.Add(new ReportParameter("IndicadorLiquidezVariacaoTempoMedio", "-"));
                // The data source is still registered, with an empty list, so the report's
                // "EvolucaoIndicadorLiquidez" dataset is always defined.
                rv.LocalReport.DataSources.Add(new ReportDataSource("EvolucaoIndicadorLiquidez", new List<RiscoIndicadoresLiquidezHistorico>()));
            }

            // The credit rate and probability are shown with a "%" suffix and two decimals, with
            // the same positive-only "+" rule as the liquidity figures.
            if (risco.RiscoCredito != null)
            {
                // Indicador Risco de Crédito
                plist.Add(new ReportParameter("IndicadorRiscoCredTaxa", $"{risco.RiscoCredito.TaxaInadimplencia:F2}%"));
                plist.Add(new ReportParameter("IndicadorRiscoVariacaoCredTaxa", (risco.RiscoCredito.VariacaoInadimplencia > 0 ? "+" : "") + $"{risco.RiscoCredito.VariacaoInadimplencia:F2}%"));
                plist.Add(new ReportParameter("IndicadorRiscoCredProb", $"{risco.RiscoCredito.ProbabilidadeDefault:F2}%"));
                plist.Add(new ReportParameter("IndicadorRiscoVariacaoCredProb", (risco.RiscoCredito.VariacaoProbabilidadeDefault > 0 ? "+" : "") + $"{risco.RiscoCredito.VariacaoProbabilidadeDefault:F2}%"));

                // When DevedoresPrincipais is null, an empty list is supplied instead.
                rv.LocalReport.DataSources.Add(new ReportDataSource("DevedoresPrincipais", (risco.DevedoresPrincipais?.ToList() ?? new List<RiscoDevedoresPrincipais>())));

                // The credit history is attached only in this branch. Without credit data, both
                // the debtor and history sources become empty lists.
                var riscoCreditoNeg = new RiscoCreditoNegocio();
                var riscoHist = riscoCreditoNeg.ObterHistorico(idCarteira, risco.DataBase).ToList();
                rv.LocalReport.DataSources.Add(new ReportDataSource("RiscoCredito", riscoHist));
            }
            else
            {
                plist.Add(new ReportParameter("IndicadorRiscoCredTaxa", "-"));
                plist.Add(new ReportParameter("IndicadorRiscoVariacaoCredTaxa", "-"));
                plist.Add(new ReportParameter("IndicadorRiscoCredProb", "-"));
                plist.Add(new ReportParameter("IndicadorRiscoVariacaoCredProb", "-"));
                rv.LocalReport.DataSources.Add(new ReportDataSource("DevedoresPrincipais", new List<RiscoDevedoresPrincipais>()));
                rv.LocalReport.DataSources.Add(new ReportDataSource("RiscoCredito", new List<object>()));
            }

            // SinalValorDecimal supplies the leading sign for the two subordination percentages.
            // The chart rows come from MontarRiscoSubordinada, which also computes the senior
            // share.
            if (risco.Subordinacao != null)
            {
                // Subordinação
                plist.Add(new ReportParameter("SubordinacaoMezanino", $"{SinalValorDecimal(risco.Subordinacao.SubordinacaoMezanino)}{risco.Subordinacao.SubordinacaoMezanino:N2}%"));
                plist.Add(new ReportParameter("SubordinacaoSubordinada", $"{SinalValorDecimal(risco.Subordinacao.SubordinacaoSubordinada)}{risco.Subordinacao.SubordinacaoSubordinada:N2}%"));
                rv.LocalReport.DataSources.Add(new ReportDataSource("Subordinacao", MontarRiscoSubordinada(risco.Subordinacao)));
            }
            else
            {
                plist.Add(new ReportParameter("SubordinacaoMezanino", $"-"));
                plist.Add(new ReportParameter("SubordinacaoSubordinada", $"-"));
                rv.LocalReport.DataSources.Add(new ReportDataSource("Subordinacao", new List<RiscoSubordinadaDto>()));
            }

            // Gross and net return get a "%" suffix, while their variations are printed without
            // one.
            if (risco.TaxaRetorno != null)
            {
                // Taxa de retorno
                plist.Add(new ReportParameter("TaxaRetornoRentBruta", $"{risco.TaxaRetorno.RentabilidadeBruta:F2}%"));
                plist.Add(new ReportParameter("TaxaRetornoVariacaoRentBruta", (risco.TaxaRetorno.VariacaoRentabilidadeBruta > 0 ? "+" : "") + $"{risco.TaxaRetorno.VariacaoRentabilidadeBruta:F2}"));
                plist.Add(new ReportParameter("TaxaRetornoRentLiquida", $"{risco.TaxaRetorno.RentabilidadeLiquida:F2}%"));
                plist.Add(new ReportParameter("TaxaRetornoVariacaoRentLiquida", (risco.TaxaRetorno.VariacaoRentabilidadeLiquida > 0 ? "+" : "") + $"{risco.TaxaRetorno.VariacaoRentabilidadeLiquida:F2}"));
                plist.Add(new ReportParameter("TaxaRetornoBenchmark", $"{risco.TaxaRetorno.VsBenchmarkCDI:F0}%"));
                plist.Add(new ReportParameter("TaxaRetornoVariacaoBenchmark", (risco.TaxaRetorno.VariacaoBenchmark > 0 ? "+" : "") + $"{risco.TaxaRetorno.VariacaoBenchmark:F1} dias"));

                var riscoTaxaRetNeg = new RiscoTaxaRetornoNegocio();
                var rentHist = riscoTaxaRetNeg.ObterHistorico(idCarteira, risco.DataBase).ToList();

                rv.LocalReport.DataSources.Add(new ReportDataSource("TaxaRetorno", rentHist));
            }
            else
            {
                // The placeholders in this branch and the next two are " - " with surrounding
                // spaces, unlike the "-" used by the liquidity, credit and subordination sections.
                plist.Add(new ReportParameter("TaxaRetornoRentBruta", " - "));
                plist.Add(new ReportParameter("TaxaRetornoVariacaoRentBruta", " - "));
                plist.Add(new ReportParameter("TaxaRetornoRentLiquida", " - "));
                plist.Add(new ReportParameter("TaxaRetornoVariacaoRentLiquida", " - "));
                plist.Add(new ReportParameter("TaxaRetornoBenchmark", " - "));
                plist.Add(new ReportParameter("TaxaRetornoVariacaoBenchmark", " - "));
                rv.LocalReport.DataSources.Add(new ReportDataSource("TaxaRetorno", new List<RiscoTaxaRetornoHistorico>()));
            }

            // The gross and net results are divided by 1,000 and formatted with N0, so they appear
            // with group separators and no decimals.
            if (risco.GanhoPerda != null)
            {
                // Ganho/Perda
                plist.Add(new ReportParameter("GanhoPerdaResultadoBruto", $"{risco.GanhoPerda.ResultadoBruto / 1_000:N0}"));
                plist.Add(new ReportParameter("GanhoPerdaVariacaoResultadoBruto", (risco.GanhoPerda.VariacaoResultadoBruto > 0 ? "+" : "") + $"R${risco.GanhoPerda.VariacaoResultadoBruto:N2}"));
                plist.Add(new ReportParameter("GanhoPerdaResultadoLiquido", $"{risco.GanhoPerda.ResultadoLiquido / 1_000:N0}"));
                // The net change is shown with its sign, "+" for a rise and "-" for a fall.
                plist.Add(new ReportParameter("GanhoPerdaVariacaoResultadoLiquido", (risco.GanhoPerda.VariacaoResultadoLiquido < 0 ? "-" : risco.GanhoPerda.VariacaoResultadoLiquido > 0 ? "+" : "") + $"R${Math.Abs(risco.GanhoPerda.VariacaoResultadoLiquido):N0}"));
                plist.Add(new ReportParameter("GanhoPerdaPercentualSobrePatrimonio", $"{risco.GanhoPerda.PercentualSobrePatrimonio:F2}%"));
                plist.Add(new ReportParameter("GanhoPerdaVariacaoPercentualSobrePatrimonio", (risco.GanhoPerda.VariacaoPercentualPatrimonio > 0 ? "+" : "") + $"{risco.GanhoPerda.VariacaoPercentualPatrimonio:N2}"));

                var riscoGanhoPerdaNeg = new RiscoGanhoPerdaNegocio();
                var ganhoPerdaHist = riscoGanhoPerdaNeg.ObterHistorico(idCarteira, risco.DataBase).ToList();
                rv.LocalReport.DataSources.Add(new ReportDataSource("GanhoPerda", ganhoPerdaHist));
            }
            else
            {
                plist.Add(new ReportParameter("GanhoPerdaResultadoBruto", " - "));
                plist.Add(new ReportParameter("GanhoPerdaVariacaoResultadoBruto", " - "));
                plist.Add(new ReportParameter("GanhoPerdaResultadoLiquido", " - "));
                plist.Add(new ReportParameter("GanhoPerdaVariacaoResultadoLiquido", " - "));
                plist.Add(new ReportParameter("GanhoPerdaPercentualSobrePatrimonio", " - "));
                plist.Add(new ReportParameter("GanhoPerdaVariacaoPercentualSobrePatrimonio", " - "));
                rv.LocalReport.DataSources.Add(new ReportDataSource("GanhoPerda", new List<object>()));
            }

            // Weighted average term and financial duration are shown with two decimals, using the
            // same positive-only "+" rule.
            if (risco.PrazoMedio != null)
            {
                // Duration
                plist.Add(new ReportParameter("PrazoMedioPrazoMedioPonderado", $"{risco.PrazoMedio.PrazoMedioPonderado:F2}"));
                plist.Add(new ReportParameter("PrazoMedioVariacaoPrazoMedio", (risco.PrazoMedio.VariacaoPrazoMedio > 0 ? "+" : "") + $"{risco.PrazoMedio.VariacaoPrazoMedio:F2}"));
                plist.Add(new ReportParameter("PrazoMedioDurationFinanceira", $"{risco.PrazoMedio.DurationFinanceira:F2}"));
                plist.Add(new ReportParameter("PrazoMedioVariacaoDuration", (risco.PrazoMedio.VariacaoDuration > 0 ? "+" : "") + $"{risco.PrazoMedio.VariacaoDuration:F2}"));

                var riscoPrazoMedioNeg = new RiscoPrazoMedioNegocio();
                // Unlike the other histories, the duration history is looked up by the PrazoMedio
                // record's Guid rather than by the portfolio id.
                var durationHist = riscoPrazoMedioNeg.ObterHistorico(risco.PrazoMedio.Guid, risco.DataBase).ToList();
                rv.LocalReport.DataSources.Add(new ReportDataSource("PrazoMedio", durationHist));

                // The cumulative concentration goes under a name of its own, apart from the
                // "ConcentracaoVencimentos2" table of the bands after the fourth added below.
                var concVenc = riscoNeg.BuscaConcentracaoAC(idCarteira, dataBase);
                // This query receives the dataBase argument passed to the method, not
                // risco.DataBase, so the two dates must agree for the sections to line up.
                rv.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoVencimentosAC", concVenc));
            }
            else
            {
                plist.Add(new ReportParameter("PrazoMedioPrazoMedioPonderado", " - "));
                plist.Add(new ReportParameter("PrazoMedioVariacaoPrazoMedio", " - "));
                plist.Add(new ReportParameter("PrazoMedioDurationFinanceira", " - "));
                plist.Add(new ReportParameter("PrazoMedioVariacaoDuration", " - "));
                rv.LocalReport.DataSources.Add(new ReportDataSource("PrazoMedio", new List<RiscoPrazoMedioHistorico>()));
                rv.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoVencimentosAC", new List<RiscoConcentracaoVencimentos>()));
            }

            // Each maturity band becomes a description plus a percentage string, for example a
            // PercentualFaixa of 12.5 becomes "12.50%". A null band name becomes an empty
            // description.
            List<RiscoConcentracaoVencimentos> concentracao = risco.ConcentracaoVencimentos ?? new List<RiscoConcentracaoVencimentos>();
            List<ConcentracaoVencimentosDto> concentracaoVencimento = concentracao
                .Select(c => new ConcentracaoVencimentosDto
                {
                    Descricao = c.FaixaVencimento ?? "",
                    Valor = $"{c.PercentualFaixa:F2}%"
                })
                .ToList();
            // With no bands, the eight default bands with "-" values are used, so the report still
            // shows every band label.
            if (concentracaoVencimento != null && !concentracaoVencimento.Any())
                concentracaoVencimento = DefaultConcentracaoVencimentosDto();
            // Entries 0 to 7 are read by position for the sixteen ConcentracaoVenc parameters, so
            // the list is expected to hold at least eight bands. The default list holds exactly
            // eight.
            plist.Add(new ReportParameter("ConcentracaoVenc1", concentracaoVencimento[0].Descricao));
            plist.Add(new ReportParameter("ConcentracaoVenc2", concentracaoVencimento[1].Descricao));
            plist.Add(new ReportParameter("ConcentracaoVenc3", concentracaoVencimento[2].Descricao));
            plist.Add(new ReportParameter("ConcentracaoVenc4", concentracaoVencimento[3].Descricao));
            plist.Add(new ReportParameter("ConcentracaoVenc5", concentracaoVencimento[4].Descricao));
            plist.Add(new ReportParameter("ConcentracaoVenc6", concentracaoVencimento[5].Descricao));
            plist.Add(new ReportParameter("ConcentracaoVenc7", concentracaoVencimento[6].Descricao));
            plist.Add(new ReportParameter("ConcentracaoVenc8", concentracaoVencimento[7].Descricao));

            plist.Add(new ReportParameter("ConcentracaoVencValor1", concentracaoVencimento[0].Valor));
            plist.Add(new ReportParameter("ConcentracaoVencValor2", concentracaoVencimento[1].Valor));
            plist.Add(new ReportParameter("ConcentracaoVencValor3", concentracaoVencimento[2].Valor));
            plist.Add(new ReportParameter("ConcentracaoVencValor4", concentracaoVencimento[3].Valor));
            plist.Add(new ReportParameter("ConcentracaoVencValor5", concentracaoVencimento[4].Valor));
            plist.Add(new ReportParameter("ConcentracaoVencValor6", concentracaoVencimento[5].Valor));
            plist.Add(new ReportParameter("ConcentracaoVencValor7", concentracaoVencimento[6].Valor));
            plist.Add(new ReportParameter("ConcentracaoVencValor8", concentracaoVencimento[7].Valor));

            // The first four bands feed "ConcentracaoVencimentos" and all remaining bands feed
            // "ConcentracaoVencimentos2". With the eight default bands, each table gets four rows.
            rv.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoVencimentos", concentracaoVencimento.Take(4).ToList()));
            rv.LocalReport.DataSources.Add(new ReportDataSource("ConcentracaoVencimentos2", concentracaoVencimento.Skip(4).ToList()));

            // SetParameters applies the whole list in one call, after every data source has been
            // attached.
            rv.LocalReport.SetParameters(plist);

            // Export renders the prepared report into the MemoryStream returned to the caller.
            var report = Export(rv.LocalReport);

            // The local report is disposed once the rendered stream is in hand, and its path is
            // then cleared.
            rv.LocalReport.Dispose();

            rv.LocalReport.ReportPath = "";

            return report;
        }

        /// <summary>
        /// A fresh list is built on each call, so callers may change the returned entries without
        /// affecting later reports. The eight labels run in ascending maturity order, matching the
        /// positions read by MontarRiscoReport.
        /// </summary>
        private List<ConcentracaoVencimentosDto> DefaultConcentracaoVencimentosDto()
        {
            return new List<ConcentracaoVencimentosDto>
            {
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Até 15 dias"},
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Entre 16 até 30 dias"},
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Entre 31 até 60 dias"},
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Entre 61 até 90 dias"},
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Entre 91 até 180 dias"},
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Entre 181 até 365 dias"},
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Entre 366 até 720 dias"},
                new ConcentracaoVencimentosDto{Valor = "-", Descricao = "Acima de 721"}
            };
        }

        /// <summary>
        /// Returns "+" for a positive value, "-" for a negative value and an empty string for zero.
        /// For example, 3.2 gives "+" and -1 gives "-".
        /// </summary>
        private static string SinalValorDecimal(decimal valor)
        {
            if (valor == decimal.Zero)
                return string.Empty;

            return valor > decimal.Zero ? "+" : "-";
        }

        /// <summary>
        /// Builds the three subordination chart rows in the order Mezanino, senior quotas and
        /// Subordinada. Mezanino and Subordinada values are passed through unchanged.
        /// </summary>
        private static List<RiscoSubordinadaDto> MontarRiscoSubordinada(RiscoSubordinacao riscoSubordinacao)
        {
            // Decimal division by zero throws, so a zero total equity gives a 0% senior share
            // instead. For example, 600 in senior quotas over 1,000 total gives 60, shown as
            // "Cotas Seniores (60.0%)".
            var percentSeniores = riscoSubordinacao.PatrimonioTotal == decimal.Zero ?
                decimal.Zero :
                riscoSubordinacao.CotasSeniores / riscoSubordinacao.PatrimonioTotal * new decimal(100);

            var list = new List<RiscoSubordinadaDto>
            {
                new RiscoSubordinadaDto{Descricao = "Mezanino", Valor = riscoSubordinacao.SubordinacaoMezanino},
                new RiscoSubordinadaDto{Descricao = $"Cotas Seniores ({percentSeniores:F1}%)", Valor = percentSeniores},
                new RiscoSubordinadaDto{Descricao = "Subordinada", Valor = riscoSubordinacao.SubordinacaoSubordinada}
            };

            return list;
        }

        /// <summary>
        /// Concatenates the pages of the given PDFs into a new document, in argument order and page
        /// order, and returns it as a stream. The input streams are read here but not disposed.
        /// </summary>
        public static MemoryStream MergePdfs(params MemoryStream[] pdfStreams)
        {
            var outputDocument = new PdfDocument();

            foreach (var stream in pdfStreams)
            {
                // Null or empty streams are skipped, and seekable streams are rewound so a stream
                // that was just written can be read from its start.
                if (stream == null || stream.Length == 0) continue;
                if (stream.CanSeek) stream.Position = 0;

                // Import mode opens the source so that its pages can be added to a different
                // document.
                var inputDocument = PdfReader.Open(stream, PdfDocumentOpenMode.Import);

                for (int i = 0; i < inputDocument.PageCount; i++)
                {
                    outputDocument.AddPage(inputDocument.Pages[i]);
                }
            }

            var outputStream = new MemoryStream();
            // The false argument leaves the output stream open so it can be returned. It is then
            // rewound so the caller reads from the first byte.
            outputDocument.Save(outputStream, false);
            if (outputStream.CanSeek) outputStream.Position = 0;

            return outputStream;
        }

        /// <summary>
        /// The attribute requires consult permission on Conciliacao to reach this action.
        /// </summary>
        [RecAuthorize(nameof(CargaEnum.Conciliacao), PermissionType.Consult)]
        public ActionResult Conciliacao()
        {
            // ViewBag.Insert tells the view whether the user also holds include permission on
            // Conciliacao.
            ViewBag.Insert = Acesso.AcessoLiberado(nameof(CargaEnum.Conciliacao), PermissionType.Include);
            CargaVM model = GetCarga();
            return View(model);
        }
    }
}
