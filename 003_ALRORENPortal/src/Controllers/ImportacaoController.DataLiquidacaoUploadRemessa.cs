/*
 * Serves the modal dialogs and JSON endpoints for two jobs: editing the planned settlement dates
 * of an imported file, and storing documents uploaded against a file header. Settlement rows are
 * created, changed and removed in a temporary area tied to a Guid key, which the client sends back
 * as hashTemporario. SalvarFinalizacaoLiquidacao then passes that key to FinalizarLiquidacao. Each
 * action builds a new business object for its call, so requests share no state apart from what the
 * business layer stores. GerarListaDatasLiquidacoes gives the header listings of each layout their
 * "date - value" settlement lines.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {

        #region DataLiquidacao

        /// <summary>
        /// The partial view reads these ViewBag values. dataGravacao is passed on as a string,
        /// unparsed, and the assignor list is loaded for this header and layout.
        /// </summary>
        public ActionResult ModalDataLiquidacaoCriar(int idHeader, string tipoLayout, string hashTemporario, int idCarteira, string dataGravacao)
        {

            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;
            ViewBag.HashTemporario = hashTemporario;
            ViewBag.IdCarteira = idCarteira;
            ViewBag.DataGravacao = dataGravacao;

            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            ViewBag.CedentesLiq = liquidacaoArquivoNegocio.ConsultaCedentes(idHeader, tipoLayout);

            return PartialView("_ModalLiquidacaoCriar");
        }

        public ActionResult ModalDataLiquidacaoAlterar(int idHeader, string tipoLayout, int idLiquidacao)
        {

            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            ViewBag.CedentesLiq = liquidacaoArquivoNegocio.ConsultaCedentes(idHeader, tipoLayout);

            // The form is filled from the stored temporary row looked up by idLiquidacao.
            return PartialView("_ModalLiquidacaoAlterar", GetLiquidacaoArquivoPorId(idLiquidacao));

        }

        [HttpPost]
        public ActionResult CriarDataLiquidacao(DateTime dataLiquidacao, decimal valor, int idHeaderArquivo, string tipoLayout,
                                                    string hashTemporario, int idCarteira, DateTime dataGravacao, string cedente)
        {
            // Guid.Parse throws FormatException when hashTemporario is not a Guid, so a malformed
            // key fails before anything is saved. LayoutArquivo and Origem both take tipoLayout.
            var liquidacaoArquivoTemp = new LiquidacaoArquivoTemp
            {
                DataLiquidacao = dataLiquidacao,
                Guid = Guid.Parse(hashTemporario),
                IdHeader = idHeaderArquivo,
                Valor = valor,
                LayoutArquivo = tipoLayout,
                Origem = tipoLayout,
                IdCarteira = idCarteira,
                DataGravacao = dataGravacao,
                Cedente = cedente
            };

            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            var mensagemErro = liquidacaoArquivoNegocio.CriarTemp(liquidacaoArquivoTemp);

            // A null or empty error message means success, and the message is sent back in both
            // cases.
            return Json(new { Success = string.IsNullOrEmpty(mensagemErro), Message = mensagemErro });

        }

        [HttpPost]
        public ActionResult AlterarDataLiquidacao(DateTime dataLiquidacao, decimal valor, int idHeaderArquivo, int id,
                                                    string tipoLayout, string hashTemporario, int idCarteira, DateTime dataGravacao,
                                                    string cedente)
        {
            // The stored row is loaded and its fields are overwritten. IdHeader is not reassigned,
            // so idHeaderArquivo has no effect and the row stays on its original header.
            var liquidacaoArquivo = GetLiquidacaoArquivoPorId(id);
            liquidacaoArquivo.DataLiquidacao = dataLiquidacao;
            liquidacaoArquivo.Valor = valor;
            liquidacaoArquivo.LayoutArquivo = tipoLayout;
            liquidacaoArquivo.Origem = tipoLayout;
            liquidacaoArquivo.Guid = Guid.Parse(hashTemporario);
            liquidacaoArquivo.IdCarteira = idCarteira;
            liquidacaoArquivo.DataGravacao = dataGravacao;
            liquidacaoArquivo.Cedente = cedente;
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            var mensagemErro = liquidacaoArquivoNegocio.AtualizarTemp(liquidacaoArquivo);
            return Json(new { Success = string.IsNullOrEmpty(mensagemErro), Message = mensagemErro });

        }

        [HttpPost]
        public ActionResult ExcluirDataLiquidacao(int id)
        {
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            var mensagemErro = liquidacaoArquivoNegocio.ExcluirTemp(id);
            return Json(new { Success = string.IsNullOrEmpty(mensagemErro), Message = mensagemErro });
        }

        [HttpPost]
        public JsonResult ExcluirDataLiquidacaoLotes(string dados)
        {

            // dados is a comma-separated id list, and the pieces are not trimmed: "12,15" gives
            // "12" and "15", while "12, 15" gives "12" and " 15". A null dados throws here.
            var listaDados = dados.Split(',').ToList();
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            string msgError = liquidacaoArquivoNegocio.ExcluirListaHeaders(listaDados);

            return Json(new { Success = string.IsNullOrEmpty(msgError), Message = msgError });

        }

        [HttpPost]
        public ActionResult SalvarFinalizacaoLiquidacao(string hashTemporario)
        {

            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            // Finalization uses only the temporary key, so every row created or edited under that
            // hash takes part in it.
            var mensagemErro = liquidacaoArquivoNegocio.FinalizarLiquidacao(hashTemporario);

            return Json(new { Success = string.IsNullOrEmpty(mensagemErro), Message = mensagemErro });

        }

        IEnumerable<LiquidacaoArquivoTemp> GetLiquidacaoArquivos(int idHeader, string origem, string hashTemporario, int idCarteira)
        {
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();

            return liquidacaoArquivoNegocio.ListarPorIdHeaderTemp(idHeader, origem, hashTemporario, idCarteira);
        }

        /// <summary>
        /// The temporary row is loaded by its own id alone, without header, layout or key.
        /// </summary>
        LiquidacaoArquivoTemp GetLiquidacaoArquivoPorId(int idLiquidacao)
        {
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            return liquidacaoArquivoNegocio.ListarPorIdTemp(idLiquidacao);
        }

        /// <summary>
        /// The transposition runs only when no temporary rows exist yet for this header, layout,
        /// key and portfolio. A repeat call with the same key therefore leaves the rows already
        /// there alone.
        /// </summary>
        void FazerTransposicao(int id, string layout, string hashTemporario, int idCarteira)
        {
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            var temLiquidacaoTemporaria = liquidacaoArquivoNegocio.ListarPorIdHeaderTemp(id, layout, hashTemporario, idCarteira)
                .Any();

            if (!temLiquidacaoTemporaria)
            {
                liquidacaoArquivoNegocio.FazerTransposicao(id, layout, hashTemporario, idCarteira);
            }
        }

        Guid GerarHashInicial(int idHeader, string origem, int idCarteira)
        {
            // The check ignores the key, so temporary rows left under any earlier hash for this
            // header and origin are found. The delete below then clears them before the new Guid
            // is handed out.
            var temLiquidacaoTemporaria = new LiquidacaoArquivoNegocio().ListarPorIdHeaderTempSemHash(idHeader, origem, idCarteira)
                .Any();

            if (temLiquidacaoTemporaria)
            {
                // The delete is filtered by header and origin only, not by portfolio.
                new LiquidacaoArquivoNegocio().ExcluirTemp(idHeader, origem);
            }

            return Guid.NewGuid();
        }

        List<string> GerarListaDatasLiquidacoes(int idHeader, string origem, int idCarteira)
        {
            var datasLiquidacoes = new LiquidacaoArquivoNegocio().ListarPorIdHeader(idHeader, origem, idCarteira);

            // A null query result passes through as null. Otherwise rows are sorted by ascending
            // date and each becomes "dd/MM/yyyy - value", with the value formatted by
            // ConvertToNumberFormat.
            return datasLiquidacoes?
              .OrderBy((x) => x.DataLiquidacao)
              .Select((x) => $"{x.DataLiquidacao:dd/MM/yyyy} - {x.Valor.ConvertToNumberFormat()}".ToString()).ToList();
        }
        #endregion



        public ActionResult ModalUploadRemessa(int idHeader, string tipoLayout, int idCarteira)
        {
            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;
            ViewBag.IdCarteira = idCarteira;
            // The portfolio is read only to decide whether the delete button is shown.
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);

            ViewBag.Excluir = true;
            // Comparing with == true and != true treats a null workflow flag as disabled and a
            // null admin answer as non-admin. So deletion is hidden only when the workflow is on
            // and the user is not confirmed as admin. ExcluirUploadRemessa enforces the same rule.
            if (carteira.HabilitarWorkFlowAprovacao == true && GetUsuarioAdmin() != true)
            {
                ViewBag.Excluir = false;
            }

            return PartialView("_ModalUploadRemessa", ListarDocumentosUploadRemessa(idHeader, tipoLayout));
        }

        public ActionResult ModalUploadRemessaImportacao(int idHeader, string tipoLayout)
        {

            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;

            return PartialView("_ModalUploadRemessaDocumento");
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult ImportarUploadRemessa([Bind] DocumentosHeaderVM documentosHeader)
        {

            var documentosHeaderNegocio = new DocumentosHeaderNegocio();
            // Every posted file becomes its own DocumentosHeader record under the same header and
            // layout.
            var fileCol = Request.Files;

            for (var i = 0; i < fileCol.Count; i++)
            {
                byte[] fileBytes = null;
                using (var reader = new BinaryReader(fileCol[i].InputStream))
                {
                    // ContentLength bytes are read from the upload stream. The MemoryStream below
                    // wraps them, and ToArray returns them as a new array.
                    fileBytes = reader.ReadBytes(fileCol[i].ContentLength);
                }

                var newStream = new MemoryStream(fileBytes);

                // DataUpload is the server's local time, and Usuario is the logged-in user's name.
                var doc = new DocumentosHeader
                {
                    IdHeader = documentosHeader.IdHeader,
                    Layout = documentosHeader.Layout,
                    DataUpload = DateTime.Now,
                    FileBytes = newStream.ToArray(),
                    Usuario = GetUsuarioNome(),
                    NomeArquivo = fileCol[i].FileName
                };

                documentosHeaderNegocio.Criar(doc);

            }
            // Success is returned once the loop ends, including when no files were posted.
            return Json(new { Success = true });
        }

        [HttpPost]
        [RecAuthorize("CargaArquivo", PermissionType.Delete)]
        public ActionResult ExcluirUploadRemessa(int id, int idCarteira)
        {
            // A mesma regra de ModalUploadRemessa, que só mostra a exclusão a quem ela libera.
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            // The 403 is returned before any delete happens, so a blocked request removes nothing.
            if (carteira.HabilitarWorkFlowAprovacao == true && GetUsuarioAdmin() != true)
                return new HttpStatusCodeResult(403);

            ExcluirDocumentosUploadRemessaPorId(id);
            return Json(new { Success = true });
        }

        public FileResult DownloadArquivoUploadRemessa(int id)
        {
            DocumentosHeader document = ListarDocumentosUploadRemessaPorId(id);

            // The content type depends on the file-name suffix, which is matched case-sensitively.
            // For example, "laudo.PDF" matches neither branch and is served as text/plain.
            if (document.NomeArquivo.EndsWith(".pdf"))
                return File(document.FileBytes, "application/pdf", document.NomeArquivo);
            else if (document.NomeArquivo.EndsWith(".xlsx") || document.NomeArquivo.EndsWith(".xls"))
                return File(document.FileBytes, "application/octet-stream", document.NomeArquivo);
            else
                return File(document.FileBytes, "text/plain", document.NomeArquivo);
        }

        DocumentosHeader ListarDocumentosUploadRemessaPorId(int id)
        {
            var dhNeg = new DocumentosHeaderNegocio();
            return dhNeg.ListarPorId(id);
        }

        void ExcluirDocumentosUploadRemessaPorId(int id)
        {
            var dhNeg = new DocumentosHeaderNegocio();
            dhNeg.Excluir(id);
        }

        /// <summary>
        /// These documents are listed by header and layout, and the list is the model of the upload
        /// modal.
        /// </summary>
        IEnumerable<DocumentosHeaderVM> ListarDocumentosUploadRemessa(int idHeader, string tipoLayout)
        {
            var dhNeg = new DocumentosHeaderNegocio();
            return dhNeg.ListarTodosPorIdHeader(idHeader, tipoLayout);
        }
    }
}
