/*
 * Runs the create, edit, list and delete screens for TipoTitulo records, each action gated by a
 * RecAuthorize permission on "TipoTitulo". Reads and writes go through a new TipoTituloNegocio per
 * call, and a non-empty returned string is treated as a business error. The form posts return the
 * _TipoTituloForm partial when validation, the business layer or an exception fails, and a JSON
 * object with Success true when they succeed, so the client has to tell HTML from JSON. Every form
 * render reads dropdown data from ViewBag, so SetCollections must run before any View or
 * PartialView of the form, including on error paths.
 */
#region using 

using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

#endregion

namespace ALROREN.Portal.Controllers
{
    public class TipoTituloController : BaseController
    {
        /// <summary>
        /// Shows the page shell only; the grid arrives later through ConsultaDados.
        /// </summary>
        [RecAuthorize("TipoTitulo", PermissionType.View)]
        public ActionResult Index()
        {
            // The attribute only demands View rights, so Insert is checked separately and may be
            // false for a user who can still open the page.
            ViewBag.Insert = Acesso.AcessoLiberado("TipoTitulo", PermissionType.Insert);
            return View();
        }

        /// <summary>
        /// Returns the grid partial with per-user Insert, Update and Delete flags so the grid can
        /// offer only the actions the user holds.
        /// </summary>
        [RecAuthorize("TipoTitulo", PermissionType.View)]
        public ActionResult ConsultaDados()
        {
            ViewBag.Insert = Acesso.AcessoLiberado("TipoTitulo", PermissionType.Insert);
            ViewBag.Update = Acesso.AcessoLiberado("TipoTitulo", PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("TipoTitulo", PermissionType.Delete);

            // Loads every record through ListarTodos, with no filtering or paging at this level.
            return PartialView("_GridDados", ListarTodos());
        }

        /// <summary>
        /// Opens an empty create form with its dropdowns already filled.
        /// </summary>
        [RecAuthorize("TipoTitulo", PermissionType.Insert)]
        public ActionResult Inserir()
        {
            SetCollections();
            // Starts TipoCorrecao at 1, the key labelled "Pré" in ConsultaTipoCorrecao, which is
            // also the value that makes the POST actions clear the indexer fields.
            return View(new TipoTituloModel() { TipoCorrecao = 1 });
        }

        /// <summary>
        /// Request validation is switched off, so posted fields that contain markup-like text still
        /// reach model binding instead of being rejected.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("TipoTitulo", PermissionType.Insert)]
        public ActionResult Inserir(TipoTituloModel model)
        {
            try
            {
                // Called before any check so that every PartialView below, including the catch
                // branch, finds its dropdown collections in ViewBag.
                SetCollections();

                // A new record has no Id yet, so any binding or required error on Id is dropped
                // and cannot make IsValid false on its own.
                ModelState.Remove("Id");

                if (!ModelState.IsValid)
                {
                    // Invalid input returns the form with its errors rather than JSON, and nothing
                    // reaches the business layer.
                    return PartialView("_TipoTituloForm", model);
                }

                // Under correction type 1 the indexer, its percentage and the extra rate are
                // nulled, so values typed after choosing another type (for example 2 with indexer
                // 1) and then switching back to 1 are not saved; Editar repeats this rule and both
                // must change together.
                if (model.TipoCorrecao == 1)
                {
                    model.Indexador = null;
                    model.PercentualIndexador = null;
                    model.TaxaAdicional = null;
                }

                // Criar reports failure through its return value; null or empty means the record
                // was accepted.
                var mensagemErro = new TipoTituloNegocio().Criar(model);

                if (!string.IsNullOrEmpty(mensagemErro))
                {
                    // The business message becomes a form error with an empty first argument, and
                    // the same form comes back to the user.
                    AddModelError("", mensagemErro);
                    return PartialView("_TipoTituloForm", model);
                }
            }
            catch (Exception ex)
            {
                // Any exception, from SetCollections, validation or Criar, is caught here and
                // turned into a form error, so the client receives the form rather than an error
                // page.
                AddModelError(ex.Message, ex, false);
                return PartialView("_TipoTituloForm", model);
            }

            // Reached only when Criar returned null or empty; the client relies on this JSON shape
            // to know the save worked.
            return Json(new { Success = true });
        }

        /// <summary>
        /// The id stays a string and goes straight to ListarPorId; what an unknown or empty id
        /// produces depends on TipoTituloNegocio.
        /// </summary>
        [RecAuthorize("TipoTitulo", PermissionType.Update)]
        public ActionResult Editar(string id)
        {
            SetCollections();
            // The loaded model is handed to the view unchanged, so its TipoCorrecao and indexer
            // values show as stored.
            var model = ListarPorId(id);

            return View(model);
        }

        /// <summary>
        /// Unlike Inserir, Id is left in ModelState, so it has to bind correctly for the update to
        /// pass validation.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("TipoTitulo", PermissionType.Update)]
        public ActionResult Editar(TipoTituloModel model)
        {
            try
            {
                SetCollections();

                // Validation failure returns the form partial with the collections already set by
                // the previous step.
                if (!ModelState.IsValid)
                {
                    return PartialView("_TipoTituloForm", model);
                }

                // Same clearing rule as Inserir: type 1 drops the indexer, its percentage and the
                // extra rate before saving.
                if (model.TipoCorrecao == 1)
                {
                    model.Indexador = null;
                    model.PercentualIndexador = null;
                    model.TaxaAdicional = null;
                }

                // Atualizar follows the Criar convention, where a non-empty string is an error
                // message.
                var mensagemErro = new TipoTituloNegocio().Atualizar(model);

                if (!string.IsNullOrEmpty(mensagemErro))
                {
                    AddModelError("", mensagemErro);
                    return PartialView("_TipoTituloForm", model);
                }
            }
            catch (Exception ex)
            {
                // Exceptions become form errors here too, so the edit dialog stays open with the
                // message.
                AddModelError(ex.Message, ex, false);
                return PartialView("_TipoTituloForm", model);
            }

            return Json(new { Success = true });
        }

        /// <summary>
        /// Deletion takes an int id, unlike Editar's string, and always answers with JSON, never
        /// with the form.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("TipoTitulo", PermissionType.Delete)]
        public ActionResult Delete(int id)
        {
            // There is no try/catch here, so an exception from Excluir is not turned into a JSON
            // message.
            var mensagemErro = new TipoTituloNegocio().Excluir(id);

            // Success is derived from the message: Excluir returning "" gives Success true and
            // Message "", while any text gives Success false and that text as Message.
            return Json(new { Success = String.IsNullOrEmpty(mensagemErro), Message = mensagemErro });
        }

        /// <summary>
        /// Thin wrapper that makes a new business object for each call.
        /// </summary>
        private IEnumerable<TipoTituloModel> ListarTodos()
        {
            return new TipoTituloNegocio().ListarTodos();
        }

        /// <summary>
        /// Same pattern as ListarTodos, returning one model for the given id.
        /// </summary>
        private TipoTituloModel ListarPorId(string id)
        {
            return new TipoTituloNegocio().ListarPorId(id);
        }

        /// <summary>
        /// Fills the eight ViewBag entries the form reads; the fixed dictionaries are rebuilt on
        /// every call, and ListCarteiras runs its queries each time.
        /// </summary>
        private void SetCollections()
        {
            ViewBag.Modalidade3040 = ConsultaModalidade3040();
            ViewBag.ModalidadeCvm = ConsultaModalidadeCVM();
            ViewBag.TipoCorrecao = ConsultaTipoCorrecao();
            ViewBag.Indexador = ConsultaIndexadores();
            ViewBag.TipoBaixa = ConsultaTipoBaixa();
            ViewBag.Carteiras = ListCarteiras();
            ViewBag.TipoCarteiraBC = TipoCarteiraBC();
            ViewBag.EspecieTituloCNAB = EspecieTitulo();
        }

        /// <summary>
        /// Lists child portfolios (ListarCarteirasFilhas) and trims them to those the current user
        /// may see, except for users for whom UsuarioSat returns true, who get the whole list.
        /// </summary>
        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            // CarteiraNegocio is disposed when the block ends, so everything returned has to be
            // usable after disposal.
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                var lstCarteiras = carteiraNegocio.ListarCarteirasFilhas();

                if (UsuarioSat())
                {
                    // The unfiltered list goes back as ListarCarteirasFilhas returned it, with no
                    // further query.
                    return lstCarteiras;
                }

                // Fetches the portfolio ids linked to the current user; membership below is tested
                // against carteira Id.
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                // Keeps only allowed portfolios and materialises them with ToList before the
                // business object is disposed; for example, allowed ids {3, 7} against portfolios
                // 3, 5 and 7 leave 3 and 7.
                lstCarteiras = lstCarteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();

                return lstCarteiras;
            }
        }

        /// <summary>
        /// Modalidade codes are four-character strings, so leading zeros as in "0101" are kept; the
        /// keys are not contiguous and each is paired with a fixed description.
        /// </summary>
        private static Dictionary<string, string> ConsultaModalidade3040()
        {
            return new Dictionary<string, string>
                   {
                       {"0101", "Adiantamentos a depositantes"},
                       {"0202", "Empréstimos - crédito pessoal - com consignação em folha de pagam."},
                       {"0203", "Empréstimos - crédito pessoal - sem consignação em folha de pagam."},
                       {
                           "0204",
                           "Empréstimos - crédito rotativo vinculado a cartão de crédito"
                       },
                       {"0207", "Empréstimos - vendor"},
                       {"0208", "Empréstimos - compror"},
                       {
                           "0209",
                           "Empréstimos - ARO - adiantamento de receitas orçamentárias"
                       },
                       {
                           "0210",
                           "Empréstimos - cartão de crédito – compra, fatura parcelada ou saque financiado pela instituição emitente do cartão "
                       },
                       {"0211", "Empréstimos - home equity"},
                       {"0212", "Empréstimos - microcrédito"},
                       {"0213", "Empréstimos - cheque especial"},
                       {"0214", "Empréstimos - conta garantida"},
                       {"0215", "Empréstimos - capital de giro com prazo de vencimento até 365 dias"},
                       {"0216", "Empréstimos - capital de giro com prazo vencimento superior 365 dias"},
                       {"0217", "Empréstimos - capital de giro com teto rotativo"},
                       {"0218", "Empréstimos - cartão de crédito - não migrado"},
                       {"0250", "Empréstimos - recebíveis adquiridos"},
                       {"0290", "Empréstimos - financiamento de projeto"},
                       {"0299", "Empréstimos - outros empréstimos"},
                       {"0301", "Direitos creditórios descontados - desconto de duplicatas"},
                       {"0302", "Direitos creditórios descontados - desconto de cheques"},
                       {
                           "0303",
                           "Direitos creditórios descontados - antecipação de fatura de cartão de crédito"
                       },
                       {"0398", "Direitos creditórios descontados - outros direitos creditórios descontados"},
                       {"0399", "Direitos creditórios descontados - outros títulos descontados"},
                       {"0401", "Financiamentos - aquisição de bens – veículos automotores"},
                       {"0402", "Financiamentos - aquisição de bens – outros bens"},
                       {"0403", "Financiamentos - microcrédito"},
                       {"0404", "Financiamentos - vendor"},
                       {"0405", "Financiamentos - compror"},
                       {
                           "0406",
                           "Financiamentos - cartão de crédito – compra ou fatura parcelada pela instituição financeira emitente do cartão"
                       },
                       {"0440", "Financiamentos - financiamentos agroindustriais"},
                       {"0450", "Financiamentos - recebíveis adquiridos"},
                       {"0490", "Financiamentos - financiamento de projeto"},
                       {"0499", "Financiamentos - outros financiamentos"},
                       {"0501", "Financiamentos à exportação - financiamento à exportação"},
                       {
                           "0502",
                           "Financiamentos à exportação - adiantamento sobre contratos de câmbio"
                       },
                       {
                           "0503",
                           "Financiamentos à exportação - adiantamento sobre cambiais entregues"
                       },
                       {
                           "0504",
                           "Financiamentos à exportação - créd decorrentes de contratos de exportação-export note"
                       },
                       {"0590", "Financiamentos à exportação - financiamento de projeto"},
                       {"0599", "Financiamentos à exportação - outros financiamentos à exportação"},
                       {"0601", "Financiamentos à importação - financiamento à importação"},
                       {"0690", "Financiamentos à importação - financiamento de projeto"},
                       {
                           "0701",
                           "Financiamentos com interveniência - aquisição de bens com interveniência – veículos autom."
                       },
                       {
                           "0702",
                           "Financiamentos com interveniência - aquisição de bens com interveniência – outros bens"
                       },
                       {"0790", "Financiamentos com interveniência - financiamento de projeto"},
                       {
                           "0799",
                           "Financiamentos com interveniência - outros financiamentos com interveniência"
                       },
                       {"0801", "Financiamentos rurais - custeio"},
                       {"0802", "Financiamentos rurais - investimento"},
                       {"0803", "Financiamentos rurais - comercialização"},
                       {"0804", "Financiamentos rurais - industrialização"},
                       {"0901", "Financiamentos imobiliários - financiamento habitacional – SFH"},
                       {
                           "0902",
                           "Financiamentos imobiliários - financiamento habitacional – exceto SFH"
                       },
                       {
                           "0903",
                           "Financiamentos imobiliários - financiamento imobiliário – empreendim, exceto habitac."
                       },
                       {"0990", "Financiamentos imobiliários - financiamento de projeto"},
                       {"1001", "Financiamentos de títulos e valores mobiliários - financiamento de TVM"},
                       {
                           "1101",
                           "Financiamentos de infraestrutura e desenvolvimento - financiamento de infraestrutura e desenvolvimento"
                       },
                       {"1190", "Financiamentos de infraestrutura e desenvolvimento - financiamento de projeto"},
                       {"1201", "Operações de arrendamento - arrendamento financeiro exceto veículos automotores e imóveis"},
                       {"1202", "Operações de arrendamento - arrendamento financeiro imobiliário"},
                       {"1203", "Operações de arrendamento - subarrendamento"},
                       {"1205", "Operações de arrendamento - arrendamento operacional"},
                       {"1206", "Operações de arrendamento - arrendamento financeiro de veículos automotores"},
                       {
                           "1207",
                           "Operações de arrendamento - arrendamento financeiro de veículos automotores acima de 2 toneladas"
                       },
                       {"1290", "Operações de arrendamento - financiamento de projeto"},
                       {"1301", "Outros créditos - avais e fianças honrados"},
                       {"1302", "Outros créditos - devedores por compra de valores e bens"},
                       {"1303", "Outros créditos - títulos e créditos a receber"},
                       {"1304", "Outros créditos - cartão de crédito - compra à vista e parcelado lojista "},
                       {"1350", "Outros créditos - recebíveis adquiridos"},
                       {"1390", "Outros créditos - financiamento de projeto"},
                       {"1399", "Outros créditos - outros com característica de crédito"},
                       {"1401", "Repasses interfinanceiros - repasses interfinanceiros"},
                       {"1402", "Repasses interfinanceiros - recebíveis de arranjo de pagamento"},
                       {
                           "1403",
                           "Repasses interfinanceiros - outros valores a receber relativos a transações de pagamento"
                       },
                       {"1501", "Coobrigações - beneficiários de garantias prestadas para operações com PJ financeira"},
                       {"1502", "Coobrigações - beneficiários de garantias prestadas para operações com outras pessoas"},
                       {"1503", "Coobrigações - beneficiários de garantias prestadas para fundos constitucionais"},
                       {
                           "1504",
                           "Coobrigações - beneficiários de garantias prestadas para participação em processo licitatório"
                       },
                       {"1505", "Coobrigações - carta de crédito de importação"},
                       {
                           "1511",
                           "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa integrante do SFN"
                       },
                       {
                           "1512",
                           "Coobrigações - coobrigação assumida em cessão com coobrigação para pessoa não integrante do SFN, inclusive securitizadora e fundos de investimento "
                       },
                       {"1513", "Coobrigações - beneficiários de outras coobrigações"},
                       {"1590", "Coobrigações - financiamento de projeto"},
                       {"1599", "Coobrigações - beneficiários de outras garantias prestadas"},
                       {"1801", "Títulos de crédito (fora da carteira classificada) - CPR - Cédula de Produto Rural"},
                       {"1802", "Títulos de crédito (fora da carteira classificada) - EN - Nota de Exportação"},
                       {"1803", "Títulos de crédito (fora da carteira classificada) - Debêntures"},
                       {"1804", "Títulos de crédito (fora da carteira classificada) - Notas comerciais"},
                       {"1899", "Títulos de crédito (fora da carteira classificada) - outros"},
                       {"1901", "Limite - limite contratado e não utilizado global"},
                       {"1902", "Limite - cheque especial"},
                       {"1903", "Limite - conta garantida"},
                       {"1904", "Limite - cartão de crédito"},
                       {"1905", "Limite - capital de giro"},
                       {"1906", "Limite - crédito pessoal"},
                       {"1907", "Limite - vendor"},
                       {"1908", "Limite - compror"},
                       {"1909", "Limite - descontos"},
                       {"1910", "Limite - aquisição de bens"},
                       {"1999", "Limite - outros"},
                       {
                           "2001",
                           "Retenção de risco - retenção de risco assumida por aquisição de cotas de fundos "
                       },
                       {
                           "2002",
                           "Retenção de risco - retenção de risco assumida por aquisição de instrumentos com lastros em operações de crédito"
                       }
                   };
        }

        /// <summary>
        /// CVM modality keys are a letter alone or a letter with a digit, such as "A" or "F3", kept
        /// as strings.
        /// </summary>
        private static Dictionary<string, string> ConsultaModalidadeCVM()
        {
            return new Dictionary<string, string>
                   {
                       {"A", "Industrial"},
                       {"B", "Mercado Imobiliário"},
                       {"C1", "Comercial"},
                       {"C2", "Comercial - Varejo"},
                       {"C3", "Arrendamento Mercantil"},
                       {"D1", "Serviços"},
                       {"D2", "Serviços Públicos"},
                       {"D3", "Serviços Educacionais"},
                       {"D4", "Entretenimento"},
                       {"E", "Agronegócio"},
                       {"F1", "Crédito Pessoal"},
                       {"F2", "Crédito Pessoal Consignado"},
                       {"F3", "Crédito Corporativo"},
                       {"F4", "Middle Market"},
                       {"F5", "Veículos"},
                       {"F6", "Carteira Imobiliária - Empresarial"},
                       {"F7", "Carteira Imobiliária - Residencial"},
                       {"F8", "Financeiro Outros"},
                       {"G", "Cartão de Crédito"},
                       {"H1", "Factoring - Pessoal"},
                       {"H2", "Factoring - Corporativo"},
                       {"I1", "Precatórios"},
                       {"I2", "Créditos Tributários"},
                       {"I3", "Royalties"},
                       {"I4", "Setor Público - Outros"},
                       {"J", "Ações Judiciais"},
                       {"K", "Propriedade Intelectual e Marcas & Patentes"}
                   };
        }

        /// <summary>
        /// Three correction types keyed 1 to 3; key 1 is both the create default and the one that
        /// clears indexer data on save.
        /// </summary>
        private static Dictionary<int, string> ConsultaTipoCorrecao()
        {
            return new Dictionary<int, string>
            {
                { 1, "Pré"},
                {2, "Pós" },
                {3, "Pós-Acumulado" }
            };
        }

        /// <summary>
        /// Indexers keyed 1 to 4; a chosen value only survives saving when TipoCorrecao is not 1.
        /// </summary>
        private static Dictionary<int, string> ConsultaIndexadores()
        {
            return new Dictionary<int, string>
            {
                {1, "CDI" },
                {2, "SELIC" },
                {3, "IPCA" },
                {4, "IGPM" }
            };
        }

        /// <summary>
        /// Two settlement options keyed 1 and 2.
        /// </summary>
        private static Dictionary<int, string> ConsultaTipoBaixa()
        {
            return new Dictionary<int, string>
            {
                {1, "Pelo Valor Presente" },
                {2, "Pelo Valor Nominal" }
            };
        }

        /// <summary>
        /// Keys 1 to 5 map to labels "C1" to "C5", so the stored integer and the shown label
        /// differ.
        /// </summary>
        private static Dictionary<int, string> TipoCarteiraBC()
        {
            return new Dictionary<int, string>
            {
                {1, "C1"},
                {2, "C2"},
                {3, "C3"},
                {4, "C4"},
                {5, "C5"}
            };
        }

        /// <summary>
        /// Two-character string keys, each label prefixed with its own code; labels are not unique
        /// (keys "22" and "23" share one text), so any lookup must go by key.
        /// </summary>
        private static Dictionary<string, string> EspecieTitulo()
        {
            return new Dictionary<string, string>
            {
                {"01", "01-Duplicata" },
                {"02", "02-Nota Promissória" },
                {"03", "03-Nota de Seguro" },
                {"04", "04-Cobrança Seriada" },
                {"05", "05-Recibo" },
                {"06", "06-Nota Promissória Física" },
                {"07", "07-DUPLICATA/FATURA" },
                {"10", "10-Letras de Câmbio" },
                {"11", "11-Duplicata de Servico" },
                {"12", "12-Duplicata de Serviço" },
                {"13", "13-Precatórios" },
                {"14", "14-Duplicata de Serviço Física" },
                {"21", "21-RENEGOCIACAO DA DIVIDA" },
                {"22", "22-COTA DE CONDOMÍNIO" },
                {"23", "23-COTA DE CONDOMÍNIO" },
                {"24", "24-Nota de Debito" },
                {"25", "25-Duplicata de Serviço Para Webservice" },
                {"27", "27-AGENDA CARTAO DE CREDITO FUTURO" },
                {"41", "41-CCB PRE FIXADO" },
                {"43", "43-NOTA COMERCIAL" },
                {"51", "51-Cheque" },
                {"52", "52-CHEQUE - MANUAL" },
                {"53", "53-Duplicata de Serviço" },
                {"60", "60-Contrato" },
                {"61", "61-Contrato Físico" },
                {"62", "62-Confissão de Divida" },
                {"63", "63-Confissão de Divída PDD" },
                {"64", "64-Contrato de Fornecedor" },
                {"65", "65-Fatura de Cartão Credito" },
                {"67", "67-FATURA DE CARTAO DE CREDITO" },
                {"70", "70-CCB PRE DIGITAL" },
                {"71", "71-CCB PRE BALCAO" },
                {"73", "73-Duplicata de Transporte Digital CTE" },
                {"76", "76-NOTA FISCAL DE SERVIÇO" },
                {"80", "80-Contratos Digitais" },
                {"90", "90-Nota Fiscal Eletronica" },
                {"97", "97-Duplicata R" },
                {"98", "98-VENDA CREDIARIO" },
                {"99", "99-Contratos Vencidos" },
            };
        }

    }
}
