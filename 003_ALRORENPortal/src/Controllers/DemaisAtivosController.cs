/*
 * Matches the assets that DemaisAtivosNegocio reads as PAS data for a carteira and date against
 * the records saved on the REC side, and lets users complete and save the extra data for each
 * asset. The grid action loads both lists and marks each PAS item with whether a saved record
 * matches it. Visualizar loads the saved record or builds a new one from the PAS item, and
 * SalvarDemaisAtivo creates or updates it depending on its Id. Three child lists hang off a saved
 * record by its id: garantidores, garantias and operações, each with a grid, a new or edit modal,
 * and create, update and delete posts. The controller has no fields, so each action creates its
 * own business objects and fills ViewBag itself.
 */
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.DemaisAtivos;
using ALROREN.Model.Sacado;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Most actions share one pattern: a failed check re-renders the modal or view with the posted
    /// model, success returns JSON with sucesso true, and a caught exception returns JSON with
    /// sucesso false and a fixed message. ViewBag lasts for one request only, so every path that
    /// renders a modal or grid sets the ViewBag values it passes along.
    /// </summary>
    public class DemaisAtivosController : BaseController
    {
        /// <summary>
        /// Only the carteira list is loaded here. Grid rows are served separately by
        /// ConsultaDadosDemaisAtivos.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult Index()
        {
            ViewBag.Carteiras = ConsultaCarteiras();
            return View("Index");
        }

        /// <summary>
        /// Returns the PAS list for the chosen carteira and date with Status filled in on each
        /// item, rendered as a partial grid.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        public ActionResult ConsultaDadosDemaisAtivos(int idCarteira, DateTime data)
        {
            var listaDemaisAtivos = new DemaisAtivosNegocio().ConsultaDemaisAtivosPas(idCarteira, data);
            // The saved list is fetched by carteira alone, so the date does not narrow which saved
            // records count as a match.
            var listaIncluidaREC = new DemaisAtivosNegocio().ListarPorDemaisAtivosCarteiraData(idCarteira);

            foreach (var item in listaDemaisAtivos)
            {
                // An item gets "Sim" only if a saved record equals it on all three of IdPapel,
                // IdTitulo and Papel. For example, a PAS item (IdPapel 5, IdTitulo 20, Papel "X")
                // and a saved record (5, 20, "Y") give "Não". Every item scans the whole saved
                // list.
                item.Status = (listaIncluidaREC.Exists(x => x.IdPapel == item.IdPapel
                                              && x.IdTitulo == item.IdTitulo
                                              && x.Papel == item.Papel))
                                              ? "Sim" : "Não";
            }

            return PartialView("_GridDadosDemaisAtivos", listaDemaisAtivos);
        }
        /// <summary>
        /// Opens the edit view for one asset. The PAS item is always queried, but its values are
        /// only read when no saved record exists for that title, papel and carteira.
        /// </summary>
        public ActionResult Visualizar(int idPapel, int idCarteira, int idTitulo, DateTime data)
        {
            var demaisAtivosPas = new DemaisAtivosNegocio().ConsultaDemaisAtivosPasFiltro(idPapel, idCarteira, idTitulo, data);
            // When ListarPorDemaisAtivos returns null, a new model is copied from the PAS item
            // with Id -1, so SalvarDemaisAtivo later creates instead of updating. Recebivel and
            // Coobrigacao start at 1, the key ConsultaSimNao pairs with "Não", and cedente and
            // sacado start at 0. If both lookups return null, reading demaisAtivosPas throws
            // NullReferenceException.
            var demaisAtivos = new DemaisAtivosNegocio().ListarPorDemaisAtivos(idTitulo, idPapel, idCarteira) ?? new DemaisAtivosModel
            {
                Papel = demaisAtivosPas.Papel,
                IdTitulo = demaisAtivosPas.IdTitulo,
                Descricao = demaisAtivosPas.Descricao,
                DataEmissao = demaisAtivosPas.DataEmissao,
                DataVencimento = demaisAtivosPas.DataVencimento,
                DataCompra = demaisAtivosPas.DataCompra,
                Quantidade = demaisAtivosPas.Quantidade,
                ValorBruto = demaisAtivosPas.ValorBruto,
                Recebivel = 1,
                Coobrigacao = 1,
                IdCedente = 0,
                IdSacado = 0,
                TipoAtivoBacen = string.Empty,
                IdCarteira = idCarteira,
                IdPapel = idPapel,
                Id = -1,
                NumeroContrato = string.Empty,
                IdIndice = demaisAtivosPas.IdIndice,
                Indice = demaisAtivosPas.Indice,
                Percentual = demaisAtivosPas.Percentual
            };

            // Data is set after the choice, so both the saved and the new model carry the date
            // from the request.
            demaisAtivos.Data = data;
            // Fills the lists the view receives. SalvarDemaisAtivo calls the same helper before it
            // re-renders this view.
            SetCollections();
            return View("Visualizar", demaisAtivos);
        }
        /// <summary>
        /// Saves the edit form from Visualizar. Valid input gets JSON back, while invalid input
        /// gets the full Visualizar view, so the caller can receive either JSON or HTML.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        public ActionResult SalvarDemaisAtivo([Bind] DemaisAtivosModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // Any Id of zero or less is set to 0 before creating. The -1 from Visualizar
                    // becomes 0 and goes to CriarDemaisAtivo, while Id 42 goes to
                    // AtualizarDemaisAtivo.
                    model.Id = (model.Id > 0) ? model.Id : 0;
                    if (model.Id > 0)
                        new DemaisAtivosNegocio().AtualizarDemaisAtivo(model);
                    else
                        new DemaisAtivosNegocio().CriarDemaisAtivo(model);
                    return Json(new { sucesso = true });
                }

                // The lists are rebuilt because ViewBag from the earlier GET is gone.
                SetCollections();
                return View("Visualizar", model);
            }
            catch (Exception)
            {
                // An exception from the save or from SetCollections ends here as a JSON error, and
                // its details are not sent to the client.
                return Json(new { sucesso = false, erro = "Erro ao incluir" });
            }
        }
        #region Garantidor
        /// <summary>
        /// Grid of the garantidores stored under one saved asset. The parent id also goes into
        /// ViewBag so the grid receives it with the rows.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ConsultaGarantidores(int idDemaisTitulo)
        {
            ViewBag.IdDemaisTitulo = idDemaisTitulo;

            var dadosRec = new DemaisAtivosNegocio().ListarPorGarantidor(idDemaisTitulo);
            return PartialView("_GridGarantidor", dadosRec);
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ModalGarantidor(int idDemaisTitulo)
        {
            ViewBag.IdDemaisTitulo = idDemaisTitulo;
            // A new garantidor starts tied to the parent id with Percentual 0.
            return PartialView("_ModalGarantidor", new GarantidorDemaisAtivosModel { DemaisAtivoId = idDemaisTitulo, Percentual = 0 });
        }
        /// <summary>
        /// ValidateInput(false) lets posted fields contain markup-like text without ASP.NET request
        /// validation rejecting the request. The steps run in order: model-state check, then
        /// percentage check, then create. Either failed check re-renders the modal with the posted
        /// values instead of returning JSON.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult CriarGarantidor([Bind] GarantidorDemaisAtivosModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    // Set from the model so the re-rendered modal gets the same value that
                    // ModalGarantidor set on the GET.
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantidor", model);
                }

                // Receives the parent id, the garantidor's own Id and the new percentage. A false
                // result skips the create and shows the over-100% message.
                var result = new DemaisAtivosNegocio().ValidarPercentualGarantidor(model.DemaisAtivoId, model.Id, model.Percentual);
                if (!result)
                {
                    AddModelError("", "Percentual total não pode ser maior que 100%");
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantidor", model);
                }

                new DemaisAtivosNegocio().CriarGarantidor(model);
                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao incluir o garantidor" });
            }
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ModalGarantidorEditar(int id)
        {
            // The parent id for ViewBag is read from the stored garantidor, so the request needs
            // only the garantidor id. A null result would throw when DemaisAtivoId is read.
            var item = new DemaisAtivosNegocio().ListarGarantidorPorId(id);
            ViewBag.IdDemaisTitulo = item.DemaisAtivoId;
            return PartialView("_ModalGarantidor", item);
        }
        /// <summary>
        /// Follows CriarGarantidor step for step, with the same percentage check, and differs only
        /// in calling AtualizarGarantidor and in its error message.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult AtualizarGarantidor([Bind] GarantidorDemaisAtivosModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantidor", model);
                }

                var result = new DemaisAtivosNegocio().ValidarPercentualGarantidor(model.DemaisAtivoId, model.Id, model.Percentual);
                if (!result)
                {
                    AddModelError("", "Percentual total não pode ser maior que 100%");
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantidor", model);
                }

                new DemaisAtivosNegocio().AtualizarGarantidor(model);
                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao atualizar o garantidor" });
            }
        }
        /// <summary>
        /// Deletes by garantidor id with no percentage check, and answers only in JSON, with no
        /// view on any path.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        public JsonResult ExcluirGarantidor(int id)
        {
            try
            {
                new DemaisAtivosNegocio().DeletarGarantidorPorId(id);
                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao excluir o garantidor" });
            }
        }
        #endregion

        #region Garantias
        /// <summary>
        /// Grid of the garantias of one saved asset. The code table goes into ViewBag alongside the
        /// rows.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ConsultaGarantias(int idDemaisTitulo)
        {
            ViewBag.TitulosBacen = ConsultaTitulosBacen();
            ViewBag.IdDemaisTitulo = idDemaisTitulo;

            var dadosRec = new DemaisAtivosNegocio().ListarPorGarantias(idDemaisTitulo).ToList();
            // Swaps each garantia's Tipo code for its description, so "0213" becomes "Empréstimos
            // - cheque especial". Each stored Tipo must be a key in the table, or the indexer
            // throws KeyNotFoundException and the whole grid fails. ToList gives a List so ForEach
            // can be used, and the changed Tipo values go only to the view.
            dadosRec.ForEach(x => { x.Tipo = ConsultaTitulosBacen()[x.Tipo]; });

            return PartialView("_GridGarantia", dadosRec);
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ModalGarantia(int idDemaisTitulo)
        {
            // The new-garantia modal gets the code table and the parent id, and starts at
            // Percentual 0.
            ViewBag.TitulosBacen = ConsultaTitulosBacen();
            ViewBag.IdDemaisTitulo = idDemaisTitulo;
            return PartialView("_ModalGarantia", new GarantiasDemaisAtivosModel { DemaisAtivoId = idDemaisTitulo, Percentual = 0 });
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult CriarGarantia([Bind] GarantiasDemaisAtivosModel model)
        {
            try
            {
                // Set before any branch, so the table is present whichever check fails and
                // re-renders the modal.
                ViewBag.TitulosBacen = ConsultaTitulosBacen();

                if (!ModelState.IsValid)
                {
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantia", model);
                }

                // Same flow as garantidores but through ValidarPercentualGarantia, its own check,
                // with the same over-100% message on refusal.
                var result = new DemaisAtivosNegocio().ValidarPercentualGarantia(model.DemaisAtivoId, model.Id, model.Percentual);
                if (!result)
                {
                    AddModelError("", "Percentual total não pode ser maior que 100%");
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantia", model);
                }

                new DemaisAtivosNegocio().CriarGarantias(model);
                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao incluir a garantia" });
            }
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ModalGarantiaEditar(int id)
        {
            // The parent id comes from the stored garantia, and the code table is added so the
            // modal can render it while editing.
            var item = new DemaisAtivosNegocio().ListarGarantiasPorId(id);
            ViewBag.IdDemaisTitulo = item.DemaisAtivoId;
            ViewBag.TitulosBacen = ConsultaTitulosBacen();
            return PartialView("_ModalGarantia", item);
        }
        /// <summary>
        /// Follows CriarGarantia step for step, including setting the code table first, and ends in
        /// AtualizarGarantias.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult AtualizarGarantia([Bind] GarantiasDemaisAtivosModel model)
        {
            try
            {
                ViewBag.TitulosBacen = ConsultaTitulosBacen();

                if (!ModelState.IsValid)
                {
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantia", model);
                }

                var result = new DemaisAtivosNegocio().ValidarPercentualGarantia(model.DemaisAtivoId, model.Id, model.Percentual);
                if (!result)
                {
                    AddModelError("", "Percentual total não pode ser maior que 100%");
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalGarantia", model);
                }

                new DemaisAtivosNegocio().AtualizarGarantias(model);
                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao atualizar a garantia" });
            }
        }
        /// <summary>
        /// Deletes a garantia by id and answers only in JSON.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        public JsonResult ExcluirGarantia(int id)
        {
            try
            {
                new DemaisAtivosNegocio().DeletarGarantiasPorId(id);
                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao excluir a garantia" });
            }
        }
        #endregion

        #region Operações
        /// <summary>
        /// Needs both the PAS keys (carteira, título, date) to list the operations and the saved
        /// asset id to find which of them are already saved.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ConsultaOperacoes(int idCarteira, int idTitulo, DateTime data, int idDemaisAtivos)
        {
            var demaisAtivosPas = new DemaisAtivosNegocio().ConsultaDemaisAtivosOperacoesPas(idCarteira, idTitulo, data).ToList();
            var dadosRec = new DemaisAtivosNegocio().ListarPorOperacao(idDemaisAtivos);

            demaisAtivosPas.ForEach(x =>
            {
                // A PAS row matches a saved operation when IdOperacaoPas equals its IdOperacao. If
                // several saved rows match, the first one is used.
                var fundOperacao = dadosRec.FirstOrDefault(w => w.IdOperacaoPas == x.IdOperacao);
                if (fundOperacao != null)
                {
                    // Matched rows take the saved Guid and Contraparte. With PAS operations 10 and
                    // 11 and one saved row for 10, only row 10 is marked as saved.
                    x.CadastradoRec = true;
                    x.GuidRec = fundOperacao.Guid;
                    x.Contraparte = fundOperacao.Contraparte;
                }
                else
                {
                    x.CadastradoRec = false;
                    // Unmatched rows get a fresh Guid on each call, so the same unsaved PAS
                    // operation shows a different GuidRec every time the grid loads.
                    x.GuidRec = Guid.NewGuid();
                    x.Contraparte = string.Empty;
                }

                // Every row, saved or not, carries the parent asset id.
                x.IdDemaisTitulo = idDemaisAtivos;
            });

            return PartialView("_GridOperacoes", demaisAtivosPas);
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ModalOperacoes(int idDemaisTitulo, int idOperacaoPas)
        {
            ViewBag.IdDemaisTitulo = idDemaisTitulo;
            // The new-operation modal is prefilled with the parent id and the PAS operation id,
            // which is the key ConsultaOperacoes later matches on.
            return PartialView("_ModalOperacoes", new OperacoesDemaisAtivosModel { DemaisAtivoId = idDemaisTitulo, IdOperacaoPas = idOperacaoPas });
        }
        /// <summary>
        /// Unlike the other two child lists, operations go through no percentage check: a valid
        /// model goes straight to CriarOperacao.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult CriarOperacoes([Bind] OperacoesDemaisAtivosModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalOperacoes", model);
                }

                new DemaisAtivosNegocio().CriarOperacao(model);

                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao incluir a operação" });
            }
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        public ActionResult ModalOperacoesEditar(string guid)
        {
            // Operations are looked up by a guid string, not an int id. The parent id for ViewBag
            // is read from the stored operation.
            var item = new DemaisAtivosNegocio().ListarOperacaoPorId(guid);
            ViewBag.IdDemaisTitulo = item.DemaisAtivoId;
            return PartialView("_ModalOperacoes", item);
        }
        /// <summary>
        /// Same flow as CriarOperacoes, ending in AtualizarOperacao.
        /// </summary>
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        [ValidateInput(false)]
        public ActionResult AtualizarOperacoes([Bind] OperacoesDemaisAtivosModel model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    ViewBag.IdDemaisTitulo = model.DemaisAtivoId;
                    return PartialView("_ModalOperacoes", model);
                }

                new DemaisAtivosNegocio().AtualizarOperacao(model);

                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao atualizar a operação" });
            }
        }
        [RecAuthorize("DemaisAtivosPAS", PermissionType.Read)]
        [HttpPost]
        public JsonResult ExcluirOperacoes(string id)
        {
            try
            {
                new DemaisAtivosNegocio().DeletarOperacaoPorId(id);
                return Json(new { sucesso = true });
            }
            catch (Exception)
            {
                return Json(new { sucesso = false, erro = "Erro ao excluir a operação" });
            }
        }
        #endregion

        #region Privates

        /// <summary>
        /// Puts the four lists that Visualizar receives into ViewBag. Both Visualizar and the
        /// invalid branch of SalvarDemaisAtivo call it before rendering that view.
        /// </summary>
        private void SetCollections()
        {
            ViewBag.Cedentes = ConsultaCedentes();
            ViewBag.Sacados = ConsultaSacados();
            ViewBag.TitulosBacen = ConsultaTitulosBacen();
            ViewBag.SimNao = ConsultaSimNao();
        }

        /// <summary>
        /// Maps 1 to "Não" and 2 to "Sim". A new dictionary is built on every call.
        /// </summary>
        private static Dictionary<int, string> ConsultaSimNao() => new Dictionary<int, string>
        {
            {1, "Não"},
            {2, "Sim"}
        };
        /// <summary>
        /// Loads every cedente, sacado and combo carteira from their business classes, with no
        /// filtering here.
        /// </summary>
        private IEnumerable<CedenteModel> ConsultaCedentes() => new CedenteNegocio().ConsultaTodos();
        private IEnumerable<SacadoModel> ConsultaSacados() => new SacadoNegocio().ConsultaTodos();
        private IEnumerable<CarteiraModel> ConsultaCarteiras() => new CarteiraNegocio().ListarCarteirasCombo();

        /// <summary>
        /// Maps four-character string codes to their descriptions. The keys are strings with
        /// leading zeros, so "0101" is found and "101" is not. The dictionary is built anew on each
        /// call, and ConsultaGarantias uses it both for ViewBag and to translate each row's Tipo.
        /// </summary>
        private static Dictionary<string, string> ConsultaTitulosBacen()
        {
            return new Dictionary<string, string>
            {
                { "0101", "Adiantamentos a depositantes"},
                { "0202", "Empréstimos - crédito pessoal - com consignação em folha de pagam."},
                { "0203", "Empréstimos - crédito pessoal - sem consignação em folha de pagam."},
                { "0204", "Empréstimos - crédito rotativo vinculado a cartão de crédito"},
                { "0207", "Empréstimos - vendor"},
                { "0208", "Empréstimos - compror"},
                { "0209", "Empréstimos - ARO - adiantamento de receitas orçamentárias"},
                { "0210", "Empréstimos - cartão de crédito – compra, fatura parcelada ou saque financiado pela instituição emitente do cartão "},
                { "0211", "Empréstimos - home equity"},
                { "0212", "Empréstimos - microcrédito"},
                { "0213", "Empréstimos - cheque especial"},
                { "0214", "Empréstimos - conta garantida"},
                { "0215", "Empréstimos - capital de giro com prazo de vencimento até 365 dias"},
                { "0216", "Empréstimos - capital de giro com prazo vencimento superior 365 dias"},
                { "0217", "Empréstimos - capital de giro com teto rotativo"},
                { "0218", "Empréstimos - cartão de crédito - não migrado"},
                { "0250", "Empréstimos - recebíveis adquiridos"},
                { "0290", "Empréstimos - financiamento de projeto"},
                { "0299", "Empréstimos - outros empréstimos"},
                { "0301", "Direitos creditórios descontados - desconto de duplicatas"},
                { "0302", "Direitos creditórios descontados - desconto de cheques"},
                { "0303", "Direitos creditórios descontados - antecipação de fatura de cartão de crédito"},
                { "0398", "Direitos creditórios descontados - outros direitos creditórios descontados"},
                { "0399", "Direitos creditórios descontados - outros títulos descontados"},
                { "0401", "Financiamentos - aquisição de bens – veículos automotores"},
                { "0402", "Financiamentos - aquisição de bens – outros bens"},
                { "0403", "Financiamentos - microcrédito"},
                { "0404", "Financiamentos - vendor"},
                { "0405", "Financiamentos - compror"},
                { "0406", "Financiamentos - cartão de crédito – compra ou fatura parcelada pela instituição financeira emitente do cartão"},
                { "0440", "Financiamentos - financiamentos agroindustriais"},
                { "0450", "Financiamentos - recebíveis adquiridos"},
                { "0490", "Financiamentos - financiamento de projeto"},
                { "0499", "Financiamentos - outros financiamentos"},
                { "0501", "Financiamentos à exportação - financiamento à exportação"},
                { "0502", "Financiamentos à exportação - adiantamento sobre contratos de câmbio"},
                { "0503", "Financiamentos à exportação - adiantamento sobre cambiais entregues"},
                { "0504", "Financiamentos à exportação - créd decorrentes de contratos de exportação-export note"},
                { "0590", "Financiamentos à exportação - financiamento de projeto"},
                { "0599", "Financiamentos à exportação - outros financiamentos à exportação"},
                { "0601", "Financiamentos à importação - financiamento à importação"},
                { "0690", "Financiamentos à importação - financiamento de projeto"},
                { "0701", "Financiamentos com interveniência - aquisição de bens com interveniência – veículos autom."},
                { "0702", "Financiamentos com interveniência - aquisição de bens com interveniência – outros bens"},
                { "0790", "Financiamentos com interveniência - financiamento de projeto"},
                { "0799", "Financiamentos com interveniência - outros financiamentos com interveniência"},
                { "0801", "Financiamentos rurais - custeio"},
                { "0802", "Financiamentos rurais - investimento"},
                { "0803", "Financiamentos rurais - comercialização"},
                { "0804", "Financiamentos rurais - industrialização"},
                { "0901", "Financiamentos imobiliários - financiamento habitacional – SFH"},
                { "0902", "Financiamentos imobiliários - financiamento habitacional – exceto SFH"},
                { "0903", "Financiamentos imobiliários - financiamento imobiliário – empreendim, exceto habitac."},
                { "0990", "Financiamentos imobiliários - financiamento de projeto"},
                { "1001", "Financiamentos de títulos e valores mobiliários - financiamento de TVM"},
                { "1101", "Financiamentos de infraestrutura e desenvolvimento - financiamento de infraestrutura e desenvolvimento"},
                { "1190", "Financiamentos de infraestrutura e desenvolvimento - financiamento de projeto"},
                { "1201", "Operações de arrendamento - arrendamento financeiro exceto veículos automotores e imóveis"},
                { "1202", "Operações de arrendamento - arrendamento financeiro imobiliário"},
                { "1203", "Operações de arrendamento - subarrendamento"},
                { "1205", "Operações de arrendamento - arrendamento operacional"},
                { "1206", "Operações de arrendamento - arrendamento financeiro de veículos automotores"},
                { "1207", "Operações de arrendamento - arrendamento financeiro de veículos automotores acima de 2 toneladas"},
                { "1290", "Operações de arrendamento - financiamento de projeto"},
                { "1301", "Outros créditos - avais e fianças honrados"},
                { "1302", "Outros créditos - devedores por compra de valores e bens"},
                { "1303", "Outros créditos - títulos e créditos a receber"},
                { "1304", "Outros créditos - cartão de crédito - compra à vista e parcelado lojista "},
                { "1350", "Outros créditos - recebíveis adquiridos"},
                { "1390", "Outros créditos - financiamento de projeto"},
                { "1399", "Outros créditos - outros com característica de crédito"},
                { "1401", "Repasses interfinanceiros - repasses interfinanceiros"},
                { "1402", "Repasses interfinanceiros - recebíveis de arranjo de pagamento"},
                { "1403", "Repasses interfinanceiros - outros valores a receber relativos a transações de pagamento"},
                { "1501", "Coobrigações - beneficiários de garantias prestadas para operações com PJ financeira"},
                { "1502", "Coobrigações - beneficiários de garantias prestadas para operações com outras pessoas"},
                { "1503", "Coobrigações - beneficiários de garantias prestadas para fundos constitucionais"},
                { "1504", "Coobrigações - beneficiários de garantias prestadas para participação em processo licitatório"},
                { "1505", "Coobrigações - carta de crédito de importação"},
                { "1511", "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa integrante do SFN"},
                { "1512", "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa não integrante do SFN, inclusive securitizadora e fundos de investimento "},
                { "1513", "Coobrigações - beneficiários de outras coobrigações"},
                { "1590", "Coobrigações - financiamento de projeto"},
                { "1599", "Coobrigações - beneficiários de outras garantias prestadas"},
                { "1801", "Títulos de crédito (fora da carteira classificada) - CPR - Cédula de Produto Rural"},
                { "1802", "Títulos de crédito (fora da carteira classificada) - EN - Nota de Exportação"},
                { "1803", "Títulos de crédito (fora da carteira classificada) - Debêntures"},
                { "1804", "Títulos de crédito (fora da carteira classificada) - Notas comerciais"},
                { "1899", "Títulos de crédito (fora da carteira classificada) - outros"},
                { "1901", "Limite - limite contratado e não utilizado global"},
                { "1902", "Limite - cheque especial"},
                { "1903", "Limite - conta garantida"},
                { "1904", "Limite - cartão de crédito"},
                { "1905", "Limite - capital de giro"},
                { "1906", "Limite - crédito pessoal"},
                { "1907", "Limite - vendor"},
                { "1908", "Limite - compror"},
                { "1909", "Limite - descontos"},
                { "1910", "Limite - aquisição de bens"},
                { "1999", "Limite - outros"},
                { "2001", "Retenção de risco - retenção de risco assumida por aquisição de cotas de fundos "},
                { "2002", "Retenção de risco - retenção de risco assumida por aquisição de instrumentos com lastros em operações de crédito"},
            };
        }
        #endregion
    }
}
