/*
 * Serves a portfolio dashboard and its risk panel. It offers POST endpoints that return JSON, plus
 * actions that produce PDF downloads. Most actions first turn a portfolio GUID into its numeric Id
 * through CarteiraNegocio, then pass the work to a business class, and report the outcome as an
 * anonymous object with a success flag and a message. The risk actions read stored risk data,
 * process it for one day or for a range of weekdays, and save display settings. The PDF actions
 * either render the "RiscoPDF" Razor view through iTextSharp, or use MergePdfs to join cover,
 * report and back-cover streams in a fixed order.
 */
using AtlasRec.Negocio.Helpers;
using AutoMapper;
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.IO;
using System.Linq;
using Microsoft.Reporting.WebForms;
using ALROREN.Model.ViewModels;
using iTextSharp.text.pdf;
using System.Web.Hosting;
using System.Xml.Serialization;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController:BaseController
    {
        /// <summary>
        /// Checks that a position exists, then makes sure each dashboard block has stored data for
        /// that date. Any block whose listing comes back missing is processed now. The listings are
        /// used only as existence checks and are not returned to the caller.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaExistePosicao(string idCarteira, DateTime data)
        {
            // A resolved Id of -1 makes every block below use its date-only listing and the
            // day-only message. Processar still receives -1 as the portfolio Id.
            var carteiraId = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira).Id;
            var existePosicao = new PosicaoNegocio().ConsultaExistePosicao(carteiraId, data);
            // With no position, the method stops here, so no block is processed for a date without
            // data.
            if (!existePosicao)
            {
                return Json(new
                {
                    retorno = existePosicao,
                    mensagem = carteiraId == -1 ? "Não existe posição para esse dia informado." : "Não existe posição para esse dia e carteira informados."
                });
            }

            // The initial panels and the rate panels are checked only for null, while the
            // list-based blocks below also count an empty result as missing.
            var resultadoQuadroInicial = carteiraId == -1 ? new DashBoardQuadrosIniciasNegocio().ListarPorData(data) : new DashBoardQuadrosIniciasNegocio().ListarPorIdCarteiraData(carteiraId, data);
            if (resultadoQuadroInicial == null)
            {
                new DashBoardQuadrosIniciasNegocio().Processar(carteiraId, data);
            }

            var resultadoGraficoEvolucao12Meses = carteiraId == -1 ? new DashBoardGrafico12MesesNegocio().ListarPorData(data) : new DashBoardGrafico12MesesNegocio().ListarPorIdCarteiraData(carteiraId, data);
            if (resultadoGraficoEvolucao12Meses == null || !resultadoGraficoEvolucao12Meses.Any())
            {
                new DashBoardGrafico12MesesNegocio().Processar(carteiraId, data);
            }

            // Despite the variable name, this checks evolution-chart entries of kind
            // PainelGraficosEnum.Inadimplemcia. One Processar call on that business class then
            // rebuilds the evolution data whenever these entries are absent.
            var resultadoGraficoLiquidezFuturo = carteiraId == -1 ? new DashBoardGraficoEvolucaoNegocio().ListarPorData(data, (int)PainelGraficosEnum.Inadimplemcia) : new DashBoardGraficoEvolucaoNegocio().ListarPorIdCarteiraData(carteiraId, data, (int)PainelGraficosEnum.Inadimplemcia);
            if (resultadoGraficoLiquidezFuturo == null || !resultadoGraficoLiquidezFuturo.Any())
            {
                new DashBoardGraficoEvolucaoNegocio().Processar(carteiraId, data);
            }

            var resultadoLiquidezFuturo = carteiraId == -1 ? new DashBoardLiquidezFuturoNegocio().ListarPorData(data) : new DashBoardLiquidezFuturoNegocio().ListarPorIdCarteiraData(carteiraId, data);
            if (resultadoLiquidezFuturo == null || !resultadoLiquidezFuturo.Any())
            {
                new DashBoardLiquidezFuturoNegocio().Processar(carteiraId, data);
            }

            // The concentration listing is filtered with the literal 1 in both branches, and the
            // same filter is used to decide whether processing is needed.
            var resultadoQuadroConcentracao = carteiraId == -1 ? new DashBoardQuadroConcentracaoNegocio().ListarPorData(data, 1) : new DashBoardQuadroConcentracaoNegocio().ListarPorIdCarteiraData(carteiraId, data, 1);
            if (resultadoQuadroConcentracao == null || !resultadoQuadroConcentracao.Any())
            {
                new DashBoardQuadroConcentracaoNegocio().Processar(carteiraId, data);
            }

            var resultadoQuadrosTaxasReceita = carteiraId == -1 ? new DashBoardQuadrosTaxasReceitaNegocio().ListarPorData(data) : new DashBoardQuadrosTaxasReceitaNegocio().ListarPorIdCarteiraData(carteiraId, data);
            if (resultadoQuadrosTaxasReceita == null)
            {
                new DashBoardQuadrosTaxasReceitaNegocio().Processar(carteiraId, data);
            }
            var resultadoGraficoDonutCDI = carteiraId == -1 ? new DashBoardGraficoTipoTituloNegocio().ListarPorData(data) : new DashBoardGraficoTipoTituloNegocio().ListarPorIdCarteiraData(carteiraId, data);
            if (resultadoGraficoDonutCDI == null || !resultadoGraficoDonutCDI.Any())
            {
                new DashBoardGraficoTipoTituloNegocio().Processar(carteiraId, data);
            }

            // The success path reuses the same message text as the failure path, so callers should
            // rely on retorno rather than mensagem.
            return Json(new
            {
                retorno = true,
                mensagem = carteiraId == -1 ? "Não existe posição para esse dia informado." : "Não existe posição para esse dia e carteira informados."
            });
        }

        /// <summary>
        /// Saves a free-text comment for a portfolio and date. It is an upsert: one stored summary
        /// per portfolio Id string and date.
        /// </summary>
        [HttpPost]
        public JsonResult InserirComentario(string portfolio, DateTime data, string comentario)
        {
            // The GUID lookup runs before the try block, so an exception here is not turned into
            // the success=false JSON reply. The parameter is overwritten with the Id as text,
            // because summaries are keyed by that string.
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();

            try
            {
                using (ResumoPortfolioNegocio resumoPortfolioNegocio = new ResumoPortfolioNegocio())
                {
                    // This new record is only used on the create branch. On the update branch only
                    // the Descricao of the existing row changes, so its other fields stay as
                    // stored.
                    var resumoCarteira = new ResumoPortfolio
                    {
                        DataResumo = data,
                        Descricao = comentario,
                        PortFolio = portfolio
                    };

                    // Looking up by portfolio and date decides between update and create. Calling
                    // twice with the same pair therefore leaves one record holding the latest
                    // comment.
                    var ResumoCarteiraExiste = resumoPortfolioNegocio.GetCarteiraByPortfolioData(portfolio, data);

                    if (ResumoCarteiraExiste != null)
                    {
                        ResumoCarteiraExiste.Descricao = comentario;
                        resumoPortfolioNegocio.Atualizar(ResumoCarteiraExiste);
                    }
                    else
                    {
                       resumoPortfolioNegocio.Criar(resumoCarteira);
                    }

                    
                }
                return Json(new { success = true });
            }
            catch (Exception ex)
            {
                // Any exception from the business layer comes back to the client as its Message
                // text with success=false.
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// Saves which blocks the dashboard report shows. Each checkbox value from the form becomes
        /// an integer flag.
        /// </summary>
        [HttpPost]
        public JsonResult AtualizarConfiguracao(
            
            bool   direitosCreditorios, 
            bool   direitosCreditoriosVencer, 
            bool   vencidosNaoPagos, 
            bool   pdd, 
            bool   patrimonio, 
            bool   evolucao12Meses,
            bool   fluxoLiquidezFuturo,
            bool   graficoInadimplencia,
            bool   graficoEvolucaoPdd,
            bool   quadroTaxas,
            bool   concentracaoPortfolios,
            bool   concentracaoCedente,
            bool   concentracaoSacado,
            bool   concentracaoTipoRecebivel,
            bool   maioresPortfolios,
            bool   maioresCedente,
            bool   maioresSacados,
            bool   graficoMinimoDC,
            bool   graficoMaximoPdd,
            int    idConfiguracao,
            string guidConfiguracao)
        {
            try
            {
                // Each boolean maps to 1 or 0, because the model stores these display switches as
                // integers. An empty GUID gets a fresh one. A malformed GUID makes Guid.Parse
                // throw FormatException, which the catch below turns into success=false.
                var configuracao = new ConfiguracaoRelatorio
                {
                    ExibirDireitosCreditorios             = direitosCreditorios ? 1 : 0,
                    ExibirDireitosCreditoriosVencer       = direitosCreditoriosVencer ? 1 : 0,
                    ExibirVencidosNaoPagos                = vencidosNaoPagos ? 1 : 0,
                    ExibirPdd                             = pdd ? 1 : 0,
                    ExibirPatrimonio                      = patrimonio ? 1 : 0,
                    Exibir12Meses                         = evolucao12Meses ? 1 : 0,
                    ExibirFluxoLiquidezFuturo             = fluxoLiquidezFuturo ? 1 : 0,
                    ExibirEvolucaoInadimplecia            = graficoInadimplencia ? 1 : 0,
                    ExibirEvolucaoPDD                     = graficoEvolucaoPdd ? 1 : 0,
                    ExibirQuadroTaxas                     = quadroTaxas ? 1 : 0,
                    ExibirConcentracaoPortfolio           = concentracaoPortfolios ? 1 : 0,
                    ExibirConcentracaoCedente             = concentracaoCedente ? 1 : 0,
                    ExibirConcentracaoSacado              = concentracaoSacado ? 1 : 0,
                    ExibirConcentracaoTipoRecebivel       = concentracaoTipoRecebivel ? 1 : 0,
                    ExibirGrafico10MaioresPortfolios      = maioresPortfolios ? 1 : 0,
                    ExibirGrafico10MaioresCedentes        = maioresCedente ? 1 : 0,
                    ExibirGrafico10MaioresSacados         = maioresSacados ? 1 : 0,
                    ExibirGraficoMinimoDC                 = graficoMinimoDC ? 1 : 0,
                    ExibirGraficoMaximoPdd                = graficoMaximoPdd ? 1 : 0,
                    Id                                    = idConfiguracao,
                    Guid                                  = string.IsNullOrEmpty(guidConfiguracao) ? Guid.NewGuid() : Guid.Parse(guidConfiguracao)


                };
                
                using (ConfiguracaoRelatorioNegocio configuracaoRelatorioNegocio = new ConfiguracaoRelatorioNegocio())
                {
                    // Id 0 marks a new configuration and any other Id means an update. For
                    // example, a form posted with idConfiguracao=0 and an empty GUID creates a
                    // record under a newly generated GUID.
                    if (configuracao.Id != 0)
                        configuracaoRelatorioNegocio.Atualizar(configuracao);
                    else
                        configuracaoRelatorioNegocio.Criar(configuracao);
                }

                return Json(new { success = true });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// Returns the latest position date across all portfolios. The same value is formatted
        /// twice, once through ConvertDateSql and once through ConvertBrazilDate, so the client can
        /// both send and display it.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaUltimaDataProcessada()
        {
            var resultado = new PosicaoNegocio().ConsultaUltimoDiaPosicaoTodasCarteiras();

            return Json(new { dataUltimoProcessamento = resultado.ConvertDateSql(), dataFormatada= resultado.ConvertBrazilDate() });
        }

        /// <summary>
        /// Returns the stored risk data for one portfolio and base date, plus a debug object that
        /// says which risk sections came back filled.
        /// </summary>
        [HttpPost]
        [RecAuthorize("DashBoardRisco", PermissionType.Visualizar)]
        public JsonResult ConsultaDadosRisco(string idCarteira, string dataBase)
        {
            try
            {
                
                DateTime dataConvertida;
                // The exact yyyy-MM-dd form is tried first with the invariant culture. Only if
                // that fails is a culture-dependent TryParse tried. A string that neither accepts
                // ends the request with "Data base inválida".
                if (!DateTime.TryParseExact(dataBase, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, 
                    System.Globalization.DateTimeStyles.None, out dataConvertida))
                {
                    
                    if (!DateTime.TryParse(dataBase, out dataConvertida))
                    {
                        return Json(new { success = false, message = "Data base inválida" });
                    }
                }

                
                // The date is validated before the GUID, so a request with both values bad reports
                // the date problem.
                if (string.IsNullOrEmpty(idCarteira))
                {
                    return Json(new { success = false, message = "GUID da carteira não informado" });
                }

                var carteiraNegocio = new CarteiraNegocio();
                var carteira = carteiraNegocio.ConsultaCarteiraPorGuidCompleto(idCarteira);
                
                // This is the only action here that checks the lookup result for null. It returns
                // a message that includes the GUID it was given.
                if (carteira == null)
                {
                    return Json(new { success = false, message = $"Carteira não encontrada para GUID: {idCarteira}" });
                }

                int carteiraId = carteira.Id;

                using (var riscoNegocio = new RiscoNegocio())
                {
                    var resultado = riscoNegocio.ObterDadosRisco(carteiraId, dataConvertida);
                    
                    // The null-conditional checks let the debug flags come out false, rather than
                    // throw, when ObterDadosRisco returns null. The date is also echoed back as
                    // dd-MM-yyyy for display.
                    return Json(new { 
                        success = true, 
                        data = resultado,
                        dataBaseFormatada = dataConvertida.ToString("dd-MM-yyyy"),
                        debug = new
                        {
                            carteiraId = carteiraId,
                            carteiraNome = carteira.Nome,
                            dataBase = dataConvertida.ToString("yyyy-MM-dd"),
                            temDadosRisco = resultado?.IndicadoresLiquidez != null,
                            temRiscoCredito = resultado?.RiscoCredito != null,
                            temSubordinacao = resultado?.Subordinacao != null
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // On failure the reply carries the stack trace and the inner exception message as
                // well as the error message.
                return Json(new { 
                    success = false, 
                    message = ex.Message, 
                    stackTrace = ex.StackTrace,
                    erro = ex.InnerException?.Message
                });
            }
        }

        /// <summary>
        /// Runs the full risk processing for one portfolio and date, as bound by MVC model binding,
        /// and reports only success or the exception message.
        /// </summary>
        [HttpPost]
        [RecAuthorize("DashBoardRisco", PermissionType.Visualizar)]
        public JsonResult ProcessarDadosRisco(string idCarteira, DateTime dataBase)
        {
            try
            {
                var carteiraId = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira).Id;

                using (var riscoNegocio = new RiscoNegocio())
                {
                    riscoNegocio.ProcessarTodosDadosRisco(carteiraId, dataBase);
                    
                    return Json(new { success = true, message = "Dados de risco processados com sucesso!" });
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        [HttpPost]
        [RecAuthorize("DashBoardRisco", PermissionType.Visualizar)]
        public JsonResult ConsultaUltimaDataRisco(string idCarteira)
        {
            try
            {
                // Returns the last processed risk date as yyyy-MM-dd.
                var carteiraId = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira).Id;

                using (var riscoNegocio = new RiscoNegocio())
                {
                    var ultimaData = riscoNegocio.ObterUltimaDataProcessada(carteiraId);
                    
                    return Json(new { 
                        success = true, 
                        dataBase = ultimaData.ToString("yyyy-MM-dd")
                    });
                }
            }
            catch (Exception ex)
            {
                // On failure the client still gets today's date in dataBase, together with
                // success=false, so it has a date to fall back on.
                return Json(new { 
                    success = false, 
                    message = ex.Message, 
                    dataBase = DateTime.Today.ToString("yyyy-MM-dd")
                });
            }
        }

        /// <summary>
        /// Processes risk data for every weekday from dataInicio to dataFim, both ends included,
        /// after checking the range against the portfolio's last position date.
        /// </summary>
        [HttpPost]
        [RecAuthorize("DashBoardRisco", PermissionType.Visualizar)]
        public JsonResult ProcessarDadosRiscoPeriodo(string idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            try
            {
                var carteira = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira);
                var carteiraId = carteira.Id;
                
                // Both ends are compared with DataPosicao, so no day after the last available
                // position is processed. The start is not compared with the end: if dataInicio is
                // after dataFim the loop never runs and the reply reports 0 days processed.
                if (carteira.DataPosicao < dataInicio)
                {
                    return Json(new { success = false, message = "A data início do período não pode ser maior que a data da última posição disponível da carteira." });
                }

                if (carteira.DataPosicao < dataFim)
                {
                    return Json(new { success = false, message = "A data fim do período não pode ser maior que a data da última posição disponível da carteira." });
                }

                using (var riscoNegocio = new RiscoNegocio())
                {
                    var dataAtual = dataInicio;
                    int diasProcessados = 0;

                    // The dates are stepped one day at a time with AddDays, which keeps any time
                    // part, so dataFim is included when the time parts match.
                    while (dataAtual <= dataFim)
                    {
                        // Saturdays and Sundays are skipped and not counted. For example, a
                        // Friday-to-Monday range calls ProcessarTodosDadosRisco twice and reports
                        // 2 days. An exception on any day stops the loop, and days already
                        // processed stay processed.
                        if (dataAtual.DayOfWeek != DayOfWeek.Saturday && dataAtual.DayOfWeek != DayOfWeek.Sunday)
                        {
                            riscoNegocio.ProcessarTodosDadosRisco(carteiraId, dataAtual);
                            diasProcessados++;
                        }
                        
                        dataAtual = dataAtual.AddDays(1);
                    }

                    return Json(new { 
                        success = true, 
                        message = $"Processamento concluído com sucesso! {diasProcessados} dias processados.",
                        diasProcessados = diasProcessados,
                        periodo = new {
                            inicio = dataInicio.ToString("dd/MM/yyyy"),
                            fim = dataFim.ToString("dd/MM/yyyy")
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message, stackTrace = ex.StackTrace });
            }
        }

        /// <summary>
        /// Saves which risk sections are shown. It follows the same 1/0 flag mapping, new-GUID rule
        /// and Id-0-means-create rule as AtualizarConfiguracao.
        /// </summary>
        [HttpPost]
        [RecAuthorize("DashBoardRisco", PermissionType.Visualizar)]
        public JsonResult AtualizarConfiguracaoRisco(
            bool indicadoresLiquidez,
            bool riscoCredito,
            bool subordinacao,
            bool taxaRetorno,
            bool ganhoPerda,
            bool prazoMedio,
            int idConfiguracao,
            string guidConfiguracao)
        {
            try
            {
                var configuracao = new ConfiguracaoRisco
                {
                    ExibirIndicadoresLiquidez = indicadoresLiquidez ? 1 : 0,
                    ExibirRiscoCredito = riscoCredito ? 1 : 0,
                    ExibirSubordinacao = subordinacao ? 1 : 0,
                    ExibirTaxaRetorno = taxaRetorno ? 1 : 0,
                    ExibirGanhoPerda = ganhoPerda ? 1 : 0,
                    ExibirPrazoMedio = prazoMedio ? 1 : 0,
                    Id = idConfiguracao,
                    Guid = string.IsNullOrEmpty(guidConfiguracao) ? Guid.NewGuid() : Guid.Parse(guidConfiguracao)
                };
                
                using (ConfiguracaoRiscoNegocio configuracaoRiscoNegocio = new ConfiguracaoRiscoNegocio())
                {
                    if (configuracao.Id != 0)
                        configuracaoRiscoNegocio.Atualizar(configuracao);
                    else
                        configuracaoRiscoNegocio.Criar(configuracao);
                }

                return Json(new { success = true, message = "Configurações salvas com sucesso!" });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// Builds a PDF risk sheet for one portfolio and date and returns it as a file download. It
        /// fails with 403 when the user may not see that portfolio.
        /// </summary>
        [HttpPost]
        [RecAuthorize("DashBoardRisco", PermissionType.Visualizar)]
        public ActionResult GerarPDFRisco(string idCarteira, string dataBase)
        {
            try
            {
                DateTime dataConvertida;
                if (!DateTime.TryParseExact(dataBase, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, 
                    System.Globalization.DateTimeStyles.None, out dataConvertida))
                {
                    
                    // Unlike ConsultaDadosRisco, an unparseable date does not fail the request;
                    // the sheet is built for today instead.
                    if (!DateTime.TryParse(dataBase, out dataConvertida))
                    {
                        dataConvertida = DateTime.Today;
                    }
                }
                
                var carteiraId = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira).Id;
                var nomeCarteira = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(idCarteira).Nome;
                // Users for whom UsuarioSat() is true skip the check. Every other user must have
                // this portfolio Id among the Ids returned for their user Id.
                if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(carteiraId))
                    return new HttpStatusCodeResult(403, "Carteira não autorizada.");

                using (var riscoNegocio = new RiscoNegocio())
                {
                    
                    var resultado = riscoNegocio.ObterDadosRisco(carteiraId, dataConvertida);

                    
                    // The view is rendered with a null model, so it receives its data only through
                    // these ViewBag entries. They must be set before RenderRazorViewToString is
                    // called.
                    ViewBag.DadosRisco = resultado;
                    ViewBag.NomeCarteira = nomeCarteira;
                    ViewBag.DataBase = dataConvertida.ToString("dd/MM/yyyy");
                    ViewBag.DataGeracao = DateTime.Now.ToString("dd/MM/yyyy HH:mm");

                    var htmlContent = RenderRazorViewToString("RiscoPDF", null);

                    byte[] pdfBytes;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        
                        // A4 page with 20-point margins on each side. The writer is attached to
                        // the memory stream before Open so that everything added afterwards goes
                        // into it.
                        var document = new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 20, 20, 20, 20);
                        var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, ms);

                        document.Open();
                        
                        // If HtmlWorker throws on the rendered HTML, AdicionarConteudoPDF adds the
                        // risk content to the same document directly, so the download still has
                        // content.
                        try
                        {
                            using (var reader = new StringReader(htmlContent))
                            {
                                var htmlWorker = new iTextSharp.text.html.simpleparser.HtmlWorker(document);
                                htmlWorker.Parse(reader);
                            }
                        }
                        catch
                        {
                            
                            AdicionarConteudoPDF(document, resultado, nomeCarteira, dataConvertida);
                        }

                        // The document is closed before ToArray so the PDF is completed in the
                        // stream. MemoryStream.ToArray still works after the stream is closed.
                        document.Close();
                        pdfBytes = ms.ToArray();
                    }

                    // The file name joins the portfolio name and the base date as yyyyMMdd.
                    string nomeArquivo = $"Lamina_Risco_{nomeCarteira}_{dataConvertida:yyyyMMdd}.pdf";
                    
                    return File(pdfBytes, "application/pdf", nomeArquivo);
                }
            }
            catch (Exception ex)
            {
                // Errors come back as JSON rather than a file, so the client must check the
                // content type of the response.
                return Json(new { success = false, message = ex.Message });
            }
        }

        /// <summary>
        /// Builds a combined PDF containing the portfolio summary, the risk report, or both,
        /// between a cover and a back cover.
        /// </summary>
        public ActionResult GerarRelatorioBook(string idCarteira, DateTime dataBase, bool resumoCarteira, bool risco)
        {
            MemoryStream riscoReport = null;
            MemoryStream resumoReport = null;

            if (risco)
                riscoReport = MontarRiscoReport(idCarteira, dataBase);

            if (resumoCarteira)
                resumoReport = MontarReportPortfolio(dataBase, idCarteira);

            // With neither option selected the action answers 400 and reads no cover files.
            if (riscoReport == null && resumoReport == null)
                return new HttpStatusCodeResult(400, "Nenhum relatório selecionado para geração.");

            MemoryStream capa = BuscarCapa();
            MemoryStream contraCapa = BuscarContraCapa();
            // The merge order is fixed: cover, summary, risk, back cover. When only one report was
            // requested, the other slot in the array is null.
            MemoryStream final = MergePdfs(new[] { capa, resumoReport, riscoReport, contraCapa });

            FileStreamResult fileResult = new FileStreamResult(final, "application/pdf");
            // The download name uses the portfolio GUID rather than its name.
            fileResult.FileDownloadName = $"Book_{idCarteira}.pdf";

            return fileResult;
        }
        /// <summary>
        /// Loads the cover PDF for the current deployment into memory. The name comes from the
        /// ApplicationIIS setting, or "URBANO" when that setting is missing.
        /// </summary>
        public MemoryStream BuscarCapa()
        {
            string application = AppSettingsProvider.Get("ApplicationIIS") != null ? AppSettingsProvider.Get("ApplicationIIS") : "URBANO";
            string pastaFisica = HostingEnvironment.MapPath("~/Content/Risco/" + application + "_Capa.pdf");
            MemoryStream novoMs = new MemoryStream();
            // FileMode.Open throws FileNotFoundException if no cover exists for that application
            // name. Copying into memory lets the file handle be released at once.
            using (FileStream fs = new FileStream(pastaFisica, FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(novoMs);
            }
            
            // Rewinding to 0 is needed because CopyTo leaves the position at the end, and a reader
            // would otherwise see an empty stream.
            novoMs.Position = 0;
            return novoMs;
        }

        /// <summary>
        /// Same as BuscarCapa, but loads the file ending in _ContraCapa.pdf.
        /// </summary>
        public MemoryStream BuscarContraCapa()
        {
            string application = AppSettingsProvider.Get("ApplicationIIS") != null ? AppSettingsProvider.Get("ApplicationIIS") : "URBANO";
            string pastaFisica = HostingEnvironment.MapPath("~/Content/Risco/" + application + "_ContraCapa.pdf");
            MemoryStream novoMs = new MemoryStream();
            using (FileStream fs = new FileStream(pastaFisica, FileMode.Open, FileAccess.Read))
            {
                fs.CopyTo(novoMs);
            }

            novoMs.Position = 0;
            return novoMs;
        }

        /// <summary>
        /// Builds the risk report between the cover and the back cover, with no summary, and
        /// downloads it under the fixed name Risco.pdf. FileStreamResult disposes the merged stream
        /// after writing it to the response.
        /// </summary>
        public FileResult RelatorioRiscoReport(string guidCarteira, DateTime dataBase)
        {
            MemoryStream riscoMs = MontarRiscoReport(guidCarteira, dataBase);
            MemoryStream capa = BuscarCapa();
            MemoryStream contraCapa = BuscarContraCapa();
            MemoryStream final = MergePdfs(new[] { capa, riscoMs, contraCapa });
            FileStreamResult fileResult = new FileStreamResult(final, "application/pdf");
            fileResult.FileDownloadName = "Risco.pdf";
            return fileResult;
        }
    }
}
