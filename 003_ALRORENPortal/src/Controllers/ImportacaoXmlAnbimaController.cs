/*
 * Accepts uploaded XML files, starts their import in the background, lists past imports by date
 * range, returns stored files for download and deletes positions for a portfolio and date. An
 * upload is read into a byte array during the request. ImportarArquivo then runs on a Task.Run
 * thread: it records a ControleImportacaoXmlAnbima entry with status Iniciado and passes the
 * Base64 content and that entry to ChamarImportacaoBarramento. DownloadArquivo later fetches the
 * stored bytes of such an entry by its Guid.
 */
using ALROREN.Model.ImportacaoXmlAnbima;
using EvraTix;
using ALROREN.Portal.Fitros;
using ALROREN.Portal.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web.Mvc;
using static Atlas.Rec.Utils.Utils.StringExtensions;

namespace ALROREN.Portal.Controllers
{
    public class ImportacaoXmlAnbimaController : BaseController
    {
        [RecAuthorize("ImportarXml4.01", Atlas.Rec.Utils.PermissionType.Read)]
        public ActionResult Index()
        {
            // The upload flag for the view depends on Create permission, while opening the page
            // needs only Read.
            ViewBag.Insert = Acesso.AcessoLiberado("ImportarXml4.01", Atlas.Rec.Utils.PermissionType.Create);

            return View();
        }

        #region [Modal Upload]

        public ActionResult Upload()
        {
            return PartialView("_ModalUpload");
        }

        #endregion

        [HttpPost]
        public ActionResult Consultar(DateTime dataInicial, DateTime dataFim)
        {
            return PartialView("_Grid", ConsultarTodos(dataInicial, dataFim));
        }

        [HttpPost]
        [RecAuthorize("ImportarXml4.01", Atlas.Rec.Utils.PermissionType.Create)]
        public ActionResult Upload([Bind] CargaVM model)
        {
            // A missing file re-renders the modal with an error on the Arquivo field instead of
            // returning JSON, so the caller must handle both an HTML and a JSON reply.
            if (model.Arquivo == null)
            {
                AddModelError("Arquivo", "Por favor, subir um arquivo");
                return PartialView("_ModalUpload");
            }
            var fileData = default(byte[]);

            // The whole body, ContentLength bytes, is copied here because the using disposes the
            // posted stream; the background task works only on the array.
            using (var binaryReader = new BinaryReader(model.Arquivo.InputStream))
            {
                fileData = binaryReader.ReadBytes(model.Arquivo.ContentLength);
            }

            try
            {
                // The reply does not wait for the import: success here only means the task was
                // started, and the catch covers errors raised while starting it, not errors inside
                // ImportarArquivo.
                Task.Run(() => ImportarArquivo(fileData, model.Arquivo.FileName));

                return Json(new { sucesso = true, message = "Upload enviado para importação com sucesso" });

            }
            catch (Exception e)
            {
                AddModelError("Arquivo", "Erro ao importar, segue a exceção:" + e.Message);
                return PartialView("_ModalUpload");
            }
        }

        [HttpPost]
        [RecAuthorize("ImportarXml4.01", Atlas.Rec.Utils.PermissionType.Create)]
        public JsonResult ExcluirImplantacao(DateTime dataExclusao, int idCarteira)
        {
            // Users who are not UsuarioSat may only delete positions for portfolios that
            // ConsultaCarteirasUsuario lists for their id; anyone else gets sucesso false with no
            // message.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                return Json(new { sucesso = false });

            try
            {
                var negocio = new PosicaoNegocio();
                negocio.ExcluirPosicaoPorDataIdCarteira(dataExclusao, idCarteira);

                return Json(new { sucesso = true });

            }
            catch (Exception)
            {
                return Json(new { sucesso = false });
            }
        }

        public FileResult DownloadArquivo(string guid)
        {
            var controleImportacaoXmlAnbimaNegocio = new ControleImportacaoXmlAnbimaNegocio();

            var model = controleImportacaoXmlAnbimaNegocio.ConsultaPorGuid(guid);

            // The bytes stored when the import was recorded are sent back as text/xml under the
            // original upload name.
            return File(model.FileBytes, "text/xml", model.NomeArquivo);
        }

        #region [ Métodos Privados ]

        private void ImportarArquivo(byte[] fileData, string nomeArquivo)
        {
            var model = new ControleImportacaoXmlAnbima();
            var controleImportacaoXmlAnbimaNegocio = new ControleImportacaoXmlAnbimaNegocio();

            model.DataIniciado = System.DateTime.Now;
            model.DataFinalizacao = null;
            model.Guid = Guid.NewGuid();
            model.FileBytes = fileData;
            model.Observacao = "";
            model.Status = "Iniciado";
            model.Usuario = GetUsuarioLogin();
            model.NomeArquivo = nomeArquivo;

            // The record returned by Criar replaces the local one, and that record is what
            // ChamarImportacaoBarramento receives together with the Base64 DTO.
            model = controleImportacaoXmlAnbimaNegocio.Criar(model);

            var dto = new ImportacaoAnbimaRequestDTO
            {
                ArquivoBase64 = fileData.EncodeByteArrayToStringFrom64(),
                NomeArquivo = nomeArquivo
            };

            new ControleImportacaoXmlAnbimaNegocio().ChamarImportacaoBarramento(dto, model);
        }

        IEnumerable<ControleImportacaoXmlAnbimaVM> ConsultarTodos(DateTime dataInicial, DateTime dataFim)
        {
            var negocio = new ControleImportacaoXmlAnbimaNegocio();
            return negocio.ConsultaPorDatas(dataInicial, dataFim);
        }

        #endregion
    }
}
