/*
 * Serves the user registration screens: listing users in a grid, creating, editing and deleting
 * them, and letting the logged-in account change its own password. The RecAuthorize attributes
 * gate the actions on the "CadastroUsuario" permission at the matching level, and
 * Acesso.AcessoLiberado sets ViewBag flags that tell the views which controls to show. Form posts
 * reply in one of two ways. A partial view with model errors comes back when input is rejected,
 * and JSON with success and message comes back once the business layer accepts the data or throws.
 * Every data access opens its own disposable business object inside a using block.
 */
using ALROREN.Model;
using EvraTix;
using Atlas.Rec.Utils;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class UsuarioController : BaseController
    {
        

        [RecAuthorize("CadastroUsuario", PermissionType.View)]
        public ActionResult Index()
        {
            // The attribute already requires View access, so this flag only tells the page whether
            // to offer the create action.
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroUsuario", Atlas.Rec.Utils.PermissionType.Insert);
            return View();
        }

        #region MainGrid
        [RecAuthorize("CadastroUsuario", PermissionType.View)]
        public ActionResult ConsultaUsuarios()
        {
            // These flags are set here rather than in Index because the grid is rendered as its
            // own partial and shows per-row edit and delete actions.
            ViewBag.Update = Acesso.AcessoLiberado("CadastroUsuario", Atlas.Rec.Utils.PermissionType.Edit);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroUsuario", Atlas.Rec.Utils.PermissionType.Delete);

            return PartialView("GridUsuarios", ConsultaListaUsuarios());
        }
        #endregion

        #region Insert
        [RecAuthorize("CadastroUsuario", PermissionType.Insert)]
        public ActionResult CriarUsuario()
        {
            // Fills ViewBag.Perfil so the form's profile list has data.
            SetCollections();
            return View(new Usuario());
        }
        #endregion

        #region InsertPost
        [HttpPost]
        [RecAuthorize("CadastroUsuario", PermissionType.Insert)]
        public ActionResult CriarUsuario(Usuario model)
        {
            // Runs before any early return so that a partial view re-rendered with errors still
            // has the profile list.
            SetCollections();

            using (UsuarioNegocio usuarioNegocio = new UsuarioNegocio())
            {
                try
                {
                    // The Guid is assigned before validation, so both the error view and the saved
                    // record carry it.
                    model.Guid = Guid.NewGuid();
                    if (!ModelState.IsValid)
                        return PartialView(model);

                    // Password strength is checked only after model validation passes, and the
                    // message states the rule to the user.
                    if (!ValidarSenha(model.Senha))
                    {
                        AddModelError("", "A senha deve conter mínimo de 8 caracteres, letras maíscula, minúscula e número");
                        return PartialView(model);
                    }

                    // Criar reports business-rule failures as a non-empty message instead of an
                    // exception; a null or empty result means the user was saved.
                    string mensagem = usuarioNegocio.Criar(model);
                    if (!string.IsNullOrEmpty(mensagem))
                    {
                        AddModelError("", mensagem);
                        return PartialView(model);
                    }

                    return Json(new { success = true, message = "" });
                }
                catch (Exception ex)
                {
                    // Exceptions become JSON with success false, so the caller must handle both
                    // partial HTML and JSON replies.
                    return Json(new { success = false, message = "Erro ao incluir segue exceção: " + ex.Message });
                }
            }
        }
        #endregion

        #region Update
        [RecAuthorize("CadastroUsuario", PermissionType.Edit)]
        public ActionResult EditarUsuario(int id)
        {
            SetCollections();
            return View(ConsultaUsuarioPorId(id));
        }
        #endregion

        #region UpdatePost
        [HttpPost]
        [RecAuthorize("CadastroUsuario", PermissionType.Edit)]
        public ActionResult EditarUsuario(Usuario model)
        {
            SetCollections();

            using (UsuarioNegocio usuarioNegocio = new UsuarioNegocio())
            {
                try
                {
                    if (!ModelState.IsValid)
                        return PartialView(model);

                    // When the posted password equals this fixed string, the strength check is
                    // skipped and Atualizar gets false as its second argument. Any other value
                    // must pass ValidarSenha and is sent with true; for example "abc" is rejected
                    // here before reaching Atualizar.
                    if (!ValidarSenha(model.Senha) && model.Senha != "cb976467-cd67-eb11-a2c2-005056011cbf")
                    {
                        AddModelError("", "A senha deve conter mínimo de 8 caracteres, letras maíscula, minúscula e número");
                        return PartialView(model);
                    }

                    string mensagem = usuarioNegocio.Atualizar(model, model.Senha != "cb976467-cd67-eb11-a2c2-005056011cbf");
                    if (!string.IsNullOrEmpty(mensagem))
                    {
                        AddModelError("", mensagem);
                        return PartialView(model);
                    }

                    return Json(new { success = true, message = "" });
                }
                catch (Exception ex)
                {
                    return Json(new { success = false, message = "Erro ao atualizar segue exceção: " + ex.Message });
                }
            }
        }
        #endregion

        #region Delete
        [HttpPost]
        [RecAuthorize("CadastroUsuario", PermissionType.Delete)]
        public JsonResult DeletarUsuario(int id)
        {
            try
            {
                // The user's menu rows are removed before the user record. If that step throws,
                // DeletarUsu never runs and the response carries the error message.
                DeletarUsuarioPerfil(id);
                DeletarUsu(id);
                return Json(new { success = true, message = "" });
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = "Erro ao excluir o usuário: " + ex.Message });
            }
        }
        #endregion
        private bool DeletarUsu(int id)
        {
            using (UsuarioNegocio usuarioNegocio = new UsuarioNegocio())
            {
                try
                {
                    usuarioNegocio.Deletar(id);
                }
                catch (Exception ex)
                {
                    // Only the message survives this rethrow, and it is exactly what
                    // DeletarUsuario places in its JSON reply.
                    throw new Exception(ex.Message);
                }
            }
            return true;
        }

        private bool DeletarUsuarioPerfil(int id)
        {
            using (UsuarioMenuNegocio usuarioMenuNegocio = new UsuarioMenuNegocio())
            {
                try
                {
                    usuarioMenuNegocio.DeletarPorUsuarioId(id);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
            return true;
        }

        [HttpGet]
        public ActionResult AlterarSenha()
        {
            return View();
        }

        [HttpPost]
        public ActionResult AlterarSenha(string senha)
        {
            try
            {
                using (UsuarioNegocio usuarioNegocio = new UsuarioNegocio())
                {
                    // A weak password returns JSON at once, so UsuarioNegocio.AlterarSenha is
                    // never called with it.
                    if (!ValidarSenha(senha))
                    {
                        return Json(new { success = false, message = "A senha deve conter mínimo de 8 caracteres, letras maíscula, minúscula e número" });
                    }

                    // The new password goes to the login returned by GetUsuarioLogin, not to any
                    // user id sent in the request.
                    usuarioNegocio.AlterarSenha(GetUsuarioLogin(), senha);
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = ex.Message });
            }
            return Json(new { success = true, message = string.Empty });
        }
        private bool ValidarUsuarioPas(string login)
        {
            using (UsuarioNegocio usuarioNegocio = new UsuarioNegocio())
            {
                return usuarioNegocio.UsuarioIsPAS(login);
            }
        }

        private bool ValidarSenha(string senha)
        {
            // This is the single password rule shared by create, edit and change-password.
            return Atlas.Rec.Utils.Utils.Criptography.ValidarSenha(senha);
        }

        private void SetCollections()
        {
            ViewBag.Perfil = ConsultaPerfils();
        }

        #region Domain
        private IEnumerable<Usuario> ConsultaListaUsuarios()
        {
            using (UsuarioNegocio usuarioNegocio = new UsuarioNegocio())
            {
                // The business object is disposed as soon as this method returns its result.
                return usuarioNegocio.Listar();
            }
        }

        private Usuario ConsultaUsuarioPorId(int id)
        {
            using (UsuarioNegocio usuarioNegocio = new UsuarioNegocio())
            {
                return usuarioNegocio.ListarPorId(id);
            }
        }

        private IEnumerable<Perfil> ConsultaPerfils()
        {
            using (PerfilNegocio negocio = new PerfilNegocio())
            {
                return negocio.Listar();
            }
        }
        #endregion
    }
}
