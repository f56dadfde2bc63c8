/*
 * Backs a page that converts uploaded files into a CNAB remittance file and serves the lookups
 * that page uses. Upload reads every posted file into bytes, passes the model to
 * ConversorNfNegocio.GerarArquivoCnab, and parks the result in the static _dadosGeracao list under
 * a new GUID that it returns as JSON. The client then calls DownloadArquivo with that GUID, which
 * takes the entry out of the list and streams it, so Upload must come first and each stored file
 * is served once. The remaining actions supply combo data, document searches and a grid of titles
 * limited to the wallets the current user may see.
 */
using ALROREN.Model.ConversaoNf;
using ALROREN.Model.DemaisParticipantes;
using EvraTix;
using EvraTix.ConversorNf;
using EvraTix.Dados;
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Dynamic;
using System.Web;
using System.Web.Mvc;
using AutoMapper;
using ALROREN.Model.ViewModel.TelaDocumentos;
using ALROREN.Model;
using cpm = Atlas.Rec.Utils;
using Newtonsoft;

namespace ALROREN.Portal.Controllers
{
    public class ConversorNfController : BaseController
    {
        [RecAuthorize(EFuncionalidade.ConversorNf, cpm.PermissionType.Leitura)]
        public ActionResult Index()
        {
            // Fills ViewBag with the originators, modalities, species, coobligation options, CNAB
            // types and wallets the view binds its combos to.
            SetCollections();
            return View();
        }

        [HttpPost]
        [ValidateInput(false)]
        public ActionResult Upload([Bind] GeracaoCnabViewModel model)
        {
            model.MontarDocumentosRecompra();

            List<byte[]> ArquivosImportar = new List<byte[]>();
            var request = Request;
            var httpPostedFileCollectionBase = request.Files;
            // Each posted file is read whole, up to its ContentLength, and ArquivosImportar keeps
            // the files in the order they were posted.
            for (var i = 0; i < httpPostedFileCollectionBase.Count; i++)
            {
                byte[] arquivoBinario = null;
                using (var binaryReader = new System.IO.BinaryReader(httpPostedFileCollectionBase[i].InputStream))
                {
                    arquivoBinario = binaryReader.ReadBytes(httpPostedFileCollectionBase[i].ContentLength);
                }
                ArquivosImportar.Add(arquivoBinario);
            }

            model.ArquivoList = null;
            model.ArquivosImportar = ArquivosImportar;

            try
            {
                var negocioConversorNf = new ConversorNfNegocio();
                var arquivo = negocioConversorNf.GerarArquivoCnab(model);
                var nomeArquivo = string.Empty;

                // The first three file types get a name with day, month, two-digit year, hour and
                // minute; the QI type uses day, month, year and seconds with a .REM extension.
                var horaMinuto = DateTime.Now.ToString("ddMMyy_HH:mm");
                var segundos = DateTime.Now.ToString("ddMMyy_ss");
                // Matches TipoCnab exactly, including letter case, against the keys of
                // ListaTipoCnab; any other value leaves nomeArquivo as an empty string.
                switch (model.TipoCnab)
                {
                    case "71f94251-425f-4dce-b631-c695224001a4": nomeArquivo = $"CNAB_444_{horaMinuto}.txt"; break;
                    case "522DDA44-3010-42F2-9BAE-DEAE3E43CD0A": nomeArquivo = $"CNAB_240_{horaMinuto}.txt"; break;
                    case "BAEABB17-5BEE-40F7-82CC-6BC67613332F": nomeArquivo = $"CNAB_400_{horaMinuto}.txt"; break;
                    case "BAEABB17-5BEE-40F7-82CC-6BC67613331F": nomeArquivo = "QI" + segundos + ".REM"; break;
                }
                // The GUID is the only handle the client gets back, and it is later passed to
                // DownloadArquivo to fetch these bytes.
                var guid = Guid.NewGuid().ToString();
                // _dadosGeracao is static and shared by concurrent requests, so every access to it
                // is made under this lock.
                lock (_dadosGeracao)
                {
                    _dadosGeracao.Add(new ConversorNfDados() { Guid = guid, Bytes = arquivo, NomeArquivo = nomeArquivo });
                }
                return Json(new
                {
                    success = true,
                    guid
                });
            }
            catch (Exception ex)
            {
                // Nothing is stored on failure; the JSON carries a generic message plus the
                // exception text.
                return Json(new { success = false, message = "Erro ao gerar o arquivo, consulte o administrador.", Error = ex.Message });
            }
        }

        [HttpGet]
        public FileResult DownloadArquivo(string guidExportacao)
        {
            ConversorNfDados dadosGeracao;
            lock (_dadosGeracao)
            {
                // Lookup and removal happen under one lock, so a given GUID's entry is handed out
                // once and a later call with it finds no entry.
                dadosGeracao = _dadosGeracao.FirstOrDefault(x => x.Guid == guidExportacao);
                _dadosGeracao.RemoveAll(x => x.Guid == guidExportacao);
            }

            return File(dadosGeracao.Bytes, "application/octet-stream", dadosGeracao.NomeArquivo);
        }

        public JsonResult CarregarContas(int idOriginador)
        {
            var negocioDemaisParticipantes = new DemaisParticipantesNegocio();
            var demaisParticipantes = negocioDemaisParticipantes.ConsultaDemaisParticipantesPorId(idOriginador);
            // Accounts are fetched by the participant's Guid as a string, not by the integer id
            // the action receives.
            var contas = negocioDemaisParticipantes.ConsultaContasPorIdDemaisParticipantes(demaisParticipantes.Guid.ToString());

            // Each account becomes an id/text pair with text such as "Banco - Agencia -
            // NumeroConta"; if the query returns null, null is serialized.
            var result = contas?.Select(x => new { id = x.Id, text = $"{x.Banco} - {x.Agencia} - {x.NumeroConta}" });

            return Json(result, JsonRequestBehavior.AllowGet);
        }
        public JsonResult ProcurarNumeroDocumento(string search)
        {

            var searchWorkflowArray = (new DadosRecCalculadoBaixadosNegocio()).ConsultaDocumentos(search);

            // The description serves as both id and text, so the value the client selects is the
            // description itself.
            var searchResult = searchWorkflowArray.Select(s => new { id = s.Descricao, text = s.Descricao }).ToArray();

            return Json(searchResult, JsonRequestBehavior.AllowGet);

        }
        public JsonResult ProcurarSeuNumero(string search)
        {
            var searchWorkflowArray = (new DadosRecCalculadoBaixadosNegocio()).ConsultaSeuNumero(search);

            var searchResult = searchWorkflowArray.Select(s => new { id = s.Descricao, text = s.Descricao }).ToArray();

            return Json(searchResult, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ConsultaGridTitulos(FiltroDocumentosBaixadosVM filtro)
        {
            // The filter's wallet is compared as a string against the wallets allowed for this
            // user, and a 403 is returned before any query runs.
            if (!ListarCarteirasCombo().Any(c => c.Id.ToString() == filtro.IdCarteira.ToString()))
                return new HttpStatusCodeResult(403);

            using (var atlasRecDao = new SATDao(ConnectionStringSat))
            {
                // Only the wallet is required; the SeuNumero and NumeroDocumento conditions are
                // appended only when non-empty, with single quotes doubled. The distinct rows are
                // wrapped in DadosDocumentosBaixadosVM and rendered by the _GridDadosTitulos
                // partial.
                var query = " select distinct IdCarteira, TipoTitulo, NumeroDocumento, SeuNumero, CpfCnpjSacado  from  TitulosBase ";
                query += " where IdCarteira = " + filtro.IdCarteira;


                if (!string.IsNullOrEmpty(filtro.SeuNumero))
                {
                    query += $" AND SeuNumero = '{filtro.SeuNumero.Replace("'", "''")}'";
                }

                if (!string.IsNullOrEmpty(filtro.NumeroDocumento))
                {
                    query += $" AND NumeroDocumento = '{filtro.NumeroDocumento.Replace("'", "''")}'";
                }

                return PartialView("_GridDadosTitulos", atlasRecDao.ConsultaWithQueryParam<ALROREN.Model.TitulosBase>(query)
                    .Select(x => new DadosDocumentosBaixadosVM(x)));
            }
        }

        #region Auxiliares
        private void SetCollections()
        {
            ViewBag.Originadores = ListaOriginadores();

            ViewBag.Modalidades = ListaModalidades();

            ViewBag.EspecieTitulo = ListaEspeciesTitulo();

            ViewBag.Coobrigacao = ListaCoobrigacao();

            ViewBag.TipoCnab = ListaTipoCnab();

            ViewBag.Carteiras = ListarCarteirasCombo();
        }

        private IEnumerable<DemaisParticipantesModel> ListaOriginadores()
        {
            using (var negocio = new DemaisParticipantesNegocio())
            {
                return negocio.ConsultaTodosOriginadores();
            }
        }

        private IEnumerable<ALROREN.Model.SATDominio> ListaModalidades()
        {
            using (var negocio = new LayoutsRecNegocio())
            {
                // Modalities and, below, species are both loaded for the key that ListaTipoCnab
                // labels "444", whatever type the user later picks.
                return negocio.BuscarModalidadesPorTipoArquivo(Guid.Parse("71f94251-425f-4dce-b631-c695224001a4"));
            }
        }

        private IEnumerable<ALROREN.Model.SATDominio> ListaEspeciesTitulo()
        {
            using (var negocio = new LayoutsRecNegocio())
            {
                return negocio.BuscarEspeciePorTipoArquivo(Guid.Parse("71f94251-425f-4dce-b631-c695224001a4"));
            }
        }

        /// <summary>
        /// Keys are the codes the form submits: "01" means yes and "02" means no.
        /// </summary>
        private static Dictionary<string, string> ListaCoobrigacao() => new Dictionary<string, string>()
        {
            { "02", "Não"},
            { "01", "Sim"}
        };

        /// <summary>
        /// Keys must match the cases in Upload's switch character for character, since that switch
        /// decides the generated file name.
        /// </summary>
        private static Dictionary<string, string> ListaTipoCnab() => new Dictionary<string, string>()
        {
            { "71f94251-425f-4dce-b631-c695224001a4", "444"},
            { "522DDA44-3010-42F2-9BAE-DEAE3E43CD0A", "240"},
            { "BAEABB17-5BEE-40F7-82CC-6BC67613332F", "400 - BMP"},
            { "BAEABB17-5BEE-40F7-82CC-6BC67613331F", "400 - QI"},
        };

        /// <summary>
        /// Used by ConsultaGridTitulos to open SATDao.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Users for whom UsuarioSat is false get only the wallets whose Id appears in their
        /// released list; the full list is read once to collect distinct ids and again to return
        /// the matching entries. Other users get every wallet.
        /// </summary>
        public IEnumerable<CarteiraModel> ListarCarteirasCombo()
        {
            if (!UsuarioSat())
            {
                var carteirasLiberadas = (new UsuarioCarteiraNegocio()).ConsultaCarteirasUsuario(GetUsuario().Id);

                var carteiras = (new CarteiraNegocio()).ListarCarteirasCombo().Select(a => a.Id).Distinct().ToList();

                var carteirasFiltradas = carteiras.Where(x => carteirasLiberadas.Contains(x)).ToList();

                return (new CarteiraNegocio()).ListarCarteirasCombo().Where(a => carteirasFiltradas.Contains(a.Id)).ToList();
            }
            else
                return (new CarteiraNegocio()).ListarCarteirasCombo();
        }

        /// <summary>
        /// Static, so it lives for the application process and is shared by all users; entries
        /// leave only through DownloadArquivo, so a generated file that is never downloaded stays
        /// in memory.
        /// </summary>
        public static List<ConversorNfDados> _dadosGeracao = new List<ConversorNfDados>();
        #endregion
    }

    /// <summary>
    /// One generated file waiting for download: the GUID returned by Upload, the download name and
    /// the file content.
    /// </summary>
    public class ConversorNfDados
    {
        public string Guid { get; set; }
        public string NomeArquivo { get; set; }
        public byte[] Bytes { get; set; }
    }
}
