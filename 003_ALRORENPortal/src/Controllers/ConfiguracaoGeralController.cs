/*
 * Lets users who pass the UsuarioSat check list, create, edit and delete Configuracao records
 * scoped to the client GUID in the ClienteControle app setting. Page actions that fail the check
 * redirect to Home, while POST actions reply with a JSON object of sucesso and message. Create and
 * edit pages load the profile list into ViewBag.Perfil before rendering. Every data access opens
 * its own ConfiguracaoNegocio or PerfilNegocio in a using block and disposes it afterwards.
 */
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using AtlasRec.Negocio.Helpers;

namespace ALROREN.Portal.Controllers
{
    public class ConfiguracaoGeralController : BaseController
    {
        /// <summary>
        /// Read once per controller instance; CriarConfiguracao parses it with Guid.Parse, which
        /// throws FormatException when the setting is not a GUID.
        /// </summary>
        private readonly String _clienteControle = AppSettingsProvider.Get("ClienteControle");

        public ActionResult Index()
        {
            if (!UsuarioSat())
                return RedirectToAction("Index", "Home");
            return View();
        }

        public ActionResult ConsultaConfiguracaos()
        {
            // Renders the GridConfiguracoes partial with whatever ListarTodosNaoLayoutsPorCliente
            // returns for the configured client.
            return PartialView("GridConfiguracoes", ConsultaListaConfiguracoes());
        }

        public ActionResult CriarConfiguracao()
        {
            if (!UsuarioSat())
                return RedirectToAction("Index", "Home");
            SetCollections();
            // The new model starts with the client GUID already set, so the form posts back a
            // record bound to that client.
            return View(new Configuracao() { GuidCliente = Guid.Parse(_clienteControle) });
        }

        [HttpPost]
        public ActionResult CriarConfiguracao(Configuracao model)
        {
            if (!UsuarioSat())
                return Json(new { sucesso = false, message = "Acesso negado." });
            // Runs before validation so that an invalid model re-rendered as a partial view still
            // finds ViewBag.Perfil filled.
            SetCollections();
            using (var configuracaoNegocio = new ConfiguracaoNegocio())
            {
                try
                {
                    // On invalid input the response is partial HTML instead of JSON, so the
                    // calling page has to handle both kinds of reply.
                    if (!ModelState.IsValid)
                        return PartialView(model);
                    var inserido = configuracaoNegocio.Inserir(model);
                    return Json(new { sucesso = true, message = "" });
                }
                catch (Exception ex)
                {
                    // Exceptions become a JSON failure whose message is the fixed prefix followed
                    // by the exception text.
                    return Json(new { sucesso = false, message = "Erro ao incluir segue exceção: " + ex.Message });

                }
            }

        }

        public ActionResult EditarConfiguracao(string guid)
        {
            if (!UsuarioSat())
                return RedirectToAction("Index", "Home");
            SetCollections();
            // The record is loaded by its GUID string through ListarPorGuid.
            return View(ConsultaConfiguracaoPorId(guid));
        }

        [HttpPost]
        public ActionResult EditarConfiguracao(Configuracao model)
        {
            if (!UsuarioSat())
                return Json(new { sucesso = false, message = "Acesso negado." });
            // Same ordering as in creation: profiles load first so an invalid post can re-render
            // its form.
            SetCollections();
            using (var configuracaoNegocio = new ConfiguracaoNegocio())
            {
                try
                {
                    if (!ModelState.IsValid)
                        return PartialView(model);
                    
                    var atualizado = configuracaoNegocio.Atualizar(model);
                    
                    return Json(new { sucesso = true, message = "" });
                }
                catch (Exception ex)
                {

                    return Json(new { sucesso = false, message = "Erro ao atualizar segue exceção: " + ex.Message });
                }
            }
        }

        [HttpPost]
        public JsonResult DeletarConfiguracao(int id)
        {
            if (!UsuarioSat())
                return Json(new { sucesso = false, message = "Acesso negado." });
            using (var configuracaoNegocio = new ConfiguracaoNegocio())
            {

                try
                {
                    // Deletion takes the integer id, whereas editing looks records up by GUID
                    // string.
                    configuracaoNegocio.Deletar(id);
                    return Json(new { sucesso = true, message = "" });
                }
                catch (Exception ex)
                {
                    return Json(new { sucesso = false, message = "Erro ao excluir segue exceção: " + ex.Message });
                }

            }
        }

        private void SetCollections()
        {
            ViewBag.Perfil = ConsultaPerfils();

        }

        private IEnumerable<Configuracao> ConsultaListaConfiguracoes()
        {
            using (var configuracaoNegocio = new ConfiguracaoNegocio())
            {
                // Filters by the raw setting string, not the parsed GUID.
                return configuracaoNegocio.ListarTodosNaoLayoutsPorCliente(_clienteControle);
            }
        }

        private Configuracao ConsultaConfiguracaoPorId(string id)
        {
            using (var configuracaoNegocio = new ConfiguracaoNegocio())
            {
                return configuracaoNegocio.ListarPorGuid(id);
            }
        }

        private IEnumerable<Perfil> ConsultaPerfils()
        {
            using (var perfilNegocio = new PerfilNegocio())
            {
                return perfilNegocio.Listar();
            }
        }

    }
}
