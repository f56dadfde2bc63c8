/*
 * Builds the dashboard's summary boxes and twelve-month chart data and returns them as JSON. Each
 * public action first resolves the incoming portfolio value to a carteira and swaps it for that
 * carteira's numeric Id. It then hands off to a private method that picks a path by carteira kind:
 * consolidated carteiras aggregate over their CarteirasVinculadas, child carteiras with a positive
 * CodigoPas read patrimony by that code, and the rest use single-portfolio queries. Percentages
 * are a value times 100 over a base, with fixed fallbacks when the base is zero. Exceptions caught
 * on the way are stored with AddModelError and returned to the client in the erros field through
 * GetModelErrors.
 */
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Obtém os dados para os quadros iniciais quando o portfólio é Geral
        /// </summary>
        private QuadroResumoInicial DadosQuadrosIniciaisGeral()
        {
            // Rows from the per-carteira summary table. One of the branches below fills it, and
            // every total in the result is a sum over it.
            List < DashBoardQuadrosInicias > lstResumoInicial = new List < DashBoardQuadrosInicias>();

            // When UsuarioSat() returns false, only carteiras that are both released to the user
            // and present in the export control are kept. Otherwise every row is used.
            if (!UsuarioSat())
            {

                //Recupera somente as que estão liberadas
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                //Recupera somente as que estão na Export e com CNPJ informados
                List<int> carteiras = new ControleExportacaoPosicaoNegocio().ConsultaTodos().Select(a => a.IdCarteira).Distinct().ToList();

                // Filtra apenas os IDs que estão em ambas as listas
                var carteirasFiltradas = carteiras.Where(x => carteirasLiberadas.Contains(x)).ToList();

                // A row survives only if its IdCarteira is in the intersection. If the
                // intersection is empty, the list ends empty and every sum below is zero.
                lstResumoInicial = new DashBoardQuadrosIniciasNegocio().ListarTodosPorCarteiras().Where(a => carteirasFiltradas.Contains(a.IdCarteira)).ToList();
            }
            else
            {
                lstResumoInicial = new DashBoardQuadrosIniciasNegocio().ListarTodosPorCarteiras().ToList();
            }

            
            // This is created before the try, so a failed calculation still returns an empty
            // object to the caller rather than null.
            QuadroResumoInicial quadroResumoInicial = new QuadroResumoInicial();
            decimal patrimonioGeral;

            try
            {
                // The DireitosCreditorios total is the 100% base, and each Perc field is its sum
                // times 100 over it: 5 of vencidos over a total of 200 gives 2.5. A zero total,
                // which includes an empty list, makes the decimal division throw
                // DivideByZeroException. The catch records it as a model error, and the empty
                // object above is returned.
                patrimonioGeral = lstResumoInicial.Sum(x => x.DireitosCreditorios);

                quadroResumoInicial = new QuadroResumoInicial
                {
                    ValorDireitosCreditorios = patrimonioGeral,
                    PercDireitosCreditorios = 100,
                    ValorVencidosNaoPagos = lstResumoInicial.Sum(x => x.VencidosNaoPagos),
                    PercVencidosNaoPagos = lstResumoInicial.Sum(x => x.VencidosNaoPagos) * 100 / patrimonioGeral,
                    ValorPdd = lstResumoInicial.Sum(x => x.Pdd),
                    PercPdd = lstResumoInicial.Sum(x => x.Pdd) * 100 / patrimonioGeral,
                    ValorPatrimonio = patrimonioGeral
                };
            }
            catch (Exception ex) { AddModelError(ex.Message, ex); }


            return quadroResumoInicial;
        }

        /// <summary>
        /// Obtém os dados para o Quadro de Direitos Creditórios (Valor e Percentual)
        /// </summary>
        [HttpPost]
        public JsonResult QuadroDireitosCreditorios(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            // The Dados methods parse portfolio with int.Parse. After this step they always
            // receive the carteira Id as a decimal string, whatever form the caller sent.
            var portfolioDestino = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio);

            //Correcao para as telas de impressao que vai GUID do portfolio
            portfolio = portfolioDestino.Id.ToString();

            QuadroResumoModel Retorno = DadosQuadroDireitosCreditorios(portfolio, dataConsulta);

            // Valor is formatted with N2, meaning culture-dependent group separators and two
            // decimals. Perc is rounded to two places, and erros carries whatever AddModelError
            // stored during the request.
            return Json(new { Valor = Retorno.Valor.ToString("N2"), Perc = Math.Round(Retorno.Perc, 2), erros = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        private QuadroResumoModel DadosQuadroDireitosCreditorios(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            // This is the patrimony used as the percentage base. It stays zero unless a positive
            // patrimony is found, and a zero base later yields 100%.
            decimal valorPatrimonio = new decimal();
            QuadroResumoModel dadosRetorno;

            if (portfolio != "0")
            {
                CarteiraModel carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));

                // A child carteira with a PAS code has its patrimony looked up by CodigoPas. A
                // null or non-positive result leaves the base at zero.
                if (carteira.IsCarteiraFilha() && carteira.CodigoPas > 0)
                {
                    //Patrimonio para calculo do percentual esta na tabela CAOR - Garantias Principais
                    QuadroResumoModel dadosPatrimonioFilho = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteira.CodigoPas.ToString(), dataConsulta);
                    if (dadosPatrimonioFilho != null)
                    {
                        if (dadosPatrimonioFilho.Valor > 0)
                            valorPatrimonio = dadosPatrimonioFilho.Valor;
                    }
                }
                else if (carteira.IsCarteiraConsolidada())
                {
                    // For consolidated carteiras, patrimony is queried by the linked carteiras'
                    // PAS codes, while creditórios are queried by their Ids. Distinct keeps a
                    // repeated code or Id from being passed twice.
                    var codigoPassVinculadas = carteira.CarteirasVinculadas.Select(x => x.CodigoPas.ToString()).Distinct();
                    var idsCarteiraVinculadas = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Distinct();

                    QuadroResumoModel dadosPatrimonioFilho = new DashBoardNegocio().ConsultaPatrimonioListaCarteiras(codigoPassVinculadas, dataConsulta);
                    if (dadosPatrimonioFilho != null)
                    {
                        if (dadosPatrimonioFilho.Valor > 0)
                            valorPatrimonio = dadosPatrimonioFilho.Valor;
                    }

                    QuadroResumoModel dados = new QuadroResumoModel();
                    dados.Valor = new DashBoardNegocio().ConsultaDireitosCreditoriosLista(idsCarteiraVinculadas, dataConsulta).Valor;
                    dados.Perc = 100;
                    // Creditórios over patrimony, capped at 100. For example, 150 over 120 gives
                    // 125, reported as 100. Without a positive patrimony the box shows 100.
                    if (valorPatrimonio > 0)
                    {
                        dados.Perc = dados.Valor / valorPatrimonio * 100;
                        if (dados.Perc > 100)
                            dados.Perc = 100;
                    }

                    // Returning here means the consolidated result never passes through the try
                    // block below.
                    return dados;
                }
            }

            // Child carteiras, plain carteiras and the general "0" case all take their value from
            // the single-portfolio query. The call is outside the try, so its exceptions reach the
            // action.
            dadosRetorno = new DashBoardNegocio().ConsultaDireitosCreditorios(portfolio, dataConsulta);
            try
            {
                using (DashBoardNegocio _dashBoardNegocio = new DashBoardNegocio())
                {
                    // The same capped ratio as the consolidated path. valorPatrimonio is only
                    // non-zero for a child carteira with a positive PAS patrimony, so plain
                    // carteiras always report 100 here.
                    if (valorPatrimonio > 0)
                    {
                        dadosRetorno.Perc = dadosRetorno.Valor / valorPatrimonio * 100;
                        if (dadosRetorno.Perc > 100)
                            dadosRetorno.Perc = 100;
                    }
                    else
                    {
                        dadosRetorno.Perc = 100;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here is recorded rather than thrown, so the action still returns
                // dadosRetorno with whatever Perc it held.
                AddModelError(ex.Message, ex);
            }
            return dadosRetorno;
        }

        /// <summary>
        /// Obtém os dados para o Quadro de Vencidos Não Pagos (Valor e Percentual)
        /// </summary>
        public JsonResult QuadroVencidosNaoPagos(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            // Same GUID-to-Id step as the other box actions. The JSON is built with
            // JsonRequestBehavior.AllowGet, so GET requests can read it.
            var portfolioDestino = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio);

            //Correcao para as telas de impressao que vai GUID do portfolio
            portfolio = portfolioDestino.Id.ToString();

            QuadroResumoModel Retorno = DadosQuadroVencidosNaoPagos(portfolio, dataConsulta);

            return Json(new { Valor = Retorno.Valor.ToString("N2"), Perc = Math.Round(Retorno.Perc, 2), erros = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        private QuadroResumoModel DadosQuadroVencidosNaoPagos(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            QuadroResumoModel retorno;
            QuadroResumoModel direitosCreditorios;

            // Vencidos are measured against direitos creditórios rather than patrimony, so the
            // child-carteira PAS lookup is not used in this box.
            if (portfolio != "0")
            {
                CarteiraModel carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));

                // Only consolidated carteiras take the list path. Child carteiras fall through to
                // the single-portfolio queries below.
                if (carteira.IsCarteiraConsolidada())
                {
                    var idsCarteiraVinculadas = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Distinct();

                    var creditorios = new DashBoardNegocio().ConsultaDireitosCreditoriosLista(idsCarteiraVinculadas, dataConsulta);
                    var vencidos = new DashBoardNegocio().ConsultaVencidosNaoPagosLista(idsCarteiraVinculadas, dataConsulta);

                    decimal valorCreditorios = creditorios.Valor;
                    decimal valorVencidos = vencidos.Valor;
                    
                    QuadroResumoModel dados = new QuadroResumoModel();

                    dados.Valor = valorVencidos;
                    dados.Perc = 100;
                    // Vencidos over creditórios times 100, capped at 100: 30 over 200 gives 15.
                    // With zero creditórios the box shows 100.
                    if (valorCreditorios != 0)
                    {
                        dados.Perc = valorVencidos / valorCreditorios * 100;
                        if (dados.Perc > 100) dados.Perc = 100;
                    }

                    return dados;
                }
            }

            // Two independent queries for the same portfolio and date, one for the vencidos value
            // and one for its creditórios base.
            retorno = new DashBoardNegocio().ConsultaVencidosNaoPagos(portfolio, dataConsulta);
            direitosCreditorios = new DashBoardNegocio().ConsultaDireitosCreditorios(portfolio, dataConsulta);

            if (direitosCreditorios.Valor != 0)
            {
                // Same ratio and cap as the consolidated path. The else branch gives 100 when
                // creditórios are zero.
                retorno.Perc = retorno.Valor / direitosCreditorios.Valor * 100;
                if (retorno.Perc > 100) retorno.Perc = 100;
            }
            else retorno.Perc = 100;

            return retorno;
        }

        /// <summary>
        /// Obtém os dados para o Quadro de PDD (Valor e Percentual)
        /// </summary>
        public JsonResult QuadroPDD(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            var portfolioDestino = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio);

            //Correcao para as telas de impressao que vai GUID do portfolio
            portfolio = portfolioDestino.Id.ToString();

            QuadroResumoModel Retorno = DadosQuadroPDD(portfolio, dataConsulta);

            return Json(new { Valor = Retorno.Valor.ToString("N2"), Perc = Math.Round(Retorno.Perc, 2), erros = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        private QuadroResumoModel DadosQuadroPDD(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            if (portfolio != "0")
            {
                CarteiraModel carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));

                // Consolidated carteiras sum PDD and creditórios across linked carteira Ids. Other
                // carteiras continue to the single-portfolio path.
                if (carteira.IsCarteiraConsolidada())
                {
                    var idsCarteiraVinculadas = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Distinct();

                    var creditorios = new DashBoardNegocio().ConsultaDireitosCreditoriosLista(idsCarteiraVinculadas, dataConsulta);
                    var valoresPdd = new DashBoardNegocio().ConsultaValoresPddLista(idsCarteiraVinculadas, dataConsulta);

                    decimal valoCreditorios = creditorios.Valor;
                    decimal valorPdd = valoresPdd.Valor;

                    var dados = new QuadroResumoModel();

                    dados.Valor = valorPdd;
                    dados.Perc = 100;
                    if (valoCreditorios != 0)
                    {
                        dados.Perc = valorPdd / valoCreditorios * 100;
                        if (dados.Perc > 100) dados.Perc = 100;
                    }

                    //Divide o valor CAPE_002 com o quadro do PL
                    decimal somaPL = 0;
                    // The percentage returned is PDD over the summed patrimony of the linked
                    // carteiras, each read through ConsultaPatrimonio. With PDD 12 and patrimonies
                    // 100 and 300 it gives 3. A zero sum yields 0 rather than 100, and this ratio
                    // is not capped at 100.
                    foreach (var item in carteira.CarteirasVinculadas)
                    {
                        somaPL += ConsultaPatrimonio(item.Id, dataConsulta);
                    }
                    dados.Perc = somaPL == 0 ? 0 : (valorPdd * 100) / somaPL;

                    return dados;
                }
            }

            // Single-portfolio path: the PDD value and the creditórios value for this portfolio at
            // the date.
            var retorno = new DashBoardNegocio().ConsultaValoresPdd(portfolio, dataConsulta);
            retorno.Perc = 100;
            var direitosCreditorios = new DashBoardNegocio().ConsultaDireitosCreditorios(portfolio, dataConsulta);
            retorno = new DashBoardNegocio().ConsultaValoresPdd(portfolio, dataConsulta);

            if (direitosCreditorios.Valor != 0)
            {
                retorno.Perc = retorno.Valor / direitosCreditorios.Valor * 100;
                if (retorno.Perc > 100) retorno.Perc = 100;
            }

            //Divide o valor CAPE_002 com o quadro do PL
            var valorPatrimonio = ConsultaPatrimonio(Convert.ToInt32(portfolio), dataConsulta);
            // The returned Perc is PDD times 100 over this carteira's ConsultaPatrimonio, and 0
            // when that patrimony is zero. It has no cap. For the general case, Convert.ToInt32
            // turns "0" into 0.
            retorno.Perc = valorPatrimonio == 0 ? 0 : (retorno.Valor * 100) / valorPatrimonio;

            return retorno;
        }

        /// <summary>
        /// Obtém o valor do Patrimônio Total
        /// </summary>
        public JsonResult QuadroPatrimonioTotal(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            var portfolioDestino = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio);

            //Correcao para as telas de impressao que vai GUID do portfolio
            portfolio = portfolioDestino.Id.ToString();

            QuadroResumoModel retorno;

            // Patrimony total box. It has no percentage, so only Valor and erros are returned.
            if (portfolio != "0")
            {
                CarteiraModel carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));

                // A child carteira returns early only when it has a positive CodigoPas and a
                // positive patrimony. Any other child carteira falls through to the code below,
                // which reports zero.
                if (carteira.IsCarteiraFilha())
                {
                    if (carteira.CodigoPas > 0)
                    {
                        //CONSULTA TODOS O PATRIMONIO DA TABELA CAPE_002
                        QuadroResumoModel dadosPatrimonioFilho = new DashBoardNegocio().ConsultaPatrimonioCarteira(carteira.CodigoPas.ToString(), dataConsulta);

                        if (dadosPatrimonioFilho != null)
                        {
                            if (dadosPatrimonioFilho.Valor > 0)
                                return Json(new { Valor = dadosPatrimonioFilho.Valor.ToString("N2"), erros = GetModelErrors() }, JsonRequestBehavior.AllowGet);
                        }

                    }
                }
                else
                {
                    // Every non-child carteira is summed over its linked carteiras' PAS codes. A
                    // null result becomes 0, and a carteira with no linked entries passes an empty
                    // sequence.
                    var codigoPassVinculadas = carteira.CarteirasVinculadas.Select(x => x.CodigoPas.ToString()).Distinct();
                    decimal somaPL = new DashBoardNegocio().ConsultaPatrimonioListaCarteiras(codigoPassVinculadas, dataConsulta)?.Valor ?? 0;

                    return Json(new { Valor = somaPL.ToString("N2"), erros = GetModelErrors() }, JsonRequestBehavior.AllowGet);
                }
            }
            ///////////////////// FINAL SE FOR CONSOLIDADA ENTRA AQUI SENAO SEGUE FLUXO //////////////////////////////////


            //Quando o PAS esta nutulo sera trazido zero
            retorno = portfolio != "0" ? null : new DashBoardNegocio().ConsultaPatrimonioCarteira(portfolio, dataConsulta);
            // A non-zero portfolio that reaches this point leaves retorno null; only portfolio "0"
            // queries ConsultaPatrimonioCarteira. A null result is replaced by a zero-valued
            // model, so the N2 formatting always has a value.
            if (retorno == null)
            {
                retorno = new QuadroResumoModel();
                retorno.Valor = 0;
            }

            return Json(new { Valor = retorno.Valor.ToString("N2"), erros = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Simula como se viesse do Framework os dados da tabela de quantidade de dias atrasados
        /// </summary>
        private List<VencidosNaoPagos> ConsultaVencidos()
        {
            // Returns a fixed list of five delay bands whose amounts are already formatted as
            // text. Nothing is queried and no input affects it.
            List<VencidosNaoPagos> vencidos = new List<VencidosNaoPagos>()
            {
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 1 e 30 dias",
                    Valor = "R$ 73.034.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 31 e 60 dias",
                    Valor = "R$ 7.034.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 61 e 90 dias",
                    Valor = "R$ 16.034.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 91 e 120 dias",
                    Valor = "R$ 7.034.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 120 e 365 dias",
                    Valor = "R$ 99.380.469,00"
                }
            };

            return vencidos;
        }

        private List<VencidosNaoPagos> ConsultaPDD()
        {
            // Same five delay bands as ConsultaVencidos, with their own fixed preformatted
            // amounts.
            List<VencidosNaoPagos> vencidos = new List<VencidosNaoPagos>()
            {
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 1 e 30 dias",
                    Valor = "R$ 3.034.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 31 e 60 dias",
                    Valor = "R$ 1.502.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 61 e 90 dias",
                    Valor = "R$ 8.933.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 91 e 120 dias",
                    Valor = "R$ 7.034.512,00"
                },
                new VencidosNaoPagos
                {
                    Faixa = "Atraso entre 120 e 365 dias",
                    Valor = "R$ 47.001.124,00"
                }
            };

            return vencidos;
        }

        /// <summary>
        /// Fixed percentage text, returned without any calculation.
        /// </summary>
        private string PercMaioresPortfolio()
        {
            return "10%";
        }

        /// <summary>
        /// Fixed percentage text. AcumuladoPDD returns the same literal.
        /// </summary>
        private string AcumuladoInadimplencia()
        {
            return "17%";
        }

        private string AcumuladoPDD()
        {
            return "17%";
        }

        private MemoryStream Export(Microsoft.Reporting.WebForms.LocalReport rpt)
        {
            // The local report is rendered to PDF bytes and copied into a new stream.
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                Byte[] mybytes = rpt.Render("PDF"); //for exporting to PDF  
                memoryStream.Write(mybytes, 0, mybytes.Length);
                // Position is reset to 0 so a caller that reads or streams the result starts at
                // the first byte instead of the end.
                memoryStream.Position = 0;

                return memoryStream;
            }
            catch (Exception e)
            {

                throw e;
            }

        }

        private IEnumerable<CarteiraModel> ConsultaCarteiras()
        {
            // Starts from the combo list. For users where UsuarioSat() is false, it keeps only
            // carteiras released to them.
            using (CarteiraNegocio _carteiraNegocio = new CarteiraNegocio())
            {
                var carteiras = _carteiraNegocio.ListarCarteirasCombo();

                if (!UsuarioSat())
                {
                    //Recupera somente as que estão liberadas
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    //Consulta as carteiras Liberadas
                    carteiras = carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }

                // Sorted by Nome and materialised with ToList before the using block disposes the
                // business object, so nothing is enumerated after disposal.
                return carteiras
                .OrderBy(x => x.Nome)
                .ToList();
            }
        }

        public JsonResult ConsultaDados12Meses(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            var portfolioDestino = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio);

            //Correcao para as telas de impressao que vai GUID do portfolio
            portfolio = portfolioDestino.Id.ToString();

            return Json(ConsultaGrafico12Meses(portfolio, dataConsulta), JsonRequestBehavior.AllowGet);
        }

        private IEnumerable<Grafico12MesesVM> ConsultaGrafico12Meses(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            // Chart rows are stored by position date, so the requested date is first mapped to the
            // last business day of its month through DatasNegocio.
            DateTime ultimoDiaUtilMes = new DatasNegocio().RetornaUltimoDiaUtilMes(dataConsulta);

            //Consulta dados no arquivo grafico 
            var consulta = portfolio != "0" ?
                new DashBoardGrafico12MesesNegocio().ListarPorIdCarteiraData(int.Parse(portfolio), ultimoDiaUtilMes):
                new DashBoardGrafico12MesesNegocio().ListarPorData(ultimoDiaUtilMes);


            if (portfolio != "0")
            {
                
              // For one carteira, rows are ordered by DataPosicao and labelled with the
              // culture-formatted "MMM/yy". The Select is deferred and runs when Json serializes
              // it.
              return consulta.OrderBy(x => x.DataPosicao).Select(d => new Grafico12MesesVM
                {
                    Mes = d.DataPosicao.ToString("MMM/yy"),
                    Creditorios = d.Creditorios,
                    Vencidos = d.Vencidos,
                    Pdd = d.Pdd,
                    Patrimonio = d.Patrimonio
                });
            }
            else
            {
                // In the general view, rows for all carteiras are projected and then grouped by
                // month label, so each month becomes one point with summed values.
                var lstRetorno = new List<Grafico12MesesVM>();
                foreach (var item in consulta)
                {
                    var dado = new Grafico12MesesVM();
                    dado.Mes = item.DataPosicao.ToString("MMM/yy");
                    dado.Creditorios = item.Creditorios;
                    dado.Vencidos = item.Vencidos;
                    dado.Pdd = item.Pdd;
                    dado.Patrimonio = item.Patrimonio;
                    lstRetorno.Add(dado);
                }

                // Grouping is on the formatted text, so rows whose dates produce the same label
                // merge. Groups keep the order in which their first row appears in consulta; no
                // sort is applied.
                var groupResult = lstRetorno.GroupBy(d => d.Mes).Select(g => new Grafico12MesesVM()
                {
                    Mes = g.First().Mes,
                    Creditorios = g.Sum(s => s.Creditorios),
                    Vencidos = g.Sum(s => s.Vencidos),
                    Pdd = g.Sum(s => s.Pdd),
                    Patrimonio = g.Sum(s => s.Patrimonio)
                });
                
              return groupResult;
            }
        }

        /// <summary>
        /// Consulta os dados Creditorios, Vencidos, PDD e Patrimonio por data, soma os consolidadores e retorna o resultado
        /// </summary>
        private IEnumerable<Grafico12MesesVM> ConsultaGrafico12MesesConsolidada(string portfolio = "0", DateTime dataConsulta = new DateTime())
        {
            using (DashBoardNegocio _dashBoardNegocio = new DashBoardNegocio())
            {
                //Ajusta o mês para o mês anterior, pega o último dia e depois volta os demais meses baseado no mes anterior
                DateTime dataInicio = new DateTime(dataConsulta.Year, dataConsulta.Month, 1);
                // Moving to the first of the next month and back one day gives the last calendar
                // day of dataConsulta's own month. Any date in a 30-day month yields day 30 of
                // that month, and the list below steps back eleven more months from there.
                dataInicio = dataInicio.AddMonths(1);
                DateTime primeiroMesConsulta = dataInicio.AddDays(-1);

                //Monta lista com os dados de 12 meses
                var mesesPesquisa = new List<DateTime>()
                {
                    primeiroMesConsulta, primeiroMesConsulta.AddMonths(-1), primeiroMesConsulta.AddMonths(-2),
                    primeiroMesConsulta.AddMonths(-3), primeiroMesConsulta.AddMonths(-4), primeiroMesConsulta.AddMonths(-5),
                    primeiroMesConsulta.AddMonths(-6), primeiroMesConsulta.AddMonths(-7), primeiroMesConsulta.AddMonths(-8),
                    primeiroMesConsulta.AddMonths(-9), primeiroMesConsulta.AddMonths(-10), primeiroMesConsulta.AddMonths(-11)
                };

                //Verifica campos de 12 meses, a consulta de posição utiliza o último dia util do mês, por isso realiza o drilling para o último dia útil do mês
                var mesesConsulta = new List<DateTime>();
                // A DatasNegocio is created for each of the twelve dates. The resulting business
                // days are ordered ascending below, so the chart runs from oldest to newest.
                foreach (var item in mesesPesquisa)
                {
                    DatasNegocio negocio = new DatasNegocio();
                    mesesConsulta.Add(negocio.RetornaUltimoDiaUtilMes(item));
                }

                // portfolio must parse as an int here. The months are then computed over that
                // carteira's CarteirasVinculadas.
                var carteiraConsolidada = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(int.Parse(portfolio));
                List<Grafico12MesesVM> lstRetorno = new List<Grafico12MesesVM>();
                foreach (var mes in mesesConsulta.OrderBy(x => x.Date))
                {
                    var dado = new Grafico12MesesVM();
                    dado.Mes = mes.ToString("MMM/yy");

                    decimal valorCreditorios = 0;
                    decimal valorVencidos = 0;
                    decimal valorPDD = 0;
                    decimal valorPatrimonio = 0;

                    // For each linked carteira, values are read on its last processing day in the
                    // month rather than on the month-end date.
                    foreach (var item in carteiraConsolidada.CarteirasVinculadas)
                    {
                        //Consulta Ultima Posição Data para utilizar nos cálculos abaix
                        var posicaoTitulos = new PosicaoNegocio().ConnsultaUltimoDiaProcessamentoMes(mes, item.Id.ToString());

                        // That day is capped at dataConsulta, so the current month never reads
                        // positions after the requested date. A null day means no positions, and
                        // that carteira then adds nothing to creditórios, vencidos or PDD.
                        if (posicaoTitulos != null && posicaoTitulos > dataConsulta) posicaoTitulos = dataConsulta;

                        decimal valorCreditoriosTitulosAux = 0;
                        if (posicaoTitulos != null)
                        {
                            // The carteira's own creditórios are kept apart from the running total
                            // because they may also feed patrimony below.
                            valorCreditoriosTitulosAux = _dashBoardNegocio.ConsultaCreditorio(item.Id.ToString(), (DateTime)posicaoTitulos).Valor;

                            valorCreditorios += valorCreditoriosTitulosAux;
                            valorVencidos += _dashBoardNegocio.ConsultaVencidos(item.Id.ToString(), (DateTime)posicaoTitulos).Valor;
                            valorPDD += _dashBoardNegocio.ConsultaPDD(item.Id.ToString(), (DateTime)posicaoTitulos).Valor;
                        }

                        bool existePatrimonio = false;
                        if (portfolio != "0")
                        {
                            // Patrimony comes from the PAS-coded lookup only when the carteira has
                            // a positive CodigoPas, a processing day and a positive result.
                            if (item.CodigoPas > 0 && posicaoTitulos != null)
                            {
                                //Patrimonio para calculo do percentual esta na tabela CAOR - Garantias Principais
                                QuadroResumoModel dadosPatrimonioFilho = new DashBoardNegocio().ConsultaPatrimonioCarteira(item.CodigoPas.ToString(), (DateTime)posicaoTitulos);
                                if (dadosPatrimonioFilho != null)
                                {
                                    if (dadosPatrimonioFilho.Valor > 0)
                                    {
                                        valorPatrimonio += dadosPatrimonioFilho.Valor;
                                        existePatrimonio = true;
                                    }
                                }
                            }
                        }

                        // When no PAS patrimony was found, the carteira's creditórios for the
                        // month are added to Patrimonio instead. A carteira with no processing day
                        // adds zero.
                        if (!existePatrimonio)
                        {
                            valorPatrimonio += valorCreditoriosTitulosAux;
                        }
                    }

                    // One point per month with totals over all linked carteiras. Points are
                    // appended in ascending date order.
                    dado.Creditorios = valorCreditorios;
                    dado.Pdd = valorPDD;
                    dado.Patrimonio = valorPatrimonio;
                    dado.Vencidos = valorVencidos;

                    lstRetorno.Add(dado);
                }

                // Returned inside the using block, so the list is fully built before
                // _dashBoardNegocio is disposed.
                return lstRetorno;
            }
        }
    }
}
