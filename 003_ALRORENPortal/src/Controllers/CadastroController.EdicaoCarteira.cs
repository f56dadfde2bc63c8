/*
 * Handles the actions for editing, deleting and managing attachments of a carteira, plus listing
 * and creating its PDD ranges. EditarCarteira fills the ViewBag lookup lists first, merges any
 * uploaded policy and regulation files with those already stored, and then saves. The attachment
 * actions load the carteira by guid. The remove actions clear the file bytes and name and save the
 * whole carteira back. EditarCarteira, DeletarCarteira and the PDD range POST catch exceptions
 * into model errors and return JSON with an error field instead of failing the request.
 */
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.TermoCessao;
using EvraTix;
using EnumStringValues;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Xml.Serialization;
using ARU = Atlas.Rec.Utils;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        #region Operações da Carteira

        /// <summary>
        /// ValidateInput(false) lets posted fields contain markup without request validation
        /// rejecting them, and edit permission on CadastroCarteira is required.
        /// </summary>
        [HttpPost, ValidateInput(false), RecAuthorize("CadastroCarteira", ARU.PermissionType.Edit)]
        public ActionResult EditarCarteira(CarteiraModel model)
        {
            try
            {
                // These lists are filled before the ModelState check because the invalid path
                // renders CarteiraForm, which needs them.
                ViewBag.Tab = string.Empty;
                ViewBag.BasePeriodo = GetBasePeriodo();
                ViewBag.Carteiras = GetCarteirasVincular();
                // Each participant list queries all participants again and keeps only those whose
                // TipoParticipante equals the enum value whose description matches the given text,
                // so four full queries run here.
                ViewBag.Consultor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)Extensions.GetValueFromDescription<TipoParticipanteCarteira>("Consultor")).ToList();
                ViewBag.Administrador = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)Extensions.GetValueFromDescription<TipoParticipanteCarteira>("Administrador")).ToList();
                ViewBag.Gestor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)Extensions.GetValueFromDescription<TipoParticipanteCarteira>("Gestor")).ToList();
                ViewBag.Custodiante = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)Extensions.GetValueFromDescription<TipoParticipanteCarteira>("Custodiante")).ToList();
                ViewBag.TermoCessao = new DadosTermoCessaoNegocio().ListarView().ToList();
                ViewBag.MetodologiaApuracaoPerdas = MetodologiaApuracaoPerdas();
                ViewBag.TipoCarteiraBc = TipoCarteiraBC();
                ViewBag.EfeitoVagaoFaixa = GetEfeitoVagaoFaixa();

                // An invalid model returns the form view as HTML, not the JSON object returned at
                // the end.
                if (!ModelState.IsValid)
                    return View("CarteiraForm", model);

                // Se arquivoPolitica post for nulo, preencher com o que está no banco
                if (model.ArquivoPoliticaPost == null || model.ArquivoRegulamentoPost == null)
                {
                    // The stored carteira is read only when at least one upload is missing, so an
                    // existing attachment is kept when the user does not send a new one.
                    var modelBanco = new CarteiraNegocio().GetCarteiraByGuid(model.Guid.ToString());

                    if (model.ArquivoPoliticaPost == null)
                    {
                        // Bytes and name are restored only when a stored name exists; otherwise
                        // the model keeps whatever file fields were posted.
                        if (!string.IsNullOrEmpty(modelBanco.NomeArquivoPoliticaInvestimento))
                        {
                            model.ArquivoPoliticaInvestimento = modelBanco.ArquivoPoliticaInvestimento;
                            model.NomeArquivoPoliticaInvestimento = modelBanco.NomeArquivoPoliticaInvestimento;
                        }
                    }

                    if (model.ArquivoRegulamentoPost == null)
                    {
                        if (!string.IsNullOrEmpty(modelBanco.NomeArquivoRegulamento))
                        {
                            model.ArquivoRegulamento = modelBanco.ArquivoRegulamento;
                            model.NomeArquivoRegulamento = modelBanco.NomeArquivoRegulamento;
                        }
                    }
                }

                if(model.ArquivoPoliticaPost!=null)
                {
                    byte[] fileArq_Politica = null;
                    using (var binaryReader = new BinaryReader(model.ArquivoPoliticaPost.InputStream))
                    {
                        // Exactly ContentLength bytes are read, and disposing the reader also
                        // closes the upload stream.
                        fileArq_Politica = binaryReader.ReadBytes(model.ArquivoPoliticaPost.ContentLength);
                    }
                    model.ArquivoPoliticaInvestimento  = fileArq_Politica;
                    model.NomeArquivoPoliticaInvestimento = model.ArquivoPoliticaPost.FileName;

                }
                if (model.ArquivoRegulamentoPost != null)
                {
                    byte[] fileArq_Regulamento = null;
                    using (var binaryReader = new BinaryReader(model.ArquivoRegulamentoPost.InputStream))
                    {
                        fileArq_Regulamento = binaryReader.ReadBytes(model.ArquivoRegulamentoPost.ContentLength);
                    }
                    model.ArquivoRegulamento = fileArq_Regulamento;
                    model.NomeArquivoRegulamento = model.ArquivoRegulamentoPost.FileName;

                }
                using (var cn = new CarteiraNegocio())
                {
                    // The uploads are already copied into the byte and name fields, so Atualizar
                    // receives the model without the posted file objects.
                    model.ArquivoRegulamentoPost = null;
                    model.ArquivoPoliticaPost = null;
                    cn.Atualizar(model);
                }
            }
            catch (Exception e)
            {
                // The exception is recorded instead of rethrown, so the response below still
                // reports result true and the client must check error.
                AddModelError(e.Message, e, false);
            }
            // result is always true; failure shows only through the collected model errors.
            return Json(new { result = true, name = model.Nome, guid = model.Guid.ToString(), error = GetModelErrors() });
        }

        [HttpPost, RecAuthorize("CadastroCarteira", ARU.PermissionType.Delete)]
        public JsonResult DeletarCarteira(string guid)
        {
            try
            {
                // An invalid binding is turned into an exception so it goes through the same error
                // reporting as a failed delete.
                if (!ModelState.IsValid) throw new Exception("ModelState Error.");
                using (var cn = new CarteiraNegocio())
                {
                    cn.Deletar(guid);
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }
            // The deleted guid is echoed back as result whether or not the delete succeeded.
            return Json(new { result = guid, error = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult DownloadAnexoPolitica(string guid)
        {
            var carteira = new CarteiraNegocio().GetCarteiraByGuid(guid);
            carteira.DemaisCarteiras = new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(carteira.Id);

            var anexo = carteira.NomeArquivoPoliticaInvestimento;

            // Only a lowercase ".pdf" suffix gives application/pdf. For example, "a.pdf" is sent
            // as PDF, while "a.PDF" is sent as application/octet-stream, and the browser downloads
            // it under the stored name.
            var contentType = anexo.EndsWith(".pdf") ? "application/pdf" : "application/octet-stream";
            return File(carteira.ArquivoPoliticaInvestimento, contentType, carteira.NomeArquivoPoliticaInvestimento);
        }
        [HttpPost, RecAuthorize("CadastroCarteira", ARU.PermissionType.Edit)]
        public JsonResult RemoverAnexoPolitica(string guid)
        {
            var carteira = new CarteiraNegocio().GetCarteiraByGuid(guid);
            // The linked carteiras are loaded so the model passed to Atualizar carries them along
            // with the cleared attachment.
            carteira.DemaisCarteiras = new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(carteira.Id);

            // Clearing the name as well matters because EditarCarteira restores stored files only
            // when the stored name is non-empty, so a later edit without upload will not bring
            // this file back.
            carteira.ArquivoPoliticaInvestimento = null;
            carteira.NomeArquivoPoliticaInvestimento = null;
            // Atualiza a carteira
            new CarteiraNegocio().Atualizar(carteira);

            return Json(new { result = true });
        }

        [HttpGet]
        public ActionResult DownloadAnexoRegulamento(string guid)
        {
            var carteira = new CarteiraNegocio().GetCarteiraByGuid(guid);
            carteira.DemaisCarteiras = new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(carteira.Id);

            var anexo = carteira.NomeArquivoRegulamento;
            var contentType = anexo.EndsWith(".pdf") ? "application/pdf" : "application/octet-stream";
            return File(carteira.ArquivoRegulamento, contentType, carteira.NomeArquivoRegulamento);
        }
        [HttpPost, RecAuthorize("CadastroCarteira", ARU.PermissionType.Edit)]
        public JsonResult RemoverAnexoRegulamento(string guid)
        {
            var carteira = new CarteiraNegocio().GetCarteiraByGuid(guid);
            carteira.DemaisCarteiras = new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(carteira.Id);

            // The regulation attachment is cleared the same way as the policy, with both bytes and
            // name set to null.
            carteira.ArquivoRegulamento = null;
            carteira.NomeArquivoRegulamento = null;
            // Atualiza a carteira
            new CarteiraNegocio().Atualizar(carteira);

            return Json(new { result = true });
        }
        #endregion

        #region Metodos ViewBag

        private IEnumerable<CarteiraModel> GetCarteirasVincular()
        {
            // Supplies the carteiras offered for linking in the edit form.
            return new CarteiraNegocio().ListarCarteirasFilhas();
        }

        private Dictionary<int, string> GetBasePeriodo()
        {
            // The keys 1 to 3 are the values posted by the form, and the texts are what the
            // dropdown shows.
            return new Dictionary<int, string> { { 1, "Período contrato" }, { 2, "Anual" }, { 3, "Mensal" } };
        }
        #endregion

        #region Faixa PDD

        public ActionResult ConsultaGridFaixaPDD(string guidCarteira)
        {
            var modelFaixaPdd = new FaixaPDDModel();
            // The carteira is loaded only to obtain its Id for the range query, and the view
            // receives just the range list.
            modelFaixaPdd.Carteira = new CarteiraNegocio().GetCarteiraByGuid(guidCarteira);

            using (var cn = new FaixaPDDNegocio())
            {
                modelFaixaPdd.FaixaPDD = cn.ListarFaixasPorCarteira(modelFaixaPdd.Carteira.Id);
            }

            return View("_GridFaixaPDD", modelFaixaPdd.FaixaPDD);
        }

        public ActionResult CarteiraCriarFaixaPDD(string guidCarteira)
        {
            var model = new FaixaPDDModel();

            ViewBag.Regiao = GetRegiao();
            ViewBag.Risco = GetRisco();
            ViewBag.EfeitoVagaoFaixa = GetEfeitoVagaoFaixa();

            using (var cn = new CarteiraNegocio())
            {
                model.Carteira = cn.GetCarteiraByGuid(guidCarteira);
                // A carteira with no calculation type defaults to 0 in the form.
                model.TipoCalculoPdd = model.Carteira.TipoCalculoPdd.GetValueOrDefault(0);
                // The lookup lists share the same CarteiraNegocio instance used to load the
                // carteira.
                ViewBag.TipoTitulo = cn.GetSATDominiosGenericos();
                ViewBag.ModalidadeBc = cn.GetModalidadeBc();
            }

            return View(model);
        }
        [HttpPost, ValidateInput(false)]
        public JsonResult CarteiraCriarFaixaPDD([Bind] FaixaPDDModel model)
        {
            int idFaixa = 0;

            try
            {
                // The order check applies only when Ate is positive. For example, De 100 and Ate
                // 50 is rejected, while De 100 and Ate 0 passes on to ValidarFaixaPDD.
                if (model.Ate > 0 && model.De > model.Ate)
                    return Json(new { error = "De não pode ser maior que Até" });

                using (var cn = new FaixaPDDNegocio())
                {
                    // The range is validated against the stored ranges through the same
                    // FaixaPDDNegocio before any Guid is assigned or anything is written.
                    if (!ValidarFaixaPDD(model, cn, 1)) return Json(new { error = "Faixa Inválida" });
                    // The Guid is always generated on the server, replacing any posted value.
                    model.Guid = Guid.NewGuid();

                    idFaixa = cn.Criar(model);

                    if (model.IdCarteira.HasValue)
                    {
                        // The carteira's calculation type is updated to the one chosen with the
                        // range, but only when the range belongs to a carteira.
                        AtualizarTipoCalculoPdd(model.TipoCalculoPdd, model.IdCarteira.Value);
                    }
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }
            // A missing carteira id is reported as 0. idFaixa also stays 0 when validation fails
            // or creation throws, so the client can detect that no range was created.
            if (!model.IdCarteira.HasValue)
                model.IdCarteira = 0;
            return Json(new { result = idFaixa, de = model.De, ate = model.Ate, percentual = model.Percentual, risco = model.Risco, idCarteira = model.IdCarteira, writeOff = model.WriteOffDescricao, guid = model.Guid.ToString(), error = GetModelErrors() });
        }

        #endregion
    }
}
