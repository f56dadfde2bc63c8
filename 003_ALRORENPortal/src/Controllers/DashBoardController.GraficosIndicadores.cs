/*
 * Builds the dashboard's concentration and limit figures for a portfolio, plus an action that
 * reprocesses its dashboard data. The concentration methods turn query rows into percentage shares
 * and split them into the first nine (or ten) rows against the rest, either as two chart slices or
 * as a "%" string. The indicator methods take a patrimony base, apply a percentage from the
 * portfolio's latest monitoring period, and compare the current credit rights or PDD against it.
 * ConsultaPatrimonio, ConsultaValor and ConsultaValorPDD feed those indicators. No state is
 * shared: each method creates its own business objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix;
using ALROREN.Portal.Models;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        #region Grafico Quadro Concentracao Portfolio/Cedentes/Sacado

        /// <summary>
        /// Returns two slices of the cedente concentration in percent with two decimals: "1" is the
        /// share of the first nine rows and "2" is the rest. The portfolio id and date are passed
        /// to the query unchanged, including 0 and the default date.
        /// </summary>
        private List<DadosGraficos> MountDadosCedenteGrafico(int portfolio = 0, DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio objDashBoardNegocio = new DashBoardNegocio())
            {
                var retorno = objDashBoardNegocio.ConsultaQuadroCedente(dataConsulta, portfolio);

                // Percentages are recomputed as Valor over the total of all rows. For example,
                // values 50, 30 and 20 give 50, 30 and 20. When the total is 0 the loop is
                // skipped, which avoids division by zero, and each row keeps the Percentual the
                // query returned.
                var valorTotal = retorno.Sum(x => x.Valor);

                if (valorTotal != 0)
                {
                    foreach (var item in retorno)
                    {
                        item.Percentual = (item.Valor / valorTotal) * 100;
                    }
                }

                // With nine rows or fewer, every row goes into slice 1 and slice 2 is 0. A nonzero
                // total therefore gives about 100 for slice 1.
                if (retorno.Count() <= 9)
                {
                    return new List<DadosGraficos>
                    {
                        new DadosGraficos
                        {
                            Descricao = "1",
                            Valor = Math.Round(retorno.Sum(x => x.Percentual),2)
                        },
                        new DadosGraficos
                        {
                            Descricao = "2",
                            Valor = 0
                        }
                    };
                }

                // Take(9) takes the first nine rows in the order the query returned them. Slice 2
                // is 100 minus their unrounded sum. For example, twelve rows whose first nine sum
                // to 85.4321 give 14.5679, shown as 14.57.
                var noveMaiores = new List<QuadroCedentesDTO>();
                noveMaiores.AddRange(retorno.Take(9));
                var outros = new QuadroCedentesDTO { Nome = "Outros", Percentual = 100 - noveMaiores.Sum(x => x.Percentual), Valor = retorno.Skip(9).Sum(x => x.Valor) };
                return new List<DadosGraficos>
                {
                    new DadosGraficos
                    {
                        // Each row is rounded to two places before summing, while slice 2 uses
                        // unrounded values. Because of this, the two slices can miss 100 by a few
                        // hundredths.
                        Descricao = "1",
                        Valor = Math.Round(noveMaiores.Sum(x => Math.Round(x.Percentual,2)), 2)
                    },
                    new DadosGraficos
                    {
                        Descricao = "2",
                        Valor = Math.Round(outros.Percentual,2)
                    }
                };

            }
        }

        /// <summary>
        /// Builds the same two-slice split for sacado rows, with 9 passed as the query's third
        /// argument. Here slice 1 sums the unrounded percentages and rounds once at the end.
        /// </summary>
        private List<DadosGraficos> MountDadosSacadoGrafico(int portfolio = 0, DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio objDashBoardNegocio = new DashBoardNegocio())
            {
                var retorno = objDashBoardNegocio.ConsultaQuadroSacado(dataConsulta, portfolio, 9);

                var valorTotal = retorno.Sum(x => x.Valor);

                if(valorTotal != 0)
                {
                    foreach (var item in retorno)
                    {
                        item.Percentual = (item.Valor / valorTotal) * 100;
                    }
                }
                             

                if (retorno.Count() <= 9)
                {
                    return new List<DadosGraficos>
                    {
                        new DadosGraficos
                        {
                            Descricao = "1",
                            Valor = Math.Round(retorno.Sum(x => x.Percentual),2)
                        },
                        new DadosGraficos
                        {
                            Descricao = "2",
                            Valor = 0
                        }
                    };
                }

                var noveMaiores = new List<QuadroCedentesDTO>();
                noveMaiores.AddRange(retorno.Take(9));
                var outros = new QuadroCedentesDTO { Nome = "Outros", Percentual = 100 - noveMaiores.Sum(x => x.Percentual), Valor = retorno.Skip(9).Sum(x => x.Valor) };
                return new List<DadosGraficos>
                {
                    new DadosGraficos
                    {
                        Descricao = "1",
                        Valor = Math.Round(noveMaiores.Sum(x => x.Percentual), 2)
                    },
                    new DadosGraficos
                    {
                        Descricao = "2",
                        Valor = Math.Round(outros.Percentual,2)
                    }
                };

            }
        }

        /// <summary>
        /// Portfolio concentration by TotalCarteira, stored in PcTotal. ToList materializes the
        /// rows, so the PcTotal values written in the loop sit on the same objects that are summed
        /// below. A deferred sequence could yield fresh objects on each pass.
        /// </summary>
        private List<DadosGraficos> MountDadosPortfolioGrafico(DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio objDashBoardNegocio = new DashBoardNegocio())
            {
                var retorno = GetDadosQuadroPortfolio(dataConsulta).ToList();

                var valorTotal = retorno.Sum(x => x.TotalCarteira);

                if (valorTotal != 0)
                {
                    foreach (var item in retorno)
                    {
                        item.PcTotal = (item.TotalCarteira / valorTotal) * 100;
                    }
                }

                if (retorno.Count() <= 9)
                {
                    return new List<DadosGraficos>
                    {
                        new DadosGraficos
                        {
                            Descricao = "1",
                            Valor = Math.Round(retorno.Sum(x => x.PcTotal),2)
                        },
                        new DadosGraficos
                        {
                            Descricao = "2",
                            Valor = 0
                        }
                    };
                }

                var noveMaiores = new List<QuadroPortfoliosDTO>();
                noveMaiores.AddRange(retorno.Take(9));
                // The remainder is held in a QuadroCedentesDTO only to carry its percentage: 100
                // minus the first nine PcTotal values.
                var outros = new QuadroCedentesDTO { Nome = "Outros", Percentual = 100 - noveMaiores.Sum(x => x.PcTotal), Valor = retorno.Skip(9).Sum(x => x.TotalCarteira) };
                return new List<DadosGraficos>
                {
                    new DadosGraficos
                    {
                        Descricao = "1",
                        Valor = Math.Round(noveMaiores.Sum(x => x.PcTotal), 2)
                    },
                    new DadosGraficos
                    {
                        Descricao = "2",
                        Valor = Math.Round(outros.Percentual,2)
                    }
                };

            }
        }

        /// <summary>
        /// Returns the share of the first ten portfolios as text such as "73.25%". The cut is at
        /// ten here, while the cedente and sacado versions cut at nine. Decimal ToString uses the
        /// current culture, so the separator may be a comma.
        /// </summary>
        private String PercentualMaioresPortfoliosGrafico(DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio objDashBoardNegocio = new DashBoardNegocio())
            {
                var retorno = objDashBoardNegocio.ConsultaQuadroPortfolios(dataConsulta);

                var valorTotal = retorno.Sum(x => x.TotalCarteira);

                if (valorTotal != 0)
                {
                    foreach (var item in retorno)
                    {
                        item.PcTotal = (item.TotalCarteira / valorTotal) * 100;
                    }
                }

                // With ten rows or fewer, every row is counted. A nonzero total then gives about
                // 100%.
                if (retorno.Count() <= 10)
                {
                    var resultado = Math.Round(retorno.Sum(x => x.PcTotal), 2);
                    return resultado.ToString() + "%";
                }

                var dezMaiores = new List<QuadroPortfoliosDTO>();
                dezMaiores.AddRange(retorno.Take(10));
                var percentualMaiores = Math.Round(dezMaiores.Sum(x => x.PcTotal), 2);
                return percentualMaiores.ToString() + "%";
            }
        }

        /// <summary>
        /// Text form of slice 1 from MountDadosCedenteGrafico. It uses the same query and the same
        /// per-row rounding, so both give the same number.
        /// </summary>
        private String PercentualMaioresCedentesGrafico(int portfolio = 0, DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio objDashBoardNegocio = new DashBoardNegocio())
            {
                var retorno = objDashBoardNegocio.ConsultaQuadroCedente(dataConsulta, portfolio);
                
                var valorTotal = retorno.Sum(x => x.Valor);
                if (valorTotal != 0)
                {
                    foreach (var item in retorno)
                    {
                        item.Percentual = (item.Valor / valorTotal) * 100;
                    }
                }

                if (retorno.Count() <= 9)
                {
                    var resultado = Math.Round(retorno.Sum(x => x.Percentual),2);
                    return resultado.ToString() + "%";
                }

                var noveMaiores = new List<QuadroCedentesDTO>();
                noveMaiores.AddRange(retorno.Take(9));
                var percentualMaiores = Math.Round(noveMaiores.Sum(x => Math.Round(x.Percentual,2)), 2);
                return percentualMaiores.ToString() + "%";                
            }
        }

        /// <summary>
        /// Text form built on the same sacado query as MountDadosSacadoGrafico. This version rounds
        /// each row before summing, while the chart rounds once, so the two can differ by a few
        /// hundredths.
        /// </summary>
        private String PercentualMaioresSacadoGrafico(int portfolio = 0, DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio objDashBoardNegocio = new DashBoardNegocio())
            {
                var retorno = objDashBoardNegocio.ConsultaQuadroSacado(dataConsulta, portfolio, 9);

                var valorTotal = retorno.Sum(x => x.Valor);

                if (valorTotal != 0)
                {
                    foreach (var item in retorno)
                    {
                        item.Percentual = (item.Valor / valorTotal) * 100;
                    }
                }       

                if (retorno.Count() <= 9)
                {
                    var resultado = Math.Round(retorno.Sum(x => x.Percentual), 2);
                    return resultado.ToString() + "%";
                }

                var noveMaiores = new List<QuadroCedentesDTO>();
                noveMaiores.AddRange(retorno.Take(9));
                var percentualMaiores = Math.Round(noveMaiores.Sum(x => Math.Round(x.Percentual,2)), 2);
                return percentualMaiores.ToString() + "%";
            }
        }

        #endregion
         
        #region Indicadores

        /// <summary>
        /// Returns the patrimony of a portfolio on a date. For one portfolio, a positive PAS value
        /// (looked up when CodigoPas &gt; 0) wins; otherwise the value comes from
        /// ConsultaCreditorio. For portfolio 0 the carteira stays an empty CarteiraModel and the
        /// single-portfolio path is used.
        /// </summary>
        private decimal ConsultaPatrimonio(int portfolio, DateTime dataConsulta)
        {
            var carteira = new CarteiraModel();
            bool isCarteiraFilha = true;

            if (portfolio != 0)
            {
                carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                // The flag starts true, so the single-portfolio branch runs for child portfolios
                // and for portfolio 0. A portfolio that is not a child is summed over its linked
                // portfolios.
                isCarteiraFilha = carteira.IsCarteiraFilha();
            }

            if (isCarteiraFilha)
            {
                // Looks up the month's processing date, passing the id as text; portfolio 0 passes
                // "0". Every later lookup in this branch uses this date instead of dataConsulta.
                var dataConsultaPatrimonio = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(dataConsulta, portfolio.ToString());

                // A processing date later than the requested date is capped. For example, with a
                // query for the 15th and a last processing day of the 30th, the 15th is used.
                if (dataConsultaPatrimonio != null && dataConsultaPatrimonio > dataConsulta) dataConsultaPatrimonio = dataConsulta;
                // If no processing day was found for the month, the patrimony is 0.
                if (dataConsultaPatrimonio == null) return 0;

                if (carteira != null)
                {
                    if (carteira.CodigoPas > 0)
                    {
                        var resultPAS = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteira.CodigoPas.ToString(), dataConsultaPatrimonio.Value, 1);

                        if (resultPAS != null)
                        {
                            if (resultPAS.Valor > 0)
                            {
                                return resultPAS.Valor;
                            }
                        }

                    }
                }
                
                // Fallback used when there is no PAS code, no PAS result, or a PAS value that is
                // zero or negative.
                return new DashBoardNegocio().ConsultaCreditorio(portfolio.ToString(), dataConsultaPatrimonio.Value).Valor;
            }
            else
            {
                // Sums the linked portfolios. Each adds either its positive PAS value or its
                // ConsultaCreditorio value, never both; achouPatrimonioPAS tracks which one was
                // used. For example, A with PAS 300 and B with PAS 0 and creditório 200 give 500.
                decimal totalCarteiras = 0;

                foreach (var item in carteira.CarteirasVinculadas)
                {
                    var achouPatrimonioPAS = false;

                    var dataConsultaPatrimonio = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(dataConsulta, item.Id.ToString());

                    if (dataConsultaPatrimonio != null && dataConsultaPatrimonio > dataConsulta) dataConsultaPatrimonio = dataConsulta;
                    // A linked portfolio with no processing date for the month adds nothing to the
                    // total.
                    if (dataConsultaPatrimonio == null) continue;

                    if (carteira != null)
                    {
                        // The guard and the lookup both use each linked portfolio's own CodigoPas.
                        if (item.CodigoPas > 0)
                        {
                            var resultPAS = new DashBoardNegocio().ConsultaPatrimonioCarteira(item.CodigoPas.ToString(), dataConsultaPatrimonio.Value, 1);
                            if (resultPAS != null)
                            {
                                if (resultPAS.Valor > 0)
                                {
                                    totalCarteiras += resultPAS.Valor;
                                    achouPatrimonioPAS = true;
                                }
                            }
                        }
                    }

                    if (!achouPatrimonioPAS)
                    {
                        totalCarteiras += new DashBoardNegocio().ConsultaCreditorio(item.Id.ToString(), dataConsultaPatrimonio.Value).Valor;
                    }                       

                }
                return totalCarteiras;
            }
        }

        /// <summary>
        /// Returns the current credit-rights amount from the initial-panels data for the exact
        /// date, or 0 for portfolio 0. A child portfolio reads its own row, and an exception there
        /// propagates to the caller. A parent sums its linked portfolios.
        /// </summary>
        private decimal ConsultaValor(int portfolio, DateTime dataConsulta)
        {
            if (portfolio == 0) return 0;

            var carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);

            if (carteira.IsCarteiraFilha())
            {
                using (DashBoardQuadrosIniciasNegocio objDashBoardQuadrosIniciasNegocio = new DashBoardQuadrosIniciasNegocio())
                {
                    DashBoardQuadrosInicias retorno = objDashBoardQuadrosIniciasNegocio.ListarPorIdCarteiraData(portfolio, dataConsulta);
                    return retorno.DireitosCreditorios;
                }
            }
            else
            {
                decimal totalCarteiras = 0;

                foreach (var item in carteira.CarteirasVinculadas)
                {
                    // A failing linked portfolio is logged through AddModelError and skipped. The
                    // loop goes on, and the total lacks that portfolio's share.
                    try
                    {
                        using (DashBoardQuadrosIniciasNegocio objDashBoardQuadrosIniciasNegocio = new DashBoardQuadrosIniciasNegocio())
                        {
                            var retorno = objDashBoardQuadrosIniciasNegocio.ListarPorIdCarteiraData(item.Id, dataConsulta);
                            totalCarteiras += retorno.DireitosCreditorios;
                        }
                    }
                    catch(Exception ex)
                    {
                        AddModelError(ex.Message, ex, false);
                    }
                }
                return totalCarteiras;
            }
        }

        /// <summary>
        /// Returns the PDD from the initial-panels row of this portfolio id only. Unlike
        /// ConsultaValor, it does not sum linked portfolios, and it returns 0 for portfolio 0.
        /// </summary>
        private decimal ConsultaValorPDD(int portfolio, DateTime dataConsulta)
        {
            if (portfolio == 0) return 0;

            using (DashBoardQuadrosIniciasNegocio objDashBoardQuadrosIniciasNegocio = new DashBoardQuadrosIniciasNegocio())
            {
                DashBoardQuadrosInicias retorno = objDashBoardQuadrosIniciasNegocio.ListarPorIdCarteiraData(portfolio, dataConsulta);
                return retorno.Pdd;
            }
        }

        /// <summary>
        /// JSON indicator for minimum credit rights. The portfolio arrives as a full GUID string;
        /// an empty string leaves the id at 0.
        /// </summary>
        public JsonResult ConsultaMinimoDireitoCreditorios(string portfolio, DateTime dataConsulta = new DateTime())
        {
            int idportfolio = 0;

            if (!string.IsNullOrEmpty(portfolio))
                idportfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;
            
            // The base is the PAS patrimony first. A result of 0 falls back to ConsultaPatrimonio.
            var PatriminiobaseCalculo = CalcularPatrimonioCarteirasPas(idportfolio.ToString(), dataConsulta);
            if (PatriminiobaseCalculo == 0)
                PatriminiobaseCalculo = ConsultaPatrimonio(idportfolio, dataConsulta);

            var carteira = new CarteiraNegocio().GetCarteiraById(idportfolio);
            var ListMonitoramentoPeriodo = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idportfolio) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel monitoramentoPeriodo = null;

            // Uses the monitoring period with the latest DataFim. An empty or null list leaves it
            // null.
            if (ListMonitoramentoPeriodo.Any())
                monitoramentoPeriodo = ListMonitoramentoPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();

            // With no carteira or no period, the percentage is 0: the minimum is 0, so any
            // non-negative current amount passes. A period with no MinimoPercentualDc uses 100,
            // which requires the whole base.
            var percentualMinimoDiasCredorios = (carteira == null || monitoramentoPeriodo == null)
                ? 0
                : monitoramentoPeriodo.MinimoPercentualDc.GetValueOrDefault(100);

            var minimoTotal = PatriminiobaseCalculo * (percentualMinimoDiasCredorios / 100);

            var totalAtual = ConsultaValor(idportfolio, dataConsulta);
            var valorAtual = totalAtual;
            // The check compares raw amounts before they are rescaled. It uses >=, so a current
            // amount equal to the minimum passes with 1; below the minimum gives 0.
            var verificacaoMinimoDireitoCreditorios = (totalAtual >= minimoTotal ? 1 : 0);

            // Both values are turned into percentages of the base. With base 1,000,000, minimum
            // 500,000 and current 620,000, this gives 50.00 and 62.00. A base of 0 gives 0 for
            // both.
            minimoTotal = PatriminiobaseCalculo != 0 ? Math.Round(minimoTotal * 100 / PatriminiobaseCalculo, 2) : 0;
            valorAtual = PatriminiobaseCalculo != 0 ? Math.Round(valorAtual * 100 / PatriminiobaseCalculo, 2) : 0;

            return Json(new
            {
                ValorAtual = valorAtual,
                Verificacao = verificacaoMinimoDireitoCreditorios,
                ValorMinimoTotal = minimoTotal
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Chart form of ConsultaMinimoDireitoCreditorios. It takes the numeric id directly and
        /// follows the same steps, returning bars instead of JSON.
        /// </summary>
        public List<GraficoBarras> ConsultaMinimoDireitoCreditoriosGrafico(int portfolio = 0, DateTime dataConsulta = new DateTime())
        {
            var PatriminiobaseCalculo = CalcularPatrimonioCarteirasPas(portfolio.ToString(), dataConsulta);
            if (PatriminiobaseCalculo == 0)
                PatriminiobaseCalculo = ConsultaPatrimonio(portfolio, dataConsulta);
            
            var carteira = new CarteiraNegocio().GetCarteiraById(portfolio);
            var ListMonitoramentoPeriodo = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(portfolio) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel monitoramentoPeriodo = null;

            if (ListMonitoramentoPeriodo.Any())
                monitoramentoPeriodo = ListMonitoramentoPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();

            var percentualMinimoDiasCredorios = (carteira == null || monitoramentoPeriodo == null)
                ? 0
                : monitoramentoPeriodo.MinimoPercentualDc.GetValueOrDefault(100);

            var minimoTotal = PatriminiobaseCalculo * (percentualMinimoDiasCredorios / 100);

            var totalAtual = ConsultaValor(portfolio, dataConsulta);
            var valorAtual = totalAtual;
            var verificacaoMinimoDireitoCreditorios = (totalAtual >= minimoTotal ? 1 : 0);

            minimoTotal = PatriminiobaseCalculo != 0 ? Math.Round(minimoTotal * 100 / PatriminiobaseCalculo, 2) : 0;
            valorAtual = PatriminiobaseCalculo != 0 ? Math.Round(valorAtual * 100 / PatriminiobaseCalculo, 2) : 0;

            // The first bar shows the current percentage, red when below the minimum and "#8F7ED7"
            // otherwise. The second, gray bar shows the minimum percentage.
            return new List<GraficoBarras>()
            {
                new GraficoBarras { Cor = verificacaoMinimoDireitoCreditorios == 0 ? "red" : "#8F7ED7", Valor = valorAtual, Descricao = "verde"},
                new GraficoBarras { Cor = "gray", Valor = minimoTotal, Descricao = "cinza"}
            };
        }

        /// <summary>
        /// JSON indicator for maximum PDD. Unlike the minimum check, the base always comes from
        /// ConsultaPatrimonio, with no PAS-first lookup.
        /// </summary>
        public JsonResult ConsultaMaximoPDD(string portfolio, DateTime dataConsulta = new DateTime())
        {
            var idportfolio = 0;

            if (!string.IsNullOrEmpty(portfolio))
                idportfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id;
            
            var totalBase = ConsultaPatrimonio(idportfolio, dataConsulta);
            var carteira = new CarteiraNegocio().GetCarteiraById(idportfolio);
            var ListMonitoramentoPeriodo = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idportfolio) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel monitoramentoPeriodo = null;

            if (ListMonitoramentoPeriodo.Any())
                monitoramentoPeriodo = ListMonitoramentoPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();

            // A period with no MaximoPercentualPdd, or no carteira or period at all, gives 0. The
            // maximum is then 0, and the check passes only when the PDD is 0 or less.
            var percentualMaximoPDD = (carteira == null || monitoramentoPeriodo == null)
                ? 0
                : monitoramentoPeriodo.MaximoPercentualPdd.GetValueOrDefault(0);

            var maximoTotal = totalBase * (percentualMaximoPDD / 100);

            var totalAtual = ConsultaValorPDD(idportfolio, dataConsulta);
            var valorAtual = totalAtual;
            // Passes when the PDD is at or below the maximum. For example, base 2,000,000 at 5
            // gives a maximum of 100,000; a PDD of 80,000 passes with 1, and rescaling gives 5.00
            // and 4.00.
            var verificacaoMaximoPDD = (totalAtual <= maximoTotal ? 1 : 0);

            // A base of 0 gives 0 for both values.
            maximoTotal = totalBase != 0 ? Math.Round(maximoTotal * 100 / totalBase, 2) : 0;
            valorAtual = totalBase != 0 ? Math.Round(valorAtual * 100 / totalBase, 2) : 0;

            // The maximum is returned under the ValorMinimoTotal key, so the response has the same
            // shape as the minimum credit-rights response.
            return Json(new
            {
                ValorAtual = valorAtual,
                Verificacao = verificacaoMaximoPDD,
                ValorMinimoTotal = maximoTotal
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Chart form of ConsultaMaximoPDD with the same steps. The first bar turns red when the
        /// PDD exceeds the maximum.
        /// </summary>
        public List<GraficoBarras> ConsultaMaximoPDDGrafico(int portfolio = 0, DateTime dataConsulta = new DateTime())
        {
            var totalBase = ConsultaPatrimonio(portfolio, dataConsulta);
            var carteira = new CarteiraNegocio().GetCarteiraById(portfolio);
            var ListMonitoramentoPeriodo = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(portfolio) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel monitoramentoPeriodo = null;

            if (ListMonitoramentoPeriodo.Any())
                monitoramentoPeriodo = ListMonitoramentoPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();

            var percentualMaximoPDD = (carteira == null || monitoramentoPeriodo == null)
                ? 0
                : monitoramentoPeriodo.MaximoPercentualPdd.GetValueOrDefault(0);

            var maximoTotal = totalBase * (percentualMaximoPDD / 100);

            var totalAtual = ConsultaValorPDD(portfolio, dataConsulta);
            var valorAtual = totalAtual;
            var verificacaoMaximoPDD = (totalAtual <= maximoTotal ? 1 : 0);

            maximoTotal = totalBase != 0 ? Math.Round(maximoTotal * 100 / totalBase, 2) : 0;
            valorAtual = totalBase != 0 ? Math.Round(valorAtual * 100 / totalBase, 2) : 0;

            return new List<GraficoBarras>()
            {
                new GraficoBarras { Cor = verificacaoMaximoPDD == 0 ? "red" : "#8F7ED7", Valor = valorAtual, Descricao = "verde"},
                new GraficoBarras { Cor = "gray", Valor = maximoTotal, Descricao = "cinza"}
            };
        }
        #endregion

        /// <summary>
        /// Runs six dashboard processing steps in sequence for one portfolio and date. The
        /// asynchronous ones are blocked on with GetAwaiter().GetResult(), so each finishes before
        /// the next starts and exceptions come out unwrapped rather than as AggregateException. The
        /// initial-panels step goes through the same class that ConsultaValor and ConsultaValorPDD
        /// read from.
        /// </summary>
        [HttpPost]
        public JsonResult Processar(int idCarteira, DateTime data)
        {
            try
            {
                new DashBoardGrafico12MesesNegocio().Processar(idCarteira, data);
                new DashBoardGraficoEvolucaoNegocio().Processar(idCarteira, data).GetAwaiter().GetResult();
                new DashBoardLiquidezFuturoNegocio().Processar(idCarteira, data).GetAwaiter().GetResult();
                new DashBoardQuadroConcentracaoNegocio().Processar(idCarteira, data).GetAwaiter().GetResult();
                new DashBoardQuadrosIniciasNegocio().Processar(idCarteira, data).GetAwaiter().GetResult();
                new DashBoardQuadrosTaxasReceitaNegocio().Processar(idCarteira, data).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // The first failing step stops the rest, and steps already run are not undone.
                // Only the exception message is returned, with success false.
                return Json(new { success = false, message = ex.Message });
            }
            return Json(new { success = true });
        }
    }
}
