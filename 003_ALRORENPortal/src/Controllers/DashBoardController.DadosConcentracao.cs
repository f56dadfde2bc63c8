/*
 * Builds the dashboard's concentration, liquidity and title-type data for one date, either across
 * all portfolios or for one portfolio. An action first turns the incoming portfolio key into the
 * integer id through CarteiraNegocio. It then queries a business class for that date and, where
 * the code recomputes them, derives each row's percentage from its value over the summed total.
 * Ranked lists are cut to a fixed head, and the tail is folded into an "Outros" entry before being
 * returned as JSON or a partial view.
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
        /// Turns each 12-month row into a DadosGraficosEvolucao, reusing the month label as the
        /// description of all three series (rights, PDD, overdue) so the chart shares one axis.
        /// </summary>
        private IEnumerable<DadosGraficosEvolucao> MountDadosGrafico12MesesReport(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            IEnumerable<Grafico12MesesVM> lista = ConsultaGrafico12Meses(portfolio, dataConsulta);

            // Select is deferred: the mapping runs only when the caller enumerates the result, and
            // runs again on every enumeration.
            IEnumerable<DadosGraficosEvolucao> listaVM = lista.Select(item => new DadosGraficosEvolucao()
            {
                Patrimonio = item.Patrimonio,
                DescricaoDireitos = item.Mes,
                DescricaoPDD = item.Mes,
                DescricaoVencidos = item.Mes,
                ValorDireitos = item.Creditorios,
                ValorPDD = item.Pdd,
                ValorVencidos = item.Vencidos
            });

            return listaVM;
        }

        /// <summary>
        /// The incoming portfolio is resolved by CarteiraNegocio.ConsultaCarteiraPorGuidCompleto
        /// and replaced by its integer Id as text, which is the form ConsultaDadosLiquidezFuturo
        /// parses.
        /// </summary>
        public ActionResult ConsultaLiquidezFuturo(string portfolio = "", DateTime dataConsulta = new DateTime())
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            var retorno = this.ConsultaDadosLiquidezFuturo(dataConsulta, portfolio);
            return PartialView("QuadroLiquidezFuturo", retorno);
        }

        /// <summary>
        /// Returns future-liquidity buckets; an empty string or "0" means all portfolios, any other
        /// value must parse as an integer portfolio id.
        /// </summary>
        public List<DadosLiquidezFuturo> ConsultaDadosLiquidezFuturo(DateTime dataConsulta, string portfolio = "")
        {
            // The same two sentinel values are tested again below, so the query and the
            // aggregation branch always agree.
            var dados = (portfolio != "" && portfolio != "0") ? new DashBoardLiquidezFuturoNegocio().ListarPorIdCarteiraData(int.Parse(portfolio), dataConsulta) : new DashBoardLiquidezFuturoNegocio().ListarPorData(dataConsulta);
            // Across portfolios, the same bucket appears once per portfolio, so rows are merged by
            // the (Descricao, Ordem) pair before percentages are computed.
            if (portfolio == "" || portfolio == "0")
            {
                var agrupado = dados.GroupBy(d => new { d.Descricao, d.Ordem });
                // Percentual is the group's sum over the grand total of every row; for groups
                // summing 30 and 70 the results are 30 and 70. The grand total is recomputed
                // inside the lambda for each group.
                var retorno = agrupado.Select(d => new DadosLiquidezFuturo
                {
                    Descricao = d.Key.Descricao,
                    Percentual = d.Sum(x => x.Valor) / dados.Sum(x => x.Valor) * 100,
                    Ordem = d.Key.Ordem,
                    Valor = d.Sum(x => x.Valor)
                });

                return retorno.ToList();
            }
            else
            {
                // For a single portfolio the stored Percentual is passed through unchanged instead
                // of being recomputed.
                var retorno = dados.Select(d => new DadosLiquidezFuturo()
                {
                    Descricao = d.Descricao,
                    Percentual = d.Percentual,
                    Ordem = d.Ordem,
                    Valor = d.Valor
                });
                return retorno.ToList();
            }
        }

        /// <summary>
        /// Returns the portfolio panel as JSON: visible portfolios, each one's share of the summed
        /// TotalCarteira, and the head/tail split for the chart.
        /// </summary>
        public JsonResult ConsultaDadosPortfolios(DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio negocio = new DashBoardNegocio())
            {
                List<QuadroPortfoliosDTO> lista = new List<QuadroPortfoliosDTO>();

                // When UsuarioSat returns false, the list is limited to portfolios that are both
                // linked to the current user and present in ControleExportacaoPosicao.
                if (!this.UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(this.GetUsuario().Id);
                    var carteirasGerencaveis = new ControleExportacaoPosicaoNegocio().ConsultaTodos().Select(a => a.IdCarteira);
                    // Distinct removes repeated portfolio ids, because ControleExportacaoPosicao
                    // can hold several rows per portfolio.
                    var carteirasDistintas = carteirasGerencaveis.Distinct();
                    var carteirasFiltradas = carteirasDistintas.Where(x => carteirasLiberadas.Contains(x)).ToList();

                    lista = negocio.ConsultaQuadroPortfolios(dataConsulta).Where(a => carteirasFiltradas.Contains(a.IdCarteira)).ToList();
                }
                else
                    lista = negocio.ConsultaQuadroPortfolios(dataConsulta).ToList();

                // The total is taken after filtering, so shares are relative to what this user can
                // see, not to every portfolio.
                var totalCarteira = lista.Sum(x => x.TotalCarteira);

                // With a zero total the division is skipped, and PcTotal keeps whatever value the
                // query returned.
                if (totalCarteira != 0)
                {
                    foreach (var item in lista)
                    {

                        item.PcTotal = ((item.TotalCarteira / totalCarteira) * 100);
                    }
                }

                // Ten or fewer portfolios are all listed; PcOutros then carries the sum of every
                // share, which is 100 when the total is nonzero.
                if (lista.Count() <= 10)
                {
                    return Json(new
                    {
                        ListaPortfolios = lista,
                        PcOutros = lista.Sum(x => x.PcTotal),
                        TotalOutros = 0
                    },
                    JsonRequestBehavior.AllowGet);
                }
                else
                {
                    // The first ten are taken in the order ConsultaQuadroPortfolios returned them;
                    // no sort happens here, so the ranking depends on that query.
                    List<QuadroPortfoliosDTO> listaTop10 = new List<QuadroPortfoliosDTO>();

                    listaTop10.AddRange(lista.Take(10));

                    // The remainder is summed into one "Outros" entry. PcOutros carries the listed
                    // ten's share, so PcOutros plus the Outros PcTotal gives the whole.
                    var listaOutros = new QuadroPortfoliosDTO
                    {
                        Nome = "Outros",
                        PcTotal = lista.Skip(10).Sum(x => x.PcTotal),
                        TotalCarteira = lista.Skip(10).Sum(x => x.TotalCarteira)
                    };


                    return Json(new
                    {
                        ListaPortfolios = listaTop10,
                        PcOutros = listaTop10.Sum(x => x.PcTotal),
                        TotalOutros = listaOutros
                    },
                    JsonRequestBehavior.AllowGet);
                }
            }
        }

        /// <summary>
        /// Returns the cedente concentration panel; a null or empty portfolio leaves intPortfolio
        /// at 0, which selects the all-portfolios query.
        /// </summary>
        public JsonResult ConsultaDadosCedente(string portfolio, DateTime dataConsulta = new DateTime())
        {
            int intPortfolio = 0;
            if (!string.IsNullOrEmpty(portfolio))
                intPortfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;

            using (DashBoardNegocio negocio = new DashBoardNegocio())
            {
                // The all-portfolios path reads from DashBoardNegocio, while the single-portfolio
                // path below reads from DashBoardQuadroConcentracaoNegocio.
                if (intPortfolio == 0)
                {
                    var lista = negocio.ConsultaQuadroCedente(dataConsulta, intPortfolio);
                    var total = lista.Sum(x => x.Valor);
                    // Percentages are recomputed from Valor in place; with a zero total they stay
                    // as the query set them.
                    if (total != 0)
                    {
                        foreach (var item in lista)
                        {
                            item.Percentual = ((item.Valor / total) * 100);
                        }
                    }

                    // The chart shows at most nine named entries plus "Outros"; nine or fewer are
                    // returned whole with no tail.
                    if (lista.Count() <= 9)
                    {
                        return Json(new
                        {
                            ListaCedentes = lista,
                            PcOutros = lista.Sum(x => x.Percentual),
                            TotalOutros = 0
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        List<QuadroCedentesDTO> listaTop9 = new List<QuadroCedentesDTO>();

                        listaTop9.AddRange(lista.Take(9));

                        // Outros percentage is 100 minus the head's share, not the tail's own sum;
                        // if the top nine make 85, Outros gets 15. This matches the tail sum only
                        // when the total was nonzero.
                        var listaOutros = new QuadroCedentesDTO
                        {
                            Nome = "Outros",
                            Percentual = 100 - listaTop9.Sum(x => x.Percentual),
                            Valor = lista.Skip(9).Sum(x => x.Valor)
                        };

                        return Json(new
                        {
                            ListaCedentes = listaTop9,
                            PcOutros = listaTop9.Sum(x => x.Percentual),
                            TotalOutros = listaOutros
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    // This branch runs only with a nonzero intPortfolio, so the ternary always
                    // takes ListarPorIdCarteiraData; this method passes 1 as the last argument,
                    // where the sacado method passes 2.
                    var resultado = (intPortfolio == 0)
                        ? new DashBoardQuadroConcentracaoNegocio().ListarPorData(dataConsulta, 1)
                        : new DashBoardQuadroConcentracaoNegocio().ListarPorIdCarteiraData(intPortfolio, dataConsulta, 1);


                    // ToList is needed: the loop below edits Percentual in place, and a deferred
                    // Select would rebuild fresh objects on every enumeration and lose those
                    // edits.
                    IEnumerable<QuadroCedentesDTO> listaOrdenada = resultado.Select(d => new QuadroCedentesDTO
                    {
                        Nome = d.Descricao,
                        Percentual = d.Percentual,
                        Id = d.Ordem,
                        Valor = d.Valor
                    }).ToList();

                    // The stored Percentual copied above is overwritten by the value share
                    // whenever the total is nonzero.
                    var total = listaOrdenada.Sum(x => x.Valor);
                    if (total != 0)
                    {
                        foreach (var item in listaOrdenada)
                        {
                            item.Percentual = ((item.Valor / total) * 100);
                        }
                    }

                    if (listaOrdenada.Count() <= 9)
                    {
                        return Json(new
                        {
                            ListaCedentes = listaOrdenada,
                            PcOutros = listaOrdenada.Sum(x => x.Percentual),
                            TotalOutros = 0
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        List<QuadroCedentesDTO> listaTop9 = new List<QuadroCedentesDTO>();

                        // As in the all-portfolios path, the head is the first nine in the
                        // returned order; Ordem was copied into Id but is not used to sort.
                        listaTop9.AddRange(listaOrdenada.Take(9));

                        var listaOutros = new QuadroCedentesDTO
                        {
                            Nome = "Outros",
                            Percentual = 100 - listaTop9.Sum(x => x.Percentual),
                            Valor = listaOrdenada.Skip(9).Sum(x => x.Valor)
                        };

                        return Json(new
                        {
                            ListaCedentes = listaTop9,
                            PcOutros = listaTop9.Sum(x => x.Percentual),
                            TotalOutros = listaOutros
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                }
            }
        }

        /// <summary>
        /// Same structure as ConsultaDadosCedente but for sacados; the JSON keys stay
        /// ListaCedentes, PcOutros and TotalOutros, so the client reads both panels the same way.
        /// </summary>
        public JsonResult ConsultaDadosSacado(string portfolio, DateTime dataConsulta = new DateTime())
        {
            int intPortfolio = 0;
            if (!string.IsNullOrEmpty(portfolio))
                intPortfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;

            using (DashBoardNegocio negocio = new DashBoardNegocio())
            {
                if (intPortfolio == 0)
                {
                    // This call passes 9 as its third argument; the count check and Take(9) below
                    // still apply to whatever comes back.
                    var lista = negocio.ConsultaQuadroSacado(dataConsulta, intPortfolio, 9);
                    var total = lista.Sum(x => x.Valor);
                    if (total != 0)
                    {
                        foreach (var item in lista)
                        {
                            item.Percentual = ((item.Valor / total) * 100);
                        }
                    }

                    if (lista.Count() <= 9)
                    {
                        return Json(new
                        {
                            ListaCedentes = lista,
                            PcOutros = lista.Sum(x => x.Percentual),
                            TotalOutros = 0
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        List<QuadroCedentesDTO> listaTop9 = new List<QuadroCedentesDTO>();

                        listaTop9.AddRange(lista.Take(9));

                        var listaOutros = new QuadroCedentesDTO
                        {
                            Nome = "Outros",
                            Percentual = 100 - listaTop9.Sum(x => x.Percentual),
                            Valor = lista.Skip(9).Sum(x => x.Valor)
                        };

                        return Json(new
                        {
                            ListaCedentes = listaTop9,
                            PcOutros = listaTop9.Sum(x => x.Percentual),
                            TotalOutros = listaOutros
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    // As in the cedente method, intPortfolio is nonzero here, so only
                    // ListarPorIdCarteiraData runs, this time with 2 as the last argument.
                    var resultado = (intPortfolio == 0)
                        ? new DashBoardQuadroConcentracaoNegocio().ListarPorData(dataConsulta, 2)
                        : new DashBoardQuadroConcentracaoNegocio().ListarPorIdCarteiraData(intPortfolio, dataConsulta, 2);


                    // Materialised with ToList so the in-place percentage updates below persist
                    // into the JSON.
                    IEnumerable<QuadroCedentesDTO> listaOrdenada = resultado.Select(d => new QuadroCedentesDTO
                    {
                        Nome = d.Descricao,
                        Percentual = d.Percentual,
                        Id = d.Ordem,
                        Valor = d.Valor
                    }).ToList();

                    var total = listaOrdenada.Sum(x => x.Valor);
                    if (total != 0)
                    {
                        foreach (var item in listaOrdenada)
                        {
                            item.Percentual = ((item.Valor / total) * 100);
                        }
                    }

                    if (listaOrdenada.Count() <= 9)
                    {
                        return Json(new
                        {
                            ListaCedentes = listaOrdenada,
                            PcOutros = listaOrdenada.Sum(x => x.Percentual),
                            TotalOutros = 0
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        List<QuadroCedentesDTO> listaTop9 = new List<QuadroCedentesDTO>();

                        listaTop9.AddRange(listaOrdenada.Take(9));

                        // Outros percentage is again 100 minus the head's share; with a zero total
                        // it is 100 minus the unmodified stored percentages.
                        var listaOutros = new QuadroCedentesDTO
                        {
                            Nome = "Outros",
                            Percentual = 100 - listaTop9.Sum(x => x.Percentual),
                            Valor = listaOrdenada.Skip(9).Sum(x => x.Valor)
                        };

                        return Json(new
                        {
                            ListaCedentes = listaTop9,
                            PcOutros = listaTop9.Sum(x => x.Percentual),
                            TotalOutros = listaOutros
                        },
                        JsonRequestBehavior.AllowGet);
                    }
                }
            }
        }

        /// <summary>
        /// Returns present value per title type: rows are grouped by Titulo, summed, and given a
        /// share of the overall total.
        /// </summary>
        public JsonResult ConsultaValorPresentePorTitulo(string portfolio, DateTime dataConsulta = new DateTime())
        {
            int intPortfolio = 0;
            if (!string.IsNullOrEmpty(portfolio))
                intPortfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;

            using (DashBoardGraficoTipoTituloNegocio negocio = new DashBoardGraficoTipoTituloNegocio())
            {
                var resultado = (intPortfolio == 0)
                    ? negocio.ListarPorData(dataConsulta)
                    : negocio.ListarPorIdCarteiraData(intPortfolio, dataConsulta);

                // No rows returns the empty query result under the same JSON key, so the client
                // always finds Graficotitulos.
                if (!resultado.Any())
                    return Json(new { Graficotitulos = resultado }, JsonRequestBehavior.AllowGet);

                var listatitulos = new List<GraficoTitulosDTO>();

                var total = resultado.Sum(x => x.Valor);

                // Grouping merges rows of one title from different portfolios or dates into one
                // entry; for values 40 and 60 of one title out of 200 in all, it gets Valor 100
                // and Percentual 50.
                foreach (var item in resultado.GroupBy(x => x.Titulo))
                {
                    listatitulos.Add(new GraficoTitulosDTO
                    {
                        Titulo = item.Key,
                        Valor = item.Sum(x => x.Valor),
                        Percentual = total == 0 ? 0 : (item.Sum(x => x.Valor) / total) * 100
                    });
                }

                return Json(new { Graficotitulos = listatitulos }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Builds pie data for title types, where Valor holds a percentage rounded to two decimals
        /// and small slices are merged.
        /// </summary>
        private List<DadosGraficos> MountDadosTItulosGrafico(int portfolio = 0, DateTime dataConsulta = new DateTime())
        {
            using (DashBoardGraficoTipoTituloNegocio negocio = new DashBoardGraficoTipoTituloNegocio())
            {
                var resultado = portfolio == 0 ? negocio.ListarPorData(dataConsulta) : negocio.ListarPorIdCarteiraData(portfolio, dataConsulta);

                // Returns an empty list, not null, when there is no data, so callers can enumerate
                // it directly.
                if (!resultado.Any())
                    return new List<DadosGraficos>();

                decimal total = resultado.Sum(x => x.Valor);
                List<DadosGraficos> graficos = new List<DadosGraficos>();
                // The threshold is in percentage points; groups under 5 percent are folded into
                // "Outros".
                decimal limite = 5;

                // Rounding happens per group before the split, so the threshold compares rounded
                // values, and Outros sums already rounded shares.
                var lista = resultado.GroupBy(x => x.Titulo)
                    .Select(g => new DadosGraficos
                    {
                        Descricao = g.Key,
                        Valor = total == 0 ? 0 : Math.Round(g.Sum(x => x.Valor) / total * 100, 2)
                    }).ToList();

                // The comparison uses >=, so a group at exactly 5.00 keeps its own slice.
                var valoresAcimaLimite = lista.Where(g => g.Valor >= limite).ToList();

                var valoresAbaixoDoLimite = lista.Where(g => g.Valor < limite).ToList();

                graficos.AddRange(valoresAcimaLimite);

                // Outros is added only when at least one group fell below the limit; for shares
                // 60, 36, 3 and 1 the result is 60, 36 and Outros 4.
                if (valoresAbaixoDoLimite.Any())
                {
                    graficos.Add(new DadosGraficos
                    {
                        Descricao = "Outros",
                        Valor = valoresAbaixoDoLimite.Sum(x => x.Valor)
                    });
                }

                return graficos;
            }
        }
    }
}
