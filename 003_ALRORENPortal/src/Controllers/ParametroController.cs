/*
 * Shows and saves the schedule settings of the robot through EvraTix.Log: Index loads the current
 * ExecucaoRobo, and both actions below store a new one and redirect back to it.
 */
using ALROREN.Model;

using System;




using System.Web;

using System.Web.Mvc;



namespace ALROREN.Portal.Controllers
{
    public class ParametroController : Controller
    {
        public ActionResult Index()
        {
            //testa sessao do usuario
            if (Session["nomeUsuarioLogado"] == null)
            {
                return RedirectToAction("Login", "Login");
            }

            EvraTix.Log log = new EvraTix.Log();
            ExecucaoRobo execucaoRobo = log.ConsultarParametrizacao();
            return View(execucaoRobo);
        }

        /// <summary>
        /// Stores a new setting stamped with the current time and user id 1, with acao as the
        /// Executar flag; every single quote is removed from Emails before saving.
        /// </summary>
        public ActionResult ExecutarRobo(int PeriodicidadeMinutos, string Emails, bool acao)
        {
            //testa sessao do usuario
            if (Session["nomeUsuarioLogado"] == null)
            {
                return RedirectToAction("Login", "Login");
            }

            ExecucaoRobo execucaoRobo = new ExecucaoRobo();
            execucaoRobo.DataHora = DateTime.Now;
            execucaoRobo.Executar = acao;
            execucaoRobo.IdUsuario = 1;
            execucaoRobo.PeriodicidadeMinutos = PeriodicidadeMinutos;
            execucaoRobo.Emails = Emails.Replace("'", "");
            EvraTix.Log log = new EvraTix.Log();
            log.GravarParametrizacao(execucaoRobo);
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Stores a record with the same fields and values as ExecutarRobo, only set in a different
        /// order, then returns to Index so the saved setting is shown.
        /// </summary>
        public ActionResult AdicionarAgendamentoRobo(int PeriodicidadeMinutos, string Emails, bool acao)
        {
            //testa sessao do usuario
            if (Session["nomeUsuarioLogado"] == null)
            {
                return RedirectToAction("Login", "Login");
            }

            ExecucaoRobo execucaoRobo = new ExecucaoRobo();
            execucaoRobo.DataHora = DateTime.Now;
            execucaoRobo.IdUsuario = 1;
            execucaoRobo.PeriodicidadeMinutos = PeriodicidadeMinutos;
            execucaoRobo.Emails = Emails.Replace("'", "");
            execucaoRobo.Executar = acao;
            EvraTix.Log log = new EvraTix.Log();
            log.GravarParametrizacao(execucaoRobo);
            return RedirectToAction("Index");
        }
    }
}
