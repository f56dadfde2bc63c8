/*
 * Lets a restricted user edit the single active "novidades" HTML content held by
 * ConfiguracaoNovidadesNegocio. Index and ObterConteudoAtual both read the active item: Index puts
 * it into ViewBag for the page, and ObterConteudoAtual returns it as JSON. SalvarNovidade stores
 * new HTML along with the logged-in user's login, and PreviewNovidade only echoes the HTML back.
 * Besides RecAuthorize, Index, SalvarNovidade and PreviewNovidade also require UsuarioSat().
 */
using System;
using System.Web.Mvc;
using ALROREN.Model;
using EvraTix.Cadastros;
using Atlas.Rec.Utils;

namespace ALROREN.Portal.Controllers
{
    public class ConfiguracaoNovidadesController : BaseController
    {
        // GET: ConfiguracaoNovidades
        [RecAuthorize("ConfiguracaoNovidades", Atlas.Rec.Utils.PermissionType.View)]
        public ActionResult Index()
        {
            // Verificar se o usuário é o usuário de suporte
            if (!UsuarioSat())
            {
                // The message travels through TempData so that it survives the redirect to Home.
                TempData["MensagemErro"] = "Acesso negado. Apenas o usuário suporte@sistema pode acessar esta funcionalidade.";
                return RedirectToAction("Index", "Home");
            }

            try
            {
                using (var negocio = new ConfiguracaoNovidadesNegocio())
                {
                    // Obter a novidade ativa atual
                    var novidadeAtiva = negocio.ObterNovidadeAtiva();


                    // When there is no active item, or a field is null, the page falls back to
                    // empty HTML, "Nunca" and "N/A". The timestamp is formatted day/month/year
                    // with 24-hour time.
                    ViewBag.HtmlConteudo = novidadeAtiva?.HtmlConteudo ?? "";
                    ViewBag.UltimaAtualizacao = novidadeAtiva?.DataAtualizacao?.ToString("dd/MM/yyyy HH:mm") ?? "Nunca";
                    ViewBag.UsuarioAtualizacao = novidadeAtiva?.UsuarioAtualizacao ?? "N/A";
                }

                return View();
            }
            catch (Exception ex)
            {
                TempData["MensagemErro"] = "Erro ao carregar novidades: " + ex.Message;
                return RedirectToAction("Index", "Home");
            }
        }

        // POST: ConfiguracaoNovidades/SalvarNovidade
        [HttpPost]
        [ValidateInput(false)] // Permite HTML no conteúdo
        [RecAuthorize("ConfiguracaoNovidades", Atlas.Rec.Utils.PermissionType.Edit)]
        public JsonResult SalvarNovidade(string htmlConteudo)
        {
            try
            {
                if (!UsuarioSat())
                {
                    return Json(new { sucesso = false, mensagem = "Acesso negado. Apenas o usuário suporte@sistema pode salvar novidades." });
                }

                // Null, empty or whitespace-only content is rejected before the business layer is
                // created, so this action cannot clear the content.
                if (string.IsNullOrWhiteSpace(htmlConteudo))
                {
                    return Json(new { sucesso = false, mensagem = "O conteúdo HTML não pode estar vazio." });
                }

                using (var negocio = new ConfiguracaoNovidadesNegocio())
                {
                    // The value of GetUsuarioLogin() is passed along with the content as the user
                    // making the update.
                    negocio.SalvarNovidade(htmlConteudo, GetUsuarioLogin());
                }

                return Json(new { sucesso = true, mensagem = "Novidades salvas com sucesso!" });
            }
            catch (Exception ex)
            {
                return Json(new { sucesso = false, mensagem = "Erro ao salvar novidades: " + ex.Message });
            }
        }

        // POST: ConfiguracaoNovidades/PreviewNovidade
        [HttpPost]
        [ValidateInput(false)] // Permite HTML no conteúdo
        [RecAuthorize("ConfiguracaoNovidades", Atlas.Rec.Utils.PermissionType.View)]
        public JsonResult PreviewNovidade(string htmlConteudo)
        {
            // Nothing is stored or changed here: the posted HTML is returned unchanged in
            // htmlConteudo.
            try
            {
                if (!UsuarioSat())
                {
                    return Json(new { sucesso = false, mensagem = "Acesso negado." });
                }

                // Retornar o conteúdo HTML para preview
                return Json(new { sucesso = true, htmlConteudo = htmlConteudo });
            }
            catch (Exception ex)
            {
                return Json(new { sucesso = false, mensagem = "Erro ao gerar preview: " + ex.Message });
            }
        }

        // GET: ConfiguracaoNovidades/ObterConteudoAtual
        [HttpGet]
        [RecAuthorize("ConfiguracaoNovidades", Atlas.Rec.Utils.PermissionType.View)]
        public JsonResult ObterConteudoAtual()
        {
            // Unlike Index, this action does not call UsuarioSat(), so View permission alone is
            // enough. AllowGet is needed because MVC refuses JSON for GET requests by default; the
            // fallbacks and the date format match Index.
            try
            {
                using (var negocio = new ConfiguracaoNovidadesNegocio())
                {
                    var novidadeAtiva = negocio.ObterNovidadeAtiva();
                    
                    return Json(new 
                    { 
                        sucesso = true,
                        htmlConteudo = novidadeAtiva?.HtmlConteudo ?? "",
                        ultimaAtualizacao = novidadeAtiva?.DataAtualizacao?.ToString("dd/MM/yyyy HH:mm") ?? "Nunca",
                        usuarioAtualizacao = novidadeAtiva?.UsuarioAtualizacao ?? "N/A"
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                return Json(new { sucesso = false, mensagem = "Erro ao obter conteúdo: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
