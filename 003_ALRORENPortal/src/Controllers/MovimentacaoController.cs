/*
 * Serves a screen that queries calculated and written-off position data for one carteira, limited
 * to the carteiras the current user may access, and builds CSV, Excel and PDF exports of it.
 * Exports take two requests. A Chamar* action stores the filter in a static in-memory list under a
 * new GUID and returns that GUID. A later request passes the GUID back, reads the filter, builds
 * the file and removes the entry. The CSV variant runs on a background task and saves its progress
 * and bytes in a persisted control record, which DownloadCsv later fetches by guid.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using Microsoft.Reporting.WebForms;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Hosting;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace ALROREN.Portal.Controllers
{
    public class MovimentacaoController : BaseController
    {
        /// <summary>
        /// Shared by every controller instance and request, so each read, add and removal is
        /// wrapped in a lock on the list itself. Entries live only in this process's memory between
        /// the Chamar* call and the export call that consumes them.
        /// </summary>
        private static List<ExportarMovimentacao> _listaExportacaoCalculada = new List<ExportarMovimentacao>();


        [RecAuthorize("ConsultaMovimentacao", PermissionType.R)]
        public ActionResult Index()
        {
            // The page opens with today's date and an empty grid; rows are loaded later through
            // the POST query actions.
            var view = new FiltroDadosCalculadosModel()
            {
                Dados = new List<DadosPosicaoCalculadaVM>(),
                Data = DateTime.Now,
            };
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                view.Carteiras = carteiraNegocio.ListarCarteirasCombo();

                // Users for whom UsuarioSat is true see every carteira. Anyone else sees only the
                // ids returned for their user id, the same rule CarteiraLiberada applies to query
                // and export requests.
                if (!UsuarioSat())
                {
                    var usuarioCarteiraNegocio = new UsuarioCarteiraNegocio();
                    var carteirasLiberadas = usuarioCarteiraNegocio.ConsultaCarteirasUsuario(GetUsuario().Id);
                    view.Carteiras = view.Carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }

                ViewBag.Carteiras = view.Carteiras;
            }


            ViewBag.UsuarioExterno = IsUsuarioExterno();

            // Fills ViewBag.TipoBaixa, which the view reads alongside the carteira list.
            SetCollections();
            return View(view);
        }
        [HttpPost]
        public JsonResult ConsultaUltimoDiaPosicao(int idCarteira)
        {
            var posicaoNegocio = new PosicaoNegocio();
            var data = posicaoNegocio.ConsultaUltimoDiaPosicao(idCarteira);

            // The date is sent as yyyy-MM-dd text instead of a serialized DateTime.
            return Json(new
            {
                Data = data.ToString("yyyy-MM-dd")
            });
        }

        [HttpPost]
        public JsonResult ConsultaExistePosicao(int idCarteira, DateTime data)
        {
            var posicaoNegocio = new PosicaoNegocio();
            var existePosicao = posicaoNegocio.ConsultaExistePosicao(idCarteira, data);

            // The flag is sent as the strings "SIM" or "NAO", not as a JSON boolean.
            return Json(new
            {
                ExistePosicao = existePosicao ? "SIM" : "NAO"
            });
        }

        [RecAuthorize("ConsultaMovimentacao", PermissionType.A)]
        public ActionResult ModalEdicaoMotivoBC(int id)
        {
            var dadosRecCalculadoBaixadosNegocio = new DadosRecCalculadoBaixadosNegocio();
            var registro = dadosRecCalculadoBaixadosNegocio.ListarPorId(id);
            // Supplies the labels from MotivoPerdaBC so the modal can list the loss-reason options
            // for the record being edited.
            ViewBag.MotivoPerdaBC = MotivoPerdaBC();
            ViewBag.Id = id;

            return PartialView("ModalEdicaoMotivoBC", registro);
        }

        [RecAuthorize("ConsultaMovimentacao", PermissionType.R)]
        [HttpPost]
        public ActionResult ConsultaDadosPosicaoBaixados(FiltroDadosCalculadosModel filtro)
        {
            try
            {
                // Insert permission is checked against "ConsultaDadosCalculados", a different key
                // from the "ConsultaMovimentacao" key in this action's attribute.
                ViewBag.Insert = Acesso.AcessoLiberado("ConsultaDadosCalculados", Atlas.Rec.Utils.PermissionType.A);
                ViewBag.UsuarioExterno = IsUsuarioExterno();

                // Both the denial and the catch below return JSON, while success returns an HTML
                // partial, so the caller has to handle either response type.
                if (!CarteiraLiberada(filtro.IdCarteira))
                    return Json(new { Success = false, Message = "Acesso negado à carteira." });

                // Passing false makes the helper count the rows first, so large results are capped
                // at 5000 for the grid.
                return PartialView("GridPosicaoCalculadaBaixados", ConsultaInfoCalculadaBaixados(filtro, false));


            }
            catch (Exception ex)
            {
                return Json(new { Success = false, Message = ex.Message });
            }
        }


        /// <summary>
        /// The limit argument becomes 5000 only when the counted total exceeds 5000, for example
        /// 7200 rows gives 5000. A total of 300 gives 0, and exports always pass 0 because counting
        /// is skipped when exportacao is true.
        /// </summary>
        private List<DadosPosicaoCalculadaBaixadaVM> ConsultaInfoCalculadaBaixados(FiltroDadosCalculadosModel filtro, bool exportacao = true)
        {
            var carteiraNegocio = new CarteiraNegocio();
            var dadosCarteira = carteiraNegocio.GetCarteiraById(filtro.IdCarteira);
            var quantidade = exportacao ? 0 : ObtemQuantidadeDadosPosicao(filtro);
            var posicaoNegocio = new PosicaoNegocio();
            var resultado = posicaoNegocio.ConsultarPosicaoCalculadaBaixados(filtro, quantidade > 5000 ? 5000 : 0);

            return resultado.Select(info => new DadosPosicaoCalculadaBaixadaVM().Factory(info, dadosCarteira)).ToList();
        }

        [HttpPost]
        public JsonResult ConsultaQuantidadeDadosPosicao(FiltroDadosCalculadosModel filtro)
        {
            // ExibirAviso uses the same 5000 threshold as the grid cap, so the page can warn
            // before the grid truncates.
            return Json(new
            {
                ExibirAviso = ObtemQuantidadeDadosPosicao(filtro) > 5000
            });
        }

        private int ObtemQuantidadeDadosPosicao(FiltroDadosCalculadosModel filtro)
        {
            var posicaoNegocio = new PosicaoNegocio();
            var resposta = posicaoNegocio.ConsultarPosicaoCalculadaBaixadosQtdTotal(filtro);

            // The count comes from TotalRegistros on the first returned row; an empty response
            // counts as 0.
            return (resposta.Any()) ? resposta.FirstOrDefault().TotalRegistros : 0;
        }

        private List<dynamic> ConsultaInfoCalculadaCsv(FiltroDadosCalculadosModel filtro)
        {
            var posicaoNegocio = new PosicaoNegocio();
            // Rows are asked for with a limit of 1000000. MontarArquivoCsv casts each returned
            // element to string[], so every row must have that runtime type.
            return posicaoNegocio.ConsultarPosicaoCalculadaCsv(filtro, 1000000);
        }

        /// <summary>
        /// Unlike ConsultaInfoCalculadaBaixados, this passes the actual count clamped to 5000: a
        /// total of 7200 becomes 5000 and a total of 300 stays 300. When IdCarteira is 0 no query
        /// runs and Dados keeps the model's default.
        /// </summary>
        private FiltroDadosCalculadosModel ConsultaInfoCalculada(FiltroDadosCalculadosModel filtro)
        {
            var posicaoNegocio = new PosicaoNegocio();

            var view = new FiltroDadosCalculadosModel();

            if (filtro.IdCarteira != 0)
            {
                var carteiraNegocio = new CarteiraNegocio();
                var dadosCarteira = carteiraNegocio.GetCarteiraById(filtro.IdCarteira);

                var resposta = posicaoNegocio.ConsultarPosicaoQtdTotal(filtro);
                var quantidade = 0;
                if (resposta.Any())
                {
                    var qtd = resposta.FirstOrDefault().TotalRegistros;
                    quantidade = qtd;
                    if(qtd > 5000)
                        quantidade = 5000;
                }

                var resultado = posicaoNegocio.ConsultarPosicaoCalculada(filtro, quantidade);

                var itens = resultado.Select(item => new DadosPosicaoCalculadaVM().Factory(item, dadosCarteira)).ToList();
                view.Dados = itens;
            }
            else
                view.Carteiras = new List<CarteiraModel>();


            // The carteira list is rebuilt here in every case, with the same UsuarioSat filtering
            // as Index.
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                view.Carteiras = carteiraNegocio.ListarCarteirasCombo();

                if (!UsuarioSat())
                {
                    var usuarioCarteiraNegocio = new UsuarioCarteiraNegocio();
                    var carteirasLiberadas = usuarioCarteiraNegocio.ConsultaCarteirasUsuario(GetUsuario().Id);
                    view.Carteiras = view.Carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
            }

            return view;
        }

        
        public JsonResult ProcurarCedente(string search)
        {
            // The search text may carry a second value after '|': "abc|XYZ" searches "abc" with
            // cedente "XYZ". Without '|', or with more than one (three or more parts), the second
            // value stays "".
            var searchTermo = search.Split('|')[0];
            var searchCedente = "";
            if (search.Split('|').Count() == 2)
            {
                searchCedente = search.Split('|')[1];
            }

            var clientes = new PosicaoNegocio().ConsultaTodosNomeCedentePorNome(searchTermo, searchCedente)
                .Select(s => new { id = s.Key, text = s.Value })
                .ToArray();

            return Json(clientes, JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarSacado(string search)
        {
            // Same split as ProcurarCedente: the text before '|' is the term and the second part
            // is used only when there are exactly two parts.
            var searchTermo = search.Split('|')[0];
            var searchSacado = "";
            if (search.Split('|').Count() == 2)
            {
                searchSacado = search.Split('|')[1];
            }

            var clientes = new PosicaoNegocio().ConsultaTodosNomeSacadoPorNome(searchTermo, searchSacado)
                .Select(s => new { id = s.Key, text = s.Value })
                .ToArray();

            return Json(clientes, JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarTipoTitulo(string search)
        {
            // No '|' splitting here; the whole search string goes to the query.
            var tipoTitulos = new PosicaoNegocio().ConsultaTodosNomeTipoTitulosPorNome(search)
                .Select(s => new { id = s.Key, text = s.Value })
                .ToArray();

            return Json(tipoTitulos, JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarNumeroDocumento(string search)
        {
            var searchTermo = search.Split('|')[0];
            var searchDocumento = "";
            if (search.Split('|').Count() == 2)
            {
                searchDocumento = search.Split('|')[1];
            }

            // Each document number is used as both the option id and its display text.
            var documentos = new PosicaoNegocio().ConsultaTodosTitulosPorNomeData(searchTermo, searchDocumento)
                .Select(s => new { id = s, text = s })
                .ToArray();

            return Json(documentos, JsonRequestBehavior.AllowGet);
        }

        [RecAuthorize("ConsultaMovimentacao", PermissionType.A)]
        public ActionResult CarregarModalExportacao()
        {
            // Lists every persisted export control record, including ones still marked "Iniciado"
            // or ended with "Erro".
            var itensExportacao = ConsultaExportacoes();

            return PartialView("_ModalExportacaoPosicao", itensExportacao);
        }

        private IEnumerable<ControleExportacaoPosicaoVM> ConsultaExportacoes()
        {
            return new ControleExportacaoPosicaoNegocio().ConsultaTodos();
        }

        [HttpPost]
        public JsonResult ExportPosicaoCalculadaCsv(string guid)
        {
            // The task is started and not awaited, so Success only means the job was queued. The
            // outcome is recorded later in the control record's Status.
            Task.Run(() => MontarArquivoCsv(guid));

            return Json(new { Success = true });
        }

        private void MontarArquivoCsv(string guid)
        {
            // Expects a GUID registered earlier by ChamarExportacao; the lookup compares the
            // stored Guid's string form with the string the client sends.
            ExportarMovimentacao dadosExportar;
            lock (_listaExportacaoCalculada)
                dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);

            var exportacao = new ControleExportacaoPosicao()
            {
                DataIniciado = DateTime.Now,
                Status = "Iniciado",
                DataBase = dadosExportar.Filtro.Data,
                Observacao = "",
                IdCarteira = dadosExportar.Filtro.IdCarteira,
                Usuario = GetUsuarioLogin()
            };
            var posicaoNegocio = new ControleExportacaoPosicaoNegocio();
            // The "Iniciado" record is saved before the query runs, so a long export is already
            // listed while in progress. The instance returned by Criar is the one updated in the
            // finally block.
            exportacao = posicaoNegocio.Criar(exportacao);


            try
            {
                var lista = ConsultaInfoCalculadaCsv(dadosExportar.Filtro);
                // Header names go in as row 0 of the same list, so they are written out by the
                // same loop and escaping as the data rows.
                string[] colunas = { "Id", "DataPos", "IdCarteira", "Cnpj", "CpfCnpjOriginador", "NomeOriginador", "CNAE", "CpfCnpjCedente", "NomeCedente", "CpfCnpjSacado", "NomeSacado", "SeuNumero", "NumeroDocumento", "TipoNF", "NFE", "NumeroBanco", "Endereco", "CEP", "TipoTitulo", "Coobrigacao", "DataEmissaoTitulo", "DataAquisicaoTitulo", "DataVencimento", "ValorNominal", "ValorAquisicao", "ValorPresente", "DiasUteis", "DiasCalculados", "ValorPresenteAtualizado", "TaxaAACessao", "TaxaAARecebivel", "TaxaPeriodo", "TaxaDia", "ValorDiaDcAtualizado", "StatusRecebivel", "FaixaPDD", "ValorPDD", "NumeroRemessa", "Justificativa" };
                lista.Insert(0, colunas);

                var sb = new System.Text.StringBuilder();
                for (int index = 0; index < lista.Count(); index++)
                {
                    string[] line = (string[])lista[index];

                    for (int i = 0; i < line.Length; i++)
                    {
                        var valor = line[i] ?? "";
                        // Values containing a comma, a quote, CR or LF are wrapped in quotes with
                        // inner quotes doubled, so Ana "A", B is written as "Ana ""A"", B". Null
                        // values are written as empty fields.
                        if (valor.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                            valor = "\"" + valor.Replace("\"", "\"\"") + "\"";
                        // A comma follows every value, the last one included, so each row ends
                        // with "," just before the CRLF.
                        sb.Append(valor + ",");
                    }

                    sb.Append("\r\n");
                }


                var bytesCsv = Encoding.UTF8.GetBytes(sb.ToString());
                // The UTF-8 preamble (BOM) is prepended to the encoded text, so the stored bytes
                // start with the byte-order mark.
                var arquivo = Encoding.UTF8.GetPreamble().Concat(bytesCsv).ToArray();

                exportacao.FileBytes = arquivo;
                exportacao.Status = "Finalizado";
            }
            catch (Exception ex)
            {
                // A failure is stored in the control record as status "Erro" with the exception
                // message in Observacao, instead of being thrown from the background task.
                exportacao.Status = "Erro";
                exportacao.Observacao = ex.Message;
            }
            finally
            {
                // Runs on success and failure alike: it stamps the end time, saves the final
                // status and bytes, and removes the GUID entry so it cannot be used again.
                exportacao.DataFinalizacao = DateTime.Now;
                posicaoNegocio.Atualizar(exportacao);

                lock (_listaExportacaoCalculada)
                    _listaExportacaoCalculada.RemoveAll(x => x.Guid.ToString() == guid);
            }
        }

        public FileResult DownloadCsv(string guid)
        {
            var posicaoNegocio = new ControleExportacaoPosicaoNegocio();
            // Reads the file bytes from the persisted control record, not from the in-memory list,
            // so the download works after the background job has removed its entry.
            var exportacao = posicaoNegocio.ConsultaPorGuid(guid);

            return File(exportacao.FileBytes, "text/csv", "Posicoes.csv");
        }

        [HttpPost]
        public JsonResult ChamarExportacao(FiltroDadosCalculadosModel filtro)
        {
            // A carteira the user may not access gets Success false and no GUID, so no later
            // export request can be made for it.
            if (!CarteiraLiberada(filtro.IdCarteira))
                return Json(new { Success = false });

            var guid = Guid.NewGuid();

            // The filter is held in memory until an export action consumes it with this GUID.
            lock (_listaExportacaoCalculada)
                _listaExportacaoCalculada.Add(new ExportarMovimentacao { Filtro = filtro, Guid = guid });


            return Json(new { Guid = guid });

        }

        [HttpPost]
        public JsonResult ExcluirExportacaoPosicao(string guid)
        {
            try
            {
                var negocioExportacao = new ControleExportacaoPosicaoNegocio();
                // Any exception while deleting is reported only as Success false; the message is
                // not returned.
                negocioExportacao.Excluir(guid);

                return Json(new { Success = true });
            }
            catch (Exception)
            {
                return Json(new { Success = false });
            }

        }

        [RecAuthorize("ConsultaMovimentacao", PermissionType.A)]
        [HttpPost]
        public JsonResult AtualizarMotivo(int idRegistro, string motivoPerda, string justificativa)
        {
            var dadosRecCalculadoBaixadosNegocio = new DadosRecCalculadoBaixadosNegocio();
            // The record is loaded first so its Id can be passed to the update call below, which
            // saves both the justification and the loss reason.
            var baixados = dadosRecCalculadoBaixadosNegocio.ListarPorId(idRegistro);
            baixados.Justificativa = justificativa;


            dadosRecCalculadoBaixadosNegocio.AtualizarPosicaoCalculadaBaixado(baixados.Id, justificativa, motivoPerda);

            return Json(new { Success = true });
        }

        public FileResult ExportMovimentacoes(string guid)
        {
            ExportarMovimentacao dadosExportar;
            lock (_listaExportacaoCalculada)
                dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);

            // Passing true skips the row count, so the whole result set is exported without the
            // 5000 cap used by the grid.
            var info = ConsultaInfoCalculadaBaixados(dadosExportar.Filtro, true);
            // infoNomeCols holds view-model property names and colunas the matching display
            // headers, kept in the same order so the header at each index names the property at
            // that index (DataPos is shown as "Data Pagamento").
            string[] infoNomeCols = { "DataPos", "IdCarteira", "Cnpj", "CpfCnpjOriginador", "CNAE", "NomeOriginador", "CpfCnpjCedente", "NomeCedente", "CpfCnpjSacado", "NomeSacado", "SeuNumero", "NumeroDocumento", "TipoNF", "NFE", "NumeroBanco", "Endereco", "CEP", "TipoTitulo", "Coobrigacao", "DataEmissaoTitulo", "DataAquisicaoTitulo", "DataVencimento", "ValorNominal", "ValorAquisicao", "ValorPresente", "DiasUteis", "DiasCalculados", "ValorPresenteAtualizado", "TaxaAACessao", "TaxaAARecebivel", "TaxaPeriodo", "TaxaDia", "ValorDiaDcAtualizado", "StatusRecebivel", "FaixaPDD", "ValorPDD", "NumeroRemessa", "RecebivelImplantado", "Justificativa", "ValorPago", "TipoBaixa" };
            string[] colunas = { "Data Pagamento", "IdCarteira", "Cnpj", "CpfCnpj Originador", "CNAE", "Nome Originador", "CpfCnpj Cedente", "Nome Cedente", "CpfCnpj Sacado", "Nome Sacado", "Seu Número", "Número Documento", "Tipo NF", "NFE", "Número Banco", "Endereço", "CEP", "Tipo Título", "Coobrigacão", "Data Emissão Título", "Data Aquisição Título", "Data Vencimento", "Valor Nominal", "Valor Aquisição", "Valor Presente", "Dias Uteis", "Dias Calculados", "Valor Presente Atualizado", "Taxa AA Cessão", "Taxa AA Recebível", "Taxa Período", "Taxa Dia", "Valor Dia Dc Atualizado", "Status Recebível", "Faixa PDD", "Valor PDD", "Número Remessa", "Recebivel Implantado", "Justificativa", "Valor Pago", "Tipo Baixa" };

            const string exelExt = ".xlsx";
            const string excelcontentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // The name combines the carteira id and DataFim in dd-MM-yyyy, for example
            // "Movimentações - 12_" followed by the date and ".xlsx".
            var nomeArquivo = $"Movimentações - {dadosExportar.Filtro.IdCarteira}_{dadosExportar.Filtro.DataFim:dd-MM-yyyy}{exelExt}";

            var bytesReport = Excel<DadosPosicaoCalculadaBaixadaVM>.Export(info, "Consultas", infoNomeCols, colunas);
            var bytesVector = bytesReport.ToArray();

            // The entry is removed only after the spreadsheet bytes are built, so the GUID works
            // for one download.
            lock (_listaExportacaoCalculada)
                _listaExportacaoCalculada.RemoveAll(x => x.Guid.ToString() == guid);
            return File(bytesVector, excelcontentType, nomeArquivo);
        }

        public FileResult ExportarRelatorioPosicaoCalculada(string guid)
        {
            ExportarMovimentacao dadosExportar;
            lock (_listaExportacaoCalculada)
                dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);

            List<ReportParameter> reportParameters = new List<ReportParameter>();
            // Rendering uses local processing of an .rdlc file with synchronous rendering; the
            // width, height and border settings only affect viewer layout, not the PDF bytes.
            ReportViewer viewerReport = new ReportViewer();
            viewerReport.ProcessingMode = ProcessingMode.Local;
            viewerReport.SizeToReportContent = false;
            viewerReport.AsyncRendering = false;
            viewerReport.Width = Unit.Percentage(100);
            viewerReport.Height = Unit.Percentage(100);
            viewerReport.BorderWidth = 0;
            viewerReport.BorderStyle = BorderStyle.None;

            string ReportFolder = "~/Reports";
            string serverPath = HostingEnvironment.MapPath(ReportFolder);
            string fileName = $"PosicaoDiaria";
            // The path is built with a backslash separator on the folder that "~/Reports" maps to,
            // giving PosicaoDiaria.rdlc in that folder.
            string serverFullPath = serverPath + "\\" + fileName + ".rdlc";

            viewerReport.LocalReport.ReportPath = serverFullPath;

            var parametros = new DadosParametrosNegocio().Listar().FirstOrDefault();
            // The logo from the first parameters record is sent as Base64 text, and "" is sent
            // when there is none. The MIME type below is fixed at image/jpeg regardless of the
            // stored image.
            var logoLamina = parametros?.Logo != null ? Convert.ToBase64String(parametros.Logo, 0, parametros.Logo.Length) : "";
            reportParameters.Add(new ReportParameter("LogoLamina", logoLamina));
            var contentTypeLogoLamina = "image/jpeg";
            reportParameters.Add(new ReportParameter("LogoLaminaTipoArquivo", contentTypeLogoLamina));
            var disclaimer = parametros.Disclaimer ?? "";
            reportParameters.Add(new ReportParameter("Disclaimer", disclaimer));
            reportParameters.Add(new ReportParameter("Fonte", "Arial"));

            // This report shows a single day, the filter's Data, formatted with the server
            // culture's short date pattern.
            var data = dadosExportar.Filtro.Data.ToShortDateString();
            reportParameters.Add(new ReportParameter("DataDia", data));

            var carteira = ConsultaCarteiras().FirstOrDefault(x => x.Id == dadosExportar.Filtro.IdCarteira);
            // The carteira label is "Id - Nome", with an empty name when Nome is null.
            reportParameters.Add(new ReportParameter("NomeCarteira", $"{carteira.Id} - {(carteira.Nome != null ? carteira.Nome : "")}"));

            reportParameters.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            // Uses the same query as the screen, so the report data is also capped at 5000 rows.
            var infoCalculada = ConsultaInfoCalculada(dadosExportar.Filtro);
            viewerReport.LocalReport.DataSources.Add(new Microsoft.Reporting.WebForms.ReportDataSource("PosicaoDiaria", infoCalculada.Dados));

            viewerReport.LocalReport.SetParameters(reportParameters);

            // Rendering happens before the report is disposed and the path cleared; changing this
            // order would leave nothing to render.
            var stream = Export(viewerReport.LocalReport);
            viewerReport.LocalReport.Dispose();
            viewerReport.LocalReport.ReportPath = "";

            lock (_listaExportacaoCalculada)
                _listaExportacaoCalculada.RemoveAll(x => x.Guid.ToString() == guid);
            return new FileStreamResult(stream, "application/pdf");
        }


        [HttpPost]
        public JsonResult ChamarExportacaoCalculadaBaixados(FiltroDadosCalculadosModel filtro)
        {
            if (!CarteiraLiberada(filtro.IdCarteira))
                return Json(new { Success = false });

            var guid = Guid.NewGuid();

            lock (_listaExportacaoCalculada)
                _listaExportacaoCalculada.Add(new ExportarMovimentacao { Filtro = filtro, Guid = guid });


            return Json(new { Guid = guid });

        }

        public FileResult ExportarRelatorioPosicaoCalculadaBaixados(string guid)
        {
            ExportarMovimentacao dadosExportar;
            lock (_listaExportacaoCalculada)
                dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);

            List<ReportParameter> reportParameters = new List<ReportParameter>();
            ReportViewer viewerReport = new ReportViewer();
            viewerReport.ProcessingMode = ProcessingMode.Local;
            viewerReport.SizeToReportContent = false;
            viewerReport.AsyncRendering = false;
            viewerReport.Width = Unit.Percentage(100);
            viewerReport.Height = Unit.Percentage(100);
            viewerReport.BorderWidth = 0;
            viewerReport.BorderStyle = BorderStyle.None;

            string ReportFolder = "~/Reports";
            string serverPath = HostingEnvironment.MapPath(ReportFolder);
            string fileName = $"PosicaoDiariaBaixados";
            string serverFullPath = serverPath + "\\" + fileName + ".rdlc";

            viewerReport.LocalReport.ReportPath = serverFullPath;

            var parametros = new DadosParametrosNegocio().Listar().FirstOrDefault();
            var logoLamina = parametros?.Logo != null ? Convert.ToBase64String(parametros.Logo, 0, parametros.Logo.Length) : "";
            reportParameters.Add(new ReportParameter("LogoLamina", logoLamina));
            var contentTypeLogoLamina = "image/jpeg";
            reportParameters.Add(new ReportParameter("LogoLaminaTipoArquivo", contentTypeLogoLamina));
            var disclaimer = parametros.Disclaimer ?? "";
            reportParameters.Add(new ReportParameter("Disclaimer", disclaimer));
            reportParameters.Add(new ReportParameter("Fonte", "Arial"));

            // This report shows a period, so DataDia holds "start - end" from DataInicio and
            // DataFim instead of the single Data used by the daily report.
            var data = dadosExportar.Filtro.DataInicio.ToShortDateString();
            var dataFim = dadosExportar.Filtro.DataFim.ToShortDateString();
            reportParameters.Add(new ReportParameter("DataDia", data + " - " + dataFim ));


            var carteira = ConsultaCarteiras().FirstOrDefault(x => x.Id == dadosExportar.Filtro.IdCarteira);
            reportParameters.Add(new ReportParameter("NomeCarteira", $"{carteira.Id} - {(carteira.Nome != null ? carteira.Nome : "")}"));

            reportParameters.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            
            // Passing true skips the count, so the report gets every written-off row with no 5000
            // cap.
            var info = ConsultaInfoCalculadaBaixados(dadosExportar.Filtro, true);
            // Null or empty InfoComplementar values are set to "" before the rows are bound to the
            // report.
            info.ForEach(x => { if (string.IsNullOrEmpty(x.InfoComplementar)) x.InfoComplementar = ""; });

            // The dataset name "PosicaoDiaria" is the same one the daily report uses, so
            // PosicaoDiariaBaixados.rdlc has to declare a dataset with that name.
            viewerReport.LocalReport.DataSources.Add(new Microsoft.Reporting.WebForms.ReportDataSource("PosicaoDiaria", info));

            viewerReport.LocalReport.SetParameters(reportParameters);

            var stream = Export(viewerReport.LocalReport);
            viewerReport.LocalReport.Dispose();
            viewerReport.LocalReport.ReportPath = "";

            lock (_listaExportacaoCalculada)
                _listaExportacaoCalculada.RemoveAll(x => x.Guid.ToString() == guid);
            return new FileStreamResult(stream, "application/pdf");
        }


        /// <summary>
        /// Renders the report to PDF bytes in memory and copies them into a new stream.
        /// </summary>
        MemoryStream Export(LocalReport rpt)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                byte[] bytes = rpt.Render("PDF");
                ms.Write(bytes, 0, bytes.Length);
                // The position is reset to 0 so the FileStreamResult reads the PDF from its first
                // byte.
                ms.Position = 0;


                return ms;
            }
            catch (Exception)
            {
                throw;
            }

        }

        private void SetCollections()
        {
            var posicaoNegocio = new PosicaoNegocio();

            ViewBag.TipoBaixa = posicaoNegocio.ConsultaTodosTipoBaixa();
        }

        /// <summary>
        /// UsuarioSat users pass every check; anyone else passes only for ids in the list of
        /// carteiras linked to their user id.
        /// </summary>
        private bool CarteiraLiberada(int idCarteira)
        {
            if (UsuarioSat())
                return true;

            var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
            return carteirasLiberadas.Contains(idCarteira);
        }

        /// <summary>
        /// Returns every combo carteira with no per-user filtering; the report actions use it only
        /// to look up the name of a carteira that was checked when the export was registered.
        /// </summary>
        private IEnumerable<CarteiraModel> ConsultaCarteiras()
        {

            using (var carteiraNegocio = new CarteiraNegocio())
            {
                return carteiraNegocio.ListarCarteirasCombo();
            }
        }

        /// <summary>
        /// Maps each CarteiraBC value's integer to its enum name, except SempreCalcular, which is
        /// labelled "Não Calcular".
        /// </summary>
        private static Dictionary<int, string> TipoCarteiraBC()
        {
            return new Dictionary<int, string>
			{
				{ (int)CarteiraBC.C1, $"{CarteiraBC.C1}" },
                { (int)CarteiraBC.C2, $"{CarteiraBC.C2}" },
                { (int)CarteiraBC.C3, $"{CarteiraBC.C3}" },
                { (int)CarteiraBC.C4, $"{CarteiraBC.C4}" },
                { (int)CarteiraBC.C5, $"{CarteiraBC.C5}" },
                { (int)CarteiraBC.SempreCalcular, "Não Calcular" },
			};
        }
        /// <summary>
        /// Keys are the MotivoPerdaBancoCentral integers. SemMotivo takes its label from the enum's
        /// resource description, while the other three have fixed Portuguese text.
        /// </summary>
        private static Dictionary<int, string> MotivoPerdaBC()
        {
            return new Dictionary<int, string>
			{
				{ (int)MotivoPerdaBancoCentral.A, "Perda por abatimento, incluindo deságio em recuperação judicial" },
				{ (int)MotivoPerdaBancoCentral.B, "Perda por remensuração de Juros" },
                { (int)MotivoPerdaBancoCentral.C, "Perda por abatimento na liquidação total ou cessão" },
                { (int)MotivoPerdaBancoCentral.SemMotivo, $"{MotivoPerdaBancoCentral.SemMotivo.ObterDescricaoResource()}" }
			};
        }
	}
}
