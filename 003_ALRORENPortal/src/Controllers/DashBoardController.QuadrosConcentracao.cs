/*
 * Serves the dashboard's summary boxes, which cover financial revenue, return and delinquency
 * rates, PDD by delay band, and concentration by portfolio, cedente and sacado. Most public
 * actions first turn the incoming portfolio GUID into a numeric carteira id with CarteiraNegocio.
 * An id of 0 selects the query over every portfolio, and any other id selects the per-portfolio
 * query. Private Get/Consulta helpers load the data and compute percentages. The Mount* helpers
 * turn those results into Concentracao rows with formatted strings, and the actions return them as
 * JSON or partial views. Numbers leave as "N2" strings (two decimals, culture-dependent grouping)
 * or as values rounded to two places.
 */
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;


namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {

        /// <summary>
        /// Returns the month, year and trailing-12-month financial revenue as N2 strings, read from
        /// one record from DashBoardQuadrosTaxasReceitaNegocio.
        /// </summary>
        public JsonResult ConsultaReceitaFinanceira(string portfolio = "", DateTime data = new DateTime())
        {
            // The GUID is replaced by the carteira id as text, so the "0"/"" test below is what
            // picks the all-portfolio query.
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();

            using (var boardReceita = new DashBoardQuadrosTaxasReceitaNegocio())
            {
                var receitaFinanceira = !(portfolio == "0" || portfolio == "") ? boardReceita.ListarPorIdCarteiraData(int.Parse(portfolio), data) : boardReceita.ListarPorData(data);

                return Json(new
                {
                    financeiroMes = receitaFinanceira.ReceitaFinanceiraMes.ToString("N2"),
                    financeiroAno = receitaFinanceira.ReceitaFinanceiraAno.ToString("N2"),
                    financeiro12Meses = receitaFinanceira.ReceitaFinanceira12Meses.ToString("N2")
                }, JsonRequestBehavior.AllowGet);
            }

        }

        /// <summary>
        /// Unlike the other actions this returns a bare N2 string rather than JSON, and passes both
        /// the query date and dataBase to the accumulated-revenue query.
        /// </summary>
        public string ConsultaInfoReceitaFinanceira(DateTime dataBase,string portfolio = "", DateTime data = new DateTime())
        {
            
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            return new DashBoardNegocio().ConsultaReceitaFinanceiraAcumulada(data,dataBase, portfolio).ToString("N2");

        }

        /// <summary>
        /// Expects a numeric id string, not a GUID. The caller must already have resolved it. Both
        /// "0" and "" mean all portfolios.
        /// </summary>
        private string GetConsultaRetornoMedio(int tipo,string portfolio = "0", DateTime data = new DateTime())
        {

            using (var boardReceita = new DashBoardQuadrosTaxasReceitaNegocio())
            {
                var receitaFinanceira = !(portfolio == "0" || portfolio == "") ? boardReceita.ListarPorIdCarteiraData(int.Parse(portfolio), data) : boardReceita.ListarPorData(data);


                // PainelGraficosEnum.MediaPrazo picks the 12-month return. Any other tipo gets the
                // since-inception return. Math.Round rounds midpoints to even by default, and N2
                // then pads to two decimals before "%" is appended, e.g. 3.456 gives "3.46%".
                return tipo == (int)PainelGraficosEnum.MediaPrazo ? Math.Round(receitaFinanceira.TaxaRetorno12Meses, 2).ToString("N2") + "%" : Math.Round(receitaFinanceira.TaxaRetornoDesdeInicio, 2).ToString("N2") + "%";


            };
        }

        /// <summary>
        /// Like GetConsultaRetornoMedio, this takes an already-resolved numeric id string and
        /// returns the average doubtful-debtor rate as a percent string.
        /// </summary>
        private string GetConsultaTaxaDevedoresDuvidos(string portfolio = "0", DateTime data = new DateTime())
        {
            using (var boardReceita = new DashBoardQuadrosTaxasReceitaNegocio())
            {

                var receitaFinanceira = !(portfolio == "0" || portfolio == "" ) ? boardReceita.ListarPorIdCarteiraData(Int32.Parse(portfolio), data) : boardReceita.ListarPorData(data);


                var retorno = Math.Round(receitaFinanceira.TaxaMediaDevedoresDuvidosos, 2);

                return retorno.ToString("N2") + "%";

            };

        }

        /// <summary>
        /// Resolves the GUID here, so the private helper receives the numeric id it expects.
        /// </summary>
        public JsonResult ConsultaPrevisaoTaxaInadimplencia(string portfolio = "0", DateTime data = new DateTime())
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
           return Json(new { taxa = GetConsultaPrevisaoTaxaInadimplencia(portfolio, data) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the 12-month default forecast rounded and N2-formatted, without a "%" suffix,
        /// unlike the sibling rate helpers.
        /// </summary>
        private string GetConsultaPrevisaoTaxaInadimplencia(string portfolio = "0", DateTime data = new DateTime())
        {

            using (var boardReceita = new DashBoardQuadrosTaxasReceitaNegocio())
            {

                var receitaFinanceira = !(portfolio == "0" || portfolio == "" ) ? boardReceita.ListarPorIdCarteiraData(Int32.Parse(portfolio), data) : boardReceita.ListarPorData(data);


                var retorno = Math.Round(receitaFinanceira.PrevisaoInadimplencia12Meses, 2);

                return retorno.ToString("N2");


            };

        }

        /// <summary>
        /// An id of 0 after GUID resolution loads the PDD bands across all portfolios. Any other id
        /// loads only the bands configured for that carteira. Both render the same ModalPDD
        /// partial.
        /// </summary>
        public ActionResult CarregarModalPDD(string portfolio, DateTime data)
        {
            int idCarteira = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;

            if (idCarteira == 0)
            {
                return PartialView("ModalPDD", ConsultaPddTodos(data));
            }
            else
            {
                return PartialView("ModalPDD", ConsultaPDD(idCarteira, data));
            }
        }

        /// <summary>
        /// Perc is computed per carteira here, so each row's share is relative to the total of rows
        /// with the same IdCarteira, not to the grand total. For example, two rows of 300 and 700
        /// for one carteira get 30 and 70.
        /// </summary>
        private IEnumerable<FaixaPDDPorFaixaDTO> ConsultaPddTodos(DateTime data)
        {
            using (var faixaPDDNegocio = new FaixaPDDNegocio())
            {
                var faixas = faixaPDDNegocio.ListarTodos();
                var dashboardNegocio = new DashBoardNegocio();
                // "0" is passed as the portfolio so the query covers every carteira.
                var pddPorFaixa = dashboardNegocio.ConsultaPDDPorFaixa("0", data);
                foreach (var item in pddPorFaixa)
                {
                    // This re-scans the full list for every item, so the cost grows with the
                    // square of the row count.
                    var totalFaixa = pddPorFaixa.Where(x => x.IdCarteira == item.IdCarteira).Sum(x => x.Total);
                    var faixa = faixas.FirstOrDefault(x => x.Id == item.Faixa);
                    // Rows whose Faixa has no matching band definition are left without
                    // description, limits, risk or Perc, but they stay in the returned list.
                    if (faixa == null) continue;
                    item.DescricaoFaixa = String.Format("Atraso entre {0} e {1} dias.", faixa.De, faixa.Ate);
                    item.De = faixa.De;
                    item.Ate = faixa.Ate;
                    item.Risco = faixa.Risco;
                    // The zero check avoids a division by zero when a carteira's rows all total 0,
                    // and leaves Perc at 0 in that case.
                    item.Perc = (totalFaixa == 0 ? 0 : (item.Total / totalFaixa) * 100);
                }

                return pddPorFaixa;
            }
        }

        /// <summary>
        /// Unlike ConsultaPddTodos, Perc here is each row's share of the sum over all returned
        /// rows, since only one carteira is queried.
        /// </summary>
        private IEnumerable<FaixaPDDPorFaixaDTO> ConsultaPDD(int portfolio, DateTime data)
        {
            using (var faixaPDDNegocio = new FaixaPDDNegocio())
            {
                var faixas = faixaPDDNegocio.ListarFaixasPorCarteira(portfolio);
                var dashboardNegocio = new DashBoardNegocio();
                var pddPorFaixa = dashboardNegocio.ConsultaPDDPorFaixa(portfolio.ToString(), data);

                var totalFaixa = pddPorFaixa.Sum(x => x.Total);
                foreach (var item in pddPorFaixa)
                {
                    var faixa = faixas.FirstOrDefault(x => x.Id == item.Faixa);
                    if (faixa == null) continue;
                    item.DescricaoFaixa = String.Format("Atraso entre {0} e {1} dias.", faixa.De, faixa.Ate);
                    item.De = faixa.De;
                    item.Ate = faixa.Ate;
                    item.Risco = faixa.Risco;
                    item.Perc = (totalFaixa == 0 ? 0 : (item.Total / totalFaixa) * 100);
                }

                return pddPorFaixa;
            }
        }

        /// <summary>
        /// Applies the same 0-means-all rule as CarregarModalPDD, taking a numeric id directly.
        /// </summary>
        private IEnumerable<FaixaPDDPorFaixaDTO> MountPDDReport(int portfolio, DateTime data)
        {
            return portfolio == 0 ? ConsultaPddTodos(data) : ConsultaPDD(portfolio, data);
        }

        /// <summary>
        /// SAT users see every portfolio. Other users see only portfolios whose IdCarteira is in
        /// their allowed list. Entries whose TotalCarteira is exactly 0 are dropped before
        /// rendering in both cases.
        /// </summary>
        public ActionResult ConsultaQuadroPortfolioTodasCarteiras()
        {
            List<QuadroPortfoliosDTO> quadroPortfolios = new List<QuadroPortfoliosDTO>();
            if (!UsuarioSat())
            {
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                quadroPortfolios = new DashBoardNegocio().ConsultaQuadroPortfoliosGeral().ToList().Where(a => carteirasLiberadas.Contains(a.IdCarteira)).ToList();
            }
            else
                quadroPortfolios = new DashBoardNegocio().ConsultaQuadroPortfoliosGeral().ToList();
            return PartialView("QuadroPortfolio", quadroPortfolios.Where(x => x.TotalCarteira != 0));
        }

        public ActionResult ConsultaQuadroPortfolio(DateTime data = new DateTime())
        {
            return PartialView("QuadroPortfolio", GetDadosQuadroPortfolio(data));
        }

        /// <summary>
        /// Builds the portfolio concentration table for a date. Each portfolio's share of the grand
        /// total is computed, rows are ranked by share with Ids 1..n, and the tail is folded into
        /// "Outros" when there are more than ten rows.
        /// </summary>
        public IEnumerable<QuadroPortfoliosDTO> GetDadosQuadroPortfolio(DateTime data = new DateTime())
        {
            using (DashBoardNegocio dashBoardNegocio = new DashBoardNegocio())
            {
                var quadroPortfolios = dashBoardNegocio.ConsultaQuadroPortfolios(data).ToList();
                int count = 1;
                var totalValorCarteira = quadroPortfolios.Sum(x => x.TotalCarteira);
                // When the grand total is 0 the percentages are not computed, which avoids
                // dividing by zero. PcTotal keeps whatever the query returned.
                if (totalValorCarteira != 0)
                {
                    foreach (var obj in quadroPortfolios)
                    {
                        // For example, totals of 600 and 400 give PcTotal 60 and 40.
                        obj.PcTotal = (obj.TotalCarteira / totalValorCarteira) * 100;
                    }
                }

                // Ids are assigned only after this sort, so Id reflects rank by share: 1 is the
                // largest.
                quadroPortfolios = quadroPortfolios.OrderByDescending(x => x.PcTotal).ToList();

                quadroPortfolios.ForEach(x =>
                {
                    x.Id = count;
                    count++;

                }
                  );
                // Exactly ten rows are returned as they are. With eleven or more, the first nine
                // are kept and the rest are summed into one row.
                if (quadroPortfolios.Count() > 10)
                {
                    var listOrder = new List<QuadroPortfoliosDTO>();

                    listOrder.AddRange((quadroPortfolios.Take(9)).OrderByDescending(x => x.PcTotal));
                    // After the ForEach, count equals n+1. For 12 portfolios, Outros gets Id 13,
                    // and the nine kept rows keep Ids 1 to 9.
                    var objOutros = new QuadroPortfoliosDTO()
                    {
                        Nome = "Outros",
                        PcTotal = quadroPortfolios.Skip(9).Sum(x => x.PcTotal),
                        TotalCarteira = quadroPortfolios.Skip(9).Sum(x => x.TotalCarteira),
                        Id = (count)
                    };
                    listOrder.Add(objOutros);
                    return listOrder;
                }
                else
                {
                    return quadroPortfolios;
                }
            }
        }

        /// <summary>
        /// Maps the portfolio table to Concentracao rows. The percentage gets a "%" suffix and the
        /// value is an N2 string.
        /// </summary>
        public IEnumerable<Concentracao> MountQuadroConcentracaoPortfolios(DateTime data = new DateTime())
        {
            var quadroPortfolios = GetDadosQuadroPortfolio(data);
            return quadroPortfolios.Select(d => new Concentracao
            {
                Id = d.Id,
                Descricao = d.Nome,
                Porcentagem = d.PcTotal.ToString("N2") + '%',
                Valor = d.TotalCarteira.ToString("N2")
            });
        }

        /// <summary>
        /// A null or empty portfolio skips GUID resolution and leaves the id at 0, which selects
        /// the all-portfolio cedente query.
        /// </summary>
        public ActionResult ConsultaQuadroCedente(string portfolio, DateTime data = new DateTime())
        {
            int portfolioId = 0;

            if (!string.IsNullOrEmpty(portfolio))
                portfolioId = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;

            return PartialView("QuadroCedente", GetDadosQuadroCedente(portfolioId, data));
        }

        /// <summary>
        /// For id 0 the data comes from DashBoardNegocio. Otherwise the data comes from the stored
        /// concentration rows with type argument 1. Those rows are remapped so that Descricao
        /// becomes Nome and Ordem becomes Id.
        /// </summary>
        private IEnumerable<QuadroCedentesDTO> GetDadosQuadroCedente(int portfolio = 0, DateTime data = new DateTime())
        {
            if (portfolio == 0)
            {
                return new DashBoardNegocio().ConsultaQuadroCedente(data, portfolio);
            }
            else
            {
                var concentracaoCedentes = portfolio == 0 ? new DashBoardQuadroConcentracaoNegocio().ListarPorData(data, 1).ToList() : new DashBoardQuadroConcentracaoNegocio().ListarPorIdCarteiraData(portfolio, data, 1).ToList();
                // The Select is lazy, so the mapping runs when the view or caller enumerates it.
                // The source list itself has already been materialized.
                return concentracaoCedentes.Select(d => new QuadroCedentesDTO
                {
                    Nome = d.Descricao,
                    Percentual = d.Percentual,
                    Id = d.Ordem,
                    Valor = d.Valor
                });
            }
        }


        /// <summary>
        /// Converts cedente rows to Concentracao, formatting Percentual with N2 and "%" and Valor
        /// with N2.
        /// </summary>
        private IEnumerable<Concentracao> MountQuadroConcentracaoCedente(int portfolio = 0, DateTime data = new DateTime())
        {
            var quadroCedentes = GetDadosQuadroCedente(portfolio, data);
            return quadroCedentes.Select(d => new Concentracao
            {
                Id = d.Id,
                Descricao = d.Nome,
                Porcentagem = d.Percentual.ToString("N2") + '%',
                Valor = d.Valor.ToString("N2")
            });
        }

        /// <summary>
        /// Mirrors ConsultaQuadroCedente: an empty portfolio keeps id 0 and the aggregate query.
        /// </summary>
        public ActionResult ConsultaQuadroSacado(string portfolio, DateTime data = new DateTime())
        {
            int portfolioId = 0;

            if (!string.IsNullOrEmpty(portfolio))
                portfolioId = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;

            return PartialView("QuadroSacado", GetDadosQuadroSacado(portfolioId, data));
        }

        /// <summary>
        /// Same shape as GetDadosQuadroCedente, but the aggregate query receives 9 as an extra
        /// argument and the per-portfolio query uses type argument 2. The rows reuse
        /// QuadroCedentesDTO.
        /// </summary>
        private IEnumerable<QuadroCedentesDTO> GetDadosQuadroSacado(int portfolio = 0, DateTime data = new DateTime())
        {
            if (portfolio == 0)
            {
                return new DashBoardNegocio().ConsultaQuadroSacado(data, portfolio, 9);
            }
            else
            {
                var concentracaoSacados = portfolio == 0 ? new DashBoardQuadroConcentracaoNegocio().ListarPorData(data, 2).ToList() : new DashBoardQuadroConcentracaoNegocio().ListarPorIdCarteiraData(portfolio, data, 2).ToList();
                return concentracaoSacados.Select(d => new QuadroCedentesDTO
                {
                    Nome = d.Descricao,
                    Percentual = d.Percentual,
                    Id = d.Ordem,
                    Valor = d.Valor
                });
            }
        }


        /// <summary>
        /// Converts sacado rows to Concentracao with the same formatting as the cedente version.
        /// </summary>
        private IEnumerable<Concentracao> MountQuadroConcentracaoSacado(int portfolio = 0, DateTime data = new DateTime())
        {
            var quadroSacados = GetDadosQuadroSacado(portfolio, data);
            return quadroSacados.Select(d => new Concentracao
            {
                Id = d.Id,
                Descricao = d.Nome,
                Porcentagem = d.Percentual.ToString("N2") + '%',
                Valor = d.Valor.ToString("N2")
            });
        }

        /// <summary>
        /// Sums patrimony from PAS codes. A child carteira with a positive CodigoPas uses its own
        /// patrimony plus that of its other linked PAS carteiras. A consolidated carteira uses one
        /// combined query over its linked carteiras' codes and their other PAS codes. Any other
        /// carteira, or "0", yields 0.
        /// </summary>
        private decimal CalcularPatrimonioCarteirasPas(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            if (portfolio == "0")
            {
                return 0;
            }
           decimal patrimonio = 0;
            var demaisCarteiraNegocio = new DemaisCarteiraNegocio();
            // portfolio must be a numeric id string here, since it is parsed with int.Parse.
            var carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio)); 

            if (carteira.IsCarteiraFilha() && carteira.CodigoPas > 0)
            {
                var patrimonioOriginal = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteira.CodigoPas.ToString(), dataConsulta, 1);

                // If the child's own patrimony is missing, the method returns 0 at once and does
                // not look at the other PAS carteiras.
                if (patrimonioOriginal == null) return patrimonio;
                // Only positive values count, so a zero or negative result leaves patrimonio at 0
                // rather than going negative.
                if (patrimonioOriginal.Valor > 0)
                {
                    patrimonio = patrimonioOriginal.Valor;
                }

                var listaCarteiraPas = demaisCarteiraNegocio.ListarCarteirasByIdCarteira(carteira.Id);
              
                if (listaCarteiraPas.Any())
                {
                    IEnumerable<string> codigosPas = listaCarteiraPas.Select(x => x.CodigoPas.ToString());
                    var patrimonioLista = new DashBoardNegocio().ConsultaPatrimonioListaCarteiras(codigosPas, dataConsulta);
                    if (patrimonioLista != null && patrimonioLista.Valor > 0)
                    {
                        patrimonio += patrimonioLista.Valor;
                    }

                }


            }
            else if (carteira.IsCarteiraConsolidada())
            {
                List<string> codigos = new List<string>();
                foreach (var item in carteira.CarteirasVinculadas)
                {
                    var pas = demaisCarteiraNegocio.ListarCarteirasByIdCarteira(item.Id);
                    if (pas.Any())
                    {
                        codigos.AddRange(pas.Select(x => x.CodigoPas.ToString()));
                    }
                }
                // Distinct is applied only to the linked carteiras' own codes. The other PAS codes
                // are appended afterwards without de-duplication.
                var lista = carteira.CarteirasVinculadas.Select(x => x.CodigoPas.ToString()).Distinct().ToList();
                if (codigos.Any()) lista.AddRange(codigos);

                // All codes go into a single list query, so the result is one combined value
                // rather than a per-code sum built here.
                var patrimonioVinculadas = new DashBoardNegocio().ConsultaPatrimonioListaCarteiras(lista, dataConsulta);
                if (patrimonioVinculadas == null) return patrimonio;
                if (patrimonioVinculadas.Valor > 0)
                {
                    patrimonio = patrimonioVinculadas.Valor;
                }

            }

            return patrimonio;

        }


        /// <summary>
        /// Returns the opening summary boxes: receivables, receivables not yet due, overdue unpaid,
        /// PDD and patrimony, each as an N2 value plus a percentage rounded to two places.
        /// </summary>
        [HttpPost]
        public JsonResult QuadrosIniciais(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            // After GUID resolution, "0" selects the all-portfolio record. Otherwise the id is
            // parsed for the per-portfolio record.
            DashBoardQuadrosInicias p = portfolio != "0" ? new DashBoardQuadrosIniciasNegocio().ListarPorIdCarteiraData(Int32.Parse(portfolio), dataConsulta) : new DashBoardQuadrosIniciasNegocio().ListarPorData(dataConsulta);

            var patrimonioPAS = CalcularPatrimonioCarteirasPas(portfolio, dataConsulta);
            // When no PAS patrimony was found, the fallback is the sum of ValorAtual over the
            // carteira's Anbima assets of kind "Patrimonio".
            if (patrimonioPAS == 0)
                patrimonioPAS += ObtemAtivosCarteiraAnbima(Convert.ToInt32(portfolio), dataConsulta, "Patrimonio").ToList()
                        .Sum(x => Convert.ToDecimal(x.ValorAtual));

            // The default instance is what gets serialized if building the summary throws.
            QuadroResumoInicial resumoInicial = new QuadroResumoInicial();
            try
            {
                // The not-yet-due figures are derived by subtraction. For example, receivables of
                // 1000 (50%) with 200 (10%) overdue give 800 and 40%.
                resumoInicial = new QuadroResumoInicial()
                {
                    ValorDireitosCreditorios = p.DireitosCreditorios,
                    PercDireitosCreditorios = p.PercentualDireitosCreditorios,
                    ValorDireitosCreditoriosVencer = p.DireitosCreditorios - p.VencidosNaoPagos,
                    PercDireitosCreditoriosVencer = p.PercentualDireitosCreditorios - p.PercentualVencidosNaoPagos,

                    ValorVencidosNaoPagos = p.VencidosNaoPagos,
                    PercVencidosNaoPagos = p.PercentualVencidosNaoPagos,
                    ValorPdd = p.Pdd,
                    PercPdd = p.PercentualPdd,

                };



                // If both PAS and Anbima patrimony are 0, the receivables value stands in as the
                // patrimony shown.
                resumoInicial.ValorPatrimonio = patrimonioPAS == 0 ? resumoInicial.ValorDireitosCreditorios : patrimonioPAS;

            }
            catch (Exception ex)
            {
                // The exception is recorded as a model error rather than rethrown, so the client
                // still receives JSON. In that case the fields show the values already set, and
                // the errors list carries the message.
                AddModelError(ex.Message, ex);
            };

            return Json(new
            {
                direitosCreditorios = resumoInicial.ValorDireitosCreditorios.ToString("N2"),
                percDireitosCreditorios = Math.Round(resumoInicial.PercDireitosCreditorios, 2),
                direitosCreditoriosVencer = resumoInicial.ValorDireitosCreditoriosVencer.ToString("N2"),
                percDireitosCreditoriosVencer = Math.Round(resumoInicial.PercDireitosCreditoriosVencer, 2),
                vencidosNaoPagos = resumoInicial.ValorVencidosNaoPagos.ToString("N2"),
                percVencidosNaoPagos = Math.Round(resumoInicial.PercVencidosNaoPagos, 2),
                pdd = resumoInicial.ValorPdd.ToString("N2"),

                perPdd = Math.Round(resumoInicial.PercPdd, 2),
                patrimonio = resumoInicial.ValorPatrimonio.ToString("N2"),
                errors = GetModelErrors()
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the same boxes for the general view, computing the not-yet-due share locally
        /// rather than reading it from the source.
        /// </summary>
        [HttpPost]
        public JsonResult QuadrosIniciaisGeral()
        {
            var p = DadosQuadrosIniciaisGeral();
            var valorVencidosVencer = p.ValorDireitosCreditorios - p.ValorVencidosNaoPagos;
            // Replacing a zero divisor with 1 prevents a division by zero. In that case the
            // percentage equals the difference times 100. With 1000 receivables and 200 overdue it
            // gives 800*100/1000 = 80.00.
            var valorDireitosCreditorios = p.ValorDireitosCreditorios != 0 ? p.ValorDireitosCreditorios : 1;
            return Json(new
            {
                direitosCreditorios = p.ValorDireitosCreditorios.ToString("N2"),
                percDireitosCreditorios = Math.Round(p.PercDireitosCreditorios, 2),
                vencidosNaoPagos = p.ValorVencidosNaoPagos.ToString("N2"),
                percVencidosNaoPagos = Math.Round(p.PercVencidosNaoPagos, 2),
                pdd = p.ValorPdd.ToString("N2"),
                percPdd = Math.Round(p.PercPdd, 2),
                percDireitosCreditoriosVencer = Math.Round((valorVencidosVencer * 100) / valorDireitosCreditorios, 2),
                direitosCreditoriosVencer = (p.ValorDireitosCreditorios - p.ValorVencidosNaoPagos).ToString("N2"),
                errors = GetModelErrors()
            }, JsonRequestBehavior.AllowGet);
        }

    }

}
