/*
 * Controller actions for reimbursement documents attached to an import header: modals and a grid
 * as partial views, multi-file upload that stores each file's bytes as a record, deletion
 * restricted by the portfolio's approval workflow, and download by id. Each action or helper
 * creates its own ReembolsoConsultorNegocio or CarteiraNegocio, so no state is shared between
 * calls beyond what the business layer persists. The grid and modal compute ViewBag.Excluir with
 * the same rule that ExcluirUploadReembolso enforces on the server.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        public ActionResult ModalUploadReembolso(int idHeader, string tipoLayout, int idCarteira)
        {
            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;
            ViewBag.IdCarteira = idCarteira;

            var _carteiraNegocio = new CarteiraNegocio();
            var carteira = _carteiraNegocio.GetCarteiraById(idCarteira);

            // Excluir starts true and becomes false only when the user is neither admin nor
            // consultant and the portfolio has the approval workflow enabled; an admin always gets
            // true.
            ViewBag.Excluir = true;
            if (!GetUsuarioAdmin())
            {
                if (carteira.HabilitarWorkFlowAprovacao && !GetUsuarioConsultor())
                {
                    ViewBag.Excluir = false;
                }
            }

            return PartialView("_ModalUploadReembolso");
        }

        public ActionResult ConsultaGridReembolsos(int idHeader, string tipoLayout, int idCarteira)
        {
            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;
            ViewBag.IdCarteira = idCarteira;

            var _carteiraNegocio = new CarteiraNegocio();
            var carteira = _carteiraNegocio.GetCarteiraById(idCarteira);


            ViewBag.Excluir = true;
            // Same rule as ModalUploadReembolso, written as one condition.
            if (!GetUsuarioAdmin() && carteira.HabilitarWorkFlowAprovacao && !GetUsuarioConsultor())
            {
                ViewBag.Excluir = false;
            }
            return PartialView("_GridCargasReembolsos", ListarDocumentosUploadReembolso(idHeader, tipoLayout));
        }

        /// <summary>
        /// Unlike the other modal, this one looks up no portfolio and sets no Excluir flag.
        /// </summary>
        public ActionResult ModalUploadReembolsoImportacao(int idHeader, string tipoLayout, int idCarteira)
        {
            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;
            ViewBag.IdCarteira = idCarteira;
            return PartialView("_ModalUploadReembolsoDocumento");
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult ImportarUploadReembolso([Bind] ReembolsoConsultorVM documentosHeader)
        {
            var _reembolsoNegocio = new ReembolsoConsultorNegocio();
            var files = Request.Files;

            // One ReembolsoConsultor is created per uploaded file, all sharing the form's header
            // fields, so three files give three records with the same Justificativa, Valor and
            // DataReembolso; with zero files nothing is created but the result is still true.
            for (int i = 0; i < files.Count; i++)
            {
                Byte[] bytes = null;

                using (BinaryReader reader = new BinaryReader(files[i].InputStream))
                {
                    // Reads exactly ContentLength bytes from the upload stream.
                    bytes = reader.ReadBytes(files[i].ContentLength);
                }
                var stream = new MemoryStream(bytes);

                // If converting ValorTela fails, the exception ends the loop while records created
                // in earlier iterations stay saved.
                var documento = new ReembolsoConsultor
                {
                    IdHeaderArquivo = documentosHeader.IdHeaderArquivo,
                    TipoArquivo = documentosHeader.TipoArquivo,
                    DataInclusao = DateTime.Now,
                    FileBytes = stream.ToArray(),
                    UsuarioCadastro = GetUsuarioNome(),
                    NomeArquivo = files[i].FileName,
                    Justificativa = documentosHeader.Justificativa,
                    Valor = Convert.ToDecimal(documentosHeader.ValorTela),
                    IdCarteira = documentosHeader.IdCarteira,
                    DataReembolso = documentosHeader.DataReembolso
                };
                _reembolsoNegocio.Criar(documento);
            }


            return Json(new Result<bool>(true));
        }

        [HttpPost]
        [RecAuthorize("CargaArquivo", Atlas.Rec.Utils.PermissionType.Delete)]
        public ActionResult ExcluirUploadReembolso(int id)
        {
            // Admins and consultants delete directly; any other user gets 403 when the document's
            // portfolio uses the approval workflow, matching the Excluir flag shown in the views.
            if (!GetUsuarioAdmin() && !GetUsuarioConsultor())
            {
                var documento = ListarDocumentosUploadReembolsoPorId(id);
                var carteira = new CarteiraNegocio().GetCarteiraById(documento.IdCarteira);
                if (carteira.HabilitarWorkFlowAprovacao)
                {
                    return new HttpStatusCodeResult(403);
                }
            }
            ExcluirDocumentosUploadReembolsoPorId(id);
            return Json(new Result<bool>(true));
        }

        public FileResult DownloadArquivoUploadReembolso(int id)
        {
            var arquivo = ListarDocumentosUploadReembolsoPorId(id);
            // The content type depends on a case-sensitive suffix check, so "a.PDF" falls through
            // to text/plain.
            if (arquivo.NomeArquivo.EndsWith(".pdf"))
                return File(arquivo.FileBytes, "application/pdf", arquivo.NomeArquivo);
            else if (arquivo.NomeArquivo.EndsWith(".xlsx") || arquivo.NomeArquivo.EndsWith(".xls"))
                return File(arquivo.FileBytes, "application/octet-stream", arquivo.NomeArquivo);
            else
                return File(arquivo.FileBytes, "text/plain", arquivo.NomeArquivo);
        }

        /// <summary>
        /// Each helper builds a new ReembolsoConsultorNegocio per call.
        /// </summary>
        private ReembolsoConsultor ListarDocumentosUploadReembolsoPorId(int id)
        {
            var _reembolsoNegocio = new ReembolsoConsultorNegocio();
            return _reembolsoNegocio.ListarPorId(id);
        }

        private void ExcluirDocumentosUploadReembolsoPorId(int id)
        {
            var _reembolsoNegocio = new ReembolsoConsultorNegocio();
            _reembolsoNegocio.Excluir(id);
        }

        private IEnumerable<ReembolsoConsultorVM> ListarDocumentosUploadReembolso(int idHeader, string tipoLayout)
        {
            var _reembolsoNegocio = new ReembolsoConsultorNegocio();
            return _reembolsoNegocio.ListarTodosPorIdHeader(idHeader, tipoLayout);
        }
    }
}
