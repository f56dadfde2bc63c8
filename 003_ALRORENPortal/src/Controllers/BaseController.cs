/*
 * Base MVC controller that the portal's controllers extend to get shared login gating, error
 * logging, and helpers for the current user. Each action first passes through OnActionExecuting.
 * It requires a logged-in session and the "nomeUsuarioLogado" cookie before the action runs. That
 * cookie holds the user as JSON encoded by Criptography.Encode. GetUsuario decodes it on every
 * call, and most user and role helpers build on it. OnException writes a log record and replaces
 * the failed result with the shared error view. PinnedMenu is the one helper that writes the
 * cookie back after changing the user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using EvraTix;
using ALROREN.Portal.Utils;
using AtlasRec.Negocio.Helpers;
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Configuracoes;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using PdfSharp.Pdf;

namespace ALROREN.Portal.Controllers
{
    public class BaseController : Controller
    {
        protected VerificaAcesso Acesso = new VerificaAcesso(); // objeto para checar as permissões de acesso

        /// <summary>
        /// Reads "CookieExpirationHours" from app settings and falls back to 9 when the setting is
        /// missing or not an integer. For example, "12" gives 12 and "abc" gives 9.
        /// </summary>
        protected int GetCookieExpirationHours()
        {
            var DEFAULT_COOKIE = 9;

            if (int.TryParse(AppSettingsProvider.Get("CookieExpirationHours"), out var cookieExpirationHours))
            {
                return cookieExpirationHours;
            }

            return DEFAULT_COOKIE;
        }

        /// <summary>
        /// The base filter runs only when both the session check and the cookie check pass.
        /// Otherwise the response is redirected to /Login.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (VerificaAcesso.UsuarioLogado(HttpContext) == null)
                Response.Redirect("/Login");
            else if (Request.Cookies["nomeUsuarioLogado"] == null)
            {
                // redirect login
                Response.Redirect("/Login");
            }
            else
            {
                // GetUsuario needs the cookie, which the branch above has already confirmed. The
                // logo is cached in the shared static ConfiguracoesRec.Base64Logo. When there is
                // no parameter record or no logo, "" is stored, so the lookup runs again on later
                // requests.
                if (GetUsuario().IsUsuarioCedente && string.IsNullOrEmpty(ConfiguracoesRec.Base64Logo))
                {
                    ALROREN.Model.DadosParametros dadosParametros = new DadosParametrosNegocio().ListarPrimeiro();
                    ConfiguracoesRec.Base64Logo = dadosParametros?.Logo != null ? Convert.ToBase64String(dadosParametros.Logo) : "";
                }

                base.OnActionExecuting(filterContext);
            }
        }

        /// <summary>
        /// A new Guid ties the log row to the error page shown to the user.
        /// </summary>
        protected override void OnException(ExceptionContext filterContext)
        {
            var eGuid = Guid.NewGuid();

            var err = new LogSistema()
            {
                Guid = eGuid,
                InsertDate = DateTime.Now,
            };

            try
            {
                // Reading the user can throw, for example when the cookie is absent. The catch
                // below then records "Sistema" as the user.
                err.Usuario = GetUsuarioNome();

            }
            catch
            {
                err.Usuario = "Sistema";
            }

            if (filterContext.Exception != null)
                if (!string.IsNullOrEmpty(filterContext.Exception.Message))
                {
                    err.Message = filterContext.Exception.Message;
                }

            if (filterContext.Exception != null)
                if (!string.IsNullOrEmpty(filterContext.Exception.StackTrace))
                {
                    err.StackTrace = filterContext.Exception.StackTrace;
                }

            if (RouteData != null)
                if (RouteData.Values != null)
                    if (RouteData.Values.Count() > 0)
                    {
                        // Joins route values with '/'. For example, controller "Boleto" and action
                        // "Index" give "Boleto/Index", in the dictionary's enumeration order. The
                        // Count() > 0 guard matters because Aggregate without a seed throws on an
                        // empty sequence.
                        var tela = RouteData.Values.Values.Select(x => x.ToString());
                        var reduce = tela.Aggregate((i, j) => i + '/' + j);
                        err.Tela = reduce;
                    }

            try
            {
                // A failure to save the log is swallowed, so the error page is still rendered.
                new LogSistemaNegocio().Criar(err);
            }
            catch { }

            // Marking the exception handled stops it from propagating. The view receives the guid,
            // message and date, so a reported guid can be matched to the saved log row.
            filterContext.ExceptionHandled = true;
            filterContext.Result = new ViewResult()
            {
                ViewName = "~/Views/Error/Erro.cshtml",
                ViewData = new ViewDataDictionary
                {
                    { "ErrorGuid", err.Guid },
                    { "ErrorMessage", err.Message },
                    { "ErrorDate", err.InsertDate }
                }
            };
        }

        /// <summary>
        /// Flattens every model state error into one array. When an error's message is empty,
        /// NullIfEmpty lets it fall back to the attached exception's message.
        /// </summary>
        protected string[] GetModelErrors()
        {
            var errorMessages = ModelState.Values
                                          .SelectMany(m => m.Errors)
                                          .Select(e => e.ErrorMessage.NullIfEmpty() ?? e.Exception.Message).ToArray();

            return errorMessages;
        }

        /// <summary>
        /// Serializes with camelCase property names, so "NomeUsuario" is written as "nomeUsuario".
        /// </summary>
        public string ToJson(object obj)
        {
            var settings = new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            return JsonConvert.SerializeObject(obj, settings);
        }

        /// <summary>
        /// Stores the exception itself in model state, and GetModelErrors later reads its message
        /// from there.
        /// </summary>
        protected void AddModelError(string key, Exception ex, bool logError = false)
        {
            ModelState.AddModelError(key, ex);
        }

        protected void AddModelError(string key, string message)
        {
            ModelState.AddModelError(key, message);
        }

        /// <summary>
        /// Each message is added under the empty key, so it counts as a model-level error rather
        /// than one tied to a field.
        /// </summary>
        protected void AddModelError(IEnumerable<string> erros)
        {
            foreach (var item in erros)
            {
                ModelState.AddModelError("", item);
            }
        }

        /// <summary>
        /// Decodes the cookie and deserializes it into Usuario, reversing what PinnedMenu writes.
        /// Changes made to the returned object last only if the cookie is rewritten.
        /// </summary>
        protected Usuario GetUsuario()
        {
            if (HttpContext.Request.Cookies["nomeUsuarioLogado"] == null)
                Response.Redirect("/Login");

            if (Request.Cookies["nomeUsuarioLogado"] == null)
            {
                // redirect login
                Response.Redirect("/Login");
            }

            // Indexing .Value throws when the cookie is absent, because the redirect calls above
            // do not end this method.
            var nomeUsuarioBase64 = HttpContext.Request.Cookies["nomeUsuarioLogado"].Value;

            var nomeUsuarioJson = Atlas.Rec.Utils.Utils.Criptography.Decode(nomeUsuarioBase64);
            var user = Newtonsoft.Json.JsonConvert.DeserializeObject<Usuario>(nomeUsuarioJson);

            return user;
        }

        /// <summary>
        /// Inserts one shortcut row per call for the current user, stamped with the current time.
        /// </summary>
        public ActionResult AddShortcutToMenu(string path)
        {
            var user = GetUsuario();

            var usuarioMenu = new UsuarioMenu()
            {
                UsuarioId = user.Id,
                Data = DateTime.Now,
                Path = path
            };

            using (var menuNegocio = new UsuarioMenuNegocio())
            {
                menuNegocio.Criar(usuarioMenu);
            }

            return View();
        }

        /// <summary>
        /// Prefixes each shortcut path with the "AplicationIIS" setting. For example, "portal" and
        /// "Boleto/Index" give "portal/Boleto/Index". A null list is returned as is.
        /// </summary>
        public JsonResult GetMenuShortcuts()
        {
            var ambienteRec = AppSettingsProvider.Get("AplicationIIS");
            var user = GetUsuario();
            var shortcuts = new List<Menu>();
            using (var limiteNegocio = new MenuNegocio())
            {
                shortcuts = limiteNegocio.ListarAtalhosMenus(user.Id.ToString());
            }

            if (shortcuts != null)
            {
                shortcuts.ForEach(x => x.Path = ambienteRec + '/' + x.Path);
            }

            return Json(new { Check = true, Conteudo = shortcuts }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Flips MenuFixado, saves the user, then re-encodes the cookie so later GetUsuario calls
        /// see the new value. The new cookie expires after GetCookieExpirationHours. Any failure is
        /// returned as Check = false along with the exception message.
        /// </summary>
        public JsonResult PinnedMenu()
        {
            try
            {
                var user = GetUsuario();
                user.MenuFixado = !user.MenuFixado;

                using (var usuarioNegocio = new UsuarioNegocio())
                {
                    var id = usuarioNegocio.Atualizar(user, false);
                }

                var jsonValues = Newtonsoft.Json.JsonConvert.SerializeObject(user);
                var userJsonEncoded = Atlas.Rec.Utils.Utils.Criptography.Encode(jsonValues);

                var UserCookie = new HttpCookie("nomeUsuarioLogado", userJsonEncoded) { Expires = DateTime.Now.AddHours(GetCookieExpirationHours()) };

                HttpContext.Response.SetCookie(UserCookie);
                HttpContext.Response.Cookies.Add(UserCookie);

                return Json(new { Check = true, Fixado = user.MenuFixado });
            }
            catch (Exception ex)
            {
                return Json(new { Check = false, Mensagem = "Erro ao fixar o menu segue exceção: " + ex.Message });
            }
        }

        public JsonResult GetPinnedMenu()
        {
            var user = GetUsuario();

            // A user whose status is "Pendente" always gets Fixado = false, whatever value is
            // stored.
            if (user.StatusFormatado == "Pendente")
            {
                return Json(new { Check = true, Fixado = false }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { Check = true, Fixado = user.MenuFixado }, JsonRequestBehavior.AllowGet);
        }

        // obter informações referente ao usuário logado

        protected string GetUsuarioNome()
        {
            var user = GetUsuario();
            return user.Nome;
        }

        protected string GetUsuarioLogin()
        {
            var user = GetUsuario();
            return user.Login;
        }
        
        protected bool UsuarioSat()
        {
            var user = GetUsuario();
            return user.UserSat;
        }

        protected bool UsuarioMaster()
        {
            var user = GetUsuario();
            return user.UserMaster;
        }

        /// <summary>
        /// A Sat user passes this check and the other role checks below. Otherwise the user's
        /// TipoUsuario is compared with the matching enum value. Each call decodes the cookie
        /// again.
        /// </summary>
        protected bool GetUsuarioAdmin()
        {
            if(UsuarioSat())
                return true;

            var user = GetUsuario();

            return user.TipoUsuario == (int)TipoUsuarioEnum.ADMINISTRADOR;
        }

        protected bool GetUsuarioSis()
        {
            if(UsuarioSat())
                return true;

            var user = GetUsuario();
            // A missing PerfilId becomes 0 through GetValueOrDefault before the profile lookup.
            var perfil = new PerfilNegocio().ListarPorId(user.PerfilId.GetValueOrDefault());

            return perfil.Administrador;
        }

        protected bool GetUsuarioGestor()
        {
            if(UsuarioSat())
                return true;

            var user = GetUsuario();

            return user.TipoUsuario == (int)TipoUsuarioEnum.GESTOR;
        }

        protected bool GetUsuarioConsultor()
        {
            if(UsuarioSat())
                return true;

            var user = GetUsuario();

            return user.TipoUsuario == (int)TipoUsuarioEnum.CONSULTOR;
        }
        
        protected bool GetUsuarioCustodiante()
        {
            if(UsuarioSat())
                return true;

            var user = GetUsuario();

            return user.TipoUsuario == (int)TipoUsuarioEnum.CUSTODIANTE;
        }

        protected bool IsUsuarioInterno()
        {
            var user = GetUsuario();
            return user.AcessoUsuario == (int)TipoAcessoUsuarioEnum.INTERNO;
        }

        /// <summary>
        /// Any access type other than INTERNO counts as external, so this method and
        /// IsUsuarioInterno always return opposite results.
        /// </summary>
        protected bool IsUsuarioExterno()
        {
            var user = GetUsuario();
            return user.AcessoUsuario != (int)TipoAcessoUsuarioEnum.INTERNO;
        }


        /// <summary>
        /// Appends every page of "from" in order after the pages already in "to".
        /// </summary>
        protected void CopyPages(PdfDocument from, PdfDocument to)
        {
            for (int i = 0; i < from.PageCount; i++)
            {
                to.AddPage(from.Pages[i]);
            }
        }

        protected FileResult DownloadExcelTemplate(string nomeArquivo = null)
        {
            // Derives the template name from the concrete controller type. For example,
            // ImportacaoController becomes "Importacao", which maps to Excel/Importacao.xlsx and
            // downloads as "Template Importacao.xlsx". Replace removes every occurrence of
            // "Controller" in the name.
            string controllerName = GetType().Name.Replace("Controller", "");

            string excelDirPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Excel");

            // Creates the Excel folder when it is missing. A missing file still throws
            // FileNotFoundException, which OnException then turns into the error page.
            if (!Directory.Exists(excelDirPath))
                Directory.CreateDirectory(excelDirPath);

            // A non-empty nomeArquivo replaces the derived name, for example "Clientes" becomes
            // Excel/Clientes.xlsx.
            if(!string.IsNullOrEmpty(nomeArquivo))
            {
                controllerName = nomeArquivo;
            }

            string excelFilePath = Path.Combine(excelDirPath, controllerName + ".xlsx");

            if (!System.IO.File.Exists(excelFilePath))
            {
                throw new FileNotFoundException("Template Excel não encontrado para o controller " + controllerName, excelFilePath);
            }

            byte[] fileBytes = System.IO.File.ReadAllBytes(excelFilePath);
            string contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

            
            return File(fileBytes, contentType, "Template " + controllerName + ".xlsx");
        }

        //obter itens a serem apresentados na atualização do cliente
        public JsonResult ObterNovidades()
        {
            try
            {
                // Returns Check = false when there is no active item or its HTML is blank.
                // Exceptions are reported the same way with their message, so the caller always
                // receives JSON.
                using (var configuracaoNovidadesNegocio = new EvraTix.Cadastros.ConfiguracaoNovidadesNegocio())
                {
                    var novidade = configuracaoNovidadesNegocio.ObterNovidadeAtiva();
                    
                    if (novidade == null || string.IsNullOrWhiteSpace(novidade.HtmlConteudo))
                    {
                        return Json(new { Check = false, Mensagem = "Nenhuma novidade ativa encontrada." }, JsonRequestBehavior.AllowGet);
                    }
                    
                    return Json(new 
                    { 
                        Check = true, 
                        HtmlConteudo = novidade.HtmlConteudo,
                        TutoriaisCarregados = true // Flag que indica que os tutoriais já foram carregados
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                return Json(new { Check = false, Mensagem = "Erro ao carregar novidades: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }
    }
}
