/*
 * Serves the portfolio registration screens: listing portfolios and preparing the form to create
 * one. Carteira reads every portfolio view through CarteiraNegocio, narrows the list for some
 * users to the portfolios assigned to them, and passes per-action permission flags to the view.
 * CriarCarteira fills ViewBag with lookup lists for the form and returns a model preset with
 * default values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;

using EvraTix;
using EvraTix.Helpers;
using Atlas.Rec.Utils;

namespace ALROREN.Portal.Controllers
{
    public partial class CadastroController : BaseController
    {
        [RecAuthorize("CadastroCarteira", PermissionType.Read)]
        public ActionResult Carteira()
        {
            List<CarteiraModel> lista;
            using (var negocio = new CarteiraNegocio())
            {
                lista = negocio.ListarCarteirasView();
                // When UsuarioSat() is false, only portfolios whose Id appears in the user's
                // assigned list are kept, so a user with no assignments sees an empty list.
                if (!UsuarioSat())
                {
                    //filtro carteiras por usuarios e carteiras atribuidas
                    var carteirasLiberadas =
                        new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                    lista = lista.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }

            }

            // The view reads these three flags to decide which actions to offer; each checks a
            // different permission on the same resource.
            ViewBag.Insert = Acesso.AcessoLiberado("CadastroCarteira", PermissionType.Create);
            ViewBag.Update = Acesso.AcessoLiberado("CadastroCarteira", PermissionType.Update);
            ViewBag.Delete = Acesso.AcessoLiberado("CadastroCarteira", PermissionType.Delete);

            return View(lista);
        }

        [RecAuthorize("CadastroCarteira", PermissionType.Create)]
        public ActionResult CriarCarteira()
        {
            ViewBag.Tab = string.Empty;
            ViewBag.BasePeriodo = GetBasePeriodo();
            ViewBag.Carteiras = GetCarteirasVincular();
            // Each of the four participant lookups queries all participants again and keeps those
            // of one TipoParticipante.
            ViewBag.Consultor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Consultor).ToList();
            ViewBag.Administrador = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Administrador).ToList();
            ViewBag.Gestor = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Gestor).ToList();
            ViewBag.Custodiante = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)TipoParticipanteCarteira.Custodiante).ToList();
            ViewBag.TermoCessao = new DadosTermoCessaoNegocio().ListarView().ToList();
            ViewBag.TipoCarteiraBc = TipoCarteiraBC();
            ViewBag.MetodologiaApuracaoPerdas = MetodologiaApuracaoPerdas();
            ViewBag.EfeitoVagaoFaixa = GetEfeitoVagaoFaixa();
            // Both dates default to the current server time.
            return View(new CarteiraModel() { TipoCarteira = 1, DataTransferencia = DateTime.Now, DataInicio = DateTime.Now, TipoCalculoPdd = 1, TipoCarteiraBc = 0, MetodologiaApuracaoPerdas = 1, StopAccrual = 1});
        }
    }
}
