/*
 * Serves the text export of positions or movements. The constructor decrypts the connection string
 * for the queries into cnPAS; the POST action redirects the posted filter to the GET Index with
 * acao = "consulta". That GET requires both dates, a shareholder and a fund, sends the filter to
 * EvraTix.Exportacao, encodes the text it returns as UTF-8 and sends it as a .txt download.
 * CarregaDropDowns fills the shareholder and fund lists that the view reads from ViewBag.
 */
using ALROREN.Model;

using EvraTix.Dados;

using System;

using System.Collections.Generic;

using System.Linq;


using System.Web;

using System.Web.Mvc;



namespace ALROREN.Portal.Controllers

{
    public class ExportacaoController : Controller

    {



        private string cnPAS;

        SATDao _dao = new SATDao();



        public ExportacaoController()

        {

            string configPAS = EvraTix.Criptografia.LerConfig();

            string connPAS = EvraTix.Criptografia.Decrypt(configPAS.Split('|')[0]);

            cnPAS = connPAS;

        }



        /// <summary>
        /// All filter parameters are nullable so the first, unfiltered visit binds; the checks only
        /// run when acao is "consulta".
        /// </summary>
        public ActionResult Index( DateTime? DataDe, DateTime? DataAte, int? IdCotista, int? IdCarteira, string acao, int? TipoExportacao)

        {

            //testa sessao do usuario

            if (Session["nomeUsuarioLogado"] == null)

            {

                return RedirectToAction("Login", "Login");

            }



            FiltroPesquisaExportacao model = new FiltroPesquisaExportacao();

            model.IdCarteira = IdCarteira;

            model.IdCotista = IdCotista;

            model.TipoExportacao = TipoExportacao;

            model.DataDe = DataDe;

            model.DataAte = DataAte;





            if (acao == "consulta")

            {

                CarregaDropDowns();



                // The checks run in a fixed order and stop at the first failure, so only one
                // message is shown; the drop-downs were loaded just before so the form can be
                // redrawn.
                if (model.DataDe == null)

                {

                    ViewData["MsgErro"] = "Data De não definida";

                    return View(model);

                }

                if (model.DataAte == null)

                {

                    ViewData["MsgErro"] = "Data Até não definida";

                    return View(model);

                }



                if (model.IdCotista == null)

                {

                    ViewData["MsgErro"] = "Defina um cotista ou todos!";

                    return View(model);

                }





                if (model.IdCarteira == null)

                {

                    ViewData["MsgErro"] = "Defina um fundo ou todos!";

                    return View(model);

                }



                EvraTix.Exportacao exportacaoPAS = new EvraTix.Exportacao();

                var txt = exportacaoPAS.Exportar(model);



                // The text is encoded as UTF-8 and wrapped in a MemoryStream for File to send.
                var arquivoExportacao = System.Text.Encoding.UTF8.GetBytes(txt);

                var stream = new System.IO.MemoryStream(arquivoExportacao);



                // DataDe was already required above, so the name always comes from it, for example
                // "20240131" for the 31st of January of 2024; the DataAte and placeholder branches
                // are never reached here.
                string nomeArquivo = (DataDe != null ? ((DateTime)DataDe).ToString("yyyyMMdd") : (DataAte != null ? ((DateTime)DataAte).ToString("yyyyMMdd") : "YYYYMMDD"));

                // A TipoExportacao of 0 gives the "_P" suffix; any other value, null included,
                // gives "_M".
                if (model.TipoExportacao == 0)
                    return File(stream, "text/plain", nomeArquivo + "_P.txt");
                else
                    return File(stream, "text/plain", nomeArquivo + "_M.txt");

            }

            else

            {

                 CarregaDropDowns();

                 return View(model);

            }

        }



        [HttpPost]

        public ActionResult Index(FiltroPesquisaExportacao m)
        {

            return RedirectToAction("Index", new { 
                DataDe = m.DataDe, 
                DataAte = m.DataAte,
                IdCotista = m.IdCotista, 
                IdCarteira = m.IdCarteira, 
                acao = "consulta"
                , TipoExportacao = m.TipoExportacao
                
            });

        }



        public void CarregaDropDowns()

        {

            List<Cotista> Cotistas = new List<Cotista>();

            string cmdCotista = "";

            cmdCotista = "select IdCotista, Nome from Cotista";

            List<Cotista> listaCotistas = new SATDao(cnPAS).Consulta<Cotista>(cmdCotista, true).ToList();

            if (listaCotistas.Count > 0)
            {
                Cotistas.Add(new Cotista { IdCotista = 0, Nome = "Todos" });

                Cotistas.AddRange(listaCotistas);
            }



            ViewBag.Cotistas = Cotistas;

            



            List<Fundo> Fundos = new List<Fundo>();

            string cmdFundo = "";

            cmdFundo = "select IdCarteira, Nome from Carteira order by Apelido";

            Fundos.Add(new Fundo { IdCarteira = 0, Nome = "Todos" });

            List<Fundo> listaFundos = new SATDao(cnPAS).Consulta<Fundo>(cmdFundo, true).ToList();

            Fundos.AddRange(listaFundos);

            ViewBag.Fundos = Fundos;

        }



      

    }

    public class Cotista
    {
        public int IdCotista { get; set; }
        public string Nome { get; set; }
    }

    public class Fundo
    {
        public int IdCarteira { get; set; }
        public string Nome { get; set; }
    }

    public class AgenteMercado
    {
        public int IdAgente { get; set; }
        public string Nome { get; set; }
    }


}
