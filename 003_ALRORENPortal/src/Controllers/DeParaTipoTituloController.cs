/*
 * Serves the screens that manage title-type mappings: an index page, a grid partial listing every
 * mapping, create and edit forms, and a delete action. An authorization attribute gates each
 * action with the module's read, write, update or delete permission. Permission checks also set
 * ViewBag flags, so the views can show or hide the insert, edit and delete controls. Each read or
 * write goes through a new DeParaTipoTituloNegocio instance. Every form action calls
 * SetCollections first, so the view finds the fixed code-to-description dictionary in
 * ViewBag.DeParas even when the form is re-rendered after a validation or save failure. Successful
 * posts answer with JSON carrying sucesso set to true instead of redirecting.
 */
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Keeps no fields of its own; every action builds the objects it needs, so nothing is shared
    /// between requests.
    /// </summary>
    public class DeParaTipoTituloController : BaseController
    {
        [RecAuthorize(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Read)]
        public ActionResult Index()
        {
            // The Insert flag comes from the write permission, not the read permission that gates
            // the page itself, so a user who can only read sees the page without the insert
            // option.
            ViewBag.Insert = Acesso.AcessoLiberado(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Write);
            return View();
        }

        [RecAuthorize(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Read)]
        public ActionResult ConsultaDados()
        {
            // The Edit and Delete flags are evaluated on each request before the grid renders,
            // letting the partial hide row actions the user lacks; the Editar and Delete actions
            // still check the same permissions through their own attributes.
            ViewBag.Edit = Acesso.AcessoLiberado(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Delete);
            // The partial receives the whole list exactly as ListarTodos returns it, with no
            // paging or filtering here.
            return PartialView("_GridDados", ListarTodos());
        }

        [RecAuthorize(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Write)]
        public ActionResult Inserir()
        {
            // The form needs the dictionary before it renders; the model is a new empty instance,
            // so the form starts blank.
            SetCollections();
            return View(new DeParaTipoTitulo());
        }

        /// <summary>
        /// ValidateInput(false) turns off ASP.NET request validation for this post, so field values
        /// containing markup-like text reach the model binder instead of being rejected.
        /// </summary>
        [HttpPost, ValidateInput(false), RecAuthorize(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Write)]
        public ActionResult Inserir(DeParaTipoTitulo model)
        {
            // Runs before the try block so that both the invalid-model path and the exception path
            // re-render DeParaForm with ViewBag.DeParas already filled.
            SetCollections();
            try
            {
                // Binding or data-annotation errors send the form back with the posted values and
                // messages, and nothing is saved.
                if (!ModelState.IsValid)
                {
                    return View("DeParaForm", model);
                }

                var tituloNegocio = new DeParaTipoTituloNegocio();
                // Any exception raised while creating the record, including one thrown by the
                // business layer's own checks, is caught below instead of escaping the action.
                tituloNegocio.Criar(model);
                
            }
            catch (Exception ex)
            {
                // Adds the exception message as a model error, so the re-rendered form shows why
                // the save failed and keeps what the user typed.
                AddModelError(ex.Message, ex);
                return View("DeParaForm", model);
            }
            // Success returns JSON rather than a view while both failure paths return HTML, so the
            // client has to tell the outcomes apart by the kind of response.
            return Json(new
            {
                sucesso = true
            });
        }

        [RecAuthorize(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Update)]
        public ActionResult Editar(String guid)
        {
            SetCollections();
            // The guid string goes unchanged to ListarPorId; what the view receives when no record
            // matches depends on what the business layer returns.
            return View(ListarPorId(guid));
        }

        /// <summary>
        /// Follows the Inserir post step for step: same collections, same validation and error
        /// handling, same JSON reply, but it calls Atualizar instead of Criar.
        /// </summary>
        [HttpPost, ValidateInput(false), RecAuthorize(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Update)]
        public ActionResult Editar(DeParaTipoTitulo model)
        {
            SetCollections();
            try
            {
                if (!ModelState.IsValid)
                {
                    return View("DeParaForm", model);
                }

                var tituloNegocio = new DeParaTipoTituloNegocio();
                tituloNegocio.Atualizar(model);
            }
            catch (Exception ex)
            {
                // On failure the form is shown again with the posted model, so a failed update
                // loses none of the user's edits.
                AddModelError(ex.Message, ex);
                return View("DeParaForm", model);
            }
            return Json(new
            {
                sucesso = true
            });
        }

        /// <summary>
        /// Takes a numeric id, while Editar looks records up by a guid string, so callers of this
        /// action need the integer key. There is no try block here, so an exception from Excluir
        /// leaves the action rather than becoming a model error or JSON.
        /// </summary>
        [HttpPost, ValidateInput(false), RecAuthorize(ModuleCode.DeParaTipoTitulo, Atlas.Rec.Utils.PermissionType.Delete)]
        public ActionResult Delete(int id)
        {
            var tituloNegocio = new DeParaTipoTituloNegocio();
            tituloNegocio.Excluir(id);

            return Json(new { sucesso = true });
        }

        /// <summary>
        /// Creates a fresh business object on each call; the controller keeps no cached list
        /// between requests.
        /// </summary>
        private IEnumerable<DeParaTipoTitulo> ListarTodos()
        {
            var tituloNegocio = new DeParaTipoTituloNegocio();
            return tituloNegocio.ListarTodos();
        }

        /// <summary>
        /// Passes the string id straight through; any parsing or lookup rules belong to the
        /// business layer.
        /// </summary>
        private DeParaTipoTitulo ListarPorId(String id)
        {
            var tituloNegocio = new DeParaTipoTituloNegocio();
            return tituloNegocio.ListarPorId(id);
        }

        /// <summary>
        /// Each form-rendering action calls this because ViewBag lasts only for the current
        /// request; a new action that renders DeParaForm must call it too, or the view gets no
        /// dictionary.
        /// </summary>
        private void SetCollections() 
        {
            ViewBag.DeParas = ConsultaDeParas();
        }

        /// <summary>
        /// Builds a new dictionary on every call from a fixed list of four-digit string codes, each
        /// paired with a category and subtype description; for example, key "0213" yields
        /// "Empréstimos - cheque especial". Keys are strings, so leading zeros such as in "0101"
        /// are kept. Dictionary.Add throws ArgumentException on a duplicate key, so adding an entry
        /// whose code already exists would make every action that calls SetCollections fail.
        /// </summary>
        private Dictionary<String, String> ConsultaDeParas()
        {
            var deParaPadrao = new Dictionary<String, String>();
            deParaPadrao.Add("0101", "Adiantamentos a depositantes");
            deParaPadrao.Add("0202", "Empréstimos - crédito pessoal - com consignação em folha de pagam.");
            deParaPadrao.Add("0203", "Empréstimos - crédito pessoal - sem consignação em folha de pagam.");
            deParaPadrao.Add("0204", "Empréstimos - crédito rotativo vinculado a cartão de crédito");
            deParaPadrao.Add("0207", "Empréstimos - vendor");
            deParaPadrao.Add("0208", "Empréstimos - compror");
            deParaPadrao.Add("0209", "Empréstimos - ARO - adiantamento de receitas orçamentárias");
            deParaPadrao.Add("0210", "Empréstimos - cartão de crédito – compra, fatura parcelada ou saque financiado pela instituição emitente do cartão ");
            deParaPadrao.Add("0211", "Empréstimos - home equity");
            deParaPadrao.Add("0212", "Empréstimos - microcrédito");
            deParaPadrao.Add("0213", "Empréstimos - cheque especial");
            deParaPadrao.Add("0214", "Empréstimos - conta garantida");
            deParaPadrao.Add("0215", "Empréstimos - capital de giro com prazo de vencimento até 365 dias");
            deParaPadrao.Add("0216", "Empréstimos - capital de giro com prazo vencimento superior 365 dias");
            deParaPadrao.Add("0217", "Empréstimos - capital de giro com teto rotativo");
            deParaPadrao.Add("0218", "Empréstimos - cartão de crédito - não migrado");
            deParaPadrao.Add("0250", "Empréstimos - recebíveis adquiridos");
            deParaPadrao.Add("0290", "Empréstimos - financiamento de projeto");
            deParaPadrao.Add("0299", "Empréstimos - outros empréstimos");
            deParaPadrao.Add("0301", "Direitos creditórios descontados - desconto de duplicatas");
            deParaPadrao.Add("0302", "Direitos creditórios descontados - desconto de cheques");
            deParaPadrao.Add("0303", "Direitos creditórios descontados - antecipação de fatura de cartão de crédito");
            deParaPadrao.Add("0398", "Direitos creditórios descontados - outros direitos creditórios descontados");
            deParaPadrao.Add("0399", "Direitos creditórios descontados - outros títulos descontados");
            deParaPadrao.Add("0401", "Financiamentos - aquisição de bens – veículos automotores");
            deParaPadrao.Add("0402", "Financiamentos - aquisição de bens – outros bens");
            deParaPadrao.Add("0403", "Financiamentos - microcrédito");
            deParaPadrao.Add("0404", "Financiamentos - vendor");
            deParaPadrao.Add("0405", "Financiamentos - compror");
            deParaPadrao.Add("0406", "Financiamentos - cartão de crédito – compra ou fatura parcelada pela instituição financeira emitente do cartão");
            deParaPadrao.Add("0440", "Financiamentos - financiamentos agroindustriais");
            deParaPadrao.Add("0450", "Financiamentos - recebíveis adquiridos");
            deParaPadrao.Add("0490", "Financiamentos - financiamento de projeto");
            deParaPadrao.Add("0499", "Financiamentos - outros financiamentos");
            deParaPadrao.Add("0501", "Financiamentos à exportação - financiamento à exportação");
            deParaPadrao.Add("0502", "Financiamentos à exportação - adiantamento sobre contratos de câmbio");
            deParaPadrao.Add("0503", "Financiamentos à exportação - adiantamento sobre cambiais entregues");
            deParaPadrao.Add("0504", "Financiamentos à exportação - créd decorrentes de contratos de exportação-export note");
            deParaPadrao.Add("0590", "Financiamentos à exportação - financiamento de projeto");
            deParaPadrao.Add("0599", "Financiamentos à exportação - outros financiamentos à exportação");
            deParaPadrao.Add("0601", "Financiamentos à importação - financiamento à importação");
            deParaPadrao.Add("0690", "Financiamentos à importação - financiamento de projeto");
            deParaPadrao.Add("0701", "Financiamentos com interveniência - aquisição de bens com interveniência – veículos autom.");
            deParaPadrao.Add("0702", "Financiamentos com interveniência - aquisição de bens com interveniência – outros bens");
            deParaPadrao.Add("0790", "Financiamentos com interveniência - financiamento de projeto");
            deParaPadrao.Add("0799", "Financiamentos com interveniência - outros financiamentos com interveniência");
            deParaPadrao.Add("0801", "Financiamentos rurais - custeio");
            deParaPadrao.Add("0802", "Financiamentos rurais - investimento");
            deParaPadrao.Add("0803", "Financiamentos rurais - comercialização");
            deParaPadrao.Add("0804", "Financiamentos rurais - industrialização");
            deParaPadrao.Add("0901", "Financiamentos imobiliários - financiamento habitacional – SFH");
            deParaPadrao.Add("0902", "Financiamentos imobiliários - financiamento habitacional – exceto SFH");
            deParaPadrao.Add("0903", "Financiamentos imobiliários - financiamento imobiliário – empreendim, exceto habitac.");
            deParaPadrao.Add("0990", "Financiamentos imobiliários - financiamento de projeto");
            deParaPadrao.Add("1001", "Financiamentos de títulos e valores mobiliários - financiamento de TVM");
            deParaPadrao.Add("1101", "Financiamentos de infraestrutura e desenvolvimento - financiamento de infraestrutura e desenvolvimento");
            deParaPadrao.Add("1190", "Financiamentos de infraestrutura e desenvolvimento - financiamento de projeto");
            deParaPadrao.Add("1201", "Operações de arrendamento - arrendamento financeiro exceto veículos automotores e imóveis");
            deParaPadrao.Add("1202", "Operações de arrendamento - arrendamento financeiro imobiliário");
            deParaPadrao.Add("1203", "Operações de arrendamento - subarrendamento");
            deParaPadrao.Add("1205", "Operações de arrendamento - arrendamento operacional");
            deParaPadrao.Add("1206", "Operações de arrendamento - arrendamento financeiro de veículos automotores");
            deParaPadrao.Add("1207", "Operações de arrendamento - arrendamento financeiro de veículos automotores acima de 2 toneladas");
            deParaPadrao.Add("1290", "Operações de arrendamento - financiamento de projeto");
            deParaPadrao.Add("1301", "Outros créditos - avais e fianças honrados");
            deParaPadrao.Add("1302", "Outros créditos - devedores por compra de valores e bens");
            deParaPadrao.Add("1303", "Outros créditos - títulos e créditos a receber");
            deParaPadrao.Add("1304", "Outros créditos - cartão de crédito - compra à vista e parcelado lojista ");
            deParaPadrao.Add("1350", "Outros créditos - recebíveis adquiridos");
            deParaPadrao.Add("1390", "Outros créditos - financiamento de projeto");
            deParaPadrao.Add("1399", "Outros créditos - outros com característica de crédito");
            deParaPadrao.Add("1401", "Repasses interfinanceiros - repasses interfinanceiros");
            deParaPadrao.Add("1402", "Repasses interfinanceiros - recebíveis de arranjo de pagamento");
            deParaPadrao.Add("1403", "Repasses interfinanceiros - outros valores a receber relativos a transações de pagamento");
            deParaPadrao.Add("1501", "Coobrigações - beneficiários de garantias prestadas para operações com PJ financeira");
            deParaPadrao.Add("1502", "Coobrigações - beneficiários de garantias prestadas para operações com outras pessoas");
            deParaPadrao.Add("1503", "Coobrigações - beneficiários de garantias prestadas para fundos constitucionais");
            deParaPadrao.Add("1504", "Coobrigações - beneficiários de garantias prestadas para participação em processo licitatório");
            deParaPadrao.Add("1505", "Coobrigações - carta de crédito de importação");
            deParaPadrao.Add("1511", "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa integrante do SFN");
            deParaPadrao.Add("1512", "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa não integrante do SFN, inclusive securitizadora e fundos de investimento ");
            deParaPadrao.Add("1513", "Coobrigações - beneficiários de outras coobrigações");
            deParaPadrao.Add("1590", "Coobrigações - financiamento de projeto");
            deParaPadrao.Add("1599", "Coobrigações - beneficiários de outras garantias prestadas");
            deParaPadrao.Add("1801", "Títulos de crédito (fora da carteira classificada) - CPR - Cédula de Produto Rural");
            deParaPadrao.Add("1802", "Títulos de crédito (fora da carteira classificada) - EN - Nota de Exportação");
            deParaPadrao.Add("1803", "Títulos de crédito (fora da carteira classificada) - Debêntures");
            deParaPadrao.Add("1804", "Títulos de crédito (fora da carteira classificada) - Notas comerciais");
            deParaPadrao.Add("1899", "Títulos de crédito (fora da carteira classificada) - outros");
            deParaPadrao.Add("1901", "Limite - limite contratado e não utilizado global");
            deParaPadrao.Add("1902", "Limite - cheque especial");
            deParaPadrao.Add("1903", "Limite - conta garantida");
            deParaPadrao.Add("1904", "Limite - cartão de crédito");
            deParaPadrao.Add("1905", "Limite - capital de giro");
            deParaPadrao.Add("1906", "Limite - crédito pessoal");
            deParaPadrao.Add("1907", "Limite - vendor");
            deParaPadrao.Add("1908", "Limite - compror");
            deParaPadrao.Add("1909", "Limite - descontos");
            deParaPadrao.Add("1910", "Limite - aquisição de bens");
            deParaPadrao.Add("1999", "Limite - outros");
            deParaPadrao.Add("2001", "Retenção de risco - retenção de risco assumida por aquisição de cotas de fundos ");
            deParaPadrao.Add("2002", "Retenção de risco - retenção de risco assumida por aquisição de instrumentos com lastros em operações de crédito");
            return deParaPadrao;
        }

        private IEnumerable<String> ConsultaTipoTitulos()
        {
            var posicoes = new PosicaoNegocio();
            return posicoes.ConsultaTodosTipoTitulos();
        }
    }
}
