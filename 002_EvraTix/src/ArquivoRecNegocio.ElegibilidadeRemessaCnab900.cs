/*
 * Decides whether each record of a CNAB 900 remittance is eligible for a portfolio (carteira) and
 * writes the outcome onto the record itself. The carteira's settings, its approved registries, its
 * latest monitoring period, its delinquent payers, its position dates and its rule queries are
 * loaded once, before the loop. Each record then gathers rejection reasons in a string, and any
 * reason at all makes it "Rejeitado". Once every record has a status, a second pass rejects
 * substitution exits whose paired entry was rejected. Rejected substitutions already recorded for
 * the acquisition date are then passed to TratarTitulosEsperando.
 */
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Enum;
using ALROREN.Model.Importacao;
using ALROREN.Model.Sacado;
using EvraTix.Dados;
using Atlas.Rec.Utils.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO.Compression;
using System.Linq;


namespace EvraTix
{
    /// <summary>
    /// Classe de negócio do Arquivo Rec
    /// </summary>
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Fills StatusElegibilidade, MotivosElegibilidade and CriteriosAplicados on every record
        /// not skipped, and can recompute ValorPresenteParcela for substitution entries. It changes
        /// the records in place and returns the same list it was given.
        /// </summary>
        List<ArquivoCnab900Remessa> RodarElegibilidadeRemessaCnab900(List<ArquivoCnab900Remessa> retorno, CarteiraModel dadosCarteira, DateTime dataAquisicao)
        {
            // Records with any of these occurrence codes are skipped by the main loop, so their
            // status, reasons and criteria are left as they arrived.
            var lstOcorrenciasNaoVerificar = new List<string>() { "14", "71", "72", "73", "74", "75", "77", "76" };
            // Substitution codes; only these records go through the position and remittance checks
            // below.
            var lstOcorrenciasSubst = new List<string>() { "90", "91", "92", "93", "94", "95", "96", "97" };
            // Entry half of a substitution. Used in the second pass to find a rejected entry for
            // an exit's document.
            var lstOcSubstituicaoEntrada = new List<string>() { "90", "91", "94", "95" };
            // Exit half of a substitution. Used to sum the values being replaced and to choose
            // which records the second pass may reject.
            var lstOcSubstituicaoSaida = new List<string>() { "92", "93", "96", "97" };


            var idCarteira = dadosCarteira.Id;
            // Base criteria text copied into every record; the titles of rule queries are appended
            // to it per record.
            string criteriosAplicadosCarteira = VerificaCriteriosAplicados(dadosCarteira);
            var cedentes = new List<CedenteModel>();
            // The approved cedente list stays empty when the flag is off, and the checks that read
            // it run only under the same flag, so an empty list never causes rejections by itself.
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
            {
                cedentes = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();
            }
            IEnumerable<string> sacados = new List<string>();
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
            {
                sacados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }
            // A null result becomes an empty list. The period with the latest DataFim is kept, and
            // when there is none monitoramentoPeriodo stays null and both concentration checks are
            // skipped.
            var monitoramentoPeriodos = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();
            var monitoramentoPeriodo = default(MonitoramentoPeriodoModel);
            if (monitoramentoPeriodos.Any())
                monitoramentoPeriodo = monitoramentoPeriodos.OrderByDescending(x => x.DataFim).FirstOrDefault();

            int ElegibilidadeAceitaSacadoInadimplenteDias = dadosCarteira.ElegibilidadeAceitaSacadoInadimplenteDias ?? 0;
            // True only when the flag equals 1 and a positive day count is set. Only then is the
            // delinquent payer list loaded and checked at the "Sacado Inadimplente" step.
            var aceitaSacadoBacen = dadosCarteira.ElegibilidadeAceitaSacadoInadimplente == 1 && ElegibilidadeAceitaSacadoInadimplenteDias > 0;
            var sacadosInadimplentes = new List<string>();
            if (aceitaSacadoBacen)
                sacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, ElegibilidadeAceitaSacadoInadimplenteDias).Select(x => x.CpfCnpjSacado).ToList();

            // Picks the position date used to look up earlier holdings. With no DataPosicao the
            // acquisition date is used. A position earlier than the acquisition becomes
            // dataAnterior directly, for example a position one day before the purchase. Otherwise
            // a stored DataAnterior earlier than the acquisition is kept, and in every other case
            // the latest earlier date is requested from PegarMaiorDataAnterior.
            var dataPosicao = dadosCarteira.DataPosicao ?? dataAquisicao;
            var dataAnterior = dadosCarteira.DataAnterior ?? dataPosicao;
            if (dataPosicao < dataAquisicao)
                dataAnterior = dataPosicao;
            else
                dataAnterior = (dataAnterior < dataAquisicao) ? dataAnterior : new DadosRecCalculadoNegocio().PegarMaiorDataAnterior(dadosCarteira.Id, dataAquisicao);


            var carteiraAlgoritmosEleg = new CarteiraAlgoritmosElegibilidadeNegocio().ConsultaPorIdCarteira(idCarteira);
            // A null rule list counts as no rules, so the per-record rule queries are skipped.
            var exiteAlgoritmoEleg = carteiraAlgoritmosEleg?.Any() ?? false;

            // The carteira's PL, fetched once and passed to every rule query as argument {13}.
            string PL = BuscarPLCarteira(idCarteira);

            foreach (var item in retorno)
            {

                if (lstOcorrenciasNaoVerificar.Contains(item.IdOcorrencia)) continue;

                // Reasons accumulate across all checks below. An empty string at the end means
                // "Aceito".
                string motivosRejeicao = "";
                string criteriosAplicadosTitulo = criteriosAplicadosCarteira;

                // Takes the last 14 characters for a legal-entity cedente and the last 11
                // otherwise, without trimming. This value only feeds the cedente concentration
                // check; the trimmed, cleaned id used later is built separately.
                string valorCedenteImportado = (item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02") ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11);

                if (lstOcorrenciasSubst.Contains(item.IdOcorrencia))
                {
                    int idxAux = 0;
                    // Handles a substitution entry that lists the documents it replaces. The
                    // "Títulos Substituídos: " prefix is removed in both its accented and
                    // unaccented spellings, the rest is split on ';', and each part is reduced to
                    // its document number.
                    if ((item.IdOcorrencia == "90" || item.IdOcorrencia == "91" || item.IdOcorrencia == "94" || item.IdOcorrencia == "95") && (item.InfoComplementar.Contains("Títulos Substituídos") || item.InfoComplementar.Contains("Titulos Substituidos")))
                    {
                        var listaTituloSaida = item.InfoComplementar.Replace("Títulos Substituídos: ", "").Replace("Titulos Substituidos: ", "").Split(';').ToList().Select(x => x.NumeroDocumento()).Select(x => x.NrDocumento).ToList();
                        int qtTitulosSubst = listaTituloSaida.Count();

                        // First check: the replaced documents held in the previous position. If
                        // every one is found there, the later checks are skipped.
                        var lstDocumentosPosicao = new DadosRecCalculadoNegocio().ListarPorCarteiraDataNrDocumento(idCarteira, dataAnterior, listaTituloSaida);

                        if (qtTitulosSubst != lstDocumentosPosicao.Count())
                        {
                            // Second check: entries already recorded for this acquisition date.
                            // Only when these do not cover all the documents either does the check
                            // against this remittance run.
                            var lstDocumentosEntrada = new DadosRecCalculadoNegocio().BuscarDocumentosEntradaCNAB900(idCarteira, dataAquisicao, listaTituloSaida);

                            if (qtTitulosSubst != lstDocumentosEntrada.Count())
                            {
                                var qtSaidas = 0;

                                // Counts listed documents that occur anywhere in this remittance.
                                // A document counts once however many records carry it.
                                foreach (var itemTitBaixa in listaTituloSaida)
                                {
                                    IEnumerable<ArquivoCnab900Remessa> dadosRemessa = retorno.Where(x => x.NumeroDocumento == itemTitBaixa);
                                    if (dadosRemessa.Count() > 0)
                                    {
                                        qtSaidas++;
                                    }
                                }

                                // Some replaced documents are still missing, so the record is
                                // rejected as waiting for later batches, and idxAux = 1 skips the
                                // valuation step.
                                if (qtTitulosSubst != qtSaidas)
                                {
                                    motivosRejeicao += "Títulos não encontrados na posição ou remessa: Aguardando próximos lotes;";
                                    idxAux = 1;
                                }
                            }
                        }

                        if (idxAux == 0)
                        {
                            // Sums the values of exit records in this remittance whose document
                            // number appears in this entry's InfoComplementar text. The matching
                            // is done on substrings.
                            var vlTitsBaixaTotal = retorno.Where(x => lstOcSubstituicaoSaida.Contains(x.IdOcorrencia) && item.InfoComplementar.Contains(x.NumeroDocumento)).Sum(x => x.ValorTitulo);
                            var vlTitsBaixaTotalPosicao = lstDocumentosPosicao.Sum(x => x.ValorNominal);

                            if (vlTitsBaixaTotal != 0)
                            {
                                // Splits the position value of the replaced documents in
                                // proportion to this entry's share. For example, an entry worth
                                // 600 against exits summing 1000, whose position nominals sum to
                                // 900, gets 600 / 1000 × 900 = 540. A null result becomes 0. The
                                // sum covers only documents found in the previous position.
                                item.ValorPresenteParcela = ((item.ValorTitulo / vlTitsBaixaTotal) * vlTitsBaixaTotalPosicao) ?? 0;
                            }
                            else
                            {
                                motivosRejeicao += "Soma dos títulos substituídos igual a zero;";
                            }
                        }
                    }
                    else if (lstOcSubstituicaoSaida.Contains(item.IdOcorrencia))
                    {
                        // For an exit, looks the document up in the previous position first and
                        // turns to the remittance and recorded entries only when it is absent
                        // there.
                        var lstNrDocumento = new List<string>() { item.NumeroDocumento };
                        var lstDadosRecCalculado = new DadosRecCalculadoNegocio().ListarPorCarteiraDataNrDocumento(idCarteira, dataAnterior, lstNrDocumento);
                        if (lstDadosRecCalculado.Count() == 0)
                        {
                            var remessasAux = retorno.Where(x => x.NumeroDocumento == item.NumeroDocumento);
                            if (remessasAux.Count() == 0)
                            {
                                var entradaEmNotaSistema = new DadosRecCalculadoNegocio().BuscarDocumentosEntradaCNAB900(idCarteira, dataAquisicao, lstNrDocumento);
                                if (entradaEmNotaSistema.Count() == 0)
                                {
                                    // The suffix with the last position date is added only when
                                    // that date's year is above 1, so an unset DateTime shows
                                    // nothing.
                                    var ultimaposicaotitulobaixado = new DadosRecCalculadoNegocio().ListarUltimaPosicaoNrDocumento(idCarteira, dataAnterior, lstNrDocumento.First());
                                    var ultimaPosicao = "";
                                    if (ultimaposicaotitulobaixado.Count() > 0)
                                        if (ultimaposicaotitulobaixado.FirstOrDefault().DataPos.Year > 1)
                                            ultimaPosicao = " Última posicao: " + ultimaposicaotitulobaixado.FirstOrDefault().DataPos.ToString("dd/MM/yy");
                                    motivosRejeicao += "Título não existe na posição ou remessa para ser baixado;" + ultimaPosicao;
                                    idxAux = 1;
                                }
                            }

                        }
                    }
                }

                // This check is applied to every record, whatever its occurrence code or carteira
                // settings.
                if (item.DataEmissaoTitulo > item.DataVencimentoTitulo)
                {
                    motivosRejeicao += "Data de emissão do título maior que a data de vencimento.";
                }

                if (monitoramentoPeriodo != null)
                {
                    if (monitoramentoPeriodo.HabilitarConcentracaoCedente)
                    {
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(valorCedenteImportado, item.ValorTitulo, idCarteira, dataAquisicao);
                        // Rejects when the concentration reaches the maximum. A null maximum
                        // becomes 0, so any concentration of zero or more is rejected. The same
                        // rule holds for the payer and title-type checks below.
                        motivosRejeicao += concentracaoCedente >= (monitoramentoPeriodo.MaximoConcentracaoCedente ?? 0) ? "Concentração Cedente;" : "";
                    }

                    if (monitoramentoPeriodo.HabilitarConcentracaoSacado)
                    {
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(item.NumeroInscricaoSacado, item.ValorTitulo, idCarteira, dataAquisicao);
                        motivosRejeicao += concentracaoSacado >= (monitoramentoPeriodo.MaximoConcentracaoSacado ?? 0) ? "Concentração Sacado;" : "";
                    }
                }

                // Rejects the record when its payer id, as written in the file, is in the list
                // loaded at the start.
                if (aceitaSacadoBacen)
                    motivosRejeicao += sacadosInadimplentes.Contains(item.NumeroInscricaoSacado) ? "Sacado Inadimplente;" : "";
                if (dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var concentracaoTitulo = CalcularElegibilidadeConcentracaoTitulo(item.ModalidadeOperacao, item.ValorTitulo);
                    motivosRejeicao += concentracaoTitulo >= (dadosCarteira.ElegibilidadeConcentracaoTipoTitulo ?? 0) ? "Concentração Título;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo || dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo || dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // prazoVencimento is 0 for a title due after the acquisition date. Otherwise
                    // it is the negated result of CalcularElegibilidadePrazoVencimento, which the
                    // "Título Vencido" test uses. prazoAVencer is that result unnegated and is
                    // compared with the maximum and minimum terms.
                    var prazoVencimento = item.DataVencimentoTitulo > dataAquisicao ? 0 : CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao) * -1;
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao);
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                        motivosRejeicao += prazoAVencer > (dadosCarteira.ElegibilidadePrazoVencimentoMaximo ?? 0) ? "Prazo Vencimento Máximo;" : "";
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                        motivosRejeicao += prazoAVencer < (dadosCarteira.ElegibilidadePrazoVencimentoMinimo ?? 0) ? "Prazo Vencimento Mínimo;" : "";

                    // When the day setting is 0 the comparison is prazoVencimento >
                    // prazoVencimento, which is never true, so no "Título Vencido" reason is
                    // added. With a setting of 5 and a prazoVencimento of 8 the record is
                    // rejected.
                    if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (ElegibilidadeAceitaSacadoInadimplenteDias == 0 ? prazoVencimento : ElegibilidadeAceitaSacadoInadimplenteDias))
                        motivosRejeicao += "Título Vencido;";
                }
                if (dadosCarteira.HabilitarElegibilidadeInadiplencia)
                {
                    var inadiplencia = CalcularElegibilidadeInadimplencia(item.NumeroInscricaoSacado, idCarteira);
                    motivosRejeicao += inadiplencia > 0 ? "Inadimplência Sacado;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeTaxaCessao)
                {
                    // Period rate in percent, from nominal over acquisition value. For example,
                    // 1000 / 950 gives about 5.26. A zero ValorPresenteParcela gives a rate of 0
                    // and avoids dividing by zero.
                    var taxaCessao = item.ValorPresenteParcela == 0 ? 0 : ((item.ValorTitulo / item.ValorPresenteParcela) - 1) * 100;
                    var taxaCessaoAnualizada = (decimal)0;
                    var basePeriodo = dadosCarteira.BasePeriodo ?? 0;
                    // Below EFatorDeCalculo.Indefinido the period rate is used unchanged.
                    // Otherwise it is compounded over the business days between emission and due
                    // date.
                    if (basePeriodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessaoAnualizada = taxaCessao;
                    }
                    else
                    {
                        var nrDias = new DatasNegocio().QuantidadeDiasUteis(item.DataEmissaoTitulo, item.DataVencimentoTitulo);
                        // taxaAux works out to 1 + rate / 100, for example 1.0526.
                        var taxa = (double)((taxaCessao / 100) + 1) * 100;
                        var taxaAux = taxa / 100;
                        // The exponent is 21 / days for Mensal and 252 / days for any other base,
                        // and 1 when there are no business days. With 21 days, Mensal keeps 5.26
                        // and the other base gives 1.0526^12 − 1, about 85%.
                        var exponenciador = nrDias == 0 ? 1 : basePeriodo == (int)EFatorDeCalculo.Mensal ? (decimal)21 / nrDias : (decimal)252 / nrDias;
                        var potencia = Math.Pow(taxaAux, (double)exponenciador);
                        taxaCessaoAnualizada = (decimal)(potencia - 1) * 100;
                    }

                    var taxaMaxima = dadosCarteira.ElegibilidadeTaxaCessaoMaxima ?? 0;
                    var taxaMinima = dadosCarteira.ElegibilidadeTaxaCessaoMinima ?? 0;

                    // Accepted only when the rate lies within [minimum, maximum], both ends
                    // included. Null bounds become 0, so with both unset only a rate of exactly 0
                    // passes.
                    motivosRejeicao += taxaMinima <= taxaCessaoAnualizada && taxaCessaoAnualizada <= taxaMaxima ? "" : "Taxa de Cessão;";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorNominalMaximo)
                {
                    // Nominal bounds test ValorTitulo, while the acquisition bounds below test
                    // ValorPresenteParcela, which for substitution entries may already hold the
                    // proportional value computed above. Null bounds become 0.
                    var valorNominalMaximo = dadosCarteira.ElegibilidadeValorNominalMaximo ?? 0;
                    var valorNominal = item.ValorTitulo;
                    motivosRejeicao += valorNominal > valorNominalMaximo ? "Valor Nominal Máximo;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var valorNominalMinimo = dadosCarteira.ElegibilidadeValorNominalMinimo ?? 0;
                    var valorNominal = item.ValorTitulo;
                    motivosRejeicao += valorNominal < valorNominalMinimo ? "Valor Nominal Mínimo;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var valorAquisicaoMaximo = dadosCarteira.ElegibilidadeValorAquisicaoMaximo ?? 0;
                    var valorAquisicao = item.ValorPresenteParcela;
                    motivosRejeicao += valorAquisicao > valorAquisicaoMaximo ? "Valor Aquisição Máximo;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valorAquisicaoMinimo = dadosCarteira.ElegibilidadeValorAquisicaoMinimo ?? 0;
                    var valorAquisicao = item.ValorPresenteParcela;
                    motivosRejeicao += valorAquisicao < valorAquisicaoMinimo ? "Valor Aquisição Mínimo;" : "";
                }

                // The cedente id is trimmed here before the last 14 or 11 characters are taken and
                // cleaned with LimparCnpj. It is used for validation, the registry and credit
                // limit checks, and the rule queries.
                var cedente = (item.TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.Trim() == "02") ? item.Cedente.Substring(item.Cedente.Length - 14, 14).LimparCnpj() : item.Cedente.Substring(item.Cedente.Length - 11, 11).LimparCnpj();
                // An id longer than 11 characters is validated as a CNPJ, and any shorter one as a
                // CPF.
                if (cedente.Length > 11)
                {
                    if (!ValidadorCNPJ.ValidarCNPJ(cedente))
                        motivosRejeicao += "Cedente CNPJ " + cedente + " inválido;";
                }
                else
                {
                    if (!ValidadorCPF.ValidarCPF(cedente))
                        motivosRejeicao += "Cedente CPF " + cedente + " inválido;";
                }
                if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                {
                    // Matches the cleaned id against the approved cedentes loaded at the start.
                    motivosRejeicao += cedentes.Select(x => x.CpfCnpj).Contains(cedente) ? "" : "Cadastro Cedente;";

                    if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN || dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var cedenteCadastro = cedentes.FirstOrDefault(x => x.CpfCnpj == cedente);
                        // The credit limit is tested only when the cedente is registered with a
                        // positive limit. An unregistered cedente gets only the "Cadastro Cedente"
                        // reason.
                        if (cedenteCadastro?.LimiteCredito != null && cedenteCadastro?.LimiteCredito > 0)
                        {
                            var elegibilidadeLimiteCreditoVN = dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN;
                            // When both limit flags are on, the VN flag wins, so the nominal value
                            // and nominal stock are used. For example, a limit of 10000 with stock
                            // of 9500 and a title of 600 gives 10100, which is above the limit, so
                            // "Limite Crédito VN;" is added.
                            var titulos = elegibilidadeLimiteCreditoVN ? item.ValorTitulo : item.ValorPresenteParcela;

                            var estoqueCedente = BuscarEstoque(idCarteira, cedente, elegibilidadeLimiteCreditoVN);

                            motivosRejeicao += ((titulos + estoqueCedente) > cedenteCadastro?.LimiteCredito) ? (elegibilidadeLimiteCreditoVN ? "Limite Crédito VN;" : "Limite Crédito VPA;") : "";
                        }
                    }
                }


                var sacado = item.NumeroInscricaoSacado.LimparCnpj();
                // The payer is valid if it passes either the CPF or the CNPJ check. The
                // person-type restriction is tested only for valid ids.
                if (!ValidadorCPF.ValidarCPF(sacado) && !ValidadorCNPJ.ValidarCNPJ(sacado))
                {
                    motivosRejeicao += "Sacado CPF/CNPJ " + sacado + " inválido;";
                }
                else
                {
                    if (dadosCarteira.TipoPessoaSacadoEnum != TipoPessoaSacadoEnum.AceitarFisicaJuridica)
                    {
                        if (dadosCarteira.TipoPessoaSacadoEnum == TipoPessoaSacadoEnum.AceitarSomenteFisica)
                        {
                            if (!ValidadorCPF.ValidarCPF(sacado))
                            {
                                motivosRejeicao += "Sacado CPF/CNPJ " + sacado + " não é uma pessoa física;";
                            }
                        }
                        else
                        {
                            if (!ValidadorCNPJ.ValidarCNPJ(sacado))
                            {
                                motivosRejeicao += "Sacado CPF/CNPJ " + sacado + " não é uma pessoa jurídica;";
                            }
                        }
                    }
                }
                if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                {
                    // Compares the cleaned payer id, whereas the delinquency check above used the
                    // raw one.
                    motivosRejeicao += sacados.Contains(item.NumeroInscricaoSacado.LimparCnpj()) ? "" : "Cadastro Sacado;";
                }

                List<string> lstOcorrenciasEntrada = new List<string>() { "01", "81", "84" };
                // Duplicate document checks apply only to the entry codes in this list. Two
                // separate checks run: against remittances on this acquisition date, and against
                // recorded movements, where any non-empty answer is quoted in the reason.
                if (dadosCarteira.HabilitarElegibilidadeNumeroDocumento && lstOcorrenciasEntrada.Contains(item.IdOcorrencia))
                {
                    var repetido = new ImportacaoNegocio().ConsultaExisteDocumentoRemessa900Cnab(item.NumeroDocumento, idCarteira, dataAquisicao);
                    motivosRejeicao += repetido ? "Número Documento Duplicado - Data Compra: " + dataAquisicao.ToString("dd/MM/yy") + "; " : "";
                    var existe = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(item.NumeroDocumento, idCarteira, item.NumeroInscricaoSacado);
                    motivosRejeicao += existe == "" ? "" : "Número Documento Duplicado - " + existe + "; ";
                }


                var lstRecompraEntrada = new List<string>() { "81", "84" };
                // These counts cover the whole remittance, so the result is the same for every
                // record. If there are 81/84 entries but no 71/74 exits, or the reverse, every
                // record that reaches this point gets "Recompra sem a contraparte".
                var totalSaida = retorno.Where(p => p.IdOcorrencia == "71" || p.IdOcorrencia == "74").Count();
                var totalEntrada = retorno.Where(p => lstRecompraEntrada.Contains(p.IdOcorrencia)).Count();
                if (totalEntrada > 0 && totalSaida == 0 || totalEntrada == 0 && totalSaida > 0)
                    motivosRejeicao += "Recompra sem a contraparte;";

                // A substitution entry needs its paired exit code carrying the same document
                // number. For example, a 90 for document X needs a 92 for document X.
                if (new List<string> { "90", "91", "94", "95" }.Contains(item.IdOcorrencia))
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
                        case "94":
                            correspondecia = "96";
                            break;
                        case "95":
                            correspondecia = "97";
                            break;
                    }

                    var existeCorrespondencia = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroDocumento == item.NumeroDocumento);

                    if (!existeCorrespondencia)
                        motivosRejeicao += "Substituição e/ou Estorno da Substituição sem a contraparte;";
                }

                // A substitution exit needs only some record with the paired entry code; here the
                // document number is not compared.
                if (new List<string> { "92", "93", "96", "97" }.Contains(item.IdOcorrencia))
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
                        case "96":
                            correspondecia = "94";
                            break;
                        case "97":
                            correspondecia = "95";
                            break;
                    }

                    var existeCorrespondencia = retorno.Any(x => x.IdOcorrencia == correspondecia);

                    if (!existeCorrespondencia)
                        motivosRejeicao += "Substituição e/ou Estorno da Substituição sem a contraparte;";
                }

                if (exiteAlgoritmoEleg)
                {
                    var dtEmissaoTituloParaQuery = item.DataEmissaoTitulo;
                    // Single quotes in text values are doubled, and the decimal comma in amounts
                    // becomes a dot, because the values are placed straight into the rule's SQL
                    // text.
                    var titCedente = cedente?.Replace("'", "''");
                    var titSacado = sacado?.Replace("'", "''");
                    var titEspecie = item.EspecieTitulo?.Replace("'", "''");
                    var titDataVencimento = item.DataVencimentoTitulo;
                    var titNominal = item.ValorTitulo.ToString().Replace(",", ".");
                    var titPurchase = item.ValorPresenteParcela.ToString().Replace(",", ".");
                    var titDocumento = item.NumeroDocumento?.Replace("'", "''");
                    var titVehicle = string.Empty;
                    var titFlagCoobrigacao = item.Coobrigacao?.Replace("'", "''");
                    // Counts of "01" and "07" records across the whole remittance, passed to every
                    // rule query.
                    var qtEntradas = retorno.Where(r => r.IdOcorrencia == "01").Count();
                    var qtSaidas = retorno.Where(r => r.IdOcorrencia == "07").Count();

                    foreach (var elegibilidade in carteiraAlgoritmosEleg)
                    {
                        // Every rule's short title is added to the criteria, whether or not it
                        // rejects the record.
                        criteriosAplicadosTitulo += elegibilidade.Query.TituloResumido + ";";

                        using (SATDao satDao = new SATDao(_connectionStringRec))
                        {
                            // The rule's stored query is filled in by position: carteira id,
                            // emission date, the two rule variables, cedente, payer, species, due
                            // date, nominal value, purchase value, document, an empty vehicle, the
                            // coobligation flag, PL, entry and exit counts, and an empty final
                            // argument.
                            var queryTratadaAux = string.Format(elegibilidade.Query.Consulta, idCarteira.ToString(), dtEmissaoTituloParaQuery.ConvertDateSql(),
                            elegibilidade.Variavel1, elegibilidade.Variavel2, titCedente, titSacado, titEspecie,
                            titDataVencimento.ConvertDateSql(), titNominal, titPurchase, titDocumento, titVehicle, titFlagCoobrigacao,
                            PL, qtEntradas.ToString(), qtSaidas.ToString(), "");



                            // A new SATDao is opened for each rule and each record. A Retorno of 1
                            // rejects the record with the rule title, 2 adds an error reason, and
                            // no row or any other value lets the record pass.
                            var resultadoRegra = satDao.ConsultaWithQueryParam<AlgoritmoElegibilidadeDTO>(queryTratadaAux).FirstOrDefault();
                            if (resultadoRegra?.Retorno == 1)
                                motivosRejeicao += elegibilidade.Query.TituloResumido + ";";

                            else if (resultadoRegra?.Retorno == 2)
                                motivosRejeicao += "ERRO ao aplicar regra: " + elegibilidade.Query.TituloResumido + ". Acionar o suporte!;";
                        }
                    }
                }
                item.MotivosElegibilidade = motivosRejeicao;
                // Any text in the reasons, even a single one, makes the record "Rejeitado".
                item.StatusElegibilidade = string.IsNullOrEmpty(motivosRejeicao) ? "Aceito" : "Rejeitado";
                item.CriteriosAplicados = criteriosAplicadosTitulo;
            }

            //aplica rejeição nas saídas cujas entradas da substituição foram rejeitadas
            foreach (var item in retorno.Where(x => lstOcSubstituicaoSaida.Contains(x.IdOcorrencia)))
            {
                if (lstOcSubstituicaoSaida.Contains(item.IdOcorrencia))
                {
                    // This pass has to run after the main loop, because it reads the statuses set
                    // there. An exit with a rejected entry carrying the same document is rejected,
                    // and its reasons are replaced, not appended to.
                    var remrejAux = retorno.Where(x => x.NumeroDocumento == item.NumeroDocumento && lstOcSubstituicaoEntrada.Contains(x.IdOcorrencia) && x.StatusElegibilidade == "Rejeitado");
                    if (remrejAux.Count() > 0)
                    {
                        item.StatusElegibilidade = "Rejeitado";
                        item.MotivosElegibilidade = "A entrada da substituição foi rejeitada";
                    }
                }

            }

            // Looks up substitutions already recorded for this acquisition date with the status
            // "Rejeitado". They are handed to TratarTitulosEsperando together with this remittance
            // only when there are any.
            var lstSubstituicoesRec = new DadosRecCalculadoNegocio().BuscarEntradasSaidasSubstituicoesCNAB900(idCarteira, dataAquisicao, "Rejeitado");

            //trata as entradas e substituições que tem titulo rejeitado
            if (lstSubstituicoesRec.Count() > 0)
            {
                TratarTitulosEsperando(lstSubstituicoesRec, retorno, lstOcSubstituicaoEntrada, idCarteira, dataAquisicao);
            }

            // The same list instance, with its records updated in place.
            return retorno;
        }
    }
}
