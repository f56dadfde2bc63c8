/*
 * Manages key/value configuration entries for the REC system, optionally scoped to a client,
 * through ConfiguracaoSistemaNegocio. Index lists the clients and the entries for the chosen
 * client, or all entries when none is chosen. The JSON actions create, update, delete, fetch and
 * copy entries. Each action checks UsuarioSat() on top of its RecAuthorize permission: Index
 * redirects to Home when the check fails, and the others answer with sucesso false. Each action
 * creates its business object inside using, so the object is disposed before the response is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using EvraTix.Cadastros;
using Atlas.Rec.Utils;

namespace ALROREN.Portal.Controllers
{
    public class ConfiguracaoSistemaController : BaseController
    {
        // GET: ConfiguracaoSistema
        [RecAuthorize("ConfiguracaoSistema", Atlas.Rec.Utils.PermissionType.View)]
        public ActionResult Index(string cliente = "")
        {
            // Verificar se o usuário é o usuário de suporte
            if (!UsuarioSat())
            {
                // TempData keeps the message across the redirect.
                TempData["MensagemErro"] = "Acesso negado. Apenas o usuário suporte@sistema pode acessar esta funcionalidade.";
                return RedirectToAction("Index", "Home");
            }

            try
            {
                using (var negocio = new ConfiguracaoSistemaNegocio())
                {
                    // Obter lista de clientes do sistema
                    var clientes = negocio.ListarClientes("REC");
                    // The client list and the current selection reach the view through ViewBag,
                    // while the entries go as the model.
                    ViewBag.Clientes = clientes;
                    // An empty or missing cliente becomes null in the Listar call below, which
                    // lists entries without a client filter.
                    ViewBag.ClienteSelecionado = cliente;

                    // Listar configurações do cliente selecionado ou todas se não houver cliente selecionado
                    var configuracoes = negocio.Listar("REC", string.IsNullOrEmpty(cliente) ? null : cliente);

                    return View(configuracoes);
                }
            }
            catch (Exception ex)
            {
                TempData["MensagemErro"] = "Erro ao carregar configurações: " + ex.Message;
                // On failure the page still renders, with an empty list and the error in TempData,
                // instead of redirecting.
                return View(new List<ConfiguracaoSistemaModel>());
            }
        }

        // POST: ConfiguracaoSistema/Criar (Sistema é sempre REC)
        [HttpPost]
        [RecAuthorize("ConfiguracaoSistema", Atlas.Rec.Utils.PermissionType.Add)]
        public JsonResult Criar(string cliente, string chave, string valor, bool ativo)
        {
            // The access check runs before any business object is created.
            if (!UsuarioSat()) return Json(new { sucesso = false, mensagem = "Acesso negado." });

            try
            {
                using (var negocio = new ConfiguracaoSistemaNegocio())
                {
                    // Id is left unset. Criar returns null when no entry was created.
                    var novaConfig = new ConfiguracaoSistemaModel
                    {
                        Sistema = "REC",
                        Cliente = cliente,
                        Chave = chave,
                        Valor = valor,
                        Ativo = ativo
                    };

                    var id = negocio.Criar(novaConfig);

                    // Success depends only on whether an id came back.
                    return Json(new 
                    { 
                        sucesso = id != null, 
                        mensagem = id != null ? "Configuração criada com sucesso!" : "Erro ao criar configuração."
                    });
                }
            }
            catch (Exception ex)
            {
                return Json(new { sucesso = false, mensagem = "Erro: " + ex.Message });
            }
        }

        // POST: ConfiguracaoSistema/Atualizar (Sistema é sempre REC)
        [HttpPost]
        [RecAuthorize("ConfiguracaoSistema", Atlas.Rec.Utils.PermissionType.Edit)]
        public JsonResult Atualizar(int id, string cliente, string chave, string valor, bool ativo)
        {
            if (!UsuarioSat()) return Json(new { sucesso = false, mensagem = "Acesso negado." });

            try
            {
                using (var negocio = new ConfiguracaoSistemaNegocio())
                {
                    // The model carries every field exactly as posted, so a field the client omits
                    // reaches Atualizar as null or false rather than keeping its old value in the
                    // request.
                    var config = new ConfiguracaoSistemaModel
                    {
                        Id = id,
                        Sistema = "REC",
                        Cliente = cliente,
                        Chave = chave,
                        Valor = valor,
                        Ativo = ativo
                    };

                    // Atualizar reports its outcome as a bool, which is used directly as sucesso.
                    var resultado = negocio.Atualizar(config);

                    return Json(new 
                    { 
                        sucesso = resultado, 
                        mensagem = resultado ? "Configuração atualizada com sucesso!" : "Erro ao atualizar configuração."
                    });
                }
            }
            catch (Exception ex)
            {
                return Json(new { sucesso = false, mensagem = "Erro: " + ex.Message });
            }
        }

        // POST: ConfiguracaoSistema/Excluir
        [HttpPost]
        [RecAuthorize("ConfiguracaoSistema", Atlas.Rec.Utils.PermissionType.Delete)]
        public JsonResult Excluir(int id)
        {
            if (!UsuarioSat()) return Json(new { sucesso = false, mensagem = "Acesso negado." });

            try
            {
                using (var negocio = new ConfiguracaoSistemaNegocio())
                {
                    // A false result produces the error message rather than an exception.
                    var resultado = negocio.Excluir(id);

                    return Json(new 
                    { 
                        sucesso = resultado, 
                        mensagem = resultado ? "Configuração excluída com sucesso!" : "Erro ao excluir configuração."
                    });
                }
            }
            catch (Exception ex)
            {
                return Json(new { sucesso = false, mensagem = "Erro: " + ex.Message });
            }
        }

        // GET: ConfiguracaoSistema/Obter/5
        [HttpGet]
        [RecAuthorize("ConfiguracaoSistema", Atlas.Rec.Utils.PermissionType.View)]
        public JsonResult Obter(int id)
        {
            // Every JSON response in this action passes AllowGet because the action answers GET
            // requests.
            if (!UsuarioSat()) return Json(new { sucesso = false, mensagem = "Acesso negado." }, JsonRequestBehavior.AllowGet);

            try
            {
                using (var negocio = new ConfiguracaoSistemaNegocio())
                {
                    var config = negocio.Obter(id);

                    // When no entry has that id, sucesso is false and dados is null.
                    return Json(new 
                    { 
                        sucesso = config != null, 
                        dados = config
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception ex)
            {
                return Json(new { sucesso = false, mensagem = "Erro: " + ex.Message }, JsonRequestBehavior.AllowGet);
            }
        }

        // POST: ConfiguracaoSistema/Replicar
        [HttpPost]
        [RecAuthorize("ConfiguracaoSistema", Atlas.Rec.Utils.PermissionType.Add)]
        public JsonResult Replicar(string clienteOrigem, string clienteDestino)
        {
            if (!UsuarioSat()) return Json(new { sucesso = false, mensagem = "Acesso negado." });

            try
            {
                // Both client names must be non-blank before anything is read.
                if (string.IsNullOrWhiteSpace(clienteOrigem) || string.IsNullOrWhiteSpace(clienteDestino))
                    return Json(new { sucesso = false, mensagem = "Informe o cliente de origem e o cliente de destino." });

                // Normalizar nome do cliente destino (nunca armazenar null)
                clienteDestino = clienteDestino.Trim().ToUpper();

                // clienteDestino was trimmed and upper-cased just above, so " abc " becomes "ABC",
                // and both the existence check and the new entries use that form. clienteOrigem is
                // used exactly as typed.
                using (var negocio = new ConfiguracaoSistemaNegocio())
                {
                    // Obter configurações do cliente de origem
                    var configOrigem = negocio.Listar("REC", clienteOrigem);
                    // A source client with no entries leaves nothing to copy and is reported as an
                    // error.
                    if (configOrigem == null || configOrigem.Count == 0)
                        return Json(new { sucesso = false, mensagem = $"Nenhuma configuração encontrada para o cliente '{clienteOrigem}'." });

                    // Verificar se o cliente de destino já possui configurações
                    var configDestino = negocio.Listar("REC", clienteDestino);
                    // Copying is refused when the destination already has any entry, so this
                    // action only fills a client that has none.
                    if (configDestino != null && configDestino.Count > 0)
                        return Json(new { sucesso = false, mensagem = $"O cliente '{clienteDestino}' já possui {configDestino.Count} configuração(ões). Exclua-as antes de replicar." });

                    // Replicar cada configuração
                    int copiadas = 0;
                    foreach (var config in configOrigem)
                    {
                        // Only Chave, Valor and Ativo are taken from the source. Id is left unset
                        // so each copy is a new entry, and Sistema stays REC.
                        var novaConfig = new ConfiguracaoSistemaModel
                        {
                            Sistema = "REC",
                            Cliente = clienteDestino,
                            Chave = config.Chave,
                            Valor = config.Valor,
                            Ativo = config.Ativo
                        };

                        var id = negocio.Criar(novaConfig);
                        // A failed creation does not stop the loop; it is only left out of the
                        // count. With 5 source entries of which 1 fails, the reply still has
                        // sucesso true and reports 4 de 5.
                        if (id != null)
                            copiadas++;
                    }

                    return Json(new
                    {
                        sucesso = true,
                        mensagem = $"Replicação concluída! {copiadas} de {configOrigem.Count} configurações copiadas de '{clienteOrigem}' para '{clienteDestino}'."
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one partway through the copy loop, ends the action with
                // sucesso false and the exception message.
                return Json(new { sucesso = false, mensagem = "Erro: " + ex.Message });
            }
        }
    }
}
