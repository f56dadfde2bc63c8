/*
 * Serves the editing page for the ConfiguracaoInforme3040 configuration. A GET action loads the
 * stored configuration through ConfiguracaoInforme3040Negocio, and a POST action creates or
 * updates it. Both actions call SetCollections first, which fills ViewBag with code-to-label
 * dictionaries for the form's selection lists, so every view they return has those lists,
 * including error views. The POST answers with JSON on success but with the ConfiguracaoForm view
 * on failure, so the caller must handle both kinds of response.
 */
using System;
using System.Collections.Generic;
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Helpers;
using ALROREN.Model;
using EvraTix;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Access is checked per action through RecAuthorize under the "ConfiguracaoInforme3040" key:
    /// View rights to read, Edit rights to save.
    /// </summary>
    public class ConfiguracaoInforme3040Controller : BaseController
    {
        //
        // GET: /ConfiguracaoInforme3040/
        [RecAuthorize("ConfiguracaoInforme3040", PermissionType.View)]
        public ActionResult Index()
        {
            // The lists are loaded before the configuration is read, so they are already in
            // ViewBag when the view renders.
            SetCollections();
            var result = new ConfiguracaoInforme3040Negocio().ListaConfiguracao();
            // ViewBag.Insert tells the view whether the current user also holds Edit rights, even
            // though this action only needs View rights.
            ViewBag.Insert = Acesso.AcessoLiberado("ConfiguracaoInforme3040", PermissionType.Edit);

            // The GET renders the same EditarConfiguracao view name as the POST action, and passes
            // it whatever ListaConfiguracao returns as the model.
            return View("EditarConfiguracao", result);
        }

        [HttpPost]
        [ValidateInput(false)]
        [RecAuthorize("ConfiguracaoInforme3040", PermissionType.Edit)]
        public ActionResult EditarConfiguracao(ConfiguracaoInforme3040 model)
        {

            // SetCollections runs outside the try block, so the lists are set before any return
            // path, including the catch path.
            SetCollections();
            try
            {
                ViewBag.Insert = Acesso.AcessoLiberado("ConfiguracaoInforme3040", PermissionType.Edit);
                // An invalid model returns the form view with its ModelState errors rather than a
                // JSON result.
                if (!ModelState.IsValid)
                {
                    return View("ConfiguracaoForm", model);
                }

                // An Id of 0 marks a configuration that has not been saved yet. Any other Id is
                // sent to Atualizar as an existing record.
                if (model.Id == 0)
                {
                    new ConfiguracaoInforme3040Negocio().Criar(model);
                }
                else
                {
                    new ConfiguracaoInforme3040Negocio().Atualizar(model);
                }

            }
            catch (Exception ex)
            {
                // Any exception from validation or persistence is turned into a model error
                // carrying ex.Message, and the posted model is shown again.
                AddModelError(ex.Message, ex, false);
                return View("ConfiguracaoForm", model);
            }
            // The success result is a bare JSON flag, not a view or a redirect.
            return Json(new { Success = true });
        }

        /// <summary>
        /// Each call builds new dictionaries and overwrites the ViewBag entries. Keys are the codes
        /// and values are the labels the form shows.
        /// </summary>
        private void SetCollections()
        {
            ViewBag.Natureza = ConsultaNatureza();
            ViewBag.VariacaoCambial = ConsultaVariacaoCambial();
            ViewBag.Indexador = ConsultaIndexador();
            ViewBag.PorteCliente = ConsultaPorteCliente();
            ViewBag.Autorizacao = ConsultaAutorizacao();
            ViewBag.Origem = ConsultaOrigem();
            ViewBag.TipoControle = ConsultaTipoControle();
        }


        /// <summary>
        /// Keys are two-digit strings, so leading zeros are kept and "01" and "1" stay distinct.
        /// Several labels contain U+00A0 no-break spaces, so comparing them with plain-space text
        /// will not match.
        /// </summary>
        private static Dictionary<string, string> ConsultaNatureza()
        {
            return new Dictionary<string, string>
            {
                {"01", "Operações concedidas pela própria instituição"},
                {"02", "Operações\u00A0adquiridas\u00A0em negociação com pessoa integrante do SFN\u00A0sem\u00A0retenção\u00A0substancial\u00A0 de\u00A0 risco e de benefícios ou de controle pelo\u00A0\u00A0interveniente ou\u00A0cedente"},
                {"03", "Operações\u00A0adquiridas em negociação\u00A0com pessoa não integrante do SFN sem retenção\u00A0substancial\u00A0de\u00A0risco e de benefícios ou de\u00A0controle\u00A0pelo interveniente ou cedente"},
                {"04", "Operações\u00A0adquiridas em negociação com pessoa\u00A0integrante do SFN com retenção substancial\u00A0de\u00A0risco e de benefícios ou de controle pelo\u00A0interveniente ou\u00A0cedente"},
                {"05", "Operações adquiridas em negociação com pessoa não integrante do SFN com retenção substancial de risco e de benefícios ou de controle pelo interveniente ou cedente"},
                {"11", "Operações\u00A0transferidas a pessoa\u00A0integrante do SFN em negociação\u00A0com retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo\u00A0cedente"},
                {"12", "Operações\u00A0transferidas a\u00A0pessoa não integrante do SFN e\u00A0controlada,\u00A0em negociação\u00A0sem retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo\u00A0cedente"},
                {"13", "Operações\u00A0transferidas a pessoa não integrante do SFN e\u00A0controlada, em negociação com retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo\u00A0cedente"},
                {"14", "Operações\u00A0transferidas a pessoa não integrante do SFN\u00A0e não\u00A0controlada, em negociação com retenção\u00A0substancial\u00A0 de risco e de benefícios ou de controle pelo cedente"},
                {"15", "Operações transferidas a fundo de investimento com retenção substancial de riscos e benefícios"},
                {"16", "Operações transferidas a fundo de investimento administrado pela instituição financeira, sem retenção substancial de riscos e benefícios ou de controle"},
                {"32", "Operações realizadas por dependências e empresas localizadas no exterior que  tenham  suas demonstrações consolidadas nos termos da Resolução nº 2.723"},
                {"33", "Operações realizadas por empresas que tenham  suas demonstrações consolidadas nos termos da Resolução nº 2.723"},
                {"34", "Operações de crédito de programas ou fundos públicos"}
            };
        }

        /// <summary>
        /// Codes are kept as three-digit strings, and "999" groups every currency not listed.
        /// </summary>
        private static Dictionary<string, string> ConsultaVariacaoCambial()
        {
            return new Dictionary<string, string>
            {
                {"790", "Real"},
                {"220", "Dólar dos EUA"},
                {"425", "Franco Suíço"},
                {"470", "Iene"},
                {"540", "Libra Esterlina"},
                {"706", "Peso Argentino"},
                {"715", "Peso Chileno"},
                {"978", "Euro"},
                {"999", "Outras moedas"}
            };
        }

        /// <summary>
        /// Codes keep their leading zeros as three-character strings, for example "011" for
        /// Prefixado. Codes ending in 9 are the "Outras"/"Outros" catch-all entries.
        /// </summary>
        private static Dictionary<string, string> ConsultaIndexador()
        {
            return new Dictionary<string, string>
            {
                {"011", "Prefixado"},
                {"021", "TR / TBF"},
                {"022", "TJLP"},
                {"023", "Libor"},
                {"024", "TLP"},
                {"025", "SOFR"},
                {"029", "Outras taxas pós-fixadas"},
                {"031", "CDI"},
                {"032", "Selic"},
                {"039", "Outras taxas flutuantes"},
                {"041", "IGPM"},
                {"042", "IPCA"},
                {"043", "IPCC"},
                {"049", "Outros índices de preço"},
                {"051", "TCR - pré"},
                {"052", "TCR - pós"},
                {"053", "TRFC - pré"},
                {"054", "TRFC - pós"},
                {"091", "Poupança"},
                {"099", "Outros indexadores"}
            };
        }

        /// <summary>
        /// "0" means the size is unavailable. Sizes from small to large run from "1" to "4".
        /// </summary>
        private static Dictionary<string, string> ConsultaPorteCliente()
        {
            return new Dictionary<string, string>
            {
                {"0", "Indisponível"},
                {"1", "Micro"},
                {"2", "Pequeno"},
                {"3", "Médio"},
                {"4", "Grande"}
            };
        }

        /// <summary>
        /// A yes/no choice stored as the single letters "N" and "S".
        /// </summary>
        private static Dictionary<string, string> ConsultaAutorizacao()
        {
            return new Dictionary<string, string>
            {
                {"N", "Não"},
                {"S", "Sim"}
            };
        }

        /// <summary>
        /// Codes are four-digit strings in two groups, 01xx and 02xx. Each group has its own "não
        /// liberados" and "outros" entry, so labels repeat while keys stay unique. A repeated key
        /// would make the collection initializer throw ArgumentException when this method is
        /// called.
        /// </summary>
        private static Dictionary<string, string> ConsultaOrigem()
        {
            return new Dictionary<string, string>
            {
                {"0101","não liberados"},
                {"0102","repasses do exterior "},
                {"0199","outros"},
                {"0201","não liberados"},
                {"0202","BNDES - Banco Nacional de Desenvolvimento Econômico e Social"},
                {"0203","Finame - Agência Especial de Financiamento Industrial"},
                {"0204","FCO - Fundo Constitucional do Centro Oeste"},
                {"0205","FNE - Fundo Constitucional do Nordeste"},
                {"0206","FNO - Fundo Constitucional do Norte"},
                {"0207","fundos estaduais ou distritais"},
                {"0208","recursos captados em depósitos de poupança pelas entidades integrantes do SBPE destinados à operações de financiamento imobiliário"},
                {"0209","financiamentos concedidos ao amparo de recursos controlados do crédito rural"},
                {"0210","repasses de organismos multilaterais no exterior"},
                {"0211","outros repasses do exterior"},
                {"0212","fundos ou programas especiais do governo federal"},
                {"0213","FGTS – Fundo de Garantia do Tempo de Serviço"},
                {"0299","outros"}               
            };
        }

        /// <summary>
        /// Two-digit string codes from "01" for private to "04" for municipal public control.
        /// </summary>
        private static Dictionary<string, string> ConsultaTipoControle()
        {
            return new Dictionary<string, string>
            {
                {"01", "privado"},
                {"02", "público federal"},
                {"03", "público estadual ou distrital"},
                {"04", "público municipal"}
            };
        }
    }
}
