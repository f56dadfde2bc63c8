/*
 * Creates a new carteira from a posted form and loads an existing one for editing. CriarCarteira
 * fills the form's lookup lists in ViewBag and sets defaults for three unset fields. If validation
 * passes, it copies any uploaded policy and regulation files into byte arrays with their file
 * names, assigns a fresh Guid and hands the model to CarteiraNegocio.Criar. It answers with JSON
 * holding the name, Guid and collected model errors. EditarCarteira fills the same lists plus
 * three more and renders the record found by guid.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.TermoCessao;
using EvraTix;
using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        #region POST :: Criar

        [ValidateInput(false), HttpPost, RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarCarteira([Bind] CarteiraModel model)
        {
            try
            {
                // The lookup lists are set before validation so that the CarteiraForm view
                // returned for an invalid model can still render its dropdowns.
                ViewBag.Tab = string.Empty;
                ViewBag.BasePeriodo = GetBasePeriodo();
                ViewBag.Carteiras = GetCarteirasVincular();
                // Each role list makes its own call to fetch every participant, then keeps those
                // whose TipoParticipante equals the enum value cast to int.
                ViewBag.Consultor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Consultor).ToList();
                ViewBag.Administrador = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Administrador).ToList();
                ViewBag.Gestor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Gestor).ToList();
                ViewBag.Custodiante = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Custodiante).ToList();
                ViewBag.TermoCessao = new DadosTermoCessaoNegocio().ListarView().ToList();

                // A null TipoCalculoPdd becomes 1, TipoCarteiraBc becomes 0 and
                // MetodologiaApuracaoPerdas becomes 1. ModelState was filled during binding, so
                // these assignments do not change the validity check below.
                if (model.TipoCalculoPdd == null)
                    model.TipoCalculoPdd = 1;

                if (model.TipoCarteiraBc == null)
                    model.TipoCarteiraBc = 0;

                if (model.MetodologiaApuracaoPerdas == null)
                    model.MetodologiaApuracaoPerdas = 1;

                // An invalid model gets the HTML form back rather than the JSON result returned at
                // the end.
                if (!ModelState.IsValid)
                    return View("CarteiraForm", model);

                if (model.ArquivoPoliticaPost != null)
                {
                    byte[] data = null;
                    // ContentLength bytes are read from the upload stream, and disposing the
                    // reader also closes that stream.
                    using (var br = new BinaryReader(model.ArquivoPoliticaPost.InputStream))
                    {
                        data = br.ReadBytes(model.ArquivoPoliticaPost.ContentLength);
                    }
                    model.ArquivoPoliticaInvestimento = data;
                    model.NomeArquivoPoliticaInvestimento = model.ArquivoPoliticaPost.FileName;
                }

                if (model.ArquivoRegulamentoPost != null)
                {
                    byte[] data2 = null;
                    using (var br2 = new BinaryReader(model.ArquivoRegulamentoPost.InputStream))
                    {
                        data2 = br2.ReadBytes(model.ArquivoRegulamentoPost.ContentLength);
                    }
                    model.ArquivoRegulamento = data2;
                    model.NomeArquivoRegulamento = model.ArquivoRegulamentoPost.FileName;
                }

                using (var carteiraNegocio = new CarteiraNegocio())
                {
                    // The upload objects are cleared so that only the byte arrays and file names
                    // set above go to Criar. A new Guid is generated on every call.
                    model.ArquivoRegulamentoPost = null;
                    model.ArquivoPoliticaPost = null;
                    model.Guid = Guid.NewGuid();
                    carteiraNegocio.Criar(model);
                }
            }
            catch (Exception ex)
            {
                // An exception is recorded as a model error instead of propagating, so the method
                // still reaches the JSON return below.
                AddModelError(ex.Message, ex, false);
            }

            // The first value is the literal true, and any failures travel in the error array from
            // GetModelErrors.
            return Json(new SaveResult<bool, string, string, string[]>(true, model.Nome, model.Guid.ToString(), GetModelErrors()));
        }
        #endregion
        #region GET :: Editar/{guid}

        [RecAuthorize("CadastroCarteira", PermissionType.Edit)]
        public ActionResult EditarCarteira(string guid, string selectTab = "", string regiao = "", string tp = "", string rating = "", string modBc = "", string ratingSacado = "")
        {
            ViewBag.BasePeriodo = GetBasePeriodo();
            ViewBag.Carteiras = GetCarteirasVincular();
            ViewBag.Tab = selectTab;
            ViewBag.Consultor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Consultor).ToList();
            ViewBag.Administrador = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Administrador).ToList();
            ViewBag.Gestor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Gestor).ToList();
            ViewBag.Custodiante = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Custodiante).ToList();
            ViewBag.TermoCessao = new DadosTermoCessaoNegocio().ListarView().ToList();
            // The edit view also gets the TipoCarteiraBc, MetodologiaApuracaoPerdas and
            // EfeitoVagaoFaixa lists, which the create action does not set.
            ViewBag.TipoCarteiraBc = TipoCarteiraBC();
            ViewBag.MetodologiaApuracaoPerdas = MetodologiaApuracaoPerdas();
            ViewBag.EfeitoVagaoFaixa = GetEfeitoVagaoFaixa();

            // selectTab only sets ViewBag.Tab. The remaining strings are passed with the guid to
            // ConsultaCarteiraPorGuid to build the model.
            return View(ConsultaCarteiraPorGuid(guid, regiao, tp, rating, modBc, ratingSacado));
        }

        #endregion
    }
}
