/*
 * Runs the eligibility check on a batch of CNAB 500 remittance records for one portfolio and
 * writes each record's outcome back onto the record. Portfolio-wide data is loaded once before the
 * loop: approved cedente and sacado lists, the latest monitoring period, defaulting sacados,
 * custom rule queries and PL information. Each record then goes through built-in checks,
 * batch-level pairing checks and finally the portfolio's custom SQL rules. Each failing check
 * appends a reason ending in a semicolon to a single text. A record is marked "Aceito" only when
 * that text stays empty; the input list is mutated in place and returned.
 */
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using ALROREN.Model.Sacado;
using EvraTix.Dados;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Linq;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;
using System.IO.Compression;


namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
      /// <summary>
      /// Recompra occurrences are skipped and keep their prior status fields. Every other record
      /// gets MotivosElegibilidade, StatusElegibilidade and CriteriosAplicados set. Concentration
      /// and due-date checks are measured against dataAquisicao.
      /// </summary>
      private List<ArquivoCnab500RemessaRalrotro> RodarElegibilidadeRemessaCnab500(List<ArquivoCnab500RemessaRalrotro> retorno, CarteiraModel dadosCarteira, DateTime dataAquisicao)
        {
          
            var idCarteira = dadosCarteira.Id;
            //Verificar quais critérios de elegibilidade foram aplicados na carteira para ser exibido na rotina de consulta EventosElegibilidade
            var criteriosAplicados = VerificaCriteriosAplicados(dadosCarteira);
            
            //cedentes aprovados (CA)
            var listaCedentesAprovados = new List<CedenteModel>();
            // The approved lists are fetched only when the matching portfolio flag is on;
            // otherwise they stay empty and the later membership checks are never reached.
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                listaCedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();

            //sacados aprovados (SA)
            var listaSacadosAprovados = new List<string>();
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                listaSacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados().ToList();

            //Se existir monitoramento, capturar o último monitoramento do período     
            var listaMonitoramentoPeriodo = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel ultimoMonitoramento = null;
            if (listaMonitoramentoPeriodo.Any())
            {
               // The monitoring period with the latest DataFim supplies the concentration limits;
               // with no periods the monitoring checks are skipped entirely.
               ultimoMonitoramento = listaMonitoramentoPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            //sacado inadimplente (SIN)
            var dias = dadosCarteira.ElegibilidadeAceitaSacadoInadimplenteDias ?? 0;
            // Defaulting sacados are consulted only when the portfolio flag equals 1 and a
            // positive day count is set; a null day count becomes 0 and disables the lookup.
            var somenteInadimplentesConfiguradosComoRejeitado = dadosCarteira.ElegibilidadeAceitaSacadoInadimplente == 1 && dias > 0;
            var listaSacadosInadimplentes = new List<string>();
            if (somenteInadimplentesConfiguradosComoRejeitado)
            {
                listaSacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, dias).Select(x => x.CpfCnpjSacado).ToList();
            }


            //Algoritmos Customizados
            var queries = new CarteiraAlgoritmosElegibilidadeNegocio().ConsultaPorIdCarteira(idCarteira);
            // A null result from the rules query is treated the same as an empty one, so no custom
            // rules run.
            var existemQueriesCustomizadas = queries != null ? queries.Any() : false;
            
            //Consultar informacoes relacionadas ao PL para ser usado na query customizada (PL Atual (Bruto), PL Atual, PL Estoque)
            var strInfoPl = this.BuscarPLCarteira(idCarteira);

            foreach (var item in retorno)
            {
                var motivos = "";
                var criteriosRegistro = criteriosAplicados;
                // Records with any of these occurrence codes skip every check. Their status fields
                // are never assigned in this pass.
                var idOcorrencias = new List<string>
                {
                    "14","71","72","73","74","75","77","76"
                };

                //se for recompra não validar a elegibilidade
                if (idOcorrencias.Contains(item.IdOcorrencia))
                {
                    continue;
                }
                var cpfCnpjCedenteImportado = "";
                var valorCedenteImportado = "";
                // Takes the last 14 characters for a legal entity (text "PESSOA JURÍDICA" or code
                // "02"), otherwise the last 11. This value feeds only the cedente concentration
                // check. A Cedente shorter than the slice length makes Substring throw
                // ArgumentOutOfRangeException.
                cpfCnpjCedenteImportado = (item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA"
                                           || item.TipoPessoaCedente.ToUpper() == "02")
                    ? item.Cedente.Substring(item.Cedente.Length - 14, 14)
                    : item.Cedente.Substring(item.Cedente.Length - 11, 11);


                // This is the first possible reason, so it is assigned rather than appended.
                // Unlike the other reasons, its text has no trailing semicolon.
                if (item.DataEmissaoTitulo > item.DataVencimentoTitulo)
                    motivos = "Data de emissão do título maior que a data de vencimento.";

                if (ultimoMonitoramento != null)
                {
                    // Módulo de Monitoramento
                    if (ultimoMonitoramento.HabilitarConcentracaoCedente)
                    {
                        var valorConcentracao = CalcularElegibilidadeConcentracaoCedente(cpfCnpjCedenteImportado, item.ValorTitulo, idCarteira, dataAquisicao);
                        // A missing maximum becomes 0, so any concentration at or above zero adds
                        // the reason. The check uses >=, so hitting the limit exactly also
                        // rejects.
                        motivos += valorConcentracao >= ultimoMonitoramento.MaximoConcentracaoCedente.GetValueOrDefault(0)
                            ? "Concentração Cedente;"
                            : "";
                    }
                    
                    if (ultimoMonitoramento.HabilitarConcentracaoSacado)
                    {
                        var valorConcentracao = CalcularElegibilidadeConcentracaoSacado(item.NumeroInscricaoSacado, item.ValorTitulo, idCarteira, dataAquisicao);
                        motivos += valorConcentracao >= ultimoMonitoramento.MaximoConcentracaoSacado.GetValueOrDefault(0)
                            ? "Concentração Sacado;"
                            : "";
                    }
                }
                
                // Módulo de Aquisição
                if (somenteInadimplentesConfiguradosComoRejeitado)
                {
                    // Matched by exact string against the raw NumeroInscricaoSacado, before any
                    // cleaning is applied.
                    motivos += listaSacadosInadimplentes.Contains(item.NumeroInscricaoSacado)
                        ? "Sacado Inadimplente;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var valorConcentracao = CalcularElegibilidadeConcentracaoTitulo(item.ModalidadeOperacao, item.ValorTitulo);
                    // As with the monitoring limits, the comparison is inclusive and an unset
                    // maximum defaults to 0.
                    motivos += valorConcentracao >= dadosCarteira.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault(0)
                        ? "Concentração Título;"
                        : "";
                }

                if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo ||
                    dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo ||
                    dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // Yields 0 when the due date is after the acquisition date, otherwise the
                    // negated result of CalcularElegibilidadePrazoVencimento. The overdue check
                    // below compares against it; the maximum and minimum use the days to maturity.
                    var prazoVencimento = item.DataVencimentoTitulo > dataAquisicao ? 0 : -1 * CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao);
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao);

                    // Strict comparison: with a maximum of 90, a title due in exactly 90 days
                    // passes; a title due in 91 days is rejected.
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                        motivos += prazoAVencer > dadosCarteira.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault(0)
                            ? "Prazo Vencimento Máximo;"
                            : "";

                    // Strict comparison: with a minimum of 30, a title due in exactly 30 days
                    // passes.
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                        motivos += prazoAVencer < dadosCarteira.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault(0)
                            ? "Prazo Vencimento Mínimo;"
                            : "";

                    if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (dias == 0 ? prazoVencimento : dias))
                        motivos += "Título Vencido;";
                }

                // Any positive value returned for the sacado in this portfolio rejects the record.
                if (dadosCarteira.HabilitarElegibilidadeInadiplencia)
                {
                    var valor = CalcularElegibilidadeInadimplencia(item.NumeroInscricaoSacado, idCarteira);
                    motivos += valor > 0
                        ? "Inadimplência Sacado;"
                        : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeTaxaCessao)
                {
                    // Implied rate in percent from face value over present value. For example,
                    // 1100 / 1000 gives (1.1 − 1) × 100 = 10. A zero present value yields 0
                    // instead of dividing by zero.
                    var taxaCessao =
                     item.ValorPresenteParcela == 0 ? 0 :
                        ((item.ValorTitulo / item.ValorPresenteParcela) - 1) * 100;

                    decimal taxaCessaoCalculada = 0;
                    var baseDias = dadosCarteira.BasePeriodo ?? 0;
                    // A null BasePeriodo becomes 0 and is compared with the integer value of
                    // EFatorDeCalculo.Indefinido; below it the raw rate is used without
                    // conversion.
                    if (baseDias < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessaoCalculada = taxaCessao;
                    }
                    else
                    {
                        var quantidadeDiasUteis = new DatasNegocio().QuantidadeDiasUteis(item.DataEmissaoTitulo, item.DataVencimentoTitulo);
                        var parteFracionadaTaxaCessao = (double)taxaCessao;
                        var potenciaBase = (parteFracionadaTaxaCessao /
                                            100) + 1;
                        // The exponent divides by quantidadeDiasUteis; with zero working days the
                        // rate is kept unconverted. For example, 252 / 21 working days gives an
                        // exponent of 12.
                        var valorPotencia = quantidadeDiasUteis == 0 ? 1 : baseDias == (int)EFatorDeCalculo.Mensal ? (decimal)21 / quantidadeDiasUteis : (decimal)252 / quantidadeDiasUteis;
                        // Converts the period rate by compounding. For example, with a 10% rate, a
                        // monthly base and 42 working days, the exponent is 21/42 = 0.5. That
                        // gives 1.1^0.5 ≈ 1.0488, or about 4.88%.
                        var resultPow = Math.Pow(potenciaBase, (double)valorPotencia);
                        taxaCessaoCalculada = (decimal)(resultPow - 1) * 100;
                    }

                    decimal valorTaxaCessaoMaxima = dadosCarteira.ElegibilidadeTaxaCessaoMaxima ?? 0;
                    decimal valorTaxaCessaoMinima = dadosCarteira.ElegibilidadeTaxaCessaoMinima ?? 0;
                    // Both bounds are inclusive and default to 0 when unset. With the maximum
                    // unset, any positive rate is rejected.
                    motivos += (valorTaxaCessaoMinima <= taxaCessaoCalculada && taxaCessaoCalculada <= valorTaxaCessaoMaxima) ? "" : "Taxa de Cessão;";
                }

                // Nominal bounds use ValorTitulo, while the acquisition bounds below use
                // ValorPresenteParcela. An unset bound is treated as 0.
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMaximo)
                {
                    decimal valorNominalMaximo = dadosCarteira.ElegibilidadeValorNominalMaximo ?? 0;
                    decimal valorNominalTitulo = item.ValorTitulo;
                    motivos += valorNominalTitulo > valorNominalMaximo ? "Valor Nominal Máximo;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorNominalMinimo)
                {
                    decimal valorNominalMinimo = dadosCarteira.ElegibilidadeValorNominalMinimo ?? 0;
                    decimal valorNominalTitulo = item.ValorTitulo;
                    motivos += valorNominalTitulo < valorNominalMinimo ? "Valor Nominal Mínimo;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    decimal valorAquisicaoMaximo = dadosCarteira.ElegibilidadeValorAquisicaoMaximo ?? 0;
                    decimal valorAquisicaoTitulo = item.ValorPresenteParcela;
                    motivos += valorAquisicaoTitulo > valorAquisicaoMaximo ? "Valor Aquisição Máximo;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    decimal valorAquisicaoMinimo = dadosCarteira.ElegibilidadeValorAquisicaoMinimo ?? 0;
                    decimal valorAquisicaoTitulo = item.ValorPresenteParcela;
                    motivos += valorAquisicaoTitulo < valorAquisicaoMinimo ? "Valor Aquisição Mínimo;" : "";
                }


                // Recomputes the cedente slice, this time trimming the type text and passing the
                // result through LimparCnpj. This cleaned value is used for validation, the
                // approved-cedente lookup, the credit limit and the custom rules.
                valorCedenteImportado = (item.TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA"
                                         || item.TipoPessoaCedente.Trim() == "02")
                    ? item.Cedente.Substring(item.Cedente.Length - 14, 14).LimparCnpj()
                    : item.Cedente.Substring(item.Cedente.Length - 11, 11).LimparCnpj();


                // The cleaned length decides which document validator runs. A value of 11
                // characters or fewer is checked as a CPF, anything longer as a CNPJ.
                if (valorCedenteImportado.Length <= 11)
                {
                    // Se o comprimento de valorCedenteImportado for menor ou igual a 11, ele valida como um CPF
                    if (!valorCedenteImportado.ValidarCPF())
                        motivos += "Cedente CPF " + valorCedenteImportado + " inválido;";
                }
                else
                {
                    // Se o comprimento de valorCedenteImportado for maior que 11, ele valida como um CNPJ
                    if (!valorCedenteImportado.ValidarCNPJ())
                        motivos += "Cedente CNPJ " + valorCedenteImportado + " inválido;";
                }


                if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                {
                    // Membership is an exact string match between the cleaned cedente and the
                    // CpfCnpj of the approved list.
                    motivos += listaCedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado)
                    ? "" : "Cadastro Cedente;";

                    //Validacao Limite de Credito (LC)
                    if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN || dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var cedenteAprovado = listaCedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        // The credit limit applies only to an approved cedente whose LimiteCredito
                        // is set and positive.
                        if (cedenteAprovado?.LimiteCredito != null &&
                            cedenteAprovado.LimiteCredito >
                            0) //Caso tenha LC e o valor seja maior que zero
                        {
                            //Metodo para deteminar se ira usar a VN ou VPA como base para calculo do limite
                            var validarUsandoOLC_VN =
                                dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN;
                            // When both VN and VPA limits are enabled, VN wins. The title value
                            // and the stock fetched from BuscarEstoque are then both measured on
                            // face value.
                            var valor = validarUsandoOLC_VN
                                ? item.ValorTitulo
                                : item.ValorPresenteParcela;
                            var estoque = BuscarEstoque(idCarteira, valorCedenteImportado, validarUsandoOLC_VN);
                            // Rejects when this title plus the existing stock exceeds the limit.
                            // For example, 500 + 9600 = 10100 exceeds a limit of 10000.
                            motivos += valor + estoque > cedenteAprovado?.LimiteCredito &&
                                       cedenteAprovado?.LimiteCredito != null
                                ? (validarUsandoOLC_VN ? "Limite Crédito VN;" : "Limite Crédito VPA;")
                                : "";
                        }
                    }
                }

                // The cleaned sacado document is reused below by the validation, approved-list,
                // substitution and custom rule checks.
                var valorSacadoImportado = item.NumeroInscricaoSacado.LimparCnpj();

                // Sacado
                if (!valorSacadoImportado.ValidarCPF() && !valorSacadoImportado.ValidarCNPJ())
                {
                    motivos += "Sacado CPF/CNPJ " + valorSacadoImportado + " inválido;";
                }
                else
                {
                    // Validar se é pessoa física ou jurídica
                    if (dadosCarteira.TipoPessoaSacadoEnum != TipoPessoaSacadoEnum.Ambas)
                    {
                        // Any setting other than Ambas or PF is treated as requiring a legal
                        // entity, so a sacado document must validate as a CNPJ.
                        if (dadosCarteira.TipoPessoaSacadoEnum == TipoPessoaSacadoEnum.PF)
                        {
                            if (!valorSacadoImportado.ValidarCPF())
                            {
                                motivos += "Sacado CPF/CNPJ " + valorSacadoImportado +
                                           " não é uma pessoa física;";
                            }
                        }
                        else
                        {
                            if (!valorSacadoImportado.ValidarCNPJ())
                            {
                                motivos += "Sacado CPF/CNPJ " + valorSacadoImportado +
                                           " não é uma pessoa jurídica;";
                            }
                        }
                    }
                }


                if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                {
                    motivos += listaSacadosAprovados.Contains(valorSacadoImportado.LimparCnpj())
                        ? ""
                        : "Cadastro Sacado;";
                }
                var ocorrenciasCompaviveis = new List<string>{"01", "81", "84"};

                // The duplicate-document checks run only for occurrences 01, 81 and 84.
                if (dadosCarteira.HabilitarElegibilidadeNumeroDocumento &&
                    ocorrenciasCompaviveis.Contains(item.IdOcorrencia))
                {
                    //Verificar se documento está duplicado importações manuais (tabela remessa) + títulos existentes (tabela titulo)
                    var duplicado = new ImportacaoNegocio().ConsultaExisteDocumentoRemessaRalrotro500Cnab(item.NumeroDocumento, idCarteira, dataAquisicao);
                    motivos += duplicado ? "Número Documento Duplicado - Data Compra: " + dataAquisicao.ToString("dd/MM/yy") + "; " : "";

                    var duplicadoGeral = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(item.NumeroDocumento, idCarteira, item.NumeroInscricaoSacado);
                    // The second lookup returns text, where an empty string means no duplicate;
                    // any other text is embedded in the reason.
                    motivos += (duplicadoGeral == "") ? "" : "Número Documento Duplicado - " + duplicadoGeral + "; ";
                }

                var lstRecompraEntrada = new List<string>()
                {
                    "81", "84"
                };

                // Both counts cover the whole batch, so the result is the same for every record.
                // When the batch holds only entry (81, 84) or only exit (71, 74) recompra
                // occurrences, every checked record gets this reason.
                var qtdRecompraComContraparte = retorno.Where(x => lstRecompraEntrada.Contains(x.IdOcorrencia)).Count();

                var lstRecompraSaida = new List<string>()
                {
                    "71", "74"
                };

                var qtdRecompraSemContraparte = retorno.Where(x => lstRecompraSaida.Contains(x.IdOcorrencia)).Count();

                if ((qtdRecompraComContraparte > 0 && qtdRecompraSemContraparte == 0) ||
                    (qtdRecompraComContraparte == 0 && qtdRecompraSemContraparte > 0))
                {
                    motivos += "Recompra sem a contraparte;";
                }

                //verificar se tem a contraparte da substituição
                var lstSubstituicaoEntrada = new List<string>
                {
                    "90",
                    "91"
                };
                // Substitutions pair up as 90 with 92 and 91 with 93. Each side looks for the
                // other code in the batch.
                if (lstSubstituicaoEntrada.Contains(item.IdOcorrencia))
                {
                    string correspondecia = string.Empty;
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
                    // A counterpart matches when its raw NumeroInscricaoSacado contains this
                    // record's cleaned sacado as a substring, not by equality.
                    var existeContraparte = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));
                    if (!existeContraparte)
                        motivos += "Substituição sem a contraparte;";
                }
                var lstSubstituicaoSaida = new List<string>
                {
                    "92",
                    "93"
                };
                if (lstSubstituicaoSaida.Contains(item.IdOcorrencia))
                {
                    string correspondecia = string.Empty;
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
                    // Mirror of the entry-side check: an exit substitution needs its matching
                    // entry code for the same sacado in the batch.
                    var existeContraparte = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));
                    if (!existeContraparte)
                        motivos += "Substituição sem a contraparte;";
                }

                //para as demais regras exercutar a query inserida no catalogo de regras
                if (existemQueriesCustomizadas)
                {
                    var emissao = item.DataEmissaoTitulo;
                    var cedente = valorCedenteImportado;
                    var sacado = valorSacadoImportado;
                    var titulo = item.EspecieTitulo;
                    var vencimento = item.DataVencimentoTitulo;
                    // ToString follows the current culture. Replacing commas with dots keeps the
                    // value a dot-decimal literal when the culture uses a comma separator.
                    var valorNominal = (item.ValorTitulo).ToString().Replace(",", ".");
                    var valorPresente = (item.ValorPresenteParcela).ToString().Replace(",", ".");
                    var sequencial = item.NumeroDocumento;
                    var end = string.Empty;
                    var cnab = item.Coobrigacao;
                    // Counts of batch records sharing this record's control number and document
                    // number, passed to the rules as {14} and {15}.
                    var totalSequencialArquivo = retorno.Where(x => x.NumeroControleParticipante == item.NumeroControleParticipante).Count();
                    var totalSequenciaDoit = retorno.Where(x => x.NumeroDocumento == item.NumeroDocumento).Count();

                    // criteriosRegistro starts from the shared criteriosAplicados for each record
                    // and receives this record's rule titles only.
                    foreach (var regra in queries)
                    {
                        // The rule title is recorded as applied before its query runs, whether or
                        // not the rule ends up rejecting the record.
                        criteriosRegistro += regra.Query.TituloResumido + ";";
                        // A new SATDao is opened and disposed for every rule of every record.
                        using (var dao = new SATDao(_connectionStringRec))
                        {
                            // The rule's text is a positional template filled as follows. {0}
                            // portfolio id, {1} issue date, {2}–{3} rule variables, {4} cedente,
                            // {5} sacado, {6} title type, {7} due date. {8} face value, {9}
                            // present value, {10} document number, {11} empty, {12} coobrigação,
                            // {13} PL info, {14}–{15} batch counts, {16} empty. Only the text
                            // values pass through EscaparLiteralSqlRegra.
                            var query = string.Format(regra.Query.Consulta, idCarteira,
                                emissao.ConvertDateSql(), regra.Variavel1, regra.Variavel2,
                                EscaparLiteralSqlRegra(cedente), EscaparLiteralSqlRegra(sacado), EscaparLiteralSqlRegra(titulo), vencimento.ConvertDateSql(), valorNominal, valorPresente,
                                EscaparLiteralSqlRegra(sequencial), end, EscaparLiteralSqlRegra(cnab), strInfoPl, totalSequencialArquivo, totalSequenciaDoit, "");

                            // Only the first row is read. Retorno 1 adds the rule title as a
                            // reason and Retorno 2 adds an error reason. No row or any other value
                            // adds nothing.
                            var data = dao.ConsultaWithQueryParam<AlgoritmoElegibilidadeDTO>(query).FirstOrDefault();

                            if (data?.Retorno == 1)
                                motivos += regra.Query.TituloResumido + ";";
                            else if (data?.Retorno == 2)
                                motivos += "ERRO ao aplicar regra: " + regra.Query.TituloResumido + ". Acionar o suporte!;";
                        }
                      
                    }
                }

                //Status
                item.MotivosElegibilidade = motivos;
                // Any appended reason, including error reasons from custom rules, marks the record
                // "Rejeitado".
                item.StatusElegibilidade = string.IsNullOrEmpty(motivos) ? "Aceito" : "Rejeitado";
                item.CriteriosAplicados = criteriosRegistro;
            }
            // The same list instance that came in, with the processed records updated in place.
            return retorno;
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL string literal. A null
        /// input returns null, which string.Format renders as an empty string.
        /// </summary>
        private static string EscaparLiteralSqlRegra(object valor)
        {
            return valor?.ToString().Replace("'", "''");
        }
    }
}
