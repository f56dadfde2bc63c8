/*
 * MVC controller that maintains mappings between a carteira's títulos and CVM asset-type codes,
 * with each action gated by a RecAuthorize permission on "DeParaTipoTituloCvm". Index and
 * ConsultaDados render the page and its grid, and set ViewBag flags that tell the view which edit,
 * update and delete controls to offer. Inserir and Editar fill the dropdown collections, derive
 * TagXml from the chosen Codigo, then pass the model to DeParaTipoTituloCvmNegocio. That business
 * layer answers with a validation string, where an empty string means success and the action
 * returns JSON true, and anything else re-renders "DeParaForm" with the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    public class DeParaTipoTituloCvmController : BaseController
    {
        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Pesquisar)]
        public ActionResult Index()
        {
            // Authorization for this action only needs Pesquisar, so the view is told separately
            // whether the user may also insert.
            ViewBag.Insert = Acesso.AcessoLiberado("DeParaTipoTituloCvm", PermissionType.Editar);
            return View();
        }

        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Pesquisar)]
        public ActionResult ConsultaDados()
        {
            ViewBag.Update = Acesso.AcessoLiberado("DeParaTipoTituloCvm", PermissionType.Atualizar);
            ViewBag.Delete = Acesso.AcessoLiberado("DeParaTipoTituloCvm", PermissionType.Excluir);
            // The grid partial receives every stored mapping, with no filtering or paging applied
            // here.
            return PartialView("_GridDados", ListarTodos());
        }

        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Editar)]
        public ActionResult Inserir()
        {
            // Fills ViewBag.DeParas and ViewBag.Carteiras so the blank form has its dropdown
            // options.
            SetCollections();
            return View(new DeParaTipoTituloCvm());
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Editar)]
        public ActionResult Inserir(DeParaTipoTituloCvm model)
        {
            // Runs before the try so that every path returning "DeParaForm", whether invalid
            // input, a business rejection or an exception, still has its dropdown lists.
            SetCollections();
            try
            {
                if (!ModelState.IsValid)
                    return View("DeParaForm", model);
                // Translates the code into its XML tag name, e.g. Codigo "C2" gives TagXml
                // "VL_COMERC_VARJ"; a code missing from the table yields null.
                model.TagXml = RetornaDeParaXml(model.Codigo);
                var validacao = new DeParaTipoTituloCvmNegocio().Criar(model);
                // Business-rule failures come back as text rather than exceptions and are shown as
                // a model-wide error.
                if (!string.IsNullOrEmpty(validacao))
                {
                    AddModelError("", validacao);
                    return View("DeParaForm", model);
                }
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
                return View("DeParaForm", model);
            }
            // On success the client gets JSON instead of a view.
            return Json(new JsonResponse<bool>(true));
        }

        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Atualizar)]
        public ActionResult Editar(string guid)
        {
            // Looks the record up by its guid string, while Delete uses an int id.
            var oDeParaTipoTituloCvm = ListarPorId(guid);
            SetCollections(oDeParaTipoTituloCvm.IdCarteira);
            return View(oDeParaTipoTituloCvm);
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Atualizar)]
        public ActionResult Editar(DeParaTipoTituloCvm model)
        {
            SetCollections();
            try
            {
                if (!ModelState.IsValid)
                    return View("DeParaForm", model);
                model.TagXml = RetornaDeParaXml(model.Codigo);
                var validacao = new DeParaTipoTituloCvmNegocio().Atualizar(model);
                if (!string.IsNullOrEmpty(validacao))
                {
                    AddModelError("", validacao);
                    return View("DeParaForm", model);
                }
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex, false);
                return View("DeParaForm", model);
            }
            return Json(new JsonResponse<bool>(true));
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Excluir)]
        public ActionResult Delete(int id)
        {
            var validacao = new DeParaTipoTituloCvmNegocio().Excluir(id);
            // The success flag is true exactly when the business layer returned no message, and
            // the message travels with it for display.
            return Json(new JsonResponse<bool, string>(string.IsNullOrEmpty(validacao), validacao));
        }

        [HttpPost]
        [RecAuthorize("DeParaTipoTituloCvm", PermissionType.Pesquisar)]
        public ActionResult BuscarTitulosPorCarteira(int idCarteira)
        {
            // Turns the carteira's título dictionary into KeyValueModel pairs for the JSON
            // response.
            var titulos = ConsultaNumeroDocumentosPorCarteira(idCarteira).Select(x => new KeyValueModel<string, string>(x.Key, x.Value));
            return Json(titulos);
        }

        private IEnumerable<DeParaTipoTituloCvm> ListarTodos()
        {
            return new DeParaTipoTituloCvmNegocio().ListarTodos();
        }

        private DeParaTipoTituloCvm ListarPorId(string id)
        {
            return new DeParaTipoTituloCvmNegocio().ListarPorId(id);
        }

        private void SetCollections(int idCarteira = 0)
        {
            ViewBag.DeParas = ConsultaDeParas();
            ViewBag.Carteiras = ListCarteiras();
        }

        /// <summary>
        /// Maps each CVM code to the label shown in the form, and holds the same keys as
        /// ConsultaDeParasXml.
        /// </summary>
        private static Dictionary<string, string> ConsultaDeParas()
        {
            return new Dictionary<string, string>
            {
                { "A", "Industrial" },
                { "B", "Mercado Imobiliário" },
                { "C1", "Comercial" },
                { "C2", "Comercial - Varejo" },
                { "C3", "Arrendamento Mercantil" },
                { "D1", "Serviços" },
                { "D2", "Serviços Públicos" },
                { "D3", "Serviços Educacionais" },
                { "D4", "Entretenimento" },
                { "E", "Agronegócio" },
                { "F1", "Crédito Pessoal" },
                { "F2", "Crédito Pessoal Consignado" },
                { "F3", "Crédito Corporativo" },
                { "F4", "Middle Market" },
                { "F5", "Veículos" },
                { "F6", "Carteira Imobiliária - Empresarial" },
                { "F7", "Carteira Imobiliária - Residencial" },
                { "F8", "Financeiro Outros" },
                { "G", "Cartão de Crédito" },
                { "H1", "Factoring - Pessoal" },
                { "H2", "Factoring - Corporativo" },
                { "I1", "Precatórios" },
                { "I2", "Créditos Tributários" },
                { "I3", "Royalties" },
                { "I4", "Setor Público - Outros" },
                { "J", "Ações Judiciais" },
                {  "K", "Propriedade Intelectual e Marcas & Patentes" },
            };
        }

        private string RetornaDeParaXml(string valorEntrada)
        {
            // Linear search over a freshly built dictionary; when no key matches, FirstOrDefault
            // returns the default KeyValuePair, whose Value is null.
            var dePara = ConsultaDeParasXml().FirstOrDefault(x => x.Key == valorEntrada);
            return dePara.Value;
        }

        /// <summary>
        /// Maps each CVM code to its XML tag name, and needs an entry for every key in
        /// ConsultaDeParas so that any code chosen in the form gets a tag.
        /// </summary>
        private static Dictionary<string, string> ConsultaDeParasXml()
        {
            return new Dictionary<string, string>
            {
                { "A", "VL_IND" },
                { "B", "VL_MERC_IMOBIL" },
                { "C1", "VL_COMERC" },
                { "C2", "VL_COMERC_VARJ" },
                { "C3", "VL_ARREND_MERCNT" },
                { "D1", "VL_SERV" },
                { "D2", "VL_SERV_PUBLIC" },
                { "D3", "VL_SERV_EDUC" },
                { "D4", "VL_SERV_ENTRETEN" },
                { "E", "VL_AGRONEG" },
                { "F1", "VL_FINANC_CRED_PESSOA" },
                { "F2", "VL_FINANC_CRED_PESSOA_CONSIG" },
                { "F3", "VL_FINANC_CRED_CORPOR" },
                { "F4", "VL_FINANC_MMARKET" },
                { "F5", "VL_FINANC_VEICL" },
                { "F6", "VL_FINANC_IMOBIL_EMPSRL" },
                { "F7", "VL_FINANC_IMOBIL_RESID" },
                { "F8", "VL_FINANC_OUTRO" },
                { "G", "VL_CART_CRED" },
                { "H1", "VL_FACT_PESSOA" },
                { "H2", "VL_FACT_CORPOR" },
                { "I1", "VL_SETOR_PUBLIC_PRECAT" },
                { "I2", "VL_SETOR_PUBLIC_CRED_TRIBUT" },
                { "I3", "VL_SETOR_PUBLIC_ROYA" },
                { "I4", "VL_SETOR_PUBLIC_OUTRO" },
                { "J", "VL_ACAO_JUDIC" },
                {  "K", "VL_PROPRD_MARCA_PATENT" },
            };
        }

        /// <summary>
        /// Lists the child carteiras the current user may choose from.
        /// </summary>
        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            using (var negocio = new CarteiraNegocio())
            {
                var carteirasDiretas = negocio.ListarCarteirasFilhas();
                // Users for whom UsuarioSat() is true see every child carteira without filtering.
                if (UsuarioSat())
                    return carteirasDiretas;

                // Other users only see child carteiras whose Id appears in their own carteira
                // assignments.
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                // ToList materializes the filtered result before the using block disposes the
                // CarteiraNegocio.
                var carteiras = carteirasDiretas.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                return carteiras;
            }
        }

        private IEnumerable<string> ConsultaTipoTitulos()
        {
            // Returns every título type known to PosicaoNegocio.
            return new PosicaoNegocio().ConsultaTodosTipoTitulos();
        }

        private Dictionary<string, string> ConsultaNumeroDocumentosPorCarteira(int idCarteira)
        {
            // Returns the títulos of one carteira as key/value pairs, which
            // BuscarTitulosPorCarteira sends to the client.
            return new PosicaoNegocio().ConsultaTodosTitulosPorIdCarteira(idCarteira);
        }
    }
}
