/*
 * Gathers and processes risk indicators for one portfolio and base date by delegating to one
 * business helper per indicator, all created in the constructor and kept for the life of the
 * instance. ObterDadosRisco fills a RiscoVM section by section, each in its own try block, then
 * attaches chart data as JSON strings built from each helper's history. ProcessarTodosDadosRisco
 * first integrates legacy data, then reads a REC summary, and runs the indicator processors only
 * when that summary holds data, passing its figures to the processors that need them.
 * BuscaConcentracaoAC normalizes maturity-bucket labels and turns the bucket values into running
 * totals for the cumulative chart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALROREN.Model.Dashboards;
using ALROREN.Model.ViewModel;
using Newtonsoft.Json;

namespace EvraTix
{
    /// <summary>
    /// Disposable because it owns helper instances that are themselves disposed in Dispose; callers
    /// should wrap it in a using block.
    /// </summary>
    public class RiscoNegocio : IDisposable
    {
        private readonly RiscoIndicadoresLiquidezNegocio _liquidezNegocio;
        private readonly RiscoCreditoNegocio _creditoNegocio;
        private readonly RiscoDevedoresPrincipaisNegocio _devedoresNegocio;
        private readonly RiscoSubordinacaoNegocio _subordinacaoNegocio;
        private readonly RiscoTaxaRetornoNegocio _retornoNegocio;
        private readonly RiscoGanhoPerdaNegocio _ganhoPerdaNegocio;
        private readonly RiscoPrazoMedioNegocio _prazoMedioNegocio;
        private readonly RiscoConcentracaoVencimentosNegocio _concentracaoNegocio;
        /// <summary>
        /// Used only by ProcessarTodosDadosRisco, to integrate legacy portfolio data before any
        /// indicator is processed.
        /// </summary>
        private readonly DadosCarteiraLegadoNegocio _dadosLegado;
        /// <summary>
        /// Supplies the REC summary whose Vencidos90mais, Duration, PrazoMedioDias, VN and VP
        /// values gate and feed the processing step.
        /// </summary>
        private readonly RiscoDadosRECNegocio _dadosRECResumido;

        /// <summary>
        /// Each RiscoNegocio builds its own set of helpers, so no helper instance is shared between
        /// two RiscoNegocio objects.
        /// </summary>
        public RiscoNegocio()
        {
            _liquidezNegocio = new RiscoIndicadoresLiquidezNegocio();
            _creditoNegocio = new RiscoCreditoNegocio();
            _devedoresNegocio = new RiscoDevedoresPrincipaisNegocio();
            _subordinacaoNegocio = new RiscoSubordinacaoNegocio();
            _retornoNegocio = new RiscoTaxaRetornoNegocio();
            _ganhoPerdaNegocio = new RiscoGanhoPerdaNegocio();
            _prazoMedioNegocio = new RiscoPrazoMedioNegocio();
            _concentracaoNegocio = new RiscoConcentracaoVencimentosNegocio();
            _dadosLegado = new DadosCarteiraLegadoNegocio();
            _dadosRECResumido =  new RiscoDadosRECNegocio();
        }

        /// <summary>
        /// Releases the eight indicator helpers in field order; the null-conditional calls skip any
        /// field left null.
        /// </summary>
        public void Dispose()
        {
            _liquidezNegocio?.Dispose();
            _creditoNegocio?.Dispose();
            _devedoresNegocio?.Dispose();
            _subordinacaoNegocio?.Dispose();
            _retornoNegocio?.Dispose();
            _ganhoPerdaNegocio?.Dispose();
            _prazoMedioNegocio?.Dispose();
            _concentracaoNegocio?.Dispose();
        }

        /// <summary>
        /// Obtém todos os dados de risco para uma carteira e data base específica
        /// </summary>
        public RiscoVM ObterDadosRisco(int idCarteira, DateTime dataBase)
        {
            // The view model keeps the portfolio id as text, while every helper call below
            // receives the original int.
            var model = new RiscoVM
            {
                IdCarteira = idCarteira.ToString(),
                DataBase = dataBase,
            };

            // The outer catch turns any escaping exception into a new one whose message joins the
            // original message and its inner message; the original exception object is not
            // attached.
            try
            {
                // Buscar todos os dados de risco com tratamento de erro individual
                try
                {
                    // A failing section is set to null instead of aborting, so the remaining
                    // sections are still loaded and the caller receives a partial model.
                    model.IndicadoresLiquidez = _liquidezNegocio.ListarPorCarteiraData(idCarteira, dataBase);
                }
                catch { model.IndicadoresLiquidez = null; }

                try
                {
                    model.RiscoCredito = _creditoNegocio.ListarPorCarteiraData(idCarteira, dataBase);
                }
                catch { model.RiscoCredito = null; }

                try
                {
                    model.Subordinacao = _subordinacaoNegocio.ListarPorCarteiraData(idCarteira, dataBase);
                }
                catch { model.Subordinacao = null; }

                try
                {
                    model.TaxaRetorno = _retornoNegocio.ListarPorCarteiraData(idCarteira, dataBase);
                }
                catch { model.TaxaRetorno = null; }

                try
                {
                    model.GanhoPerda = _ganhoPerdaNegocio.ListarPorCarteiraData(idCarteira, dataBase);
                }
                catch { model.GanhoPerda = null; }

                try
                {
                    model.PrazoMedio = _prazoMedioNegocio.ListarPorCarteiraData(idCarteira, dataBase);
                }
                catch { model.PrazoMedio = null; }

                try
                {
                    // List sections are never null: both a null result and an exception leave an
                    // empty list, so a view can enumerate them without checks.
                    model.DevedoresPrincipais = _devedoresNegocio.ListarPorCarteiraData(idCarteira, dataBase)?.ToList() ?? new List<RiscoDevedoresPrincipais>();
                }
                catch { model.DevedoresPrincipais = new List<RiscoDevedoresPrincipais>(); }

                try
                {
                    model.ConcentracaoVencimentos = _concentracaoNegocio.ListarPorCarteiraData(idCarteira, dataBase)?.ToList() ?? new List<RiscoConcentracaoVencimentos>();
                }
                catch { model.ConcentracaoVencimentos = new List<RiscoConcentracaoVencimentos>(); }

                // Buscar dados históricos para os gráficos
                model.DadosGraficoLiquidez = GerarJsonLiquidez(idCarteira, dataBase);
                // Each chart generator catches its own errors and returns "{}", so chart failures
                // never reach the outer catch.
                model.DadosGraficoCredito = GerarJsonCredito(idCarteira, dataBase);
                model.DadosGraficoRetorno = GerarJsonRetorno(idCarteira, dataBase);
                model.DadosGraficoGanhoPerda = GerarJsonGanhoPerda(idCarteira, dataBase);
                // This chart property receives the cumulative maturity concentration from
                // BuscaConcentracaoAC, not liquidity history.
                model.DadosGraficoLiquidezAc = GerarJsonConcentracaoAcumulada(idCarteira, dataBase);
            }
            catch (Exception ex)
            {
                // The inner message part is empty when the caught exception has no InnerException.
                throw new Exception("Erro ao obter dados de risco: " + ex.Message + " | Inner: " + ex.InnerException?.Message);
            }

            return model;
        }

        /// <summary>
        /// Processa todos os indicadores de risco
        /// </summary>
        public void ProcessarTodosDadosRisco(int idCarteira, DateTime dataBase, int tipoProc = 0)
        {
            try
            {
                // Processa e cria as cópias
                _dadosLegado.IntegrarDadosLegado(idCarteira, dataBase);

                // Read after IntegrarDadosLegado within the same call; tipoProc is passed through
                // unchanged, defaulting to 0.
                var dadosRec = _dadosRECResumido.BuscarDadosResumoREC(idCarteira, dataBase, tipoProc);


                // Processar todos os indicadores
                if (
                    dadosRec.Vencidos90mais 
                    + dadosRec.Duration 
                    + dadosRec.PrazoMedioDias 
                    + dadosRec.VN 
                    + dadosRec.VP != 0) 
                {   

                    // Reached only when the five REC figures do not sum to zero; with all of them
                    // zero no processor runs and the method returns quietly.
                    _liquidezNegocio.ProcessarIndicadoresLiquidez(idCarteira, dataBase);
                    // Credit risk takes the 90+ days overdue amount from the REC summary instead
                    // of computing it itself.
                    _creditoNegocio.ProcessarRiscoCredito(idCarteira, dataBase, dadosRec.Vencidos90mais);
                    _subordinacaoNegocio.ProcessarSubordinacao(idCarteira, dataBase);
                    _retornoNegocio.ProcessarTaxaRetorno(idCarteira, dataBase);
                    _ganhoPerdaNegocio.ProcessarGanhoPerda(idCarteira, dataBase);
                    // Average term receives the REC nominal value, present value, average term in
                    // days and duration as computed inputs.
                    _prazoMedioNegocio.ProcessarPrazoMedio(idCarteira, dataBase, dadosRec.VN, dadosRec.VP, dadosRec.PrazoMedioDias, dadosRec.Duration);
                    // Main debtors also receives the processing type and the REC nominal value.
                    _devedoresNegocio.ProcessarDevedoresPrincipais(idCarteira, dataBase, tipoProc, dadosRec.VN);
                    _concentracaoNegocio.ProcessarConcentracaoVencimentos(idCarteira, dataBase);
                }
            }
            catch (Exception ex)
            {
                // Any helper failure stops the remaining processors; later indicators are not run,
                // and only the message is carried into the new exception.
                throw new Exception("Erro ao processar dados de risco: " + ex.Message);
            }
        }

        /// <summary>
        /// Busca a última data processada para uma carteira
        /// </summary>
        public DateTime ObterUltimaDataProcessada(int idCarteira)
        {
            try
            {
                // Max over a non-nullable DateTime throws on an empty sequence, so a portfolio
                // with no liquidity records falls into the catch.
                var ultimo = _liquidezNegocio.ListarPorCarteira(idCarteira)
                    .Max(x => x.DataBase);
                return ultimo;
            }
            catch
            {
                // Any failure, including having no data, yields today's date rather than an
                // exception.
                return DateTime.Today;
            }
        }


        #region Método Geração do JSON's para os gráficos.
        /// <summary>
        /// Builds parallel arrays from the same history in the same order, so index i in every
        /// array refers to one period, e.g.
        /// {"labels":[...],"caixaPassivos":[...],"resgatesCaptacoes":[...],"tempoConversao":[...]}.
        /// </summary>
        private string GerarJsonLiquidez(int idCarteira, DateTime dataBase)
        {
            try
            {
                // A null history makes Any throw, which the catch turns into "{}" like an empty
                // one.
                var historico = _liquidezNegocio.ObterHistorico(idCarteira, dataBase);
                if (!historico.Any())
                    return "{}";

                var dados = new
                {
                    labels = historico.Select(h => h.Periodo).ToArray(),
                    caixaPassivos = historico.Select(h => h.CaixaPassivos).ToArray(),
                    resgatesCaptacoes = historico.Select(h => h.ResgatesCaptacoes).ToArray(),
                    tempoConversao = historico.Select(h => h.TempoConversao).ToArray()
                };

                return JsonConvert.SerializeObject(dados);
            }
            catch
            {
                return "{}";
            }
        }

        /// <summary>
        /// Same parallel-array shape as the liquidity chart, with default-rate and
        /// probability-of-default series.
        /// </summary>
        private string GerarJsonCredito(int idcarteira, DateTime dataBase)
        {
            try
            {
                var historico = _creditoNegocio.ObterHistorico(idcarteira, dataBase);
                if (!historico.Any()) 
                    return "{}";

                var dados = new
                {
                    labels = historico.Select(h => h.Periodo).ToArray(),
                    taxaInadimplencia = historico.Select(h => h.TaxaInadimplencia).ToArray(),
                    probabilidadeDefault = historico.Select(h => h.ProbabilidadeDefault).ToArray()
                };

                return JsonConvert.SerializeObject(dados);
            }
            catch 
            { 
                return "{}";
            }
        }

        /// <summary>
        /// Produces gross return, net return and benchmark series aligned by period label.
        /// </summary>
        private string GerarJsonRetorno(int idcarteira, DateTime dataBase)
        {
            try
            {
                var historico = _retornoNegocio.ObterHistorico(idcarteira, dataBase);
                if (!historico.Any()) 
                    return "{}";

                var dados = new
                {
                    labels = historico.Select(h => h.Periodo).ToArray(),
                    rentabilidadeBruta = historico.Select(h => h.RentabilidadeBruta).ToArray(),
                    rentabilidadeLiquida = historico.Select(h => h.RentabilidadeLiquida).ToArray(),
                    benchmark = historico.Select(h => h.Benchmark).ToArray()
                };

                return JsonConvert.SerializeObject(dados);
            }
            catch 
            { 
                return "{}";
            }
        }

        private string GerarJsonGanhoPerda(int idcarteira, DateTime dataBase)
        {
            try
            {
                var historico = _ganhoPerdaNegocio.ObterHistorico(idcarteira, dataBase);
                if (!historico.Any()) 
                    return "{}";

                // Both result series are divided by 1000 before serializing, e.g. 2,500,000
                // becomes 2,500; percentualPatrimonio is left unscaled.
                var dados = new
                {
                    labels = historico.Select(h => h.Periodo).ToArray(),
                    resultadoBruto = historico.Select(h => h.ResultadoBruto / 1000).ToArray(),
                    resultadoLiquido = historico.Select(h => h.ResultadoLiquido / 1000).ToArray(),
                    percentualPatrimonio = historico.Select(h => h.PercentualPatrimonio).ToArray()
                };

                return JsonConvert.SerializeObject(dados);
            }
            catch 
            { 
                return "{}";
            }
        }

        /// <summary>
        /// Keyed by a risk Guid instead of portfolio id; a null Guid returns "{}" before any
        /// lookup, so the cast below always has a value.
        /// </summary>
        private string GerarJsonPrazoMedio(Guid? guidRisco, DateTime dataBase)
        {
            if(guidRisco is null) return "{}";

            try
            {
                var historico = _prazoMedioNegocio.ObterHistorico((Guid)guidRisco, dataBase);
                if (!historico.Any())
                    return "{}";

                var dados = new
                {
                    labels = historico.Select(h => h.Periodo).ToArray(),
                    prazoMedio = historico.Select(h => h.PrazoMedio).ToArray(),
                    duration = historico.Select(h => h.Duration).ToArray()
                };

                return JsonConvert.SerializeObject(dados);
            }
            catch { return "{}"; }
        }

        /// <summary>
        /// Labels are the normalized bucket texts and values are running totals, both produced by
        /// BuscaConcentracaoAC.
        /// </summary>
        private string GerarJsonConcentracaoAcumulada(int idCarteira, DateTime dataBase)
        {
            try
            {
                var historico = BuscaConcentracaoAC(idCarteira, dataBase);
                if (!historico.Any())
                    return "{}";

                var dados = new
                {
                    labels = historico.Select(h => h.FaixaVencimento).ToArray(),
                    valorFaixa = historico.Select(h => h.ValorFaixa).ToArray()
                };

                return JsonConvert.SerializeObject(dados);
            }
            catch
            {
                return "{}";
            }
        }
        #endregion

        #region Métodos Auxiliares


        /// <summary>
        /// Exceptions are not caught here; GerarJsonConcentracaoAcumulada handles them when it is
        /// the caller.
        /// </summary>
        public List<RiscoConcentracaoVencimentos> BuscaConcentracaoAC(int idCarteira, DateTime dataBase)
        {
            var rangs = _concentracaoNegocio.ListarPorCarteiraData(idCarteira, dataBase);
            var novaLista = new List<RiscoConcentracaoVencimentos>();
            foreach (var rang in rangs)
            {
                var textoFiltrar = "";
                var index = 0;
                // Checks run in order and the first substring match wins, e.g. a label containing
                // both "15" and "30" maps to "Até 15", and "720" is tested before "721".
                if (rang.FaixaVencimento.Contains("15"))
                {
                    textoFiltrar = "Até 15";
                    index = 1;
                }
                else if (rang.FaixaVencimento.Contains("30"))
                {
                    textoFiltrar = "Até 30";
                    index = 2;
                }
                else if (rang.FaixaVencimento.Contains("60"))
                {
                    textoFiltrar = "Até 60";
                    index = 3;
                }
                else if (rang.FaixaVencimento.Contains("90"))
                {
                    textoFiltrar = "Até 90";
                    index = 4;
                }
                else if (rang.FaixaVencimento.Contains("180"))
                {
                    textoFiltrar = "Até 180";
                    index = 5;
                }
                else if (rang.FaixaVencimento.Contains("365"))
                {
                    textoFiltrar = "Até 365";
                    index = 6;
                }
                else if (rang.FaixaVencimento.Contains("720"))
                {
                    textoFiltrar = "Até 720";
                    index = 7;
                }
                else if (rang.FaixaVencimento.Contains("721"))
                {
                    textoFiltrar = "720+";
                    index = 8;
                }

                // A label matching no test gets an empty text and Id 0, so it sorts first and
                // starts the running total.
                novaLista.Add(new RiscoConcentracaoVencimentos { Id = index, FaixaVencimento = textoFiltrar, ValorFaixa = rang.ValorFaixa });
            }

            decimal acumulado = 0;
            // The sort uses Id only for the accumulation; items are updated in place, and the list
            // is returned in input order. Example: buckets 15, 30, 60 with values 100, 50, 25
            // become 100, 150, 175.
            foreach (var item in novaLista.OrderBy(x => x.Id))
            {
                acumulado += item.ValorFaixa;
                item.ValorFaixa = acumulado;
            }
            return novaLista;
        }

        #endregion
    }


    }
