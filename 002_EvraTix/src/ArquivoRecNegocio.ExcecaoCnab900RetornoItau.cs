/*
 * Runs the eligibility checks for CNAB 900 remittance records under a portfolio exception setup,
 * and parses return-file header and detail lines using the layout held in _layoutArquivo.
 * RodarElegibilidadeRemessaCnab900Excecao adds a semicolon-separated reason to each record for
 * every enabled rule it fails. It then marks the record Aceito when no reason was added and
 * Rejeitado otherwise. TratarTitulosEsperando works on records already stored as pending: it marks
 * substituted titles accepted once every listed document can be matched. The three Gerar methods
 * return empty results when no layout is loaded, and they fill records only for the layout ids
 * they recognise.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Sacado;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Dynamic.Core;
using System.Collections;
using Newtonsoft.Json;
using System.Web;
using System.Web.Configuration;
using System.Net.Http;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : System.IDisposable
    {
        /// <summary>
        /// Marks pending substitution and related records accepted in the data layer once the
        /// titles they list can be found. The known titles are the ones previously accepted for
        /// this portfolio and acquisition date, plus the document numbers in the current return
        /// whose occurrence is in lstOcSubstituicaoEntrada. Nothing is returned; all effects go
        /// through AtualizarStatusElegibilidadeCNAB900.
        /// </summary>
        private static void TratarTitulosEsperando(List<ArquivoCnab900Remessa> entradasSaidasPendentesCNAB, List<ArquivoCnab900Remessa> retorno, List<string> lstOcSubstituicaoEntrada, int idCarteira, DateTime dataAquisicao)
        {
            // Each call here and below creates a new DadosRecCalculadoNegocio instance. The
            // "Aceito" argument restricts the lookup to titles already accepted.
            var titulosAnteriores = new DadosRecCalculadoNegocio().BuscarEntradasSaidasSubstituicoesCNAB900(idCarteira, dataAquisicao, "Aceito").Select(a => a.NumeroDocumento).ToList();

            // Only the document numbers of records in the same return with a matching occurrence
            // are added. These are the counterpart entries of the substitutions.
            var titulosContraparte = retorno.Where(x => lstOcSubstituicaoEntrada.Contains(x.IdOcorrencia)).Select(a => a.NumeroDocumento).ToList();

            //agrupo os titulos pendentes
            titulosAnteriores.AddRange(titulosContraparte);
            // With no known titles at all, no pending record is touched, even ones with an empty
            // substituted list.
            if (titulosAnteriores.Count() > 0)
            {
                foreach (var item in entradasSaidasPendentesCNAB)
                {
                    //caso seja ocorrencia substituicao de saida e alteração de vencimento e tenha campo com títulos
                    if ((item.IdOcorrencia == "90" || item.IdOcorrencia == "91" || item.IdOcorrencia == "94" || item.IdOcorrencia == "95") &&
                        (item.InfoComplementar.Contains("Títulos Substituídos") || item.InfoComplementar.Contains("Titulos Substituidos")))
                    {
                        //itero cada documento informado no campo titulos substituidos
                        var documentosSubstituidos = item.InfoComplementar.Replace("Títulos Substituídos: ", "").Replace("Titulos Substituidos: ", "").Split(';').Select(a => a).ToList();
                        //[65]: padronizando o numero do título caso o número do documento seja maior que 10, caso contrario passa como está
                        var documentosSubstituidosPadraoTamanho = documentosSubstituidos.Select(a => new { valor = a, valor2 = a.TrimStart('0').Trim() }).Select(a => a.valor2.Length > 10 ? a.valor2.Substring(a.valor2.Length - 10) : a.valor2).ToList();
                        var countDocumentosSubstituidos = documentosSubstituidos.Count();
                        int status = 0;
                        // Each listed document is normalised by stripping leading zeros and spaces
                        // and keeping at most its last 10 characters. For example,
                        // "000012345678901" becomes "12345678901" (11 chars) and then
                        // "2345678901". "00123" stays as "123".
                        foreach (var itemBaixados in documentosSubstituidosPadraoTamanho)
                        {
                            // A trailing ';' in the complementary info yields an empty entry. For
                            // example, "A;B;" splits into "A", "B" and "". The empty one is
                            // skipped so it cannot count as a missing title.
                            if (string.IsNullOrEmpty(itemBaixados))
                                continue;

                            //caso nao localize o documento na contraparte ou nos titulos anteiores pendetes, nao calcula
                            if (titulosAnteriores.Where(x => x.Contains(itemBaixados)).Count() == 0)
                            {
                                // One unmatched document is enough to keep the substitution record
                                // itself pending. The loop still goes on, so the documents that do
                                // match are accepted.
                                status = 1;
                                continue;
                            }

                            // The match is a substring test on NumeroDocumento, not equality. A
                            // normalised "123" therefore also selects a pending record numbered
                            // "91234".
                            var idItensBaixados = entradasSaidasPendentesCNAB.Where(x => x.NumeroDocumento.Contains(itemBaixados)).Select(a => a.Id);

                            //atualiza os titulos pendentes como aceitos, para que sejam considerados nas entradas passadas na sql.
                            foreach (var iditemBaixado in idItensBaixados)
                            {
                                // Accepting the substituted title makes it count among the earlier
                                // entries in later calculations.
                                new DadosRecCalculadoNegocio().AtualizarStatusElegibilidadeCNAB900(iditemBaixado);
                            }
                        }

                        //caso não atualize na lista o título, atualiza o titulo da substituição para Aceito, para que caso haja repetição dos mesmos títulos anteriores, não calcule novamente e gere mais de uma movimentação.
                        if (status == 0)
                        {
                            // Reached only when every non-empty listed document was found among
                            // the known titles. The substitution is accepted so that a repeat of
                            // the same titles is not processed again.
                            new DadosRecCalculadoNegocio().AtualizarStatusElegibilidadeCNAB900(item.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates every record of retorno in place and returns the same list. Reasons are
        /// appended in a fixed order, and the final status depends only on whether the text is
        /// empty. Lookups that do not depend on the record run once before the loop: approved
        /// cedentes and sacados, the latest monitoring period, and defaulting sacados.
        /// </summary>
        private List<ArquivoCnab900Remessa> RodarElegibilidadeRemessaCnab900Excecao(List<ArquivoCnab900Remessa> retorno, CarteiraModel dadosCarteira, DateTime dataAquisicao, CarteiraExcecaoElegibilidade excecao)
        {
            var idCarteira = dadosCarteira.Id;
            // Computed once and copied onto every evaluated record at the end of the loop.
            var criteriosAplicados = VerificaCriteriosAplicados(dadosCarteira);

            // Empty unless the cedente registration rule is enabled. With the rule off, it is
            // neither consulted nor able to reject.
            IEnumerable<CedenteModel> cedentesAprovadosPorCPFCNPJ = new List<CedenteModel>();
            if (excecao.HabilitarElegibilidadeCadastroCedente)
            {
                cedentesAprovadosPorCPFCNPJ = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();
            }

            IEnumerable<string> sacadosAprovadosPorCpfCnpj = new List<string>();
            if (excecao.HabilitarElegibilidadeCadastroSacado)
            {
                sacadosAprovadosPorCpfCnpj = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }


            // A null result from the data layer is replaced by an empty list. The period with the
            // latest DataFim then supplies the concentration limits.
            var monitoramentoPeriodo = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel monitoramento = null;
            if (monitoramentoPeriodo.Any())
            {
                monitoramento = monitoramentoPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            var quantidadeDiasSacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplenteDias ?? 0;
            // The defaulting-sacado check runs only with the flag at 1 and a positive day count. A
            // null day count counts as 0 and turns the check off.
            var habilitarSacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplente == 1 && quantidadeDiasSacadoInadimplente > 0;
            var lstSacadosInadimplentes = new List<string>();
            if (habilitarSacadoInadimplente)
            {
                lstSacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, quantidadeDiasSacadoInadimplente).Select(x => x.CpfCnpjSacado).ToList();
            }

            foreach (var item in retorno)
            {
                // Records with these occurrences skip every check. They keep whatever reason,
                // status and criteria they already had.
                var ocorrenciaEnvio = new List<string> { "14", "71", "72", "73", "74", "75", "77", "76" };
                if (ocorrenciaEnvio.Contains(item.IdOcorrencia))
                    continue;

                var motivosElegibilidade = "";
                // The cedente document is taken from the right end of Cedente: 14 characters for a
                // legal entity (text or code "02"), otherwise 11. A Cedente shorter than that
                // makes Substring throw.
                var cedenteTipoPessoa = item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02" ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11);

                if (item.DataEmissaoTitulo > item.DataVencimentoTitulo)
                {
                    motivosElegibilidade += "Data de emissão do título maior que a data de vencimento.";
                }

                //[65]: refatorando para executar apenas quando nao encontra os parametros da excecao
                if (monitoramento != null)
                {
                    if (monitoramento.HabilitarConcentracaoCedente)
                    {
                        var elegibilidadeConcentracaoCedente = CalcularElegibilidadeConcentracaoCedente(cedenteTipoPessoa, item.ValorTitulo, idCarteira, dataAquisicao);
                        // A null maximum counts as 0 in the comparison. A concentration equal to
                        // the maximum is also rejected.
                        motivosElegibilidade += elegibilidadeConcentracaoCedente >= (monitoramento.MaximoConcentracaoCedente ?? 0) ? "Concentração Cedente;" : "";
                    }

                    if (monitoramento.HabilitarConcentracaoSacado)
                    {
                        var elegibilidadeConcentracaoSacado = CalcularElegibilidadeConcentracaoSacado(item.NumeroInscricaoSacado, item.ValorTitulo, idCarteira, dataAquisicao);
                        motivosElegibilidade += elegibilidadeConcentracaoSacado >= (monitoramento.MaximoConcentracaoSacado ?? 0) ? "Concentração Sacado;" : "";
                    }
                }

                if (habilitarSacadoInadimplente)
                {
                    motivosElegibilidade += lstSacadosInadimplentes.Contains(item.NumeroInscricaoSacado) ? "Sacado Inadimplente;" : "";
                }

                if (excecao.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var elegibilidadeConcentracaoTitulo = CalcularElegibilidadeConcentracaoTitulo(item.ModalidadeOperacao, item.ValorTitulo);
                    motivosElegibilidade += elegibilidadeConcentracaoTitulo >= (excecao.ElegibilidadeConcentracaoTipoTitulo ?? 0) ? "Concentração Título;" : "";
                }

                //[65]: refatorando para executar apenas quando excecao encontrada para o par carteira/tipo excecao
                if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo || excecao.HabilitarElegibilidadePrazoVencimentoMinimo || excecao.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // When the due date is after the acquisition date, the overdue value is 0.
                    // Otherwise it is the helper's result with its sign flipped.
                    var prazoVencimento = item.DataVencimentoTitulo > dataAquisicao ? 0 : CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao) * -1;
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao);

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        // The maximum and minimum term rules both compare the unsigned helper
                        // result against limits that default to 0 when null.
                        motivosElegibilidade += prazoAVencer > (excecao.ElegibilidadePrazoVencimentoMaximo ?? 0) ? "Prazo Vencimento Máximo;" : "";
                    }

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        motivosElegibilidade += prazoAVencer < (excecao.ElegibilidadePrazoVencimentoMinimo ?? 0) ? "Prazo Vencimento Mínimo;" : "";
                    }

                    if (excecao.ElegibilidadeAceitaTitulosVencido == 1)
                    {
                        // With no defaulting-day count configured, the value is compared with
                        // itself, so "Título Vencido" is never added. With a count of 30, a value
                        // above 30 is rejected.
                        motivosElegibilidade += prazoVencimento > (quantidadeDiasSacadoInadimplente == 0 ? prazoVencimento : quantidadeDiasSacadoInadimplente) ? "Título Vencido;" : "";
                    }
                }

                if (excecao.HabilitarElegibilidadeInadiplencia)
                {
                    var elegibilidadeInadimplencia = CalcularElegibilidadeInadimplencia(item.NumeroInscricaoSacado, idCarteira);
                    motivosElegibilidade += elegibilidadeInadimplencia > 0 ? "Inadimplência Sacado;" : "";
                }

                if (excecao.HabilitarElegibilidadeTaxaCessao)
                {
                    // This is the flat rate over the whole term. For example, nominal 110 against
                    // present value 100 gives ((110/100)-1)*100 = 10. A zero present value gives 0
                    // and avoids division by zero.
                    var taxaCessaoCalculada = item.ValorPresenteParcela == 0 ? 0 : ((item.ValorTitulo / item.ValorPresenteParcela) - 1) * 100;
                    var taxaCessao = 0M;

                    // Period bases below the Indefinido value use the flat rate unchanged. The
                    // others convert it with a 21-business-day month or a 252-business-day year.
                    if (excecao.BasePeriodo.GetValueOrDefault() < (int)EFatorDeCalculo.Indefinido)
                        taxaCessao = taxaCessaoCalculada;
                    else
                    {
                        // This value comes from QuantidadeDiasUteis (business
                        // days). If it returns 0, the flat rate is used instead.
                        var quantidadeDiasUteis = new DatasNegocio().QuantidadeDiasUteis(item.DataEmissaoTitulo, item.DataVencimentoTitulo);
                        double taxaNominal = (double)taxaCessaoCalculada;
                        double taxaNaoNominal = (taxaNominal / 100) + 1;

                        // A flat 10% over 42 business days gives periodo 21/42 = 0.5 on a monthly
                        // base, and 1.1^0.5 - 1 ≈ 4.88%. On an annual base it gives 252/42 = 6,
                        // and 1.1^6 - 1 ≈ 77.16%.
                        var periodo = quantidadeDiasUteis == 0 ? 0 : (excecao.BasePeriodo.GetValueOrDefault() == (int)EFatorDeCalculo.Mensal ? (decimal)21 / quantidadeDiasUteis : (decimal)252 / quantidadeDiasUteis);

                        var potencia = Math.Pow(taxaNaoNominal, (double)periodo);
                        taxaCessao = quantidadeDiasUteis == 0 ? taxaCessaoCalculada : ((decimal)potencia - 1) * 100;
                    }

                    var taxaCessaoMaxima = excecao.ElegibilidadeTaxaCessaoMaxima ?? 0;
                    var taxaCessaoMinima = excecao.ElegibilidadeTaxaCessaoMinima ?? 0;

                    // Both limits are inclusive and default to 0 when null. If both are null, only
                    // a rate of exactly 0 passes.
                    motivosElegibilidade += !(taxaCessaoMinima <= taxaCessao && taxaCessao <= taxaCessaoMaxima) ? "Taxa de Cessão;" : "";
                }

                //[65]: refatorando para executar apenas quando excecao encontrada para o par carteira/tipo excecao
                if (excecao.HabilitarElegibilidadeValorNominalMaximo)
                {
                    var valorNominalMaxima = excecao.ElegibilidadeValorNominalMaximo ?? 0;
                    var valorNominal = item.ValorTitulo;
                    // The nominal limits use ValorTitulo and the acquisition limits use
                    // ValorPresenteParcela. A null limit counts as 0, so an enabled maximum
                    // without a value rejects any positive amount.
                    motivosElegibilidade += valorNominal > valorNominalMaxima ? "Valor Nominal Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var valorNominalMinima = excecao.ElegibilidadeValorNominalMinimo ?? 0;
                    var valorNominal = item.ValorTitulo;
                    motivosElegibilidade += valorNominal < valorNominalMinima ? "Valor Nominal Mínimo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var valorPresenteAquisicaoMaxima = excecao.ElegibilidadeValorAquisicaoMaximo ?? 0;
                    var valorPresenteAquisicao = item.ValorPresenteParcela;
                    motivosElegibilidade += valorPresenteAquisicao > valorPresenteAquisicaoMaxima ? "Valor Aquisição Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valorPresenteAquisicaoMinima = excecao.ElegibilidadeValorAquisicaoMinimo ?? 0;
                    var valorPresenteAquisicao = item.ValorPresenteParcela;
                    motivosElegibilidade += valorPresenteAquisicao < valorPresenteAquisicaoMinima ? "Valor Aquisição Mínimo;" : "";
                }

                // This uses the same right-end extraction as cedenteTipoPessoa, but trims the type
                // text and cleans the result with LimparCnpj. This cleaned value is the one
                // validated and matched against the registrations.
                var valorCedenteImportado = item.TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.Trim() == "02" ? item.Cedente.Substring(item.Cedente.Length - 14, 14).LimparCnpj() : item.Cedente.Substring(item.Cedente.Length - 11, 11).LimparCnpj();

                // The validator is chosen by length: up to 11 characters is checked as a CPF, and
                // anything longer as a CNPJ.
                if (valorCedenteImportado.Length <= 11)
                {
                    if (!Atlas.Rec.Utils.Utils.ValidadorCPF.ValidarCPF(valorCedenteImportado)) motivosElegibilidade += $"Cedente CPF {valorCedenteImportado} inválido;";
                }
                else
                {
                    if (!Atlas.Rec.Utils.Utils.ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado)) motivosElegibilidade += $"Cedente CNPJ {valorCedenteImportado} inválido;";
                }

                if (excecao.HabilitarElegibilidadeCadastroCedente)
                {
                    motivosElegibilidade += cedentesAprovadosPorCPFCNPJ.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";

                    // The credit limit is checked only inside the cedente registration rule, and
                    // only for a cedente found with a positive limit. An unregistered cedente gets
                    // "Cadastro Cedente" but no limit reason.
                    if (excecao.HabilitarElegibilidadeLimiteCreditoVN || excecao.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var cedenteValido = cedentesAprovadosPorCPFCNPJ.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        if (cedenteValido?.LimiteCredito != null && cedenteValido?.LimiteCredito > 0 && cedenteValido?.LimiteCredito != null)
                        {
                            // When both limit flags are on, the nominal value wins. The stock
                            // lookup and the reason text follow the same choice.
                            var utilizaValorNominal = excecao.HabilitarElegibilidadeLimiteCreditoVN;
                            var valorAtualTitulo = utilizaValorNominal ? item.ValorTitulo : item.ValorPresenteParcela;
                            var estoqueCalculado = BuscarEstoque(idCarteira, valorCedenteImportado, utilizaValorNominal);
                            // The current title is added to the stock already held. For example, a
                            // limit of 1000, stock of 900 and title of 150 give 1050 > 1000, so
                            // the record is rejected.
                            motivosElegibilidade += (valorAtualTitulo + estoqueCalculado) > cedenteValido?.LimiteCredito ? utilizaValorNominal ? "Limite Crédito VN;" : "Limite Crédito VPA;" : "";
                        }
                    }
                }

                var valorSacadoImportado = item.NumeroInscricaoSacado.LimparCnpj();

                // The sacado is rejected only when its number passes neither the CPF nor the CNPJ
                // validator.
                if (!Atlas.Rec.Utils.Utils.ValidadorCPF.ValidarCPF(valorSacadoImportado) && !Atlas.Rec.Utils.Utils.ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                {
                    motivosElegibilidade += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";
                }

                if (excecao.HabilitarElegibilidadeCadastroSacado)
                {
                    motivosElegibilidade += sacadosAprovadosPorCpfCnpj.Contains(valorSacadoImportado.LimparCnpj()) ? "" : "Cadastro Sacado;";
                }

                var numerosDocumentoAplicaveis = new List<string>() { "01", "81", "84" };
                // Duplicate document checks apply only to occurrences 01, 81 and 84. They look
                // both at remittances on this acquisition date and at existing movements for the
                // same sacado.
                if (excecao.HabilitarElegibilidadeNumeroDocumento && numerosDocumentoAplicaveis.Contains(item.IdOcorrencia))
                {
                    var existeNumeroDocumento = new ImportacaoNegocio().ConsultaExisteDocumentoRemessa900Cnab(item.NumeroDocumento, idCarteira, dataAquisicao);
                    motivosElegibilidade += existeNumeroDocumento ? $"Número Documento Duplicado - Data Compra: {dataAquisicao.ToString("dd/MM/yy")}; " : "";

                    //[17]: busca numero documento em titulos existentes
                    var resultadoConsulDoc = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(item.NumeroDocumento, idCarteira, item.NumeroInscricaoSacado);
                    // The movement lookup returns an empty string when no duplicate exists. Any
                    // other text is put into the reason.
                    motivosElegibilidade += resultadoConsulDoc == "" ? "" : $"Número Documento Duplicado - {resultadoConsulDoc}; ";
                }

                List<string> lstRecompraEntrada = new List<string>() { "81", "84" };
                var ocContraParteEntrada = retorno.Where(x => lstRecompraEntrada.Contains(x.IdOcorrencia)).Count();
                List<string> lstRecompraSaida = new List<string>() { "71", "74" };
                var ocContraPartSaida = retorno.Where(x => lstRecompraSaida.Contains(x.IdOcorrencia)).Count();
                // The counts cover the whole retorno and do not depend on the current item. When
                // only one side of the pair 81/84 versus 71/74 is present, every evaluated record
                // gets this reason.
                if (ocContraParteEntrada > 0 && ocContraPartSaida == 0 || ocContraParteEntrada == 0 && ocContraPartSaida > 0)
                    motivosElegibilidade += "Recompra sem a contraparte;";
                List<string> listSubstituicao = new List<string>() { "90", "91" };
                // Substitution codes are paired: 90 with 92 and 91 with 93. A counterpart counts
                // only if its sacado inscription contains this record's cleaned sacado number.
                if (listSubstituicao.Contains(item.IdOcorrencia))
                {
                    var correspondecia = string.Empty;
                    switch (item.IdOcorrencia)
                    {
                        case "90":
                            correspondecia = "92";
                            break;
                        case "91":
                            correspondecia = "93";
                            break;
                        default:
                            break;
                    }

                    var existeContraPartida = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));

                    if (!existeContraPartida)
                        motivosElegibilidade += "Substituição sem a contraparte;";
                }

                List<string> lstOcSubstituicaoEntrada = new List<string>() { "92", "93" };
                // This is the reverse pairing, with 92 looking for 90 and 93 looking for 91, under
                // the same sacado matching.
                if (lstOcSubstituicaoEntrada.Contains(item.IdOcorrencia))
                {
                    var correspondecia = string.Empty;
                    switch (item.IdOcorrencia)
                    {
                        case "92":
                            correspondecia = "90";
                            break;
                        case "93":
                            correspondecia = "91";
                            break;
                        default:
                            break;
                    }

                    var existeContraPartida = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));

                    if (!existeContraPartida)
                        motivosElegibilidade += "Substituição sem a contraparte;";
                }
                item.MotivosElegibilidade = motivosElegibilidade;
                // Any reason text at all, including the validation messages, makes the record
                // Rejeitado.
                item.StatusElegibilidade = string.IsNullOrEmpty(motivosElegibilidade) ? Elegibilidade.Aceito.ToString() : Elegibilidade.Rejeitado.ToString();
                item.CriteriosAplicados = criteriosAplicados;
            }
            return retorno;
        }

        /// <summary>
        /// Builds the return-file header from the HEADER rows of the loaded layout. It returns an
        /// empty header when no layout or configuration is loaded or the configuration has no
        /// header. Only the one layout id in the switch fills the fields; any other id gets the
        /// empty object.
        /// </summary>
        public ArquivoHeaderRetornoItau GerarHeaderRetornoItau(string header, string tipoLayout)
        {
            if (_layoutArquivo == null)
                return new ArquivoHeaderRetornoItau();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderRetornoItau();

            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderRetornoItau();

            List<ALROREN.Model.Layout> lstLayoutDetalhe = _layoutArquivo.layoutArquivo
                .Where(a => a.Tipo.ToUpper() == "HEADER").ToList();

            if (lstLayoutDetalhe == null)
                throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");

            // The layout service is keyed by the configuration id of the first HEADER row. With no
            // HEADER rows this is null.
            var guidLayout = lstLayoutDetalhe.FirstOrDefault()?.GuidConfigLayout.ToString();

            var headerArquivo = new ArquivoHeaderRetornoItau();

            switch (tipoLayout)
            {
                case "db4ac65d-7dd8-442e-9eae-eb3b439571b0":
                    new LayoutsRecNegocio(guidLayout).RetornoItauHeader(header, headerArquivo, lstLayoutDetalhe);
                    break;
            }
            return headerArquivo;
        }

        /// <summary>
        /// Parses each line with the DETAIL rows of the layout. Lines under any other layout id are
        /// skipped.
        /// </summary>
        public List<ArquivoRetornoItau> GerarDetalheRetornoItau(IEnumerable<string> linhas, string tipoLayout, int idCarteira)
        {
            // An unloaded layout or configuration yields an empty list rather than an error.
            if (_layoutArquivo == null)
                return new List<ArquivoRetornoItau>();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRetornoItau>();

            List<ALROREN.Model.Layout> lstLayoutDetalhe = _layoutArquivo.layoutArquivo
                .Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();

            if (lstLayoutDetalhe == null)
                throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            // Every DETAIL row shares one layout service, keyed by the first row's configuration
            // id.
            var guidLayout = lstLayoutDetalhe.FirstOrDefault()?.GuidConfigLayout.ToString();

            var layout = new LayoutsRecNegocio(guidLayout);

            var lstRetornoItau = new List<ArquivoRetornoItau>();
            int linha = 0;

            try
            {
                // Each line becomes one parsed record, kept in input order.
                foreach (var item in linhas)
                {
                    linha++;
                    var detalhe = new ArquivoRetornoItau();
                    switch (tipoLayout)
                    {
                        case "db4ac65d-7dd8-442e-9eae-eb3b439571b0":
                            layout.RetornoItauDetalhe(item, detalhe, lstLayoutDetalhe);
                            lstRetornoItau.Add(detalhe);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parsing failure is rethrown as a plain Exception carrying only the message.
                throw new Exception(ex.Message);
            }

            return lstRetornoItau;
        }

        /// <summary>
        /// Does the same DETAIL parsing for the U-type records, under a different layout id. Lines
        /// under any other id are skipped, and parsing errors pass through unwrapped.
        /// </summary>
        public List<ArquivoRetornoItauTipoU> GerarDetalheRetornoItauTipoU(IEnumerable<string> linhas, string tipoLayout, int idCarteira)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoRetornoItauTipoU>();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRetornoItauTipoU>();

            List<ALROREN.Model.Layout> lstLayoutDetalhe = _layoutArquivo.layoutArquivo
                .Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();

            if (lstLayoutDetalhe == null)
                throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var guidLayout = lstLayoutDetalhe.FirstOrDefault()?.GuidConfigLayout.ToString();

            var layout = new LayoutsRecNegocio(guidLayout);

            var lstRetornoItauTipoU = new List<ArquivoRetornoItauTipoU>();

            foreach (var item in linhas)
            {
                var detalhe = new ArquivoRetornoItauTipoU();
                switch (tipoLayout)
                {
                    case "e80e1e7a-94ec-4106-9731-315e6c87f2d3":
                        layout.RetornoItauDetalheTipoU(item, detalhe, lstLayoutDetalhe);
                        lstRetornoItauTipoU.Add(detalhe);
                        break;
                }
            }

            return lstRetornoItauTipoU;
        }
    }
}
