/*
 * Serves the portal home page. Index requires a login cookie and loads the release notes into
 * session. It then either sends an external cedente whose record is still being filled in or
 * evaluated to its edit page, or renders the view with the first report configuration. The
 * remaining classes only carry export parameters and generated file bytes.
 */
using ALROREN.Model;
using ALROREN.Model.Cedente;
using EvraTix;
using System;
using System.IO;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class HomeController : BaseController
    {
        public ActionResult Index()
        {
            // Only the cookie's presence is checked, not its value; without it the user goes to
            // login before any session or view data is set.
            if (Request.Cookies["nomeUsuarioLogado"] == null)
                return RedirectToAction("Login", "Login");

            VerificaReleaseNotes();

            ViewBag.IsInterno = IsUsuarioInterno();
            var usuarioLogado = GetUsuario();

            if (usuarioLogado.IsUsuarioCedente)
            {
                // Cedente users never get the internal flag, whatever IsUsuarioInterno returned.
                ViewBag.IsInterno = false;
                CedenteModel cedenteModel = new CedenteNegocio().ListarPrimeiroPor(x => x.Email == usuarioLogado.Email);
                if (cedenteModel != null)
                {
                    // Exact string match, so any other status or casing falls through to the
                    // normal home view.
                    if (cedenteModel.StatusString == "Em preenchimento" || cedenteModel.StatusString == "Em Avaliação")
                    {
                        return RedirectToAction("EditarCedenteExterno", "Cedente", new { guid = cedenteModel.Guid });
                    }
                }
            }

            var configuracaoRelatorioModel = new ConfiguracaoRelatorioNegocio().ListarPrimeiro();


            return View(configuracaoRelatorioModel);
        }

        private string VerificaReleaseNotes()
        {
            string result = "";
            string line = "";
            string retorno = "";

            string pathReleaseNotes = Path.Combine(Server.MapPath("~/releaseNotes.txt"));
            // A missing file returns early and leaves any earlier session values as they were.
            if (!System.IO.File.Exists(pathReleaseNotes))
            {
                return "Não encontrada";
            }

            string versao = string.Empty;

            // ISO-8859-1 maps each byte to one character, so accented Portuguese text decodes
            // directly.
            using (TextReader reader = new StreamReader(pathReleaseNotes,System.Text.Encoding.GetEncoding("iso-8859-1")))
            {
                int i = 1;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only the first line sets the version, with every # removed: "## 2.1" becomes
                    // " 2.1". That line is still added to the full text below.
                    if (i == 1)
                    {
                        versao = line.Replace("#", "");
                        i++;
                    }

                    result = result + line + Environment.NewLine;
                }
            }

            Session["Versao"] = versao;
            Session["ReleaseNotes"] = result;

            return retorno;
        }
    }

    public class ExportarLayoutArquivos
    {
        public System.Guid Guid { get; set; }
        public string Layout { get; set; }
        public int IdHeader { get; set; }
        public bool Excluidos { get; set; }
        public bool Rejeitados { get; set; }
        public bool AdicionarStatus { get; set; }
        public int Originador { get; set; }
        public string NumeroTermoCessao { get; set; }
        public string EspecieTitulo { get; set; }
        public byte[] Bytes { get; set; }
    }

    public class ExportarLayoutArquivosCnab444Evrilin
    {
        public System.Guid Guid { get; set; }
        public byte[] Bytes { get; set; }
        public ALROREN.Model.Exportacao.Cnab444Evrilin.FiltroGeracaoCnab444EvrilinDto Filtro { get; set; }
    }

    public class ExportarRelatorioCessao
    {
        public System.Guid Guid { get; set; }
        public ALROREN.Model.RelatorioCessao.FiltroRelatorioCessaoVM Filtro { get; set; }
        public byte[] Bytes { get; set; }
    }
}
