/*
 * Serves the pages and JSON endpoints for manually entered records and their expenses. It lists
 * records by portfolio and date range, creates, edits and deletes them, attaches or removes a
 * proof file, exports to a spreadsheet, and manages expense entries tied to a record.
 * Business-layer objects are created per call, so nothing is shared between requests except
 * ViewBag values for the current response. SetCollections fills ViewBag.Carteiras with the
 * portfolios the user may pick, and views that render the form need it before View is returned.
 * Uploaded files are read into byte arrays on the model before it goes to the business layer.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Most actions are gated by RecAuthorize on the InclusaoManual page, with the permission level
    /// matching the operation: Visit for reading, then Insert, Update or Delete.
    /// </summary>
    public class InclusaoManualController : BaseController
    {
        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Visit)]
        public ActionResult Index()
        {
            // These three flags let the view show or hide the insert, update and delete controls.
            // They are computed separately from the Visit check the attribute already enforced.
            ViewBag.Insert = Acesso.AcessoLiberado(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Insert);
            ViewBag.Update = Acesso.AcessoLiberado(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Delete);

            SetCollections();
            return View();
        }

        [HttpPost]
        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Visit)]
        public ActionResult Consultar(int idCarteira, DateTime dataInicial, DateTime dataFinal)
        {
            // The flags are recomputed here because the grid partial is rendered by its own
            // request, and ViewBag values set in Index do not carry over.
            ViewBag.Insert = Acesso.AcessoLiberado(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Insert);
            ViewBag.Update = Acesso.AcessoLiberado(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Delete);

            // When UsuarioSat is false, only portfolios linked to the user's id may be queried,
            // and any other idCarteira gets 403 before data is read. When UsuarioSat is true, this
            // check is skipped.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                return new HttpStatusCodeResult(System.Net.HttpStatusCode.Forbidden);

            return PartialView("_Grid", ConsultarTodos(idCarteira, dataInicial, dataFinal));
        }

        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Insert)]
        public ActionResult CriarInclusao()
        {
            SetCollections();
            // The new form opens with the current date and time in all four date fields and zero
            // in the three amount fields.
            return View(new InclusaoManual 
            { 
                DataAquisicao = DateTime.Now,
                DataEmissao = DateTime.Now,
                DataOperacao = DateTime.Now,
                DataVencimento = DateTime.Now,
                Juros = 0,
                Mora = 0,
                ValorRenegociado = 0
            });
        }

        /// <summary>
        /// Request validation is turned off for this post, so field values containing markup-like
        /// text bind instead of being rejected by ASP.NET.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Insert)]
        public ActionResult CriarInclusao([Bind] InclusaoManual model)
        {
            try
            {
                // On invalid input the form view is re-rendered with the portfolio list reloaded.
                // Within this action, this is the only path that returns HTML instead of JSON.
                if (!ModelState.IsValid)
                {
                    SetCollections();
                    return View("InclusaoManualForm", model);
                }

                // When a file was posted, its whole stream is read into Comprovante using
                // ContentLength as the byte count, and the client file name goes into NomeArquivo.
                if (model.Arquivo != null)
                {
                    byte[] fileByte = null;

                    using (var reader = new BinaryReader(model.Arquivo.InputStream))
                    {
                        fileByte = reader.ReadBytes(model.Arquivo.ContentLength);
                    }

                    model.Comprovante = fileByte;
                    model.NomeArquivo = model.Arquivo.FileName;
                }

                // The upload object is cleared before saving, so the business layer receives only
                // the bytes and the file name.
                model.Arquivo = null;
                var inclusaoManual = new InclusaoManualNegocio().Inserir(model);
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by Inserir, becomes a model error, so the
                // JSON below reports Success false along with the message.
                SetCollections();
                AddModelError(ex.Message, ex);
            }

            // Success is true only when no model error was recorded. Guid is read from the bound
            // model whether or not the save worked.
            return Json(
                new
                {
                    Success = !GetModelErrors().Any(),
                    Guid = model.Guid.ToString(),
                    Errors = GetModelErrors()
                }
            );
        }

        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Update)]
        public ActionResult EditarInclusao(string guid)
        {
            SetCollections();
            return View(ConsultaPorId(guid));
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Update)]
        public ActionResult EditarInclusao([Bind] InclusaoManual model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    SetCollections();
                    return View("InclusaoManualForm", model);
                }

                // Only a new upload replaces the proof. Otherwise Comprovante and NomeArquivo go
                // to Atualizar as they were bound from the posted form.
                if (model.Arquivo != null)
                {
                    byte[] fileByte = null;

                    using (var reader = new BinaryReader(model.Arquivo.InputStream))
                    {
                        fileByte = reader.ReadBytes(model.Arquivo.ContentLength);
                    }

                    model.Comprovante = fileByte;
                    model.NomeArquivo = model.Arquivo.FileName;
                }

                model.Arquivo = null;
                var inclusaoManual = new InclusaoManualNegocio().Atualizar(model);
            }
            catch (Exception ex)
            {
                SetCollections();
                AddModelError(ex.Message, ex);
            }

            return Json(
                new
                {
                    Success = !GetModelErrors().Any(),
                    Guid = model.Guid.ToString(),
                    Errors = GetModelErrors()
                }
            );
        }

        [HttpPost]
        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Delete)]
        public JsonResult DeletarInclusaoManual(string guid)
        {
            try
            {
                // An invalid ModelState is turned into an exception, so it ends up in Errors just
                // like a failed delete.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                new InclusaoManualNegocio().Deletar(guid);

            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex);
            }

            // There is no Success flag here, so the caller judges the outcome by whether Errors is
            // empty.
            return Json(new
            {
                Guid = guid,
                Errors = GetModelErrors()
            }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult DownloadAnexo(string guid)
        {
            var att = ConsultaPorId(guid);

            // The extension match is case-sensitive, so a file named report.PDF is sent as
            // application/octet-stream.
            if (att.NomeArquivo.EndsWith(".pdf"))
            {
                return File(att.Comprovante, System.Net.Mime.MediaTypeNames.Application.Pdf, att.NomeArquivo);
            }
            else
            {
                return File(att.Comprovante, System.Net.Mime.MediaTypeNames.Application.Octet, att.NomeArquivo);
            }

        }

        [HttpPost]
        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Delete)]
        public JsonResult RemoverAnexo(string guid)
        {
            // The proof is cleared by loading the whole record, nulling its bytes and name, and
            // saving it through Atualizar. This requires Delete permission, not Update. Exceptions
            // are not caught, so a failure surfaces as an error response rather than Success
            // false.
            var inclusaoManual = ConsultaPorId(guid);

            inclusaoManual.Comprovante = null;
            inclusaoManual.NomeArquivo = null;

            new InclusaoManualNegocio().Atualizar(inclusaoManual);

            return Json(new
            {
                Success = true
            });
        }

        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Visit)]
        public FileResult Exportar(int idCarteira, DateTime dataInicial, DateTime dataFinal)
        {
            // This is the MIME type for .xlsx workbooks.
            string fileContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

            var dados = ConsultarTodos(idCarteira, dataInicial, dataFinal);

            // colunas supplies the header texts. campos lists the 20 model properties whose values
            // fill each row, in the order listed, and is passed to Export alongside colunas.
            string[] colunas = new InclusaoManual().ObterNomesColunas().ToArray();
            string[] campos = new string[] { "Guid", "DataOperacaoString", "IdCarteira", "Originador", "CnpjOriginador", "Cedente", "CnpjCedente", "Sacado", "CnpjSacado", "TipoTitulo", "NumeroTitulo", "IdentificacaoAdicional", "ValorNominalString", "ValorEmissaoString", "ValorAquisicaoString", "TaxaCessaoString", "DataEmissaoString", "DataAquisicaoString", "DataVencimentoString", "TipoRegistroDescricao" };

            var fileBytes = Atlas.Rec.Utils.Utils.Excel<InclusaoManual>.Export(dados, "Inclusão Manual", campos, colunas).ToArray();

            return File(fileBytes, fileContentType);
        }

        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Visit)]
        public ActionResult ConsultaDespesas(int idInclusaoManual)
        {
            // Expenses are looked up by the record's integer id, not by its guid.
            var despesaDados = new DespesaDadosRecCalculadoBaixadosNegocio().ListarPorIdInclusaoManual(idInclusaoManual);
            return PartialView("_GridDespesas", despesaDados);
        }

        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Visit)]
        public ActionResult ModalDespesas(int idInclusaoManual)
        {
            // A new expense is prepared dated now and already linked to the record, so the modal
            // posts back with IdInclusaoManual set.
            return PartialView("_ModalDespesas", new DespesaDadosRecCalculadoBaixados { Data = DateTime.Now, IdInclusaoManual = idInclusaoManual });
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult CriarDespesa([Bind] DespesaDadosRecCalculadoBaixados model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    // On invalid input the modal is returned without a model. Only
                    // ViewBag.IdBaixado carries the IdDadosRecCalculado value back.
                    ViewBag.IdBaixado = model.IdDadosRecCalculado;
                    return PartialView("_ModalDespesas");
                }

                var despesaDadosBaixados = new DespesaDadosRecCalculadoBaixadosNegocio();
                // The file is taken from Request.Files rather than from a model property. Only the
                // first file is used, and any others are ignored.
                var files = Request.Files;
                if (files.Count > 0)
                {
                    byte[] fileByte = null;
                    using (var reader = new BinaryReader(files[0].InputStream))
                    {
                        fileByte = reader.ReadBytes(files[0].ContentLength);
                    }
                    // Copying through a MemoryStream and ToArray gives FileBytes a separate array
                    // with the same content as fileByte.
                    MemoryStream stream = new MemoryStream(fileByte);
                    model.NomeArquivo = files[0].FileName;
                    model.FileBytes = stream.ToArray();
                }

                despesaDadosBaixados.Criar(model);

                return Json(new { Success = true, Guid = model.Guid });
            }
            catch (Exception e)
            {
                // Any failure yields a fixed message, and the exception detail is not sent to the
                // client.
                return Json(new { Success = false, ex = "Erro ao incluir a despesa" });
            }
        }

        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Visit)]
        public ActionResult ModalDespesasEdit(string guid)
        {
            var despesaDados = new DespesaDadosRecCalculadoBaixadosNegocio().ListarPorGuid(guid);

            return PartialView("_ModalDespesas", despesaDados);
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult EditarDespesa([Bind] DespesaDadosRecCalculadoBaixados model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    ViewBag.IdBaixado = model.IdDadosRecCalculado;
                    return PartialView("_ModalDespesas");
                }

                var despesaDadosBaixados = new DespesaDadosRecCalculadoBaixadosNegocio();
                var files = Request.Files;
                if (files.Count > 0)
                {
                    byte[] fileByte = null;
                    using (var reader = new BinaryReader(files[0].InputStream))
                    {
                        fileByte = reader.ReadBytes(files[0].ContentLength);
                    }
                    MemoryStream stream = new MemoryStream(fileByte);
                    model.NomeArquivo = files[0].FileName;
                    model.FileBytes = stream.ToArray();
                }
                else
                {
                    // With no new upload, the stored expense is reloaded by guid so that Atualizar
                    // receives its existing file name and bytes.
                    var despesaDadosEdit = new DespesaDadosRecCalculadoBaixadosNegocio().ListarPorGuid(model.Guid.ToString());
                    model.NomeArquivo = despesaDadosEdit.NomeArquivo;
                    model.FileBytes = despesaDadosEdit.FileBytes;
                }
                despesaDadosBaixados.Atualizar(model);

                return Json(new { Success = true });
            }
            catch (Exception e)
            {
                return Json(new { Success = false, ex = "Erro ao atualizar a despesa" });
            }
        }

        [HttpPost]
        [RecAuthorize(nameof(Common.Enums.EnumPaginas.InclusaoManual), PermissionType.Delete)]
        public JsonResult ExcluirDespesa(int id)
        {
            try
            {
                // Deletion is by integer id, while viewing and editing use the guid.
                new DespesaDadosRecCalculadoBaixadosNegocio().DeletarPorId(id);

                return Json(new { Success = true });
            }
            catch (Exception e)
            {
                return Json(new { Success = false, ex = "Erro ao excluir a despesa" });
            }
        }

        public FileResult DownloadComprovante(string guid)
        {
            var despesaDados = new DespesaDadosRecCalculadoBaixadosNegocio().ListarPorGuid(guid);

            // The content type is chosen by case-sensitive extension: .pdf gives application/pdf,
            // .xlsx and .xls give application/octet-stream, and anything else gives text/plain.
            // For example, scan.png is sent as text/plain.
            if (despesaDados.NomeArquivo.EndsWith(".pdf"))
                return File(despesaDados.FileBytes, "application/pdf", despesaDados.NomeArquivo);
            else if (despesaDados.NomeArquivo.EndsWith(".xlsx") || despesaDados.NomeArquivo.EndsWith(".xls"))
                return File(despesaDados.FileBytes, "application/octet-stream", despesaDados.NomeArquivo);
            else
                return File(despesaDados.FileBytes, "text/plain", despesaDados.NomeArquivo);
        }

        /// <summary>
        /// Lists child portfolios and, when UsuarioSat is false, keeps only those whose Id is in
        /// the user's allowed list. For example, children 1, 2 and 3 with allowed ids 2 and 5 leave
        /// only portfolio 2.
        /// </summary>
        public void SetCollections()
        {
            var carteiras = new List<CarteiraModel>();
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                carteiras = carteiraNegocio.ListarCarteirasFilhas();
                if (!UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    carteiras = carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
            }
            ViewBag.Carteiras = carteiras;
        }

        private InclusaoManual ConsultaPorId(string guid)
        {
            return new InclusaoManualNegocio().ListarPorGuid(guid);
        }

        private List<InclusaoManual> ConsultarTodos(int idCarteira, DateTime dataInicial, DateTime dataFinal)
        {
            // ToList materialises the result here, so callers get a filled list.
            return new InclusaoManualNegocio().ListarPorIdCarteiraDatas(idCarteira, dataInicial, dataFinal).ToList();
        }
    }
}
