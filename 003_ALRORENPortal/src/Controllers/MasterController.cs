/*
 * Gives master users a page for running SQL commands and for checking them beforehand. Index sends
 * users who are not master back to Home with a message. ExecutarQuery runs a command only if it
 * starts with a fixed marker prefix, the user is master, the text is not blank and
 * QueryAnalyserNegocio.ValidarComando approves it. It then runs the command through the same
 * object and returns rows, columns, counts and timing as JSON. ValidarQuery runs only the master,
 * blank and ValidarComando checks, without executing anything.
 */
using System;
using System.Web;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using EvraTix.Ferramentas;

namespace ALROREN.Portal.Controllers
{
    public class MasterController : BaseController
    {
        [RecAuthorize("Master")]
        public ActionResult Index()
        {            
            // RecAuthorize grants page permission, but this page also requires UsuarioMaster.
            // Otherwise a message goes to TempData["MensagemErro"] and the user is redirected to
            // Home.
            if (!UsuarioMaster())
            {
                TempData["MensagemErro"] = "Acesso negado.";
                return RedirectToAction("Index", "Home");
            }

            
            return View();
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("Master", PermissionType.Write)]
        public JsonResult ExecutarQuery(string sqlCommand)
        {
            try
            {
                // The prefix comparison ignores case and comes first, so a command without the
                // marker is refused before any user or content check.
                if (!sqlCommand.StartsWith("--TMDNW--cmdSELECT", StringComparison.OrdinalIgnoreCase))
                    return Json(new { success = false, message = "Acesso negado!" });
                
                if (!UsuarioMaster())
                {
                    return Json(new { success = false, message = "Acesso negado!!" });
                }
                
                if (!UsuarioMaster())
                {
                    return Json(new { success = false, message = "Acesso negado." });
                }

                if (string.IsNullOrWhiteSpace(sqlCommand))
                {
                    return Json(new { success = false, message = "Comando SQL não pode estar vazio." });
                }

                // Validation and execution share one QueryAnalyserNegocio instance, which is
                // disposed when the response is built.
                using (var negocio = new QueryAnalyserNegocio())
                {
                    var isValid = negocio.ValidarComando(sqlCommand);
                    
                    if (!isValid)
                    {
                        return Json(new { success = false, message = "Comando SQL não permitido por questões de segurança." });
                    }

                    var resultado = negocio.ExecutarQuery(sqlCommand);
                    
                    // Every result field is passed through. executedAt is formatted as
                    // day/month/year with 24-hour time. success reflects the execution itself, so
                    // a query that fails in the database still returns here, carrying its
                    // errorMessage.
                    return Json(new
                    {
                        success = resultado.Success,
                        commandType = resultado.CommandType,
                        rowsAffected = resultado.RowsAffected,
                        results = resultado.Results,
                        columns = resultado.Columns,
                        errorMessage = resultado.ErrorMessage,
                        executionTimeMs = resultado.ExecutionTimeMs,
                        executedAt = resultado.ExecutedAt.ToString("dd/MM/yyyy HH:mm:ss")
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes a JSON failure that carries the exception message, so the
                // caller gets the same response shape as for other refusals.
                return Json(new { success = false, message = "Erro ao executar query: " + ex.Message });
            }
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("Master")]
        public JsonResult ValidarQuery(string sqlCommand)
        {
            try
            {
                if (!UsuarioMaster())
                {
                    return Json(new { success = false, message = "Acesso negado." });
                }

                if (string.IsNullOrWhiteSpace(sqlCommand))
                {
                    return Json(new { success = false, message = "Comando SQL não pode estar vazio." });
                }

                using (var negocio = new QueryAnalyserNegocio())
                {
                    // Uses the same ValidarComando check that gates ExecutarQuery, so a command
                    // that passes here also passes that step there. ExecutarQuery still requires
                    // the marker prefix.
                    var isValid = negocio.ValidarComando(sqlCommand);
                    
                    var message = isValid 
                        ? "Comando válido" 
                        : "Comando bloqueado por questões de segurança";

                    // success mirrors the validation result, so a blocked command comes back as
                    // success false with the blocking message.
                    return Json(new { success = isValid, message = message });
                }
            }
            catch (Exception ex)
            {
                return Json(new { success = false, message = "Erro ao validar: " + ex.Message });
            }
        }
    }
}
