/*
 * Serves the access-profile screens: listing profiles, creating and editing a profile with its
 * permissions, and deleting one. Each action is gated by RecAuthorize on "CadastroPerfil" with the
 * permission type matching the operation, and ViewBag flags from Acesso.AcessoLiberado tell the
 * views which further operations the user may perform. The create and edit actions load the full
 * permission list and the permission-type dictionary on both GET and POST, so a re-rendered form
 * has the same data either way. POST actions answer with JSON carrying result and message, except
 * an invalid model, which gets its partial view back.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using EnumStringValues;

#endregion

namespace ALROREN.Portal.Controllers
{
    public class PerfilController : BaseController
    {
        [RecAuthorize("CadastroPerfil", PermissionType.SoConsulta)]
        public ActionResult Index()
        {
            // Viewing needs only SoConsulta, so whether to offer creation is checked separately
            // here and passed to the view.
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroPerfil", PermissionType.Inclusao);
            
            return View();
        }

        [RecAuthorize("CadastroPerfil", PermissionType.SoConsulta)]
        public ActionResult ConsultaPerfil()
        {
            ViewBag.Update = Acesso.AcessoLiberado("CadastroPerfil", PermissionType.Alteracao);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroPerfil", PermissionType.Exclusao);

            // The Update and Delete flags are set before the partial is returned so the grid it
            // renders can use them.
            return PartialView("GridPermissoes", ConsultaPerfils());
        }

        [RecAuthorize("CadastroPerfil", PermissionType.Inclusao)]
        public ActionResult CriarPerfil()
        {
            ViewBag.Acessos = GetAcessos();
            return View(new Model.Perfil { Permissao = ConsultaPermissao() });
        }

        [HttpPost]
        [RecAuthorize("CadastroPerfil", PermissionType.Inclusao)]
        public ActionResult CriarPerfil(Model.Perfil model, string idsPermissoes)
        {
            ViewBag.Acessos = GetAcessos();
            // Filled before the validity check so the partial returned for an invalid model still
            // has the full permission list alongside ViewBag.Acessos.
            model.Permissao = ConsultaPermissao();

            using (var perfilNegocio = new PerfilNegocio())
            {
                try
                {
                    if (!ModelState.IsValid)
                        return PartialView(model);

                    // idsPermissoes is handed through as received; its parsing is left to
                    // PerfilNegocio.Criar.
                    perfilNegocio.Criar(model, idsPermissoes);

                    return Json(new { result = true, message = "" });
                }
                catch (Exception ex)
                {
                    // Any failure becomes result false with the exception text appended, so the
                    // client always gets JSON instead of an error page.
                    return Json(new { result = false, message = "Erro ao incluir segue exceção: " + ex.Message });
                }
            }
        }

        [RecAuthorize("CadastroPerfil", PermissionType.Alteracao)]
        public ActionResult EditarPerfil(int id)
        {
            ViewBag.Acessos = GetAcessos();
            var perfil = ConsultaPermissaoPorId(id);
            // The loaded profile's Permissao is replaced with every permission, giving the edit
            // form the same full list as creation.
            perfil.Permissao = ConsultaPermissao();

            return View(perfil);
        }

        [HttpPost]
        [RecAuthorize("CadastroPerfil", PermissionType.Alteracao)]
        public ActionResult EditarPerfil(Model.Perfil model, string idsPermissoes)
        {
            ViewBag.Acessos = GetAcessos(); 
            model.Permissao = ConsultaPermissao();

            using (var perfilNegocio = new PerfilNegocio())
            {
                try
                {
                    if (!ModelState.IsValid)
                        return PartialView(model);

                    perfilNegocio.Atualizar(model, idsPermissoes);
                    return Json(new { result = true, message = "" });
                }
                catch (Exception ex)
                {
                    return Json(new { result = false, message = "Erro ao atualizar segue exceção: " + ex.Message });
                }
            }
        }


        [HttpPost]
        [RecAuthorize("CadastroPerfil", PermissionType.Exclusao)]
        public JsonResult DeletarPermissao(int id)
        {
            using (var perfilNegocio = new PerfilNegocio())
            {
                try
                {
                    var result = perfilNegocio.Deletar(id);
                    // Deletar reports problems as a message string, so only an empty string counts
                    // as success; otherwise that message is shown with result false.
                    return Json(new { result = result == string.Empty, message = result });
                }
                catch (Exception ex)
                {
                    return Json(new { result = false, message = "Erro ao excluir segue exceção: " + ex.Message });
                }
            }
        }

        #region Funcoes
        /// <summary>
        /// Each helper creates its own business object and disposes it when the method returns.
        /// </summary>
        private IEnumerable<Model.Perfil> ConsultaPerfils()
        {
            using (var perfilNegocio = new PerfilNegocio())
            {
                return perfilNegocio.Listar();
            }
        }

        private IEnumerable<Permissao> ConsultaPermissao()
        {
            using (var permissaoNegocio = new PermissaoNegocio())
            {
                return permissaoNegocio.ListarTodasPermissoes();
            }
        }


        private Model.Perfil ConsultaPermissaoPorId(int id)
        {
            using (var perfilNegocio = new PerfilNegocio())
            {
                return perfilNegocio.ListarPorId(id);
            }
        }

        /// <summary>
        /// Maps each PermissionType numeric value to its string value (aliases share one entry).
        /// </summary>
        private Dictionary<int, string> GetAcessos()
        {
            var dictionary = new Dictionary<int, string>();

            foreach (var item in Enum.GetValues(typeof(PermissionType)))
            {
                var value = (PermissionType)item;

                // Indexer assignment instead of Add, so enum names sharing one numeric value write
                // the same key twice rather than throwing; with two names equal to 2, key 2 ends
                // up holding a single string.
                dictionary[(int)value] = value.GetStringValue();
            }

            return dictionary;
        }

        #endregion
    }
}
