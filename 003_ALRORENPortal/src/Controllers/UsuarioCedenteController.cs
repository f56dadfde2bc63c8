/*
 * Manages which cedentes each portal user is linked to, with every action gated by a
 * "CadastroUsuarioCedente" permission. Index and ConsultaUsuarios render the page and its grid of
 * users that have links. The GET create and edit actions show a form, and their POST counterparts
 * pass the user id and the chosen cedente ids to UsuarioCedenteNegocio. Deletar drops a user's
 * links. SetCollections runs at the start of each form action so the cedente and user dropdowns
 * are present on any returned view. Callers of the posts get either JSON with result and message,
 * or the partial form when validation or the business layer rejects the input.
 */
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.ViewModel;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class UsuarioCedenteController : BaseController
    {
        [RecAuthorize("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Consultar)]
        public ActionResult Index()
        {
            // The Insert flag lets the view decide whether to show the create option for the
            // current user.
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Inserir);

            return View();
        }

        [RecAuthorize("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Consultar)]
        public ActionResult ConsultaUsuarios()
        {
            // Update and Delete rights are evaluated on every grid load and handed to the grid to
            // toggle its row buttons.
            ViewBag.Update = Acesso.AcessoLiberado("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Editar);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Excluir);

            return PartialView("GridUsuarios", ConsultaListaUsuarios());
        }

        [RecAuthorize("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Inserir)]
        public ActionResult CriarUsuario()
        {
            this.SetCollections();

            return View(new UsuarioCedenteVM());
        }

        [HttpPost]
        [RecAuthorize("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Inserir)]
        public ActionResult CriarUsuario(UsuarioCedenteVM model)
        {
            // This must precede the validation check, because returning the partial form without
            // these ViewBag lists would leave its dropdowns empty.
            this.SetCollections();

            using (var negocio = new UsuarioCedenteNegocio())
            {
                try
                {
                    if (!ModelState.IsValid)
                    {
                        return PartialView(model);
                    }

                    // Zero is the unselected user; the client receives a JSON failure instead of a
                    // re-rendered form.
                    if (model.IdUsuario == 0)
                    {
                        return Json(new { result = false, message = "Nenhum usuário informado!" });
                    }

                    // The business layer signals rejection by returning text; only a null or empty
                    // string counts as success.
                    string mensagemRetorno = negocio.Criar(model.IdUsuario, model.IdCedentes);
                    if (!string.IsNullOrEmpty(mensagemRetorno))
                    {
                        AddModelError("", mensagemRetorno);
                        return PartialView(model);
                    }

                    return Json(new { result = true, message = "" });
                }
                catch (Exception ex)
                {
                    // Exceptions are caught and reported as result false with the exception
                    // message appended.
                    return Json(new { result = false, message = "Erro ao incluir segue exceção: " + ex.Message });
                }
            }
        }

        [RecAuthorize("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Editar)]
        public ActionResult EditarUsuario(int idUsuario)
        {
            this.SetCollections();

            return View(ConsultaUsuarioPorIdUsuario(idUsuario));
        }

        [HttpPost]
        [RecAuthorize("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Editar)]
        public ActionResult EditarUsuario(UsuarioCedenteVM model)
        {
            this.SetCollections();

            using (var negocio = new UsuarioCedenteNegocio())
            {
                try
                {
                    if (!ModelState.IsValid)
                    {
                        return PartialView(model);
                    }

                    if (model.IdUsuario == 0)
                    {
                        return Json(new { result = false, message = "Nenhum usuário informado!" });
                    }

                    // Updating follows the same rules as creating: a returned message re-renders
                    // the form with that message as a model-level error.
                    string mensagemRetorno = negocio.Atualizar(model.IdUsuario, model.IdCedentes);
                    if (!string.IsNullOrEmpty(mensagemRetorno))
                    {
                        AddModelError("", mensagemRetorno);
                        return PartialView(model);
                    }

                    return Json(new { result = true, message = "" });
                }
                catch (Exception ex)
                {
                    return Json(new { result = false, message = "Erro ao atualizar segue exceção: " + ex.Message });
                }
            }
        }

        [HttpPost]
        [RecAuthorize("CadastroUsuarioCedente", Atlas.Rec.Utils.PermissionType.Excluir)]
        public JsonResult Deletar(int idUsuario)
        {
            using (var negocio = new UsuarioCedenteNegocio())
            {
                try
                {
                    // All cedente links of this user are targeted through the single user id.
                    negocio.DeletarPorIdUsuario(idUsuario);
                    return Json(new { result = true, message = "" });
                }
                catch (Exception ex)
                {
                    return Json(new { result = false, message = "Erro ao excluir segue exceção: " + ex.Message });
                }
            }
        }

        #region ComboBox

        private void SetCollections()
        {
            ViewBag.Cedentes = ConsultaCedentes();
            ViewBag.Usuarios = ConsultaDadosUsuarios();
        }

        private IEnumerable<Usuario> ConsultaDadosUsuarios()
        {
            using (var negocio = new UsuarioNegocio())
            {
                return negocio.Listar();
            }
        }

        /// <summary>
        /// ToList forces the query to run while the CedenteNegocio instance is still inside its
        /// using block.
        /// </summary>
        private IEnumerable<CedenteModel> ConsultaCedentes()
        {
            using (var negocio = new CedenteNegocio())
            {
                return negocio.ConsultaTodos().ToList();
            }
        }

        #endregion

        /// <summary>
        /// Produces one grid row per distinct user id in the link table, taking the name from the
        /// user list. For example, links (3,X), (3,Y) and (8,X) yield two rows, for users 3 and 8.
        /// </summary>
        private IEnumerable<UsuarioCedenteVM> ConsultaListaUsuarios()
        {
            using (var negocio = new UsuarioCedenteNegocio())
            {
                var listUsuarios = ConsultaDadosUsuarios();
                var list = negocio.ListarTodos();

                var listaUsuarios = new List<UsuarioCedenteVM>();
                var usuarios = list.Select(x => x.IdUsuario).Distinct();
                foreach (var idUsuario in usuarios)
                {
                    listaUsuarios.Add(new UsuarioCedenteVM() { IdUsuario = idUsuario, NomeUsuario = listUsuarios.FirstOrDefault(x => x.Id == idUsuario).Nome });
                }

                return listaUsuarios;
            }
        }

        /// <summary>
        /// Turns the user's link rows into the edit model: the id is read from the first row and
        /// all IdCedente values are collected. For example, rows (3,20) and (3,21) give IdUsuario 3
        /// and IdCedentes [20, 21].
        /// </summary>
        private UsuarioCedenteVM ConsultaUsuarioPorIdUsuario(int idUsuario)
        {
            using (var negocio = new UsuarioCedenteNegocio())
            {
                var list = negocio.ListarPorIdUsuario(idUsuario);
                return new UsuarioCedenteVM()
                {
                    IdUsuario = list.FirstOrDefault().IdUsuario,
                    IdCedentes = list.Select(x => x.IdCedente).ToArray()
                };
            }
        }

    }
}
