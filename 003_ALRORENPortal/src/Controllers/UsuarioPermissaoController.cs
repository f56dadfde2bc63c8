/*
 * Lets users with the right rights list, create, edit and delete the permissions given to users,
 * each action guarded by a RecAuthorize check on "CadastroUsuarioPermissao" at read, insert,
 * update or delete level. The grid groups the stored user–permission rows into one entry per user.
 * The create and edit forms get their user and permission choices from ViewBag through
 * SetCollections. The create and edit posts answer with the partial form again when validation or
 * the business layer rejects the data, and with JSON holding Sucesso and Mensagem otherwise, so
 * the client must handle both kinds of reply. Each data call opens its own PermissaoNegocio and
 * disposes it when done.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using ALROREN.Portal.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class UsuarioPermissaoController : BaseController
    {
        [RecAuthorize("CadastroUsuarioPermissao", PermissionType.Read)]
        public ActionResult Index()
        {
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroUsuarioPermissao", PermissionType.Insert);
            ViewBag.Insert = true;

            return View();
        }

        [RecAuthorize("CadastroUsuarioPermissao", PermissionType.Read)]
        public ActionResult ConsultaPermissoes()
        {
            return PartialView("GridPermissoes", ConsultaPermissao());
        }

        [RecAuthorize("CadastroUsuarioPermissao", PermissionType.Insert)]
        public ActionResult CriarPermissao()
        {

            SetCollections();
            // The new model starts with the full permission list in Permissoes, so the form can
            // show every permission on offer.
            return View(new UsuarioPermissao() { Permissoes = ConsultaDadosPermissoes() });
        }

        [HttpPost]
        [RecAuthorize("CadastroUsuarioPermissao", PermissionType.Insert)]
        public ActionResult CriarPermissao(UsuarioPermissao model)
        {
            using (PermissaoNegocio negocio = new PermissaoNegocio())
            {
                try
                {
                    // The lists are filled before validation because a rejected post sends the
                    // form back and it needs the same choices.
                    SetCollections();

                    if (!ModelState.IsValid)
                        return PartialView(model);

                    var result = negocio.CriarUsuarioPermissao(model);

                    // A non-empty string from the business layer is an error message; it is added
                    // under the empty key as a model-wide error and the form is shown again.
                    if (!string.IsNullOrEmpty(result))
                    {
                        AddModelError("", result);

                        return PartialView(model);
                    }

                    return Json(new { Sucesso = true, Mensagem = String.Empty });
                }
                catch (Exception ex)
                {
                    // Any exception becomes a failed JSON reply carrying its message instead of an
                    // error page.
                    return Json(new { Sucesso = false, Mensagem = "Erro ao incluir segue exceção: " + ex.Message });
                }
            }
        }

        [RecAuthorize("CadastroUsuarioPermissao", PermissionType.Update)]
        public ActionResult EditarPermissao(int id)
        {
            SetCollections();

            return View(ConsultaPermissaoPorId(id));
        }

        [HttpPost]
        [RecAuthorize("CadastroUsuarioPermissao", PermissionType.Update)]
        public ActionResult EditarPermissao(UsuarioPermissao model)
        {
            using (PermissaoNegocio negocio = new PermissaoNegocio())
            {
                try
                {
                    SetCollections();

                    if (!ModelState.IsValid)
                        return PartialView(model);

                    negocio.AtualizarUsuarioPermissao(model);

                    return Json(new { Sucesso = true, Mensagem = String.Empty });
                }
                catch (Exception ex)
                {
                    return Json(new { Sucesso = false, Mensagem = "Erro ao atualizar segue exceção: " + ex.Message });
                }
            }
        }

        [HttpPost]
        [RecAuthorize("CadastroUsuarioPermissao", PermissionType.Delete)]
        public JsonResult DeletarPermissao(int id)
        {
            using (PermissaoNegocio negocio = new PermissaoNegocio())
            {
                try
                {
                    // The id is used as a user id here, so all of that user's permission rows are
                    // removed, not one row.
                    negocio.DeletarUsuarioPermissaoPorUsuarioId(id);

                    return Json(new { Sucesso = true, Mensagem = String.Empty });
                }
                catch (Exception ex)
                {
                    return Json(new { Sucesso = false, Mensagem = "Erro ao excluir segue exceção: " + ex.Message });
                }
            }
        }

        private IEnumerable<Permissao> ConsultaDadosPermissoes()
        {
            using (PermissaoNegocio negocio = new PermissaoNegocio())
            {
                return negocio.ListarTodasPermissoes();
            }
        }

        private IEnumerable<UsuarioPermissao> ConsultaPermissao()
        {
            using (PermissaoNegocio negocio = new PermissaoNegocio())
            {
                var result = negocio.ConsultaTodasUsuarioPermissao();

                // Distinct relies on Usuario's own equality, so users count as duplicates only if
                // their objects compare equal.
                var usuarios = result.Select(x => x.Usuario).Distinct();

                // Each grid entry holds only the user and its id; its permissions are not filled
                // in.
                return usuarios.Select(usuario => new UsuarioPermissao() { UsuarioId = usuario.Id, Usuario = usuario });
            }
        }

        private UsuarioPermissao ConsultaPermissaoPorId(int id)
        {
            using (PermissaoNegocio negocio = new PermissaoNegocio())
            {
                var result = negocio.ListarUsuariosPermissaoPorUsuarioId(id);

                // The user id comes from the first row, as all rows were fetched for the same
                // user, and the permissions of every row are gathered into one list.
                return new UsuarioPermissao()
                {
                    UsuarioId = result.FirstOrDefault().UsuarioId,
                    Permissoes = result.Select(x => x.Permissao).ToList()
                };
            }
        }

        private void SetCollections()
        {
            ViewBag.Usuarios = ConsultaUsuarios();
            ViewBag.Permissoes = ConsultaDadosPermissoes();
        }

        private IEnumerable<Usuario> ConsultaUsuarios()
        {
            using (PermissaoNegocio negocio = new PermissaoNegocio())
            {
                return negocio.ListarUsuarios();
            }
        }
    }
}
