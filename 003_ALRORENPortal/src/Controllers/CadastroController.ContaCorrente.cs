/*
 * Serves the screens and JSON endpoints for editing a wallet's PDD range and for creating, editing
 * and deleting its current accounts, with small lookups and partial views for monitoring periods.
 * Each GET action loads the wallet through CarteiraNegocio and fills ViewBag with its PAS current
 * accounts before rendering. Each POST action either returns the form view again when validation
 * or the business layer reports a problem, or returns a JSON payload whose error field is built by
 * GetModelErrors. Exceptions are caught and turned into model errors, so a failing save still ends
 * in JSON rather than an error page.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        /// <summary>
        /// Ação para exibir a pagina de Editar Faixa de PDD.
        /// </summary>
        /// <param name="guid">Guid da Faixa que será apresentada.</param>
        /// <returns></returns>
        [RecAuthorize("CadastroCarteira", PermissionType.Edit)]
        public ActionResult CarteiraEditarFaixaPDD(string guid)
        {
            // The region, risk and wagon-effect lists are filled before the range is loaded, so
            // the view has them even when the range has no wallet.
            ViewBag.Regiao = GetRegiao();

            ViewBag.Risco = GetRisco();

            ViewBag.EfeitoVagaoFaixa = GetEfeitoVagaoFaixa();

            FaixaPDDModel model;
            
            using (FaixaPDDNegocio faixaPdd = new FaixaPDDNegocio())
            using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
            {
                model = faixaPdd.GetFaixasPorId(guid);

                // IdCarteira is nullable; when it is null, Carteira, TipoTitulo and ModalidadeBc
                // stay unset, and the view must cope with those being missing.
                if (model.IdCarteira != null)
                {
                    model.Carteira = carteiraNegocio.GetCarteiraById(model.IdCarteira.Value);

                    ViewBag.TipoTitulo = carteiraNegocio.GetSATDominiosGenericos();

                    ViewBag.ModalidadeBc = carteiraNegocio.GetModalidadeBc();
                }
            }
            
            return View(model);
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Edit)]
        public JsonResult CarteiraEditarFaixaPDD(FaixaPDDModel model)
        {
            try
            {
                // The order check runs only when Ate is positive. For example, De = 10 and Ate = 5
                // is rejected, but De = 10 and Ate = 0 skips the check entirely.
                if (model.Ate > 0)
                {
                    if (model.De > model.Ate)
                        return Json(new { error = "De não pode ser maior que Até" });
                }

                using (FaixaPDDNegocio faixaPdd = new FaixaPDDNegocio())
                {
                    // The range is checked against the stored ranges through the same
                    // FaixaPDDNegocio instance that later saves it. A failed check returns a fixed
                    // message and never reaches Atualizar.
                    if (!ValidarFaixaPDD(model, faixaPdd, 2))
                    {
                        return Json(new { error = "Faixa Inválida" });
                    }
                    else
                    {
                        faixaPdd.Atualizar(model);
                    }
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }

            // A zero Ate drops the "Ate" key from ModelState before the errors are gathered, so no
            // binding error on that field reaches the response. This also runs after a caught
            // exception.
            if (model.Ate == 0)
                ModelState.Remove("Ate");

            // The wallet id and the range Guid are always returned, so the client can refresh its
            // list even when the error field is filled.
            return Json(new { id = model.IdCarteira, Faixas = model.Guid.ToString(), error = GetModelErrors() });
        }

        /// <summary>
        /// Ação para exibir formulario para dicionar nova conta Corrente.
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <returns></returns>
        [RecAuthorize("CadastroCarteira", PermissionType.Add)]
        public ActionResult CriarContaCorrente(string idCarteira)
        {
            using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
            {
                // The GET form is addressed by the wallet's Guid string, while the POST below
                // looks the wallet up by its numeric id carried in the model.
                CarteiraModel carteira = carteiraNegocio.GetCarteiraByGuid(idCarteira);
                ViewBag.IdCarteira = carteira.Id;
                ViewBag.GuidCarteira = carteira.Guid;
                ViewBag.ContasCorrentes = ConsultaContaCorrentePorId(carteira.CodigoPas);

                // The new account is built with IdCarteira already set, so the form can post it
                // back and the POST can find the wallet again.
                return View(new ContaCorrente { IdCarteira = carteira.Id });
            }
        }

        /// <summary>
        /// API para validar dados da Conta Corrente.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Add)]
        public ActionResult CriarContaCorrente([Bind] ContaCorrente model)
        {
            try
            {
                // ViewBag is refilled before the ModelState check because both failure paths
                // render ContaCorrenteForm again, and that view needs the wallet ids and the PAS
                // account list.
                using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
                {
                    CarteiraModel carteira = carteiraNegocio.GetCarteiraById(model.IdCarteira);
                    ViewBag.IdCarteira = carteira.Id;
                    ViewBag.GuidCarteira = carteira.Guid;
                    ViewBag.ContasCorrentes = ConsultaContaCorrentePorId(carteira.CodigoPas);
                }

                // The response depends on the outcome: invalid input or a business error returns
                // HTML, while success or a caught exception returns JSON. The client has to handle
                // both.
                if (!ModelState.IsValid)
                {
                    return View("ContaCorrenteForm", model);
                }
                ContaCorrenteNegocio ccNegocio = new ContaCorrenteNegocio();
                // The Guid is assigned here, before Criar, and is the id sent back in the JSON on
                // success.
                model.Guid = Guid.NewGuid();
                string erro = ccNegocio.Criar(model);
                // Criar reports business failures as a non-empty string instead of throwing. That
                // string becomes a model error with an empty key and is shown on the form again.
                if (!string.IsNullOrEmpty(erro))
                {
                    AddModelError("", erro);
                    return View("ContaCorrenteForm", model);
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }

            // This line is reached both after a successful Criar and after a caught exception. In
            // the second case success is still true, and the message is carried only in the error
            // field.
            return Json(new { success = true, id = model.Guid.ToString(), error = GetModelErrors() });
        }

        /// <summary>
        /// Ação para exibir a pagina de Editar Conta Corrente.
        /// </summary>
        /// <param name="guid">Guid da conta que será apresentada.</param>
        /// <returns></returns>
        [RecAuthorize("CadastroCarteira", PermissionType.Edit)]
        public ActionResult EditarContaCorrente(string guid)
        {
            using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
            using (ContaCorrenteNegocio ccNegocio = new ContaCorrenteNegocio())
            {
                // The account is loaded first because the wallet lookup needs its IdCarteira.
                ContaCorrente model = ccNegocio.ListarPorId(guid);

                CarteiraModel carteira = carteiraNegocio.GetCarteiraById(model.IdCarteira);
                ViewBag.IdCarteira = carteira.Id;
                ViewBag.GuidCarteira = carteira.Guid;
                ViewBag.ContasCorrentes = ConsultaContaCorrentePorId(carteira.CodigoPas);

                return View(model);
            }
        }

        /// <summary>
        /// API para validar dados da Conta Corrente.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("CadastroCarteira", PermissionType.Edit)]
        public ActionResult EditarContaCorrente(ContaCorrente model)
        {
            try
            {
                // As in creation, the lookups come before validation so that the form rendered
                // again still has its ViewBag data.
                using (CarteiraNegocio carteiraNegocio = new CarteiraNegocio())
                {
                    CarteiraModel carteira = carteiraNegocio.GetCarteiraById(model.IdCarteira);
                    ViewBag.IdCarteira = carteira.Id;
                    ViewBag.GuidCarteira = carteira.Guid;
                    ViewBag.ContasCorrentes = ConsultaContaCorrentePorId(carteira.CodigoPas);
                }

                // ModelState is checked only after the lookups, so an invalid post still shows the
                // wallet's account list.
                if (!ModelState.IsValid)
                    return View("ContaCorrenteForm", model);

                using (ContaCorrenteNegocio ccNegocio = new ContaCorrenteNegocio())
                {
                    string erro = ccNegocio.Atualizar(model);
                    if (!string.IsNullOrEmpty(erro))
                    {
                        AddModelError("", erro);
                        return View("ContaCorrenteForm", model);
                    }
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }

            return Json(new { success = true, id = model.Guid.ToString(), error = GetModelErrors() });
        }

        /// <summary>
        /// API para deletar uma Conta Corrente
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        [HttpPost]
        [RecAuthorize("CadastroCarteira", PermissionType.Delete)]
        public JsonResult DeletarContaCorrente(string guid)
        {
            try
            {
                // Invalid state is turned into an exception so it takes the same catch path as a
                // failed Excluir and ends up in the JSON error field.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                using (ContaCorrenteNegocio ccNegocio = new ContaCorrenteNegocio())
                {
                    ccNegocio.Excluir(guid);
                }
            }
            catch (Exception e)
            {
                AddModelError(e.Message, e, false);
            }

            return Json(new { id = guid, error = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Consulta os dados da conta corrente PAS
        /// </summary>
        /// <param name="idCarteira"></param>
        /// <param name="idContaCorrente"></param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult ConsultaContaCorrente(int idCarteira, int idContaCorrente)
        {
            var dadosConta = new CarteiraNegocio().ConsultaContaCorrentePasPorId(idCarteira, idContaCorrente);
            // When the PAS layer finds no account for the pair, the client gets only success =
            // false, with no bank fields.
            if (dadosConta == null)
            {
                return Json(new { success = false });
            }
            // Each text field is trimmed before it is returned, so values padded with spaces
            // arrive without them.
            return Json(new
            {
                success = true,
                codigoBanco = dadosConta.CodigoBanco.Trim(),
                nomeBanco = dadosConta.NomeBanco.Trim(),
                codigoAgencia = dadosConta.CodigoAgencia.Trim(),
                nomeAgencia = dadosConta.NomeAgencia.Trim(),
                conta = dadosConta.Conta.Trim(),
                digitoConta = dadosConta.DigitoConta.Trim(),
                idContaPas = dadosConta.IdContaPas
            });
        }


        // Lista as contas correntes PAS pelo id da carteira PAS
        private IEnumerable<DadosContaCorrentePAS> ConsultaContaCorrentePorId(int idCarteiraPas)
        {
            // Uses its own CarteiraNegocio instance rather than the one the calling action has
            // open.
            CarteiraNegocio carteiraNegocio = new CarteiraNegocio();
            return carteiraNegocio.ConsultaContaCorrentePas(idCarteiraPas);
        }

        // Lista os CC por Carteira
        private IEnumerable<ContaCorrente> ConsultaContaCorrentePorCarteira(int idCarteira)
        {
            ContaCorrenteNegocio ccNeg = new ContaCorrenteNegocio();
            return ccNeg.ListarPorIdCarteira(idCarteira);
        }

        public ActionResult ConsultaMonitoramentoCarteira(int idCarteira)
        {
            ViewBag.IdCarteira = idCarteira;
            // ViewBag.IdCarteira is set for the partial grid, which receives only the monitoring
            // list as its model.
            return PartialView("_GridMonitoramentos", ConsultaPorCarteira(idCarteira));

        }


        public ActionResult IncluirMonitoramentoCarteira(int idCarteira)
        {
            ViewBag.IdCarteira = idCarteira;

            // The new period defaults to start now and end exactly one day later. For example, a
            // form opened at 14:30 gets an end time of 14:30 on the next day.
            return PartialView("_MonitoramentoForm", new MonitoramentoPeriodoModel()
            {
                IdCarteira = idCarteira,
                DataInicio = System.DateTime.Now,
                DataFim = System.DateTime.Now.AddDays(1),
            });
        }

    }
}
