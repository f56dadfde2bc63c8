/*
 * Marks one imported record as excluded or clears that mark, and prepares the ModalDataLiquidacao
 * modal and its grid. ExcluirRegistro matches the layout string against fixed identifiers, loads
 * the record of that layout's type by id, sets or clears four exclusion fields, saves it back and
 * returns a JSON success flag. ModalDataLiquidacao builds a temporary hash from the header id,
 * layout and carteira, fills ViewBag, calls FazerTransposicao and renders the modal from
 * GetLiquidacaoArquivos. ConsultaGridLiquidacao does not build a hash; it uses the one it is
 * given, repeats the transposition and query, and renders only the grid partial.
 */
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Importacao.Elvolix;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using ALROREN.Model;
using EvraTix;
using ALROREN.Portal.Utils;
using System;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        #region métodos públicos

        /// <summary>
        /// Accepts POST only. The RecAuthorize attribute is given the CargaArquivo key and
        /// PermissionType.Delete, so excluding and reverting both pass through the same
        /// authorization attribute. The id is looked up within whichever layout the layout string
        /// selects.
        /// </summary>
        [HttpPost]
        [RecAuthorize("CargaArquivo", Atlas.Rec.Utils.PermissionType.Delete)]
        public JsonResult ExcluirRegistro(int id, string layout, string justificativa, bool reverter, int idHeader)
        {
            // One ImportacaoNegocio instance is created per request and used for both the load and
            // the save of whichever case runs, so each case reads and writes through the same
            // object.
            var negocio = new ImportacaoNegocio();

            // A switch on a string uses exact, case-sensitive ordinal equality, so the layout must
            // arrive in the same lower-case form as the case labels. A layout that matches no
            // label loads and saves nothing, and execution falls through to the success payload
            // below.
            switch (layout)
            {
                // Every case follows one pattern: load the record by id through that layout's
                // ListarDetalhes method, set or clear the four exclusion fields, then pass the
                // same object to the layout's save method. Each layout has its own record type and
                // its own pair of negocio methods, so a change to the exclusion fields has to be
                // repeated in all nineteen cases.
                case "5e869a89-f161-4281-a161-36e485c70002":
                    // The record is read fresh from the business layer, so any fields not touched
                    // below are saved back with the values they were loaded with.
                    ArquivoBaixaBancoBrasil arq = negocio.ListarDetalhesBancoBrasilPorId(id);
                    
                    // reverter chooses between undoing an exclusion and applying one, and
                    // justificativa is read only on the apply path. Example: reverter=false with
                    // justificativa "duplicado" stores the login, the current time, "duplicado"
                    // and "Excluído"; reverter=true stores "", null, "" and "" whatever
                    // justificativa holds.
                    if (reverter)
                    {
                        // Reverting writes empty strings rather than null to the three text
                        // fields, so after a revert StatusExclusao reads "" and not null.
                        arq.UsuarioExclusao = "";
                        // DataExclusao is the one field reset to null, which requires a nullable
                        // date on each of these record types.
                        arq.DataExclusao = null;
                        arq.JustificativaExclusao = "";
                        arq.StatusExclusao = "";
                    }
                    else
                    {
                        // The excluding user is taken from GetUsuarioLogin at the time of this
                        // request, not passed in by the client.
                        arq.UsuarioExclusao = GetUsuarioLogin();
                        // DateTime.Now is the server's local time, not UTC, so comparisons against
                        // UTC values would be off by the server's offset.
                        arq.DataExclusao = DateTime.Now;
                        arq.JustificativaExclusao = justificativa;
                        // "Excluído" is the literal status every apply path writes; it is repeated
                        // in each case rather than held in one shared constant, so all copies must
                        // stay identical.
                        arq.StatusExclusao = "Excluído";
                    }
                    // The save runs after either branch, so a revert and an exclusion both persist
                    // through the same update call for this layout.
                    negocio.AtualizarDetalhesBancoBrasil(arq);
                    break;
                case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6":
                    ArquivoBaixaItau itau = negocio.ListarDetalhesBaixaItauPorId(id);
                    
                    if (reverter)
                    {
                        itau.UsuarioExclusao = "";
                        itau.DataExclusao = null;
                        itau.JustificativaExclusao = "";
                        itau.StatusExclusao = "";
                    }
                    else
                    {
                        itau.UsuarioExclusao = GetUsuarioLogin();
                        itau.DataExclusao = DateTime.Now;
                        itau.JustificativaExclusao = justificativa;
                        itau.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesItau(itau);
                    break;
                // This case and the next handle two separate record types, ArquivoBaixaRalrotro
                // and ArquivoBaixaRetRalrotro, each reached by its own identifier and its own load
                // and save methods.
                case "3a82211f-31a3-4856-a714-8b1bd6963625":
                    ArquivoBaixaRalrotro baixaRalrotro = negocio.ListarDetalhesBaixaRalrotroPorId(id);
                    
                    if (reverter)
                    {
                        baixaRalrotro.UsuarioExclusao = "";
                        baixaRalrotro.DataExclusao = null;
                        baixaRalrotro.JustificativaExclusao = "";
                        baixaRalrotro.StatusExclusao = "";
                    }
                    else
                    {
                        baixaRalrotro.UsuarioExclusao = GetUsuarioLogin();
                        baixaRalrotro.DataExclusao = DateTime.Now;
                        baixaRalrotro.JustificativaExclusao = justificativa;
                        baixaRalrotro.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesBaixaRalrotro(baixaRalrotro);
                    break;
                
                case "5a656d76-d345-4ee3-960f-ad31b1b3218e":
                    ArquivoBaixaRetRalrotro baixaretRalrotro = negocio.ListarDetalhesBaixaRetRalrotroPorId(id);
                    
                    if (reverter)
                    {
                        baixaretRalrotro.UsuarioExclusao = "";
                        baixaretRalrotro.DataExclusao = null;
                        baixaretRalrotro.JustificativaExclusao = "";
                        baixaretRalrotro.StatusExclusao = "";
                    }
                    else
                    {
                        baixaretRalrotro.UsuarioExclusao = GetUsuarioLogin();
                        baixaretRalrotro.DataExclusao = DateTime.Now;
                        baixaretRalrotro.JustificativaExclusao = justificativa;
                        baixaretRalrotro.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesBaixaRetRalrotro(baixaretRalrotro);
                    break;
                
                // Same pattern for the ArquivoBaixaNorrevia type; the remessa record for the same
                // prefix is handled further down under a different identifier.
                case "655d87ac-a9dc-48a3-b836-1ef526666d8b":
                    ArquivoBaixaNorrevia baixaNorrevia = negocio.ListarDetalhesBaixaNorreviaPorId(id);
                    
                    if (reverter)
                    {
                        baixaNorrevia.UsuarioExclusao = "";
                        baixaNorrevia.DataExclusao = null;
                        baixaNorrevia.JustificativaExclusao = "";
                        baixaNorrevia.StatusExclusao = "";
                    }
                    else
                    {
                        baixaNorrevia.UsuarioExclusao = GetUsuarioLogin();
                        baixaNorrevia.DataExclusao = DateTime.Now;
                        baixaNorrevia.JustificativaExclusao = justificativa;
                        baixaNorrevia.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesBaixaNorrevia(baixaNorrevia);
                    break;
                
                case "0e74c489-f194-4197-833e-d258cdf057de":
                    ArquivoBaixaGarretix garretix = negocio.ListarDetalhesBaixaGarretixPorId(id);
                    
                    if (reverter)
                    {
                        garretix.UsuarioExclusao = "";
                        garretix.DataExclusao = null;
                        garretix.JustificativaExclusao = "";
                        garretix.StatusExclusao = "";
                    }
                    else
                    {
                        garretix.UsuarioExclusao = GetUsuarioLogin();
                        garretix.DataExclusao = DateTime.Now;
                        garretix.JustificativaExclusao = justificativa;
                        garretix.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesBaixaGarretix(garretix);
                    break;
                
                // Here the record type is ArquivoPadraoRecBaixa, while its load and save methods
                // use the shorter BaixaPadrao naming.
                case "773bc88c-8c84-48d9-8da5-575281fb186c":
                    ArquivoPadraoRecBaixa padraoRec = negocio.ListarDetalhesBaixaPadraoPorId(id);
                    
                    if (reverter)
                    {
                        padraoRec.UsuarioExclusao = "";
                        padraoRec.DataExclusao = null;
                        padraoRec.JustificativaExclusao = "";
                        padraoRec.StatusExclusao = "";
                    }
                    else
                    {
                        padraoRec.UsuarioExclusao = GetUsuarioLogin();
                        padraoRec.DataExclusao = DateTime.Now;
                        padraoRec.JustificativaExclusao = justificativa;
                        padraoRec.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesBaixaPadrao(padraoRec);
                    break;
                
                case "d5654c15-0b5d-4402-a44b-e30b0d9776ba":
                    ArquivoBaixaEvrilin evrilin = negocio.ListarDetalhesBaixaEvrilinPorId(id);
                    
                    if (reverter)
                    {
                        evrilin.UsuarioExclusao = "";
                        evrilin.DataExclusao = null;
                        evrilin.JustificativaExclusao = "";
                        evrilin.StatusExclusao = "";
                    }
                    else
                    {
                        evrilin.UsuarioExclusao = GetUsuarioLogin();
                        evrilin.DataExclusao = DateTime.Now;
                        evrilin.JustificativaExclusao = justificativa;
                        evrilin.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesBaixaEvrilin(evrilin);
                    break;
                
                // This case and the next use distinct types, ArquivoRemessaNorrevia and
                // ArquivoRemessaNorreviaL, so the L variant must be matched by its own identifier
                // and saved through its own method.
                case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                    ArquivoRemessaNorrevia removerRemessaNorrevia = negocio.ListarDetalhesRemessaNorreviaPorId(id);
                    
                    if (reverter)
                    {
                        removerRemessaNorrevia.UsuarioExclusao = "";
                        removerRemessaNorrevia.DataExclusao = null;
                        removerRemessaNorrevia.JustificativaExclusao = "";
                        removerRemessaNorrevia.StatusExclusao = "";
                    }
                    else
                    {
                        removerRemessaNorrevia.UsuarioExclusao = GetUsuarioLogin();
                        removerRemessaNorrevia.DataExclusao = DateTime.Now;
                        removerRemessaNorrevia.JustificativaExclusao = justificativa;
                        removerRemessaNorrevia.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaNorrevia(removerRemessaNorrevia);
                    break;

                case "f861f06f-82a9-416b-9757-50c4fea5d7b3":
                    ArquivoRemessaNorreviaL removerRemessaNorreviaL = negocio.ListarDetalhesRemessaNorreviaLPorId(id);
                    
                    if (reverter)
                    {
                        removerRemessaNorreviaL.UsuarioExclusao = "";
                        removerRemessaNorreviaL.DataExclusao = null;
                        removerRemessaNorreviaL.JustificativaExclusao = "";
                        removerRemessaNorreviaL.StatusExclusao = "";
                    }
                    else
                    {
                        removerRemessaNorreviaL.UsuarioExclusao = GetUsuarioLogin();
                        removerRemessaNorreviaL.DataExclusao = DateTime.Now;
                        removerRemessaNorreviaL.JustificativaExclusao = justificativa;
                        removerRemessaNorreviaL.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaNorreviaL(removerRemessaNorreviaL);
                    break;
                
                // Remessa records from here on follow the same four-field update as the baixa
                // records above; only the type and the negocio methods differ.
                case "71f94251-425f-4dce-b631-c695224001a4":
                    ArquivoRemessaRalrotro removerRemessaRalrotro = negocio.ListarDetalhesRemessaRalrotroPorId(id);

                    if (reverter)
                    {
                        removerRemessaRalrotro.UsuarioExclusao = "";
                        removerRemessaRalrotro.DataExclusao = null;
                        removerRemessaRalrotro.JustificativaExclusao = "";
                        removerRemessaRalrotro.StatusExclusao = "";
                    }
                    else
                    {
                        removerRemessaRalrotro.UsuarioExclusao = GetUsuarioLogin();
                        removerRemessaRalrotro.DataExclusao = DateTime.Now;
                        removerRemessaRalrotro.JustificativaExclusao = justificativa;
                        removerRemessaRalrotro.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaRalrotro(removerRemessaRalrotro);
                    break;
                
                case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                    ArquivoRemessaGarretix removerRemessaGarretix = negocio.ListarDetalhesRemessaGarretixPorId(id);

                    if (reverter)
                    {
                        removerRemessaGarretix.UsuarioExclusao = "";
                        removerRemessaGarretix.DataExclusao = null;
                        removerRemessaGarretix.JustificativaExclusao = "";
                        removerRemessaGarretix.StatusExclusao = "";
                    }
                    else
                    {
                        removerRemessaGarretix.UsuarioExclusao = GetUsuarioLogin();
                        removerRemessaGarretix.DataExclusao = DateTime.Now;
                        removerRemessaGarretix.JustificativaExclusao = justificativa;
                        removerRemessaGarretix.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaGarretix(removerRemessaGarretix);
                    break;
                
                case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                    ArquivoRemessaSelveren remessaSelveren = negocio.ListarDetalhesRemessaSelverenPorId(id);

                    if (reverter)
                    {
                        remessaSelveren.UsuarioExclusao = "";
                        remessaSelveren.DataExclusao = null;
                        remessaSelveren.JustificativaExclusao = "";
                        remessaSelveren.StatusExclusao = "";
                    }
                    else
                    {
                        remessaSelveren.UsuarioExclusao = GetUsuarioLogin();
                        remessaSelveren.DataExclusao = DateTime.Now;
                        remessaSelveren.JustificativaExclusao = justificativa;
                        remessaSelveren.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaSelveren(remessaSelveren);
                    break;
                
                // This case uses ArquivoCnab500RemessaRalrotro, kept apart from the
                // ArquivoRemessaRalrotro case above even though both relate to the same prefix.
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    ArquivoCnab500RemessaRalrotro removerRemessaRalrotroCnab500 = negocio.ListarDetalhesRemessaRalrotroCnab500PorId(id);

                    if (reverter)
                    {
                        removerRemessaRalrotroCnab500.UsuarioExclusao = "";
                        removerRemessaRalrotroCnab500.DataExclusao = null;
                        removerRemessaRalrotroCnab500.JustificativaExclusao = "";
                        removerRemessaRalrotroCnab500.StatusExclusao = "";
                    }
                    else
                    {
                        removerRemessaRalrotroCnab500.UsuarioExclusao = GetUsuarioLogin();
                        removerRemessaRalrotroCnab500.DataExclusao = DateTime.Now;
                        removerRemessaRalrotroCnab500.JustificativaExclusao = justificativa;
                        removerRemessaRalrotroCnab500.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaRalrotroCnab500(removerRemessaRalrotroCnab500);
                    break;
                
                case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1":
                    ArquivoRemessaEvrilin removerRemessaEvrilin = negocio.ListarDetalhesRemessaEvrilinPorId(id);

                    if (reverter)
                    {
                        removerRemessaEvrilin.UsuarioExclusao = "";
                        removerRemessaEvrilin.DataExclusao = null;
                        removerRemessaEvrilin.JustificativaExclusao = "";
                        removerRemessaEvrilin.StatusExclusao = "";
                    }
                    else
                    {
                        removerRemessaEvrilin.UsuarioExclusao = GetUsuarioLogin();
                        removerRemessaEvrilin.DataExclusao = DateTime.Now;
                        removerRemessaEvrilin.JustificativaExclusao = justificativa;
                        removerRemessaEvrilin.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaEvrilin(removerRemessaEvrilin);
                    break;
                
                // The local name differs from the method names in spelling, but the load and save
                // calls both target the Cnab900 remessa record.
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    ArquivoCnab900Remessa removeCnab900Remesa = negocio.ListarDetalhesRemessaCnab900PorId(id);

                    if (reverter)
                    {
                        removeCnab900Remesa.UsuarioExclusao = "";
                        removeCnab900Remesa.DataExclusao = null;
                        removeCnab900Remesa.JustificativaExclusao = "";
                        removeCnab900Remesa.StatusExclusao = "";
                    }
                    else
                    {
                        removeCnab900Remesa.UsuarioExclusao = GetUsuarioLogin();
                        removeCnab900Remesa.DataExclusao = DateTime.Now;
                        removeCnab900Remesa.JustificativaExclusao = justificativa;
                        removeCnab900Remesa.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaCnab900(removeCnab900Remesa);
                    break;
                
                // This case and the next save through AtualizarRetorno methods that lack the
                // Detalhes segment the other save methods carry, while loading still goes through
                // ListarDetalhes methods.
                case "db4ac65d-7dd8-442e-9eae-eb3b439571b0":
                    ArquivoRetornoItau retornoItau = negocio.ListarDetalhesRetornoItauPorId(id);
                    
                    if (reverter)
                    {
                        retornoItau.UsuarioExclusao = "";
                        retornoItau.DataExclusao = null;
                        retornoItau.JustificativaExclusao = "";
                        retornoItau.StatusExclusao = "";
                    }
                    else
                    {
                        retornoItau.UsuarioExclusao = GetUsuarioLogin();
                        retornoItau.DataExclusao = DateTime.Now;
                        retornoItau.JustificativaExclusao = justificativa;
                        retornoItau.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarRetornoItau(retornoItau);
                    break;
                
                case "522dda44-3010-42f2-9bae-deae3e43cd0a":
                    ArquivoRetornoSantander retornoSantander = negocio.ListarDetalhesRetornoSantanderPorId(id);
                    
                    if (reverter)
                    {
                        retornoSantander.UsuarioExclusao = "";
                        retornoSantander.DataExclusao = null;
                        retornoSantander.JustificativaExclusao = "";
                        retornoSantander.StatusExclusao = "";
                    }
                    else
                    {
                        retornoSantander.UsuarioExclusao = GetUsuarioLogin();
                        retornoSantander.DataExclusao = DateTime.Now;
                        retornoSantander.JustificativaExclusao = justificativa;
                        retornoSantander.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarRetornoSantander(retornoSantander);
                    break;
                
                // Last case. A new layout needs its own label here with matching load and save
                // calls, otherwise a request for it saves nothing and still receives the success
                // payload.
                case "266ec09f-bf92-4155-89a0-676ad8c2e674":
                    ArquivoRemessaElvolix elvolixRemessa = negocio.ListarDetalhesRemessaElvolixPorId(id);

                    if (reverter)
                    {
                        elvolixRemessa.UsuarioExclusao = "";
                        elvolixRemessa.DataExclusao = null;
                        elvolixRemessa.JustificativaExclusao = "";
                        elvolixRemessa.StatusExclusao = "";
                    }
                    else
                    {
                        elvolixRemessa.UsuarioExclusao = GetUsuarioLogin();
                        elvolixRemessa.DataExclusao = DateTime.Now;
                        elvolixRemessa.JustificativaExclusao = justificativa;
                        elvolixRemessa.StatusExclusao = "Excluído";
                    }
                    negocio.AtualizarDetalhesRemessaElvolix(elvolixRemessa);
                    break;
            }

            // The payload is always true once the switch completes; a failure inside a load or
            // save call surfaces as an exception rather than a false result. Returning JSON from a
            // POST action needs no JsonRequestBehavior setting, since that setting only governs
            // GET requests.
            return Json(new RetornoModel<bool>(true));
        }

        /// <summary>
        /// Opens the modal for one header: id is stored as ViewBag.IdHeader and plays the same role
        /// that idHeader plays in ConsultaGridLiquidacao.
        /// </summary>
        public ActionResult ModalDataLiquidacao(int id, string layout, string totalPago, int idCarteira, string dataGravacao)
        {
            // The hash is computed on each call from id, layout and idCarteira and converted to a
            // string; that string is passed to FazerTransposicao and GetLiquidacaoArquivos and
            // exposed as ViewBag.HashTemporario, the value ConsultaGridLiquidacao expects as its
            // hashTemporario parameter.
            string hashTemporario = GerarHashInicial(id, layout, idCarteira).ToString();

            // These ViewBag entries carry the header, layout, hash, carteira and recording date to
            // the modal; the model itself is the result of GetLiquidacaoArquivos.
            ViewBag.IdHeader = id;
            ViewBag.TipoLayout = layout;
            ViewBag.HashTemporario = hashTemporario;
            ViewBag.IdCarteira = idCarteira;
            // dataGravacao is forwarded as the string received, without parsing or validation.
            ViewBag.DataGravacao = dataGravacao;
            // The total is computed by a new LiquidacaoArquivoNegocio instance through
            // ConsultaTotal for this header and layout.
            ViewBag.TotalPago = new LiquidacaoArquivoNegocio().ConsultaTotal(id, layout);

            // FazerTransposicao runs before GetLiquidacaoArquivos with identical id, layout, hash
            // and carteira arguments, and ConsultaGridLiquidacao keeps the same order.
            FazerTransposicao(id, layout, hashTemporario, idCarteira);

            // PartialView renders _ModalDataLiquidacao as an HTML fragment without a layout page.
            return PartialView("_ModalDataLiquidacao", GetLiquidacaoArquivos(id, layout, hashTemporario, idCarteira));
        }

        /// <summary>
        /// Re-renders only the grid, restricted to POST; unlike ModalDataLiquidacao it does not
        /// generate a hash but uses the hashTemporario it receives, so the caller must supply the
        /// value the modal exposed.
        /// </summary>
        [HttpPost]
        public ActionResult ConsultaGridLiquidacao(int idHeader, string tipoLayout, string hashTemporario, int idCarteira)
        {
            // Only IdHeader, TipoLayout and TotalPago are set here; HashTemporario, IdCarteira and
            // DataGravacao are not, so those ViewBag entries are absent when _GridLiquidacao
            // renders from this action.
            ViewBag.IdHeader = idHeader;
            ViewBag.TipoLayout = tipoLayout;
            // TotalPago is recomputed on every grid request, so the grid shows the total as of
            // this call.
            ViewBag.TotalPago = new LiquidacaoArquivoNegocio().ConsultaTotal(idHeader, tipoLayout);

            // The transposition runs again for the supplied hash before the query, in the same
            // order as in the modal action.
            FazerTransposicao(idHeader, tipoLayout, hashTemporario, idCarteira);

            // Returns the _GridLiquidacao fragment built from the same GetLiquidacaoArquivos call
            // the modal uses, with the same four arguments.
            return PartialView("_GridLiquidacao", GetLiquidacaoArquivos(idHeader, tipoLayout, hashTemporario, idCarteira));
        }

        #endregion
    }
}
