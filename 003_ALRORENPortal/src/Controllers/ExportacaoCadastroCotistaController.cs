using ALROREN.Model;

using EvraTix.Dados;

using System;

using System.Collections.Generic;

using System.Linq;


using System.Web;

using System.Web.Mvc;



namespace ALROREN.Portal.Controllers

{
    public class ExportacaoCadastroCotistaController : Controller

    {



        /// <summary>
        /// Connection string taken from the first '|' segment of the decrypted configuration; set
        /// once per controller instance in the constructor.
        /// </summary>
        private string cnPAS;

        SATDao _dao = new SATDao();



        public ExportacaoCadastroCotistaController()

        {

            string configPAS = EvraTix.Criptografia.LerConfig();

            string connPAS = EvraTix.Criptografia.Decrypt(configPAS.Split('|')[0]);

            cnPAS = connPAS;

        }



        /// <summary>
        /// Without acao == "consulta" it only redisplays the filter form; the export runs only on
        /// the redirect that the POST action issues.
        /// </summary>
        public ActionResult Index( DateTime? DataDe, DateTime? DataAte, string CotistasSelecionados, int? IdCarteira, string acao, int? TipoExportacao)

        {

            //testa sessao do usuario

            if (Session["nomeUsuarioLogado"] == null)

            {

                return RedirectToAction("Login", "Login");

            }



            FiltroPesquisaExportacao model = new FiltroPesquisaExportacao();

            model.IdCarteira = IdCarteira;

            model.CotistasSelecionados = CotistasSelecionados;

            model.TipoExportacao = TipoExportacao;

            model.DataDe = DataDe;

            model.DataAte = DataAte;





            if (acao == "consulta")

            {

                CarregaDropDowns();

                 if (CotistasSelecionados == "" || CotistasSelecionados == null)

                 {

                     ViewData["MsgErro"] = "Defina um cotista ou todos!";

                     return View(model);

                 }



                EvraTix.Exportacao exportacaoPAS = new EvraTix.Exportacao();

                if (model.CotistasSelecionados == "0")
                {
                    List<Cotista> listaCotistas = MontarListaCotistas(model.DataDe, model.DataAte, Convert.ToInt32(model.IdCarteira)).Where(c => c.IdCotista != 0).ToList();
                    if (listaCotistas.Count == 0)
                    {
                        ViewData["MsgErro"] = "Nenhum cotista encontrado!";
                        return View(model);
                    }
                    string cotistasSelecionados = "";
                    listaCotistas.ForEach(c => cotistasSelecionados += string.Format(",{0}", c.IdCotista));
                    model.CotistasSelecionados = cotistasSelecionados.Remove(0, 1);
                }

                var stream = exportacaoPAS.ExportarCadastroCotista(model);


                // A TipoExportacao of 0 names the file as position data; any other value, null
                // included, names it as movement data.
                if (model.TipoExportacao == 0)
                        return File(stream, "application/ms-excel", "ExportacaoCadastroCotista_posicao.xlsx");
                else
                        return File(stream, "application/ms-excel", "ExportacaoCadastroCotista_movimentacao.xlsx");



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
            // Carries the filter in the query string and adds acao = "consulta", so the GET Index
            // performs the export instead of only showing the form.
            return RedirectToAction("Index", new
            {
                DataDe = m.DataDe,
                DataAte = m.DataAte,
                CotistasSelecionados = m.CotistasSelecionados,
                IdCarteira = m.IdCarteira,
                acao = "consulta"
                ,
                TipoExportacao = m.TipoExportacao

            });
        }



        /// <summary>
        /// Answers with 401 instead of a login redirect, since the caller expects JSON; AllowGet is
        /// needed for MVC to return JSON to a GET request.
        /// </summary>
        public ActionResult RetornaCotistas(DateTime? DataDe, DateTime? DataAte, int idAgente=0)
        {
            if (Session["nomeUsuarioLogado"] == null)
            {
                return new HttpUnauthorizedResult();
            }
            List<Cotista> Cotistas = MontarListaCotistas(DataDe, DataAte, idAgente);
            return Json(Cotistas, JsonRequestBehavior.AllowGet);
        }

        private List<Cotista> MontarListaCotistas(DateTime? DataDe, DateTime? DataAte, int idAgente)
        {
            List<Cotista> Cotistas = new List<Cotista>();
            string cmdCotista = "";

            cmdCotista = "select distinct C.IdCotista, C.Nome from Cotista C inner join TabelaCotistaAgenteMercado T on C.idCotista = T.idCotista where T.IdAgente = " + idAgente;
            if (DataDe != null)
                cmdCotista = cmdCotista + " and C.CriadoEm >= '" + ((DateTime)DataDe).ToString("yyyyMMdd HH:mm") + "'";
            if (DataAte != null)
                cmdCotista = cmdCotista + " and C.CriadoEm <= '" + ((DateTime)DataAte).ToString("yyyyMMdd HH:mm") + "'";
            List<Cotista> listaCotistas = new SATDao(cnPAS).Consulta<Cotista>(cmdCotista, true).ToList();
            if (listaCotistas.Count > 0)
                Cotistas.Add(new Cotista { IdCotista = 0, Nome = "Todos" });
            Cotistas.AddRange(listaCotistas);
            return Cotistas;
        }

       

        public void CarregaDropDowns(int idAgente=0)

        {

            List<Cotista> Cotistas = new List<Cotista>();

            string cmdCotista = "";

            cmdCotista = "select distinct C.IdCotista, C.Nome from Cotista C inner join TabelaCotistaAgenteMercado T on C.idCotista = T.idCotista where T.IdAgente = " + idAgente;

            List<Cotista> listaCotistas = new SATDao(cnPAS).Consulta<Cotista>(cmdCotista, true).ToList();

            Cotistas.Add(new Cotista { IdCotista = 0, Nome = "Todos" });

            Cotistas.AddRange(listaCotistas);

            ViewBag.Cotistas = Cotistas;
            List<AgenteMercado> Agentes = new List<AgenteMercado>();

            string cmdAgente = "";

            cmdAgente = "select IdAgente, Nome from AgenteMercado Where FuncaoAgenteAutonomoInvestimento = 'S' Order By Nome";

            Agentes.Add(new AgenteMercado { IdAgente = 0, Nome = "Todos" });
            List<AgenteMercado> listaAgentes = new SATDao(cnPAS).Consulta<AgenteMercado>(cmdAgente, true).ToList();

            Agentes.AddRange(listaAgentes);

            ViewBag.AgenteMercado = Agentes;

        }

        /// <summary>
        /// Reuses CarregaDropDowns to rebuild the shareholder list for agent id and returns
        /// ViewBag.Cotistas as JSON; without AllowGet, MVC serves it only to non-GET requests, and
        /// without a session it returns an empty list.
        /// </summary>
        public JsonResult AtualizaCotistas(int id)
        {
            if (Session["nomeUsuarioLogado"] == null)
            {
                return Json(new List<Cotista>());
            }
            CarregaDropDowns(id);
            dynamic jsonData = ViewBag.Cotistas;
            return Json(jsonData);
        }

    }

}
