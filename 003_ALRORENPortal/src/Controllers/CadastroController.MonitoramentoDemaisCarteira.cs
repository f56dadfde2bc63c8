/*
 * Handles three kinds of records tied to a carteira: monitoring periods, "demais carteira" records
 * and PDD ranges. Each action creates its own Negocio object for reads and writes, and disposes it
 * with using where the code does so. Form posts either re-render the form with model errors or
 * answer with JSON. Several JSON answers report failures through the Errors list rather than
 * through the Success flag. Views that need them get ViewBag.IdCarteira and ViewBag.GuidCarteira
 * from the parent carteira before rendering.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        /// <summary>
        /// Criar answers with a message string, and a non-empty one means the period was rejected.
        /// The form then comes back with that message as a model-wide error, while null or empty
        /// yields Success JSON.
        /// </summary>
        [HttpPost]
        public ActionResult IncluirMonitoramentoCarteira(MonitoramentoPeriodoModel monitoramento)
        {
            // This is set before the try so that both error paths re-render the form with the
            // carteira id.
            ViewBag.IdCarteira = monitoramento.IdCarteira;

            try
            {
                //métodos da negociação
                var mensagem = new MonitoramentoPeriodoNegocio().Criar(monitoramento);

                if (!String.IsNullOrEmpty(mensagem))
                {
                    AddModelError("", mensagem);

                    return PartialView("_MonitoramentoForm", monitoramento);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into a model error and the same partial form is returned,
                // so the client sees the form again instead of JSON.
                AddModelError(ex.Message, ex, false);

                return PartialView("_MonitoramentoForm", monitoramento);
            }

            return Json(new { Success = true });
        }
        
        /// <summary>
        /// Loads the period through ConsultaPorId and reuses the partial form that inclusion uses,
        /// so one form serves both create and edit.
        /// </summary>
        public ActionResult AlterarMonitoramentoCarteira(string id)
        {
            var config = ConsultaPorId(id);

            return PartialView("_MonitoramentoForm", config);
        }

        /// <summary>
        /// This follows the same flow as IncluirMonitoramentoCarteira, but calls Atualizar instead
        /// of Criar.
        /// </summary>
        [HttpPost]
        public ActionResult AlterarMonitoramentoCarteira(MonitoramentoPeriodoModel monitoramento)
        {
            ViewBag.IdCarteira = monitoramento.IdCarteira;

            try
            {
                //métodos da negociação
                var mensagem = new MonitoramentoPeriodoNegocio().Atualizar(monitoramento);

                if (!String.IsNullOrEmpty(mensagem))
                {
                    AddModelError("", mensagem);

                    return PartialView("_MonitoramentoForm", monitoramento);
                }
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);

                return PartialView("_MonitoramentoForm", monitoramento);
            }

            return Json(new { Success = true });
        }

        /// <summary>
        /// Success is true even when deletion fails; callers must check Errors, which carries the
        /// caught exception's message.
        /// </summary>
        [HttpPost]
        [RecAuthorize("CadastroCarteira", PermissionType.Delete)]
        public JsonResult DeletarMonitoramentoCarteira(int id)
        {
            try
            {
                // An id that fails to bind leaves ModelState invalid; throwing sends that case
                // into the catch so it shows up in Errors.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                //métodos da negociação
                new MonitoramentoPeriodoNegocio().Excluir(id);
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
            }

            return Json(new { Success = true, Errors = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        private IEnumerable<MonitoramentoPeriodoModel> ConsultaPorCarteira(int idCarteira)
        {
            var negocio = new MonitoramentoPeriodoNegocio();
            
            return negocio.ListarPorIdCarteira(idCarteira);
        }

        private MonitoramentoPeriodoModel ConsultaPorId(string id)
        {
            var negocio = new MonitoramentoPeriodoNegocio();

            return negocio.ListarPorId(id);
        }

        /// <summary>
        /// Looks the carteira up by its PAS code; when the lookup returns null, the answer is
        /// Success = false with no other fields.
        /// </summary>
        [HttpPost]
        public JsonResult ConsultaDadosCarteira(int idCarteira)
        {
            var carteira = new CarteiraNegocio().ConsultaCarteiraPorIdPAS(idCarteira);
            if(carteira == null)
            {
                return Json(new { Success = false });
            }

            var nomeCarteira = carteira.Nome.Trim();
            // The trimmed Cpfcnpj is parsed as a number and formatted with the CNPJ mask, which
            // also restores leading zeros: "1234567000195" becomes "01.234.567/0001-95". A
            // non-numeric value makes Convert.ToUInt64 throw.
            var cnpj = Convert.ToUInt64(carteira.Cpfcnpj.Trim()).ToString(@"00\.000\.000\/0000\-00");

            return Json(new
            {                
                Success = true,
                NomeCarteira = nomeCarteira,
                Cnpj = cnpj,
                Benchmark = carteira.DescricaoIndice
            });
        }

        /// <summary>
        /// The parent carteira is read only to fill the ViewBag; the new model is linked to it
        /// through CarteiraId.
        /// </summary>
        [RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarDemaisCarteira(int idCarteira)
        {
            using (var negocio = new CarteiraNegocio())
            {
                var carteira = negocio.GetCarteiraById(idCarteira);
                
                ViewBag.IdCarteira = carteira.Id;
                ViewBag.GuidCarteira = carteira.Guid;

                return View(new DemaisCarteiraModel() { CarteiraId = idCarteira });
            }
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarDemaisCarteira([Bind] DemaisCarteiraModel model)
        {
            // The ViewBag is filled before the ModelState check because the invalid path renders
            // DemaisCarteiraForm, which uses those values.
            try
            {
                using (var negocio = new CarteiraNegocio())
                {
                    var carteira = negocio.GetCarteiraById(model.CarteiraId);

                    ViewBag.IdCarteira = carteira.Id;
                    ViewBag.GuidCarteira = carteira.Guid;
                }

                // An invalid model returns a full view, not JSON, so the caller must handle both
                // kinds of answer.
                if (!ModelState.IsValid)
                    return View("DemaisCarteiraForm", model);

                using (var negocio = new DemaisCarteiraNegocio())
                {
                    // The Guid is assigned here, before Criar, so the JSON answer can hand it back
                    // to the client.
                    model.Guid = Guid.NewGuid();

                    negocio.Criar(model);
                }
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
            }

            // Success is true whatever happened; failures caught above appear only in Errors.
            return Json(new { Success = true, Nome = model.Nome, Guid = model.Guid.ToString(), Errors = GetModelErrors() });
        }

        /// <summary>
        /// Loads the record by guid and then its parent carteira by CarteiraId for the ViewBag
        /// values.
        /// </summary>
        [RecAuthorize("CadastroCarteira", PermissionType.Update)]
        public ActionResult EditarDemaisCarteira(string guid)
        {
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                using (var negocio = new DemaisCarteiraNegocio())
                {
                    var demaisCarteira = negocio.GetById(guid);
                    var carteira = carteiraNegocio.GetCarteiraById(demaisCarteira.CarteiraId);

                    // An empty benchmark description is filled from the PAS lookup by the
                    // carteira's CodigoPas; if that lookup returns null, the field stays empty.
                    if(string.IsNullOrEmpty(demaisCarteira.DescricaoBenchmarck))
                    {
                        var result = new CarteiraNegocio().ConsultaCarteiraPorIdPAS(carteira.CodigoPas);

                        if (result != null)
                        {
                            demaisCarteira.DescricaoBenchmarck = result.DescricaoIndice;
                        }
                    }
                    
                    ViewBag.IdCarteira = carteira.Id;
                    ViewBag.GuidCarteira = carteira.Guid;

                    return View(demaisCarteira);
                }
            }
        }

        /// <summary>
        /// This mirrors the create post, including the invalid-model view path and the
        /// Success-always JSON.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Update)]
        public ActionResult EditarDemaisCarteira(DemaisCarteiraModel model)
        {
            try
            {
                using (var negocio = new CarteiraNegocio())
                {
                    var carteira = negocio.GetCarteiraById(model.CarteiraId);

                    ViewBag.IdCarteira = carteira.Id;
                    ViewBag.GuidCarteira = carteira.Guid;
                }

                if (!ModelState.IsValid)
                    return View("DemaisCarteiraForm", model);

                // The same benchmark fallback as the edit view runs here, so the saved record gets
                // the index description when the user left it blank.
                if (string.IsNullOrEmpty(model.DescricaoBenchmarck))
                {
                    var carteira = new CarteiraNegocio().GetCarteiraById(model.CarteiraId);
                    var result = new CarteiraNegocio().ConsultaCarteiraPorIdPAS(carteira.CodigoPas);

                    if (result != null)
                    {
                        model.DescricaoBenchmarck = result.DescricaoIndice;
                    }
                }

                using (var negocio = new DemaisCarteiraNegocio())
                {
                    negocio.Atualizar(model);
                }
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
            }

            return Json(new { Success = true, Nome = model.Nome, Guid = model.Guid.ToString(), Errors = GetModelErrors() });
        }

        /// <summary>
        /// This echoes the guid back and has no Success field; the client tells the outcome from
        /// Errors.
        /// </summary>
        [HttpPost]
        [RecAuthorize("CadastroCarteira", PermissionType.Delete)]
        public JsonResult DeletarDemaisCarteira(string guid)
        {
            try
            {
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                using (var negocio = new DemaisCarteiraNegocio())
                {
                    negocio.Deletar(guid);
                }
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
            }

            return Json(new { Guid = guid, Errors = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Lists every PDD range. Users for whom UsuarioSat is false are first narrowed to ranges
        /// of their released carteiras or global ones.
        /// </summary>
        [RecAuthorize("CadastroPDD", PermissionType.Read)]
        public ActionResult FaixaPDD()
        {
            List<FaixaPDDModel> model;

            using (var negocio = new FaixaPDDNegocio())
            {
                model = negocio.Listar();

                if(!UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                    // A null IdCarteira is compared as 0, so such a range passes this filter only
                    // when 0 is among the released ids or it is global.
                    model = model.Where(x => carteirasLiberadas.Contains(x.IdCarteira ?? 0) || x.IsGlobal).ToList();
                }
            }

            // These flags tell the view which of the create, update and delete actions the current
            // user may use.
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Create);
            ViewBag.Update = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Delete);

            // After this line only entries whose IsGlobal is true remain, including for users
            // whose list was filtered above; a null IsGlobal is removed too.
            model.RemoveAll(x => x.IsGlobal != true);

            return View(model);
        }

        /// <summary>
        /// The same permission flags are computed as in FaixaPDD, and the ranges are rendered as a
        /// partial view.
        /// </summary>
        [RecAuthorize("CadastroPDD", PermissionType.Read)]
        public ActionResult ListarFaixaPDD(string guid)
        {
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Create);
            ViewBag.Update = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Delete);

            List<FaixaPDDModel> model;

            using (var negocio = new FaixaPDDNegocio())
            {
                // The guid "0" selects the global ranges; any other value lists the ranges for
                // that id.
                model = guid != "0" ? model = negocio.ListarFaixasPorId(guid) :
                                                           model = negocio.ListaFaixasGlobais();
            }

            return PartialView(model);
        }
    }
}
