/*
 * Turns the detail lines of a remittance file into title records and marks each one accepted or
 * rejected against a portfolio's eligibility settings. GerarDetalheRemessaSelveren parses the
 * lines with the loaded file layout. Depending on the portfolio, it then returns the titles
 * without evaluation, sends all of them through the general rules, or splits them between the
 * general rules and per-exception rules for configured tax ids. RodarElegibilidadeRemessaSelveren
 * loads its reference data once per call, then appends a reason for each failed rule to each title
 * and sets the title's status from whether any reason was recorded.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using System;
using System.Collections.Generic;
using System.Linq;
using Atlas.Rec.Utils.Utils;
using Model = ALROREN.Model;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Parses each line into a title, then applies eligibility according to the portfolio
        /// identified by idCarteira; dataAquisicao is the reference date for concentration and
        /// maturity checks.
        /// </summary>
        public List<ArquivoRemessaSelveren> GerarDetalheRemessaSelveren(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            #region Remessa Selveren
            // A missing layout or a missing configuration yields an empty result rather than an
            // error.
            if (_layoutArquivo == null)
                return new List<ArquivoRemessaSelveren> { };
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRemessaSelveren> { };

            // Layout entries are matched on Tipo in upper case, so "detail" and "Detail" are both
            // accepted as detail records.
            var lstDetalhe = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();

            if (lstDetalhe == null)
                throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);

            // The GUID of the first detail entry selects the layout configuration that
            // LayoutsRecNegocio uses to cut each line into fields.
            var layoutDetalheRemessaCompleta = lstDetalhe.FirstOrDefault()?.GuidConfigLayout.ToString();
            var _layoutsRecNegocio = new LayoutsRecNegocio(layoutDetalheRemessaCompleta);
            var dados = new List<ArquivoRemessaSelveren>();

            foreach (var linha in linhas)
            {
                var img = new ArquivoRemessaSelveren();
                // Only one layout id is handled here; for any other tipoLayout no line is parsed
                // or added, and the list passed on stays empty.
                switch (tipoLayout)
                {
                    case "5f608b89-abb2-4b31-93ce-e860ad003e25": _layoutsRecNegocio.SelverenRemessaDetalhe(linha, img, lstDetalhe); dados.Add(img); break;
                }
            }

            var dadosCarteira = _repositorioCarteira.First(x => x.Id == idCarteira);

            // With eligibility criteria switched off, the parsed titles are returned without any
            // status or reasons set.
            if (!dadosCarteira.HabilitarCriterioElegibilidade)
                return dados;

            var cfgExcecaoElegibilidade = new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(dadosCarteira.Id);
            if (!cfgExcecaoElegibilidade.Any())
            {
                var dadosRetorno = RodarElegibilidadeRemessaSelveren(dados, dadosCarteira, dataAquisicao);

                return dadosRetorno;
            }

            // Exceptions flagged as Cedente apply to the assignor's id, the others to the drawee's
            // id; ids are cleaned so they compare with the cleaned ids taken from each title.
            var sacadosExcecao = cfgExcecaoElegibilidade.Where(x => !x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();
            var cedentesExcecao = cfgExcecaoElegibilidade.Where(x => x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();

            // Only titles whose assignor and drawee both fall outside the exception lists go
            // through the general rules.
            var dadosElegibilizar = dados.Where(x => !cedentesExcecao.Contains(x.NrInscCedente.TrimCompleto().LimparCnpj())
                                  && !sacadosExcecao.Contains(x.NrInscSacado.TrimCompleto().LimparCnpj())).ToList();

            dadosElegibilizar = RodarElegibilidadeRemessaSelveren(dadosElegibilizar, dadosCarteira, dataAquisicao);

            // Each exception selects its matching titles from the full list and evaluates them
            // with that exception's rules. A title matching several exceptions is taken only by
            // the first one.
            foreach (var excecao in cfgExcecaoElegibilidade)
            {
                // Matching here checks both the drawee and the assignor id against the exception,
                // whatever its Cedente flag, and skips titles already present in the result list.
                var dadosExcecao = dados.Where(x => excecao.CpfCnpj.LimparCnpj().Equals(x.NrInscSacado.TrimCompleto().LimparCnpj())
                                        || excecao.CpfCnpj.LimparCnpj().Equals(x.NrInscCedente.TrimCompleto().LimparCnpj())).Where(x => !dadosElegibilizar.Contains(x)).ToList();
                dadosExcecao = RodarElegibilidadeExcecaoRemessaSelveren(dadosExcecao, dadosCarteira, dataAquisicao, excecao);
                if (dadosExcecao.Any())
                    dadosElegibilizar.AddRange(dadosExcecao);
            }
            // The result holds the titles evaluated by the general rules first, followed by those
            // returned by each exception's evaluation in the order the exceptions were listed.
            return dadosElegibilizar;


            #endregion
        }

        /// <summary>
        /// Evaluates every title in dados, writing MotivosElegibilidade and StatusElegibilidade
        /// onto the same objects, and returns that same list.
        /// </summary>
        private List<ArquivoRemessaSelveren> RodarElegibilidadeRemessaSelveren(List<ArquivoRemessaSelveren> dados, CarteiraModel dadosCarteira, DateTime dataAquisicao)
        {
            #region dados Elegibilidade
            var idCarteira = dadosCarteira.Id;
            // Approved assignors and drawees are loaded only when their check is enabled;
            // otherwise the empty defaults are never consulted.
            IEnumerable<Model.Cedente.CedenteModel> dadosCedenteAprovado = new List<Model.Cedente.CedenteModel>();
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
            {
                dadosCedenteAprovado = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados();
            }

            IEnumerable<string> dadosSacadoAprovado = new List<string>();
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
            {
                dadosSacadoAprovado = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }
            var negocioMonitoramento = new MonitoramentoPeriodoNegocio();
            // A null list from the monitoring lookup is treated as empty, which disables both
            // concentration checks.
            var listaMonitoramento = negocioMonitoramento.ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();

            MonitoramentoPeriodoModel monitoramentoPeriodo = null;
            if (listaMonitoramento.Any())
            {
                // Only the period with the latest DataFim is used, and it applies to every title
                // in the batch.
                monitoramentoPeriodo = listaMonitoramento.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            // This day count is read even when the defaulting-drawee check is off, because the
            // overdue-title rule further down also depends on it.
            var diasSacadoInadimplente = dadosCarteira.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault();
            var verificaSacadoInadimplente = dadosCarteira.ElegibilidadeAceitaSacadoInadimplente == 1 && diasSacadoInadimplente > 0;
            var dadosSacadoInadimplente = new List<string>();
            if (verificaSacadoInadimplente)
            {
                dadosSacadoInadimplente = ConsultaSacadosInadimplentes(dadosCarteira.Id, diasSacadoInadimplente).Select(x => x.CpfCnpjSacado).ToList();
            }
            #endregion

            foreach (var dado in dados)
            {
                // Reasons are concatenated into this string; an empty string at the end means the
                // title passed every enabled rule.
                var elegivelMotivo = "";


                if (dado.DataEmissao > dado.DataVencimento)
                {
                    elegivelMotivo += "Data de emissão do título maior que a data de vencimento.";
                }

                if (monitoramentoPeriodo != null)
                {
                    if (monitoramentoPeriodo.HabilitarConcentracaoCedente)
                    {
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(dado.NrInscCedente, dado.ValorTitulo, idCarteira, dataAquisicao);
                        // An unset maximum becomes 0, so with no limit configured any
                        // concentration of 0 or more is flagged.
                        elegivelMotivo += concentracaoCedente >= monitoramentoPeriodo.MaximoConcentracaoCedente.GetValueOrDefault() ? "Concentração Cedente;" : "";
                    }
                    if (monitoramentoPeriodo.HabilitarConcentracaoSacado)
                    {
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(dado.NrInscSacado, dado.ValorTitulo, idCarteira, dataAquisicao);
                        elegivelMotivo += concentracaoSacado >= monitoramentoPeriodo.MaximoConcentracaoSacado.GetValueOrDefault() ? "Concentração Sacado;" : "";
                    }
                }

                if (verificaSacadoInadimplente)
                {
                    // This compares the cleaned tax id, the same form used further down.
                    elegivelMotivo += dadosSacadoInadimplente.Contains(dado.NrInscSacado.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }


                if (dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    // Concentration is computed per title species from the current title's value;
                    // the threshold comes from the portfolio, not from the monitoring period.
                    var concentracaoTitulo = CalcularElegibilidadeConcentracaoTitulo(dado.EspecieTitulo, dado.ValorTitulo);
                    elegivelMotivo += concentracaoTitulo >= dadosCarteira.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault() ? "Concentração Título;" : "";
                }



                if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo
                    || dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo
                    || dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // prazoVencimento is 0 for a title maturing after the acquisition date; a
                    // title maturing on or before that date gets the computed term with its sign
                    // flipped.
                    var prazoVencimento = dado.DataVencimento > dataAquisicao ? 0 : CalcularElegibilidadePrazoVencimento(dado.DataVencimento, dataAquisicao) * -1; //Zerando o valor negativo para calcular corretamente mais adiante
                    // The unflipped term is what the maximum and minimum maturity limits are
                    // compared against.
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(dado.DataVencimento, dataAquisicao);

                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        elegivelMotivo += prazoAVencer > dadosCarteira.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault() ? "Prazo Vencimento Máximo;" : "";
                    }
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        elegivelMotivo += prazoAVencer < dadosCarteira.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault() ? "Prazo Vencimento Mínimo;" : "";
                    }

                    // With diasSacadoInadimplente at 0, the comparison becomes prazoVencimento >
                    // prazoVencimento and never flags; with 5 days, a title 7 days overdue is
                    // flagged and one 5 days overdue is not.
                    if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (diasSacadoInadimplente == 0 ? prazoVencimento : diasSacadoInadimplente))
                    {
                        elegivelMotivo += "Título Vencido;";
                    }

                }

                if (dadosCarteira.HabilitarElegibilidadeInadiplencia)
                {
                    // Any positive value returned for the drawee rejects the title; there is no
                    // tolerance threshold.
                    var inadimplencia = CalcularElegibilidadeInadimplencia(dado.NrInscSacado, idCarteira);
                    elegivelMotivo += inadimplencia > 0 ? "Inadimplência Sacado;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeTaxaCessao)
                {
                    // tCessao is the discount over the whole term as a percentage: face value 1100
                    // with present value 1000 gives (1.1 - 1) * 100 = 10; a zero present value
                    // yields 0 instead of a division.
                    var tCessao = dado.ValorPresenteParcela == decimal.Zero ? decimal.Zero : ((dado.ValorTitulo / dado.ValorPresenteParcela) - decimal.One) * 100;
                    var taxaCessao = decimal.Zero;
                    var basePeriodo = dadosCarteira.BasePeriodo ?? 0;
                    // Portfolios whose BasePeriodo lies below EFatorDeCalculo.Indefinido,
                    // including an unset one read as 0, compare the period rate directly.
                    if (basePeriodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessao = tCessao;
                    }
                    else
                    {
                        // When emission and maturity leave zero days between them, the simple rate
                        // is used without annualising it.
                        var diasUteis = new DatasNegocio().QuantidadeDiasUteis(dado.DataEmissao, dado.DataVencimento);
                        var taxaPercentual = (double)((tCessao / 100m) + 1m) * 100;
                        // fatorTaxa equals 1 + tCessao / 100, so a 10% period rate becomes 1.10.
                        var fatorTaxa = taxaPercentual / 100;
                        if (diasUteis == 0)
                        {
                            taxaCessao = tCessao;
                        }
                        else
                        {
                            // The period factor is compounded to a 21-business-day base for Mensal
                            // and a 252-day base otherwise; with 1.10 over 42 business days on
                            // Mensal, 1.10^(21/42) ≈ 1.0488, giving about 4.88%.
                            var expoente = basePeriodo == (int)EFatorDeCalculo.Mensal ? 21m / diasUteis : 252m / diasUteis;
                            var potencia = Math.Pow(fatorTaxa, (double)expoente);
                            taxaCessao = (decimal)(potencia - 1) * 100;
                        }
                    }
                    var minTaxaCessao = dadosCarteira.ElegibilidadeTaxaCessaoMinima ?? decimal.Zero;
                    var maxTaxaCessao = dadosCarteira.ElegibilidadeTaxaCessaoMaxima ?? decimal.Zero;
                    // Both bounds are inclusive and default to 0 when unset, so with neither
                    // configured only a rate of exactly 0 passes.
                    elegivelMotivo += minTaxaCessao <= taxaCessao && taxaCessao <= maxTaxaCessao ? "" : "Taxa Cessão;";
                }

                // Nominal limits use ValorTitulo and acquisition limits use ValorPresenteParcela;
                // an unset bound becomes 0.
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMaximo)
                {
                    var maxValorNominal = dadosCarteira.ElegibilidadeValorNominalMaximo ?? decimal.Zero;
                    var valorNominal = dado.ValorTitulo;
                    elegivelMotivo += valorNominal > maxValorNominal ? "Valor Nominal Máximo;" : "";

                }
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var minValorNominal = dadosCarteira.ElegibilidadeValorNominalMinimo ?? decimal.Zero;
                    var valorNominal = dado.ValorTitulo;
                    elegivelMotivo += valorNominal < minValorNominal ? "Valor Nominal Mínimo;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var maxValorAquisicao = dadosCarteira.ElegibilidadeValorAquisicaoMaximo ?? decimal.Zero;
                    var valorAquisicao = dado.ValorPresenteParcela;
                    elegivelMotivo += valorAquisicao > maxValorAquisicao ? "Valor Aquisição Máximo;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var minValorAquisicao = dadosCarteira.ElegibilidadeValorAquisicaoMinimo ?? decimal.Zero;
                    var valorAquisicao = dado.ValorPresenteParcela;
                    elegivelMotivo += valorAquisicao < minValorAquisicao ? "Valor Aquisição Mínimo;" : "";
                }

                // The cleaned assignor id is used both for CPF/CNPJ validation and for matching
                // against the approved list and credit limits below.
                var valorCedenteImportado = dado.NrInscCedente.TrimCompleto().LimparCnpj();
                if (!ValidadorCPF.ValidarCPF(valorCedenteImportado) && !ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                {
                    elegivelMotivo += "Cedente CPF/CNPJ " + valorCedenteImportado + " inválido;";
                }

                if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                {
                    elegivelMotivo += dadosCedenteAprovado.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";
                    // When both credit limit options are enabled, the face value limit takes
                    // precedence over the present value one.
                    if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN || dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var infoCedente = dadosCedenteAprovado.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        // The limit is checked only for an approved assignor with a positive
                        // limit; unknown assignors or those with no limit skip this rule.
                        if (infoCedente?.LimiteCredito != null && infoCedente?.LimiteCredito > 0)
                        {
                            var isVn = dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN;
                            var valor = isVn ? dado.ValorTitulo : dado.ValorPresenteParcela;
                            var valorEstoque = BuscarEstoque(idCarteira, valorCedenteImportado, isVn);
                            // The title's value is added to the assignor's existing stock: limit
                            // 10000, stock 8000 and a title of 2500 give 10500 > 10000, which is
                            // flagged.
                            elegivelMotivo += valor + valorEstoque > infoCedente?.LimiteCredito ? (isVn ? "Limite Crédito VN;" : "Limite Crédito VPA;") : "";
                        }
                    }
                }


                var valorSacadoImportado = dado.NrInscSacado.TrimCompleto().LimparCnpj();

                if (!ValidadorCPF.ValidarCPF(valorSacadoImportado) && !ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                {
                    elegivelMotivo += "Sacado CPF/CNPJ " + valorSacadoImportado + " inválido;";
                }
                else
                {
                    // The person type is checked only for a valid id; Fisica requires a valid CPF,
                    // and any other value except Ambos requires a valid CNPJ.
                    if (dadosCarteira.TipoPessoaSacadoEnum != TipoPessoaSacadoEnum.Ambos)
                    {
                        if (dadosCarteira.TipoPessoaSacadoEnum == TipoPessoaSacadoEnum.Fisica)
                        {
                            if (!ValidadorCPF.ValidarCPF(valorSacadoImportado))
                            {
                                elegivelMotivo += "Sacado CPF/CNPJ " + valorSacadoImportado + " não é uma pessoa física;";
                            }
                        }
                        else
                        {
                            if (!ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                            {
                                elegivelMotivo += "Sacado CPF/CNPJ " + valorSacadoImportado + " não é uma pessoa jurídica;";
                            }
                        }
                    }
                }

                if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                {
                    // The approved drawee list holds plain id strings and is matched against the
                    // cleaned id.
                    elegivelMotivo += dadosSacadoAprovado.Contains(valorSacadoImportado) ? "" : "Cadastro Sacado;";
                }

                dado.MotivosElegibilidade = elegivelMotivo;

                // A single recorded reason of any rule is enough to mark the title as "Rejeitado".
                dado.StatusElegibilidade = string.IsNullOrEmpty(elegivelMotivo) ? "Aceito" : "Rejeitado";
            }
            return dados;
        }

    }
}
