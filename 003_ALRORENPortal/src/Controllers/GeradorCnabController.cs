/*
 * Serves a screen that lists the settled amounts of one portfolio on one date and generates a CNAB
 * file for download. Index fills the dropdowns, Buscar returns a grid in which each row totals one
 * settlement source, and CarregarContas feeds the account dropdown for a chosen originator.
 * Generation takes two requests. Upload builds the bytes through GeradorCnabNegocio, stores them
 * in the shared static _dadosGeracao list under a new Guid and returns that Guid. DownloadArquivo
 * then takes the entry out by that Guid and streams it. Both accesses lock the list, because every
 * request shares it.
 */
using AutoMapper.Execution;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.GeradorCnab;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using EvraTix;
using EvraTix.GeradorCnab;
using EvraTix.Helpers;
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class GeradorCnabController : BaseController
    {

        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
        /// <summary>
        /// Process-wide store of generated files waiting to be downloaded, shared by every request
        /// and user, so any access must hold a lock on the list itself. In this controller, entries
        /// leave the list only when DownloadArquivo fetches them.
        /// </summary>
        public static List<GeradorCnabDados> _dadosGeracao = new List<GeradorCnabDados>();

        [RecAuthorize("GeradorCnab")]
        public ActionResult Index()
        {

            SetCollections();
            return View();
        }


        [HttpPost]
        [RecAuthorize("GeradorCnab")]
        public ActionResult Buscar([Bind] GeradorCnabViewModel model)
        {


            var list = ListarDadosGrid(model);

            return PartialView("_GridDados", list);
        }


        [HttpPost]
        [RecAuthorize("GeradorCnab")]
        [ValidateInput(false)]
        public ActionResult Upload(
           [Bind] GeradorCnabViewModel model)
        {
            // A user who is not a Sat user may only generate for a portfolio in their allowed
            // list. Sat users skip this check.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(model.IdCarteira))
                return Json(new { Success = false, Mensagem = "Carteira não autorizada.", Erro = "" });

            try
            {
                GeradorCnabNegocio negocio = new GeradorCnabNegocio();

                byte[] dadosArquivo = negocio.GerarArquivoCnab(model);

                string nomeArquivo = string.Empty;

                // The timestamp holds only day, month, two-digit year and seconds, so two files
                // can get the same name. That does no harm, because stored files are looked up by
                // Guid, not by name.
                string dmis = DateTime.Now.ToString("ddMMyy_ss");

                // Only the type id listed in ListaTipoCnab is mapped to a file name (CNAB_444_
                // plus the timestamp). Any other value leaves nomeArquivo empty.
                switch (model.TipoCnab)
                {
                    case "71f94251-425f-4dce-b631-c695224001a4": //"444"
                        nomeArquivo = $"CNAB_444_{dmis}.txt";
                        break;
                }

                var guid = Guid.NewGuid().ToString();

                // The Guid is the only handle returned to the client, which sends it back to
                // DownloadArquivo to collect these bytes.
                lock (_dadosGeracao)
                {
                    _dadosGeracao.Add(new GeradorCnabDados
                    {
                        Guid = guid,
                        Bytes = dadosArquivo,
                        NomeArquivo = nomeArquivo
                    });
                }
                
                return Json(new { Success = true, Guid = guid });
            }
            catch (Exception ex)
            {
                // Generation failures come back in the JSON body with the exception message, not
                // as an HTTP error status.
                return Json(new { Success = false, Mensagem = "Erro ao gerar o arquivo, consulte o administrador.", Erro = ex.Message });
            }
        }


        [HttpGet]
        [RecAuthorize("GeradorCnab")]
        public FileResult DownloadArquivo(string guidExportacao)
        {
            GeradorCnabDados dadosExportacao;
            // Lookup and removal happen under one lock, so a given Guid yields its file to only
            // one download request.
            lock (_dadosGeracao)
            {
                dadosExportacao = _dadosGeracao.FirstOrDefault(x => x.Guid == guidExportacao);

                _dadosGeracao.RemoveAll(x => x.Guid == guidExportacao);
            }

            return File(dadosExportacao.Bytes, "application/octet-stream", dadosExportacao.NomeArquivo);
        }

        [RecAuthorize("GeradorCnab")]
        public JsonResult CarregarContas(int idOriginador)
        {   
            using (var negocio = new DemaisParticipantesNegocio())
            {
                var originador = negocio.ConsultaDemaisParticipantesPorId(idOriginador);

                var listaContas = negocio.ConsultaContasPorIdDemaisParticipantes(originador.Guid.ToString());

                // Each account becomes a Value/Text pair for a dropdown. For example, Banco 001,
                // Agencia 1234 and NumeroConta 5678 show as "001 - 1234 - 5678". A null account
                // list serializes as null. AllowGet is required because this action answers GET
                // requests with JSON.
                return Json(listaContas?.Select(x => new { Value = x.Id, Text = x.Banco + " - " + x.Agencia + " - " + x.NumeroConta }), JsonRequestBehavior.AllowGet);
            }
        }

        private void SetCollections()
        {
            ViewBag.Originadores = ListaOriginadores();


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

        /// <summary>
        /// The keys are the TipoCnab values that Upload switches on to name the file, and the
        /// values are the labels shown in the dropdown.
        /// </summary>
        private static Dictionary<string, string> ListaTipoCnab()
        {
            return new Dictionary<string, string>
            {
                { "71f94251-425f-4dce-b631-c695224001a4", "444" },
            };
        }

        public IEnumerable<CarteiraModel> ListarCarteirasCombo()
        {
            // A user who is not a Sat user sees only the portfolios whose Id is in their allowed
            // list. A Sat user gets the full list.
            if (UsuarioSat() == false)
            {
                
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                var listaId = new CarteiraNegocio().ListarCarteirasCombo().Select(a => a.Id).Distinct().ToList();

                var carteirasFiltradas = listaId.Where(x => carteirasLiberadas.Contains(x)).ToList();

                return new CarteiraNegocio().ListarCarteirasCombo().Where(a => carteirasFiltradas.Contains(a.Id)).ToList();
            }


            return new CarteiraNegocio().ListarCarteirasCombo();
        }

        public IEnumerable<GeradorCnabGridViewModel> ListarDadosGrid(GeradorCnabViewModel filtro)
        {
            // Rows are added in a fixed order: REC Baixa, CNAB 400, Baixa Manual, Inclusao Manual.
            // A source with no matching records adds no row, so the grid has between zero and four
            // rows.
            List<GeradorCnabGridViewModel> lista = new List<GeradorCnabGridViewModel>();

            var dadosOriginador = new DemaisParticipantesNegocio().ListarPrimeiroPor(x => x.Id == filtro.Originador);

            var cnpjOriginador = dadosOriginador.CpfCnpj.LimparCnpj();

            GeradorCnabGridViewModel dadosRecBaixa = BuscarDadosRECBaixa(filtro); 

            if (dadosRecBaixa != null)
            {
                lista.Add(dadosRecBaixa);
            }
            

            GeradorCnabGridViewModel dadosCnab400 = BuscarDadosGridCnab400(filtro);

            if (dadosCnab400 != null)
            {
                lista.Add(dadosCnab400);
            }

            // Manual settlements match on both portfolio and date, and DataBaixa must equal
            // DataOperacao exactly.
            var baixaManual = new BaixaManualNegocio().ListarPor(x => x.IdCarteira == filtro.IdCarteira && x.DataBaixa == filtro.DataOperacao);

            if (baixaManual != null && baixaManual.Any())
            {
                // Select builds one identical row per record, each carrying the total of all
                // records, and FirstOrDefault keeps just one. For example, records of 100, 250.5
                // and 49.5 give a single row whose ValorBaixa is 400 in N2 format for the current
                // culture ("400.00" or "400,00").
                lista.Add(baixaManual.Select(x => new GeradorCnabGridViewModel
                {
                    IdCarteira = filtro.IdCarteira,
                    IdOrigem = 0,
                    Origem = "Baixa Manual",
                    OrigemCadastro = "Baixa Manual",
                    ValorBaixa = baixaManual.Sum(w => w.Valor).ToString("N2")
                }).FirstOrDefault());
            }

            // Only records with TipoRegistro 2 or 3 count toward this total.
            var inclusaoManual = new InclusaoManualNegocio().ListarPor(x => x.IdCarteira == filtro.IdCarteira && x.DataOperacao == filtro.DataOperacao && (x.TipoRegistro == 2 || x.TipoRegistro == 3));

            if (inclusaoManual != null && inclusaoManual.Any())
            {
                lista.Add(inclusaoManual.Select(x => new GeradorCnabGridViewModel
                {
                    IdCarteira = filtro.IdCarteira,
                    IdOrigem = 0,
                    Origem = "Inclusao Manual",
                    OrigemCadastro = "Inclusao Manual",
                    ValorBaixa = inclusaoManual.Sum(w => w.ValorNominal).ToString("N2")
                }).FirstOrDefault());
            } 

            // After all sources are added, Ids are assigned by position starting at zero. For
            // example, if only CNAB 400 and Inclusao Manual have data, they get Ids 0 and 1.
            int contador = 0;
            lista.ForEach(x =>
            {
                x.Id = contador;
                contador++;
            });


            return lista;
        }

        public GeradorCnabGridViewModel BuscarDadosGridCnab400(GeradorCnabViewModel filtro)
        { 
            var negocio = new ImportacaoNegocio();

            // Details reach the portfolio only through their header, so the portfolio's headers
            // are fetched first. Their ids then filter the details by IdHeaderRemessa, together
            // with DataOcorrencia equal to the chosen date.
            var listaHeaderBaixaRetRalrotro = negocio.ListarHeaderBaixaRetRalrotroPor(x => x.IdCarteira == filtro.IdCarteira);

            var idsHeaderCnab = listaHeaderBaixaRetRalrotro.Select(x => x.Id).Distinct();

            var dadosCnabBaixa = negocio.ListarDetalhesBaixaRetRalrotroPor(x => idsHeaderCnab.Contains(x.IdHeaderRemessa)
                        && x.DataOcorrencia == filtro.DataOperacao);


            // Returns null when no detail matches, and ListarDadosGrid skips a null. Otherwise it
            // returns one row holding the sum of ValorPago.
            return dadosCnabBaixa.Select(x => new GeradorCnabGridViewModel
            {
                IdCarteira = filtro.IdCarteira,
                IdOrigem = 0,
                Origem = "CNAB 400",
                ValorBaixa = dadosCnabBaixa.Sum(w => w.ValorPago).ToString("N2"),
                OrigemCadastro = "CNAB 400"
            }).FirstOrDefault();
        }
        public GeradorCnabGridViewModel BuscarDadosRECBaixa(GeradorCnabViewModel filtro)
        {
            var negocio = new ImportacaoNegocio();

            var dadosCnabBaixa = negocio.ListarDetalhesBaixaRecPadraoFiltro(filtro.IdCarteira, filtro.DataOperacao);

            // Uses the same aggregation as BuscarDadosGridCnab400, except that
            // ListarDetalhesBaixaRecPadraoFiltro filters the details by portfolio and date
            // directly. An empty result gives null and therefore no grid row.
            return dadosCnabBaixa.Select(x => new GeradorCnabGridViewModel
            {

                IdCarteira = filtro.IdCarteira,
                IdOrigem = 0,
                Origem = "REC Baixa",
                ValorBaixa = dadosCnabBaixa.Sum(w => w.ValorPago).ToString("N2"),
                OrigemCadastro = "REC Baixa"
            }).FirstOrDefault();
        }
    }
}
