/*
 * Controller actions for the calculated-position screen: modals for manual write-offs and rate
 * edits, and exports of the calculated positions to CSV, Excel and PDF. An export starts when
 * ChamarExportacaoCalculada or ChamarExportacaoCalculadaBaixados checks the portfolio, stores the
 * filter under a new GUID in _listaExportacaoCalculada and returns that GUID. The client then
 * passes the GUID to one of the export actions. CSV export runs in a background task that writes
 * ControleExportacaoPosicao records; CarregarModalExportacao lists those records, and DownloadCsv
 * and the Excluir actions act on them. Every access to the shared list takes a lock on the list,
 * because the background task reads and removes entries while requests add them.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using Microsoft.Reporting.WebForms;
using BaixaManual = ALROREN.Model.BaixaManual;

namespace ALROREN.Portal.Controllers
{
    public partial class ConsultaController : BaseController
    {
        [HttpPost]
        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Write)]
        public JsonResult InserirBaixa(int idCarteira, DateTime data, string valor, string boleto, bool quitacao, string cpfCnpj, string seuNumero)
        {
            // If GetUsuarioLogin throws, the exception is swallowed and the write-off is saved
            // with an empty user name.
            string usuario = string.Empty;
            try
            {
                usuario = GetUsuarioLogin();
            }
            catch (Exception) { }

            // Decimal.Parse uses the current culture and throws FormatException on text it cannot
            // parse, so a malformed valor fails the request before anything is saved.
            BaixaManual baixaManual = new BaixaManual
            {
                IdCarteira = idCarteira,
                DataBaixa = data,
                Usuario = usuario,
                Boleto = boleto,
                Valor = Decimal.Parse(valor),
                Quitacao = quitacao,
                CpfCnpjSacado = cpfCnpj,
                SeuNumero = seuNumero
            };

            using (BaixaManualNegocio baixaManualNegocio = new BaixaManualNegocio())
            {
                baixaManualNegocio.Criar(baixaManual);
                // The empty JSON string only tells the caller that the insert returned without
                // throwing.
                return Json("");
            }
        }

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Write)]
        public ActionResult CarregarModal(int idCarteira, string boleto, string cpfSacado, string seuNumero)
        {
            // These ViewBag values prefill the ModalBaixa partial view, which supplies the fields
            // InserirBaixa posts back.
            ViewBag.IdCarteira = idCarteira;
            ViewBag.IdBoleto = boleto;
            ViewBag.CpfSacado = cpfSacado;
            ViewBag.SeuNumero = seuNumero;
            return PartialView("ModalBaixa");
        }

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Write)]
        public ActionResult CarregarModalEdicao(int idCarteira, string boleto, string cpfSacado)
        {
            ViewBag.IdCarteira = idCarteira;
            ViewBag.IdBoleto = boleto;
            ViewBag.CpfSacado = cpfSacado;
            return PartialView("ModalEdicao");
        }

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Write)]
        public ActionResult CarregarModalTaxas(int id)
        {
            PosicaoNegocio positionBusiness = new PosicaoNegocio();
            // The stored record is read so the modal opens with the current nominal value, present
            // value, daily rate and justification.
            DadosRecCalculadoModel model = positionBusiness.ConsultarPosicaoCalculadaPorid(id);

            ViewBag.ValorNominal = model.ValorNominal;
            ViewBag.ValorPresente = model.ValorPresenteAtualizado;
            ViewBag.TaxaDia = model.TaxaDia;
            ViewBag.Justificativa = model.Justificativa;
            ViewBag.Id = id;
            return PartialView("ModalEdicaoTaxas");
        }

        [HttpPost]
        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Write)]
        public JsonResult AlterarTaxas(int idRegistro, decimal valorNominal, decimal valorPresente, decimal taxaDia, string justificativa)
        {
            PosicaoNegocio positionBusiness = new PosicaoNegocio();
            // Read-modify-write: the record is loaded first so that every field except the four
            // edited ones keeps its stored value when AtualizarPosicaoCalculada saves it.
            DadosRecCalculadoModel model = positionBusiness.ConsultarPosicaoCalculadaPorid(idRegistro);

            model.ValorNominal = valorNominal;
            model.ValorPresenteAtualizado = valorPresente;
            model.TaxaDia = taxaDia;
            model.Justificativa = justificativa;

            positionBusiness.AtualizarPosicaoCalculada(model);

            return Json(new { Sucesso = true });
        }

        [RecAuthorize("ConsultaDadosCalculados", PermissionType.Write)]
        public ActionResult CarregarModalExportacao()
        {
            return PartialView("_ModalExportacaoPosicao", ConsultaExportacoes());
        }

        private IEnumerable<ControleExportacaoPosicaoVM> ConsultaExportacoes()
        {
            // Users for whom UsuarioSat is false see only export records whose portfolio is in
            // their released list. Other users see every record.
            if (!UsuarioSat())
            {
                IEnumerable<int> carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                // Distinct portfolio ids of all export records. For example, records for
                // portfolios 3, 3 and 7 with released list {3} leave carteirasFiltradas = [3].
                List<int> carteirasCadastradas = new ControleExportacaoPosicaoNegocio().ConsultaTodos().Select(a => a.IdCarteira).Distinct().ToList();

                List<int> carteirasFiltradas = carteirasCadastradas
                    .Where(x => carteirasLiberadas.Contains(x)).ToList();

                // ConsultaTodos is queried a second time, and its records are kept only when their
                // portfolio passed the filter above.
                return new ControleExportacaoPosicaoNegocio()
                    .ConsultaTodos().Where(a => carteirasFiltradas.Contains(a.IdCarteira)).ToList();
            }

            return new ControleExportacaoPosicaoNegocio().ConsultaTodos();
        }

        [HttpPost]
        public JsonResult ExportPosicaoCalculadaCsv(string guid, string selecionados)
        {
            // Fire-and-forget: the response returns success before any file is built. Progress and
            // errors show up only in the ControleExportacaoPosicao records that MontarArquivoCsv
            // creates.
            Task.Run(() => MontarArquivoCsv(guid, selecionados));
            return Json(new { Sucesso = true });
        }

        private void MontarArquivoCsv(string guid, string selecionados)
        {
            ExportarConsultaDiaria dadosExportar;
            // The GUID must already have been registered by one of the Chamar actions. The entry
            // is read once here, so the later removal does not affect the files still to be built
            // in the loop.
            lock (_listaExportacaoCalculada) dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);

            int quantidadeDados = ObtemQuantidadeDadosPosicao(dadosExportar.Filtro);

            if (quantidadeDados == 0)
                return;

            // The result is split into files of at most one million rows. For example, 2,500,000
            // rows give 2 full files plus a remainder of 500,000, so 3 files.
            var qtdPorArquivo = 1000000;
            var qtdArquivos = quantidadeDados / qtdPorArquivo;
            var restoArquivos = quantidadeDados % qtdPorArquivo;
            if (restoArquivos > 0) qtdArquivos++;
            // ultimoId is passed by reference to ConsultaInfoCalculadaCsv, so whatever value one
            // iteration's call leaves in it is carried into the next file's query.
            var ultimoId = 0;
            for (int x = 1; x <= qtdArquivos; x++)
            {
                ControleExportacaoPosicao exportacao = new ControleExportacaoPosicao
                {
                    DataIniciado = DateTime.Now,
                    Status = "Iniciado",
                    DataBase = dadosExportar.Filtro.Data,
                    Observacao = $"Arquivo {x}",
                    IdCarteira = dadosExportar.Filtro.IdCarteira,
                    Usuario = GetUsuarioLogin()
                };
                ControleExportacaoPosicaoNegocio controleExportacaoBusiness = new ControleExportacaoPosicaoNegocio();
                // The record is saved as "Iniciado" before the query runs, so it appears in the
                // export modal while the file is still being built. The object returned by Criar
                // is the one updated later.
                exportacao = controleExportacaoBusiness.Criar(exportacao);
                try
                {
                    List<object> lista = ConsultaInfoCalculadaCsv(dadosExportar.Filtro, selecionados,ref ultimoId);

                    // The header row is inserted as a string array because the loop below casts
                    // every row to string[].
                    var colunas = new[] {"Id", "DataPos", "IdCarteira", "Cnpj", "CpfCnpjOriginador", "NomeOriginador", "CNAE", "CpfCnpjCedente", "NomeCedente", "CpfCnpjSacado", "NomeSacado", "SeuNumero", "NumeroDocumento", "TipoNF", "NFE", "NumeroBanco", "Endereco", "CEP", "TipoTitulo", "Coobrigacao", "DataEmissaoTitulo", "DataAquisicaoTitulo", "DataVencimento", "ValorNominal", "ValorAquisicao", "ValorPresente", "DiasUteis", "DiasCalculados", "ValorPresenteAtualizado", "TaxaAACessao", "TaxaAARecebivel", "TaxaPeriodo", "TaxaDia", "ValorDiaDcAtualizado", "StatusRecebivel", "FaixaPDD", "ValorPDD", "NumeroRemessa", "Justificativa", "IPOC", "ModalidadeOperacao"};
                    lista.Insert(0, colunas);

                    StringBuilder stringBuilder = new StringBuilder();

                    for (int linha = 0; linha < lista.Count; linha++)
                    {
                        // Every element of lista, data rows included, must be a string[], or this
                        // cast throws and the file ends in the "Erro" state.
                        string[] campos = (string[])lista[linha];

                        for (int i = 0; i < campos.Length; i++)
                        {
                            var valor = campos[i] ?? "";
                            // Fields containing the separator, a quote or a line break are wrapped
                            // in quotes, with inner quotes doubled. For example, a"b;c becomes
                            // "a""b;c".
                            if (valor.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0)
                                valor = "\"" + valor.Replace("\"", "\"\"") + "\"";
                            // Each field, including the last one, is followed by a semicolon, so
                            // every line ends with ";" before the CRLF.
                            stringBuilder.Append(valor + ";");
                        }
                        stringBuilder.Append("\r\n");
                    }

                    byte[] bytes = Encoding.UTF8.GetBytes(stringBuilder.ToString());

                    // The UTF-8 preamble is prepended so the stored file starts with the UTF-8
                    // byte order mark.
                    byte[] arqComByteOrder = Encoding.UTF8.GetPreamble().Concat(bytes).ToArray();
                    exportacao.FileBytes = arqComByteOrder;
                    exportacao.Status = "Finalizado";
                }
                catch (Exception ex)
                {
                    exportacao.Status = "Erro";
                    exportacao.Observacao = ex.Message;
                }
                finally
                {
                    exportacao.DataFinalizacao = DateTime.Now;
                    // The finally block always saves the end time and the final status, whether
                    // the file was built or failed.
                    controleExportacaoBusiness.Atualizar(exportacao);

                    // The GUID entry is removed after the first file. Later iterations still run
                    // because they use the dadosExportar reference captured earlier.
                    lock (_listaExportacaoCalculada) _listaExportacaoCalculada.RemoveAll(x => x.Guid.ToString() == guid);
                }
            }
        }

        public FileResult DownloadCsv(string guid)
        {
            ControleExportacaoPosicaoNegocio controleExportacaoBusiness = new ControleExportacaoPosicaoNegocio();
            ControleExportacaoPosicao exportacao = controleExportacaoBusiness.ConsultaPorGuid(guid);

            // Serves the bytes stored by MontarArquivoCsv, always under the file name
            // Posicoes.csv.
            return File(exportacao.FileBytes, "text/csv", "Posicoes.csv");
        }

        [HttpPost]
        public JsonResult ChamarExportacaoCalculada(FiltroDadosCalculadosModel filtro)
        {
            // Users for whom UsuarioSat is false may register an export only for a portfolio in
            // their released list. Anyone else may register any portfolio.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(filtro.IdCarteira))
                return Json(new { Sucesso = false, Mensagem = "Carteira não autorizada." });

            Guid guidConsulta = Guid.NewGuid();
            // The filter is kept in memory under the GUID. The client then passes that GUID to
            // ExportPosicaoCalculada, ExportPosicaoCalculadaCsv or
            // ExportarRelatorioPosicaoCalculada.
            lock (_listaExportacaoCalculada) _listaExportacaoCalculada.Add(new ExportarConsultaDiaria { Filtro = filtro, Guid = guidConsulta });
            return Json(new { Model = guidConsulta });
        }

        [HttpPost]
        public JsonResult ExcluirExportacaoPosicao(string guid)
        {
            try
            {
                new ControleExportacaoPosicaoNegocio().Excluir(guid);
                return Json(new { Sucesso = true });
            }
            catch (Exception)
            {
                // Any exception is reported to the client only as Sucesso = false, without the
                // message.
                return Json(new { Sucesso = false });
            }
        }

        [HttpPost]
        public JsonResult ExcluirExportacaoPosicaoLotes(string dados)
        {
            try
            {
                new ControleExportacaoPosicaoNegocio().ExcluirLotes(dados);
                return Json(new { Sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { Sucesso = false });
            }
        }

        public FileResult ExportPosicaoCalculada(string guid, string selecionados)
        {
            ExportarConsultaDiaria dadosExportar;
            lock (_listaExportacaoCalculada) dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);
            // An unknown or already removed GUID yields HTTP 404.
            if (dadosExportar == null)
                throw new System.Web.HttpException(404, "Not Found");

            FiltroDadosCalculadosModel data = ConsultaInfoCalculada(dadosExportar.Filtro);

            // selecionados is a comma-separated list of column names. When it is null or empty,
            // the default columns from ColunasExportacao are used. The same array serves as both
            // property names and display headers.
            var header = string.IsNullOrEmpty(selecionados) ? ColunasExportacao().ToArray() : selecionados.Split(',').ToArray();
            var displayHeader = string.IsNullOrEmpty(selecionados) ? ColunasExportacao().ToArray() : selecionados.Split(',').ToArray();

            string contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            string fileName = $"Posição Calculada - {dadosExportar.Filtro.IdCarteira}_{dadosExportar.Filtro.Data:dd-MM-yyyy}.xlsx";

            // The workbook has a single sheet named "Consultas", filled from data.Dados.
            byte[] fileContents = Atlas.Rec.Utils.Utils.Excel<DadosPosicaoCalculadaVM>.Export(data.Dados, "Consultas", header, displayHeader).ToArray();

            return File(fileContents, contentType, fileName);
        }

        public FileResult ExportarRelatorioPosicaoCalculada(string guid)
        {
            ExportarConsultaDiaria dadosExportar;
            lock (_listaExportacaoCalculada) dadosExportar = _listaExportacaoCalculada.FirstOrDefault(x => x.Guid.ToString() == guid);
            if (dadosExportar == null)
                throw new System.Web.HttpException(404, "Not Found");

            List<ReportParameter> reportParameters = new List<ReportParameter>();

            ReportViewer viewer = new ReportViewer { ProcessingMode = ProcessingMode.Local, SizeToReportContent = false, AsyncRendering = false, Width = System.Web.UI.WebControls.Unit.Percentage(100), Height = System.Web.UI.WebControls.Unit.Percentage(100), BorderWidth = 0, BorderStyle = System.Web.UI.WebControls.BorderStyle.None };

            #region "ReportPath"

            // The report definition is resolved on disk as ~/Reports/PosicaoDiaria.rdlc.
            string rdlLocation = $"~/Reports";
            string reportPath = System.Web.Hosting.HostingEnvironment.MapPath(rdlLocation);
            string fileName = $"PosicaoDiaria";
            string path = $"{reportPath}\\{fileName}" + ".rdlc";
            viewer.LocalReport.ReportPath = path;

            #endregion

            #region "Logo e Disclaimer"

            DadosParametrosNegocio dadosParametroNegocio = new DadosParametrosNegocio();
            // Only the first parameters record is used. A missing logo becomes an empty Base64
            // string, and the type parameter is always image/jpeg.
            DadosParametros dadosParametros = dadosParametroNegocio.Listar().FirstOrDefault();

            string logoBase64 = dadosParametros?.Logo != null ? Convert.ToBase64String(dadosParametros.Logo, 0, dadosParametros.Logo.Length) : "";
            reportParameters.Add(new ReportParameter("LogoLamina", logoBase64));

            string tipoLogo = "image/jpeg";
            reportParameters.Add(new ReportParameter("LogoLaminaTipoArquivo", tipoLogo));

            // dadosParametros is dereferenced here without the null check used for the logo.
            string disclaimer = dadosParametros.Disclaimer ?? "";
            reportParameters.Add(new ReportParameter("Disclaimer", disclaimer));

            #endregion

            reportParameters.Add(new ReportParameter("Fonte", "Arial"));
            string dataDia = dadosExportar.Filtro.Data.ToShortDateString();
            reportParameters.Add(new ReportParameter("DataDia", dataDia));

            // The portfolio name comes from ConsultaCarteiras. The result is used directly, so the
            // portfolio id must be among the returned portfolios.
            CarteiraModel carteira = ConsultaCarteiras().FirstOrDefault(x => x.Id == dadosExportar.Filtro.IdCarteira);
            reportParameters.Add(new ReportParameter("NomeCarteira", $"{carteira.Id} - {carteira.Nome ?? ""}"));

            reportParameters.Add(new ReportParameter("DataEmissao", DateTime.Now.ToShortDateString()));

            FiltroDadosCalculadosModel data = ConsultaInfoCalculada(dadosExportar.Filtro);
            // fileName is reused as the data source name, which is the name the RDLC dataset is
            // bound by.
            viewer.LocalReport.DataSources.Add(new ReportDataSource(fileName, data.Dados));

            viewer.LocalReport.SetParameters(reportParameters);
            // Export renders the local report into a memory stream, which is returned as the PDF
            // body.
            MemoryStream stream = Export(viewer.LocalReport);

            viewer.LocalReport.Dispose();
            viewer.LocalReport.ReportPath = "";

            // Unlike the Excel export, the PDF export removes the GUID entry, so a second request
            // with the same GUID gets a 404.
            lock (_listaExportacaoCalculada) _listaExportacaoCalculada.RemoveAll(x => x.Guid.ToString() == guid);

            return new FileStreamResult(stream, "application/pdf");
        }

        [HttpPost]
        public JsonResult ChamarExportacaoCalculadaBaixados(FiltroDadosCalculadosModel filtro)
        {
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(filtro.IdCarteira))
                return Json(new { Sucesso = false, Mensagem = "Carteira não autorizada." });

            Guid guidConsulta = Guid.NewGuid();
            // Registration works the same way as in ChamarExportacaoCalculada. The filter is
            // stored as received, with the same portfolio check applied first.
            lock (_listaExportacaoCalculada) _listaExportacaoCalculada.Add(new ExportarConsultaDiaria { Filtro = filtro, Guid = guidConsulta });
            return Json(new { Model = guidConsulta });
        }
    }
}
