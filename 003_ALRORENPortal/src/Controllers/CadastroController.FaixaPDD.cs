/*
 * Lets users create, edit and delete PDD bands (faixas), either for one carteira or as global
 * bands. The GET create action picks its data by the guid it gets: the Guid.Empty string gives the
 * global bands, any other non-empty guid gives that carteira's bands, and a missing guid gives the
 * carteiras without PDD for the user to choose from. The POST create and edit actions check De/Ate
 * first, then run ValidarFaixaPDD against the stored bands before saving. Exceptions are caught
 * and returned in the ModelErrors field of the JSON reply instead of being thrown to the client.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        /// <summary>
        /// Builds the create screen. It checks the global case first, so the Guid.Empty string
        /// never reaches the carteira lookup by guid.
        /// </summary>
        [RecAuthorize("CadastroPDD", PermissionType.Write)]
        public ActionResult CriarFaixaPDD(string guidCarteira)
        {
            // Each flag is set from its own permission (Write, Update, Delete) for the same
            // CadastroPDD feature.
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Write);
            ViewBag.Update = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Delete);
            ViewBag.Regiao = GetRegiao();
            ViewBag.Risco = GetRisco();

            var model = new FaixaPDDModel();

            if (guidCarteira == Guid.Empty.ToString())
            {
                using (FaixaPDDNegocio fn = new FaixaPDDNegocio())
                {
                    model.IsGlobal = true;
                    model.FaixaPDD = fn.ListaFaixasGlobais();
                    model.Carteiras = new List<CarteiraModel>();
                    ViewBag.TipoTitulo = fn.GetSATDominiosGenericos();
                    ViewBag.ModalidadeBc = fn.GetModalidadeBc();
                }

                return View(model);
            }

            if (!string.IsNullOrEmpty(guidCarteira))
            {
                using (CarteiraNegocio cn = new CarteiraNegocio())
                {
                    model.Carteira = cn.GetCarteiraByGuid(guidCarteira);
                    // A carteira with no TipoCalculoPdd stored is shown as 0.
                    model.TipoCalculoPdd = model.Carteira.TipoCalculoPdd.GetValueOrDefault(0);
                }
            }
            else
            {
                model.Carteira = new CarteiraModel();

                using (CarteiraNegocio cm = new CarteiraNegocio())
                {
                    model.Carteiras = cm.ListarCarteirasSemPDD();

                    // Users for whom UsuarioSat is false only see carteiras whose Id is in their
                    // own ConsultaCarteirasUsuario list.
                    if (!UsuarioSat())
                    {
                        var carteirasLiberadas =
                            new UsuarioCarteiraNegocio()
                                .ConsultaCarteirasUsuario(GetUsuario().Id);
                            
                        model.Carteiras = model.Carteiras.Where(x=> carteirasLiberadas.Contains(x.Id)).ToList();
                    }
                }
            }

            // With no carteira chosen, the new CarteiraModel keeps Id 0 and the view gets an empty
            // band list instead of a query.
            if (model.Carteira.Id != 0)
            {
                using (FaixaPDDNegocio fn = new FaixaPDDNegocio())
                {
                    model.FaixaPDD = fn.ListarFaixasPorCarteira(model.Carteira.Id);
                }
            }
            else
            {
                model.FaixaPDD = new List<FaixaPDDModel>();
            }

            model.IsGlobal = true;
            return View(model);
        }

        /// <summary>
        /// Returns the new band as JSON. If saving fails, id stays 0 and the error is in
        /// ModelErrors.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroPDD", PermissionType.Write)]
        public JsonResult CriarFaixaPDD([Bind]FaixaPDDModel model)
        {
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Write);
            ViewBag.Update = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Delete);
            int id = 0;

            try
            {
                // Ate of 0 skips this range check. It repeats the check in ValidarFaixaPDD because
                // that method returns true at once for bands with no IdCarteira, so for them this
                // is the only range check.
                if (model.Ate > 0 && model.De > model.Ate)
                    return Json(new ErrorResult<string>("De não pode ser maior que Até"));

                using (FaixaPDDNegocio fn = new FaixaPDDNegocio())
                {
                    // Mode 1 means create: any stored band with the same fields makes the new one
                    // a duplicate.
                    if (!ValidarFaixaPDD(model, fn, 1))
                        return Json(new ErrorResult<string>("Faixa Inválida"));

                    // The Guid is set before Criar so that the saved row and the JSON reply carry
                    // the same value.
                    model.Guid = Guid.NewGuid();
                    id = fn.Criar(model);

                    // Creating a band for a carteira also stores the model's TipoCalculoPdd on
                    // that carteira.
                    if (model.IdCarteira.HasValue)
                    {
                        AtualizarTipoCalculoPdd(model.TipoCalculoPdd, model.IdCarteira.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                this.AddModelError(ex.Message, ex);
            }

            // A band with no carteira is reported with IdCarteira 0.
            if (!model.IdCarteira.HasValue)
                model.IdCarteira = 0;

            return Json(new
            {
                id,
                model.De,
                model.Ate,
                model.Percentual,
                model.Risco,
                model.IdCarteira,
                model.WriteOffDescricao,
                Guid = model.Guid.ToString(),
                ModelErrors = GetModelErrors()
            });
        }

        [RecAuthorize("CadastroPDD", PermissionType.Update)]
        public ActionResult EditarFaixaPDD(string guid)
        {
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Write);
            ViewBag.Update = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroPDD", PermissionType.Delete);

            FaixaPDDModel model = null;

            using (FaixaPDDNegocio fn = new FaixaPDDNegocio())
            {
                // Looks up the band by the guid string. The carteira is loaded only when the band
                // belongs to one.
                model = fn.GetFaixasPorId(guid);

                if (model.IdCarteira.HasValue)
                {
                    using (CarteiraNegocio cn = new CarteiraNegocio())
                    {
                        model.Carteira = cn.GetCarteiraById(model.IdCarteira.Value);
                    }
                }
            }

            return View(model);
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroPDD", PermissionType.Update)]
        public JsonResult EditarFaixaPDD(FaixaPDDModel model)
        {
            try
            {
                if (model.Ate > 0 && model.De > model.Ate)
                    return Json(new ErrorResult<string>("De não pode ser maior que Até"));

                using (FaixaPDDNegocio fn = new FaixaPDDNegocio())
                {
                    // Mode 2 means edit. It allows one exact match, because the duplicate check
                    // does not exclude by Id and the stored copy of the band being edited can
                    // match itself.
                    if (!ValidarFaixaPDD(model, fn, 2))
                        return Json(new ErrorResult<string>("Faixa Inválida"));

                    fn.Atualizar(model);
                }
            }
            catch (Exception ex)
            {
                this.AddModelError(ex.Message, ex);
            }

            // When Ate is 0, any model-state entry under Ate is removed so it does not show up in
            // ModelErrors.
            if (model.Ate == 0)
                this.ModelState.Remove("Ate");

            return Json(new
            {
                IdCarteira = model.IdCarteira,
                Guid = model.Guid.ToString(),
                ModelErrors = GetModelErrors()
            });
        }

        [HttpPost]
        [RecAuthorize("CadastroPDD", PermissionType.Delete)]
        public JsonResult DeletarFaixaPDD(string guid)
        {
            try
            {
                // Throwing here sends the binding failure into ModelErrors through the catch
                // below, so the reply shape stays the same.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                using (FaixaPDDNegocio fn = new FaixaPDDNegocio())
                {
                    fn.Deletar(guid);
                }
            }
            catch (Exception ex)
            {
                this.AddModelError(ex.Message, ex);
            }

            return Json(new { guid, ModelErrors = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns false when the band breaks a rule against the bands in the same scope: global
        /// bands if IsGlobal is set, otherwise the bands of IdCarteira.
        /// </summary>
        private bool ValidarFaixaPDD(FaixaPDDModel model, FaixaPDDNegocio fn, int tipoValidacao)
        {
            if (!model.IdCarteira.HasValue)
                return true;

            var faixaModel = model.IsGlobal
                ? fn.ListaFaixasGlobais()
                : fn.ListarFaixasPorCarteira(model.IdCarteira.Value);

            // Only one band per list may have Ate 0. The band being checked is excluded by Id, so
            // editing that band passes.
            if (model.Ate == 0)
            {
                if (faixaModel.Any(x => x.Ate == 0 && model.Id != x.Id))
                    return false;
            }

            if (model.Ate > 0 && model.De > model.Ate)
                return false;

            // Exact-duplicate check on De, Ate and all classifying fields. Regiao -1 and 99 count
            // as the same value, and a stored null TipoTitulo counts as an empty string. For
            // example, when creating (mode 1), a single stored match gives Count 1 > 0 and the
            // band is rejected; when editing (mode 2), one match is allowed.
            if (faixaModel.Where(x => x.De == model.De && x.Ate == model.Ate &&
            ((x.Regiao == -1 ? 99 : x.Regiao) == (model.Regiao == -1 ? 99 : model.Regiao)) &&
            x.Rating == model.Rating && x.RatingSacado == model.RatingSacado && (x.TipoTitulo ?? "") == model.TipoTitulo && 
            x.ModalidadeBc == model.ModalidadeBc && x.EfeitoVagaoFaixa == model.EfeitoVagaoFaixa).Count() > (tipoValidacao == 1 ? 0 : 1))
                return false;


            // The three overlap rules only look at bands with the same Regiao, TipoTitulo, Rating,
            // RatingSacado, ModalidadeBc and EfeitoVagaoFaixa, excluding the band itself by Id.
            // These rules compare Regiao and TipoTitulo directly, without the -1/99 or null
            // handling above. Rule A matches a stored band whose Ate falls inside the new De–Ate
            // range. For example, stored 10–20 against new 15–30: 20 lies in [15,30], so the new
            // band is rejected.
            var regraANaoExistente = faixaModel.Where(x => x.Ate >= model.De && x.Ate <= model.Ate &&
             x.Regiao == model.Regiao && x.TipoTitulo == model.TipoTitulo &&
             x.Rating == model.Rating && x.RatingSacado == model.RatingSacado && x.ModalidadeBc == model.ModalidadeBc &&
             x.EfeitoVagaoFaixa == model.EfeitoVagaoFaixa && x.Id != model.Id);

            // Rule B matches a stored band whose De falls inside the new range. For example,
            // stored 25–40 against new 15–30: 25 lies in [15,30].
            var regraBNaoExistente = faixaModel.Where(x => x.De >= model.De && x.De <= model.Ate &&
             x.Regiao == model.Regiao && x.TipoTitulo == model.TipoTitulo &&
             x.Rating == model.Rating && x.RatingSacado == model.RatingSacado && x.ModalidadeBc == model.ModalidadeBc &&
             x.EfeitoVagaoFaixa == model.EfeitoVagaoFaixa && x.Id != model.Id);

            // Rule C matches any intersection of the two ranges. It also catches a stored band
            // that fully contains the new one, such as stored 0–100 against new 15–30.
            var regraCNaoExistente = faixaModel.Where(x => x.Ate >= model.De && x.De <= model.Ate &&
             x.Regiao == model.Regiao && x.TipoTitulo == model.TipoTitulo &&
             x.Rating == model.Rating && x.RatingSacado == model.RatingSacado && x.ModalidadeBc == model.ModalidadeBc &&
             x.EfeitoVagaoFaixa == model.EfeitoVagaoFaixa && x.Id != model.Id);

            if (regraANaoExistente.Count() > 0 ||
                regraBNaoExistente.Count() > 0 ||
                regraCNaoExistente.Count() > 0)
                return false;

            return true;
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroPDD", PermissionType.Update)]
        public JsonResult VincularTipoCalculoPdd(int tipoCadastroPdd, int idCarteira)
        {
            try
            {
                AtualizarTipoCalculoPdd(tipoCadastroPdd, idCarteira);
            }
            catch (Exception ex)
            {
                this.AddModelError(ex.Message, ex);
            }

            // BoolResultado is true even when the update failed, so the caller has to check
            // ModelErrors.
            return Json(new { BoolResultado = true, ModelErrors = GetModelErrors() });
        }

        /// <summary>
        /// Loads the carteira by Id, sets TipoCalculoPdd and saves it. Errors are rethrown, so the
        /// calling action's catch records them in ModelErrors.
        /// </summary>
        private void AtualizarTipoCalculoPdd(int tipoCadastroPdd, int idCarteira)
        {
            try
            {
                var carteiraNegocio = new CarteiraNegocio();

                var carteira = carteiraNegocio.GetCarteiraById(idCarteira);
                carteira.TipoCalculoPdd = tipoCadastroPdd;
                carteiraNegocio.Atualizar(carteira);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static Dictionary<int, string> GetEfeitoVagaoFaixa()
        {
            return new Dictionary<int, string>()
            {
                { 1 , "Com Efeito Vagão" },
                { 2 , "Sem Efeito Vagão" }
            };
        }

        /// <summary>
        /// Key 0 is labeled "Não Calcular"; keys 1 to 5 are labeled C1 to C5.
        /// </summary>
        private static Dictionary<int, string> TipoCarteiraBC()
        {
            return new Dictionary<int, string>()
            {
                { 1 , "C1" },
                { 2 , "C2" },
                { 3 , "C3" },
                { 4 , "C4" },
                { 5 , "C5" },
                { 0 , "Não Calcular" }
            };
        }

        private static Dictionary<int, string> MetodologiaApuracaoPerdas()
        {
            return new Dictionary<int, string>()
            {
                { 1 , "Simplificada" },
                { 2 , "Completa" }
            };
        }

        /// <summary>
        /// Builds a new dictionary on each call; its string keys fill ViewBag.Regiao on the create
        /// screen.
        /// </summary>
        private static Dictionary<string, string> GetRegiao() => new Dictionary<string, string>()
        {
            { "0", "NORTE" },
            { "1", "NORDESTE" },
            { "2", "CENTRO OESTE" },
            { "3", "SUDESTE" },
            { "4", "SUL" }
        };

        /// <summary>
        /// Fills ViewBag.Risco. The keys are the risk codes themselves, including "01" alongside
        /// the letter grades.
        /// </summary>
        private static Dictionary<string, string> GetRisco() => new Dictionary<string, string>()
        {
            { "AA", "Classificação de risco AA" },
            { "A", "Classificação de risco A" },
            { "B", "Classificação de risco B" },
            { "C", "Classificação de risco C" },
            { "D", "Classificação de risco D" },
            { "E", "Classificação de risco E" },
            { "F", "Classificação de risco F" },
            { "G", "Classificação de risco G" },
            { "H", "Classificação de risco H" },
            { "01", "Classificação de risco default para Fundos Administrados" }
        };
    }
}
