/*
 * Checks Ralrotro remittance records against a carteira's eligibility exception rules, and parses
 * return, write-off and write-off-return file lines into typed records.
 * RodarElegibilidadeExcecaoRemessaRalrotro loads its lookups once: approved cedentes and sacados,
 * the latest monitoring period and the defaulting sacados. It then walks the records, appending a
 * reason for each failed rule and marking each record Aceito or Rejeitado. The six Gerar methods
 * share _layoutArquivo and return an empty result when it or its ConfiguracaoLayout is null. They
 * take the HEADER or DETAIL layout entries and pass each line to a LayoutsRecNegocio parser chosen
 * by the tipoLayout string.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Updates the records in place and returns the same list. Each rule runs only when its
        /// flag in excecao is set, and every failed rule adds text to one reason string. An empty
        /// reason string marks the record Aceito; any text marks it Rejeitado.
        /// </summary>
        private List<ArquivoRemessaRalrotro> RodarElegibilidadeExcecaoRemessaRalrotro(List<ArquivoRemessaRalrotro> retorno, CarteiraModel dadosCarteira, DateTime dataAquisicao, CarteiraExcecaoElegibilidade excecao)
        {
            var idCarteira = dadosCarteira.Id;
            // Computed once, and the same value is stored on every evaluated record at the end of
            // the loop.
            var criteriosAplicados = VerificaCriteriosAplicados(dadosCarteira);

            // Both lookups stay empty unless their flag is set; the cadastro checks further down
            // read them only under the same flags.
            IEnumerable<CedenteModel> cadastroCedentesCarteira = new List<CedenteModel>();
            if (excecao.HabilitarElegibilidadeCadastroCedente)
            {
                cadastroCedentesCarteira = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados();
            }
            IEnumerable<string> cadastroPagadoresCarteira = new List<string>();
            if (excecao.HabilitarElegibilidadeCadastroSacado)
            {
                cadastroPagadoresCarteira = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }

            // A null result is replaced by an empty list, so the Any check below is enough to
            // guard the ordering.
            var monitoramentoPeríodoCarteira = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel monitoramentoAberto = null;

            if (monitoramentoPeríodoCarteira.Any())
            {
                // The period with the latest DataFim is used. When the carteira has no periods,
                // both concentration rules are skipped.
                monitoramentoAberto = monitoramentoPeríodoCarteira.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            int diasSacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplenteDias ?? 0;
            // The defaulting-sacado rule needs the flag set to 1 and a positive day count. A null
            // day count becomes 0, which turns the rule off and also changes the overdue rule
            // further down.
            var sacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplente == 1 && diasSacadoInadimplente > 0;
            var sacadosInadimplentes = new List<string>();
            if (sacadoInadimplente)
            {
                sacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, diasSacadoInadimplente).Select(x => x.CpfCnpjSacado).ToList();
            }

            foreach (var remessa in retorno)
            {
                var motivo = "";
                // Records with these occurrence codes skip every rule and get no status, reason or
                // criteria written here.
                var listaOcorrenciaExcecao = new List<string>() { "14", "71", "72", "73", "74", "75", "77", "76" };
                if (listaOcorrenciaExcecao.Contains(remessa.IdOcorrencia))
                {
                    continue;
                }

                if (remessa.DataEmissaoTitulo > remessa.DataVencimentoTitulo)
                {
                    motivo += "Data de emissão do título maior que a data de vencimento.";
                }

                if (monitoramentoAberto != null)
                {
                    if (monitoramentoAberto.HabilitarConcentracaoCedente)
                    {
                        decimal calculoConcentracaoCedente = CalcularElegibilidadeConcentracaoCedente(remessa.Cedente, remessa.ValorTitulo, dadosCarteira.Id, dataAquisicao);
                        // A null maximum counts as 0, and the test is inclusive. With no maximum
                        // set, a concentration of 0 already gives "Concentração Cedente;".
                        motivo += calculoConcentracaoCedente >= (monitoramentoAberto.MaximoConcentracaoCedente ?? 0) ? "Concentração Cedente;" : "";
                    }

                    if (monitoramentoAberto.HabilitarConcentracaoSacado)
                    {
                        decimal calculoConcentracaoSacado = CalcularElegibilidadeConcentracaoSacado(remessa.NumeroInscricaoSacado, remessa.ValorTitulo, idCarteira, dataAquisicao);
                        // Same inclusive test as for the cedente, using the sacado registration
                        // number and the carteira id.
                        motivo += calculoConcentracaoSacado >= (monitoramentoAberto.MaximoConcentracaoSacado ?? 0) ? "Concentração Sacado;" : "";
                    }
                }

                if (sacadoInadimplente)
                {
                    motivo += sacadosInadimplentes.Contains(remessa.NumeroInscricaoSacado) ? "Sacado Inadimplente;" : "";
                }

                if (excecao.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    decimal calculoConcentracaoTitulo = CalcularElegibilidadeConcentracaoTitulo(remessa.ModalidadeOperacao, remessa.ValorTitulo);
                    // The threshold comes from the exception settings, not the monitoring period;
                    // a null threshold again counts as 0.
                    motivo += calculoConcentracaoTitulo >= (excecao.ElegibilidadeConcentracaoTipoTitulo ?? 0) ? "Concentração Título;" : "";
                }

                // Both day counts are computed whenever any of the maximum, minimum or overdue
                // rules is enabled.
                if ((excecao.HabilitarElegibilidadePrazoVencimentoMaximo || excecao.HabilitarElegibilidadePrazoVencimentoMinimo) || excecao.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // A due date after the acquisition date counts as 0. Otherwise the result of
                    // CalcularElegibilidadePrazoVencimento is negated before the overdue rule
                    // compares against it; the maximum and minimum rules use the days to maturity.
                    int prazoVencimento = remessa.DataVencimentoTitulo > dataAquisicao ? 0 : CalcularElegibilidadePrazoVencimento(remessa.DataVencimentoTitulo, dataAquisicao) * -1;
                    // The maximum and minimum rules compare against this raw value, with no sign
                    // change.
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(remessa.DataVencimentoTitulo, dataAquisicao);

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        // A null maximum counts as 0, so any positive prazoAVencer is rejected.
                        motivo += prazoAVencer > (excecao.ElegibilidadePrazoVencimentoMaximo ?? 0) ? "Prazo Vencimento Máximo;" : "";
                    }

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        motivo += prazoAVencer < (excecao.ElegibilidadePrazoVencimentoMinimo ?? 0) ? "Prazo Vencimento Mínimo;" : "";
                    }

                    // When diasSacadoInadimplente is 0 the test becomes prazoVencimento >
                    // prazoVencimento, which is false, so no record is flagged. With 5 days and a
                    // prazoVencimento of 8, the test 8 > 5 gives "Título Vencido;".
                    if (excecao.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > ((diasSacadoInadimplente == 0) ? prazoVencimento : diasSacadoInadimplente))
                    {
                        motivo += "Título Vencido;";
                    }
                }

                if (excecao.HabilitarElegibilidadeInadiplencia)
                {
                    int inadimplenciaSacado = CalcularElegibilidadeInadimplencia(remessa.NumeroInscricaoSacado, idCarteira);
                    // Any positive count rejects the record; the count is looked up for each
                    // record.
                    motivo += inadimplenciaSacado > 0 ? "Inadimplência Sacado;" : "";
                }

                //Calcular taxa de cessão
                if (excecao.HabilitarElegibilidadeTaxaCessao)
                {
                    // The face value over the present value, as a percentage. ValorTitulo 110 and
                    // ValorPresenteParcela 100 give (1.1 - 1) * 100 = 10. A present value of 0
                    // gives a rate of 0 and avoids division by zero.
                    decimal taxaMensal = remessa.ValorPresenteParcela == 0 ? 0 : ((remessa.ValorTitulo / remessa.ValorPresenteParcela) - 1) * 100;
                    decimal taxaCessaoTitulo = 0;
                    var baseDias = excecao.BasePeriodo ?? 0;

                    // Bases below Indefinido use the rate as computed, with no conversion by
                    // business days.
                    if (baseDias < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessaoTitulo = taxaMensal;
                    }
                    else
                    {
                        // Business days are counted from issue date to due date, not from the
                        // acquisition date.
                        var diasUteis = new DatasNegocio().QuantidadeDiasUteis(remessa.DataEmissaoTitulo, remessa.DataVencimentoTitulo);
                        // A rate of 10 gives resultTaxa 110 and then resultCalculoTaxa 110 / 100
                        // = 1.1. That base is raised to 21 / business days when BasePeriodo is
                        // 3, and to 252 / business days otherwise.
                        var resultTaxa = (double)((taxaMensal / 100) + 1) * 100;
                        var resultCalculoTaxa = resultTaxa / 100;
                        // The division is decimal; with zero business days between issue and due
                        // date the rate is kept unconverted.
                        var expoente = diasUteis == 0 ? 1 : baseDias == (int)EFatorDeCalculo.Mensal ? (decimal)21 / diasUteis : (decimal)252 / diasUteis;
                        // With rate 10, 42 business days and the 252 base, the exponent is 6, so
                        // 1.1^6 = 1.771561. The result is then (1.771561 - 1) * 100 = 77.1561.
                        var potencia = Math.Pow(resultCalculoTaxa, (double)expoente);
                        taxaCessaoTitulo = (decimal)(potencia - 1) * 100;
                    }

                    var taxaMaxima = excecao.ElegibilidadeTaxaCessaoMaxima ?? 0;
                    var taxaMinima = excecao.ElegibilidadeTaxaCessaoMinima ?? 0;

                    // Both bounds are inclusive. A null maximum counts as 0, so any positive rate
                    // fails the rule.
                    motivo += (taxaMinima <= taxaCessaoTitulo && taxaCessaoTitulo <= taxaMaxima) ? "" : "Taxa de Cessão;";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMaximo)
                {
                    // A null maximum counts as 0, so every title with a positive face value is
                    // rejected.
                    var nominalMaximo = excecao.ElegibilidadeValorNominalMaximo ?? 0;
                    var valorNominal = remessa.ValorTitulo;
                    motivo += valorNominal > nominalMaximo ? "Valor Nominal Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMinimo)
                {
                    // A null minimum counts as 0, so no title with a non-negative face value is
                    // rejected.
                    var nominalMinimo = excecao.ElegibilidadeValorNominalMinimo ?? 0;
                    var valorNominal = remessa.ValorTitulo;
                    motivo += valorNominal < nominalMinimo ? "Valor Nominal Mínimo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    // The acquisition value checks use ValorPresenteParcela rather than the face
                    // value.
                    var aquisicaoMaximo = excecao.ElegibilidadeValorAquisicaoMaximo ?? 0;
                    var valorAquisicao = remessa.ValorPresenteParcela;
                    motivo += valorAquisicao > aquisicaoMaximo ? "Valor Aquisição Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    // A null minimum counts as 0, as in the face value minimum rule.
                    var aquisicaoMinimo = excecao.ElegibilidadeValorAquisicaoMinimo ?? 0;
                    var valorAquisicao = remessa.ValorPresenteParcela;
                    motivo += valorAquisicao < aquisicaoMinimo ? "Valor Aquisição Mínimo;" : "";
                }

                // VALIDAR CNPJ/CPF CEDENTE
                var ehPJ = remessa.TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || remessa.TipoPessoaCedente.Trim() == "02";

                // The last 14 characters (legal entity) or the last 11 (individual) are taken, so
                // leading padding is dropped. A Cedente shorter than that makes Substring throw
                // ArgumentOutOfRangeException.
                var valorCedenteImportado = ehPJ ? remessa.Cedente.Substring(remessa.Cedente.Length - 14, 14).LimparCnpj() : remessa.Cedente.Substring(remessa.Cedente.Length - 11, 11).LimparCnpj();
                if (ehPJ)
                {
                    // This check has no flag and always runs; the invalid number is written into
                    // the reason text.
                    if (!ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                        motivo += $"Cedente CNPJ {valorCedenteImportado} inválido;";
                }
                else
                {
                    if (!ValidadorCPF.ValidarCPF(valorCedenteImportado))
                        motivo += $"Cedente CPF {valorCedenteImportado} inválido;";
                }

                // VALIDAÇÃO CADASTRO DO CEDENTE
                if (excecao.HabilitarElegibilidadeCadastroCedente)
                {
                    //Validar se o Cedente está cadastrado na carteira
                    motivo += cadastroCedentesCarteira.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";

                    //Validar Limite de Credito Cedente NOMINAL obter valor de estoque para cedente da carteira
                    if (excecao.HabilitarElegibilidadeLimiteCreditoVN || excecao.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        // The credit limit rules are reached only when the cedente registration
                        // rule is enabled, because they read the same lookup.
                        CedenteModel cedenteLimite = cadastroCedentesCarteira.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);

                        // Cedentes without a registered limit, or with a limit of 0 or less, skip
                        // the limit check.
                        if (cedenteLimite != null && cedenteLimite.LimiteCredito != null && cedenteLimite.LimiteCredito > 0)
                        {
                            var valorNominal = excecao.HabilitarElegibilidadeLimiteCreditoVN;
                            // When both limit flags are set, the nominal value wins and VPA is not
                            // checked. For example, a ValorTitulo of 100 plus stock of 950 against
                            // a limit of 1000 gives "Limite Crédito VN;".
                            var valor = valorNominal ? remessa.ValorTitulo : remessa.ValorPresenteParcela;
                            var valorEstoque = BuscarEstoque(idCarteira, valorCedenteImportado, valorNominal);
                            motivo += valor + valorEstoque > cedenteLimite?.LimiteCredito ? (valorNominal ? "Limite Crédito VN;" : "Limite Crédito VPA;") : "";

                        }
                    }
                }

                // VALIDAR CNPJ/CPF SACADO
                var valorSacadoImportado = remessa.NumeroInscricaoSacado.LimparCnpj();
                // The sacado passes if the cleaned number is valid as either a CPF or a CNPJ.
                if (!ValidadorCPF.ValidarCPF(valorSacadoImportado) && !ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                {
                    motivo += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";
                }

                // VALIDAÇÃO CADASTRO DO SACADO
                if (excecao.HabilitarElegibilidadeCadastroSacado)
                {
                    // Matching uses the cleaned sacado number against the approved sacado list.
                    motivo += cadastroPagadoresCarteira.Contains(valorSacadoImportado) ? "" : "Cadastro Sacado;";
                }

                //VALIDAÇÃO ELEIGIBILIDADE CHAVE COBRANÇA DUPLICADA REMESSA
                var listaOcorrencias = new List<string>() { "01", "81", "84" };
                // The duplicate check runs only for occurrences 01, 81 and 84. These reasons end
                // with "; " including a trailing space.
                if (excecao.HabilitarElegibilidadeNumeroDocumento && listaOcorrencias.Contains(remessa.IdOcorrencia))
                {
                    // Looks for the same document, carteira and sacado in imported remittances for
                    // this acquisition date.
                    var chaveDuplicadaImportacao = new ImportacaoNegocio().ConsultaExisteDocumentoRemessaRalrotro(remessa.NumeroDocumento, idCarteira, remessa.NumeroInscricaoSacado, dataAquisicao);
                    motivo += chaveDuplicadaImportacao ? $"Número Documento Duplicado - Data Compra: {dataAquisicao.ToString("dd/MM/yy")}; " : "";
                    var chaveDuplicadaBaseDados = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(remessa.NumeroDocumento, idCarteira, remessa.NumeroInscricaoSacado);
                    // The movement lookup returns text; an empty string means there is no
                    // duplicate, and any other text is copied into the reason.
                    motivo += chaveDuplicadaBaseDados == "" ? "" : $"Número Documento Duplicado - {chaveDuplicadaBaseDados}; ";
                }

                // VALIDAÇÃO OCORRÊNCIAS RECOMPRAS
                var lstRecompraEntrada = new List<string>() { "81", "84" };
                // Both counts cover the whole list, not the current record, so the result is the
                // same for every evaluated record. Entries 81/84 without exits 71/74, or the
                // reverse, reject them all.
                var recomprasEntrada = retorno.Where(x => lstRecompraEntrada.Contains(x.IdOcorrencia)).Count();
                var lstRecompraSaida = new List<string>() { "71", "74" };
                var recomprasSaida = retorno.Where(x => lstRecompraSaida.Contains(x.IdOcorrencia)).Count();
                if (recomprasEntrada > 0 && recomprasSaida == 0 || recomprasEntrada == 0 && recomprasSaida > 0)
                    motivo += "Recompra sem a contraparte;";

                // VALIDAÇÃO SUBSTITUIÇÃO ENTRADA
                var validarSubstituicaoEntrada = new List<string>() { "90", "91" };
                // Entry 90 needs a 92 in the same list, and 91 needs a 93. The match is a
                // substring test of the raw sacado number against the cleaned one.
                if (validarSubstituicaoEntrada.Contains(remessa.IdOcorrencia))
                {
                    var correspondecia = string.Empty;
                    switch (remessa.IdOcorrencia)
                    {
                        case "90":
                            correspondecia = "92";
                            break;
                        case "91":
                            correspondecia = "93";
                            break;
                    }
                    var existeContrapartida = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));
                    if (!existeContrapartida)
                        motivo += "Substituição sem a contraparte;";
                }

                // VALIDAÇÃO SUBSTITUIÇÃO SAÍDA
                var validarSubstituicaoSaída = new List<string>() { "92", "93" };
                // The reverse pairing: exit 92 needs a 90 and 93 needs a 91, with the same sacado
                // match.
                if (validarSubstituicaoSaída.Contains(remessa.IdOcorrencia))
                {
                    var correspondecia = string.Empty;
                    switch (remessa.IdOcorrencia)
                    {
                        case "92":
                            correspondecia = "90";
                            break;
                        case "93":
                            correspondecia = "91";
                            break;
                    }
                    var existeContrapartida = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));
                    if (!existeContrapartida)
                        motivo += "Substituição sem a contraparte;";
                }

                remessa.MotivosElegibilidade = motivo;
                // Only an empty reason string gives Aceito.
                remessa.StatusElegibilidade = string.IsNullOrEmpty(motivo) ? "Aceito" : "Rejeitado";
                remessa.CriteriosAplicados = criteriosAplicados;
            }

            return retorno;
        }

        /// <summary>
        /// Parses a return file header line. Without a layout, a configuration, or header support
        /// in the configuration, it returns an empty header.
        /// </summary>
        public ArquivoHeaderRetornoRalrotro GerarHeaderRetornoRalrotro(string header, string tipoLayout)
        {
            if (_layoutArquivo == null) { return new ArquivoHeaderRetornoRalrotro(); }
            if (_layoutArquivo.ConfiguracaoLayout == null) { return new ArquivoHeaderRetornoRalrotro(); }
            if (!_layoutArquivo.ConfiguracaoLayout.Header) { return new ArquivoHeaderRetornoRalrotro(); }

            var consultaLayout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (consultaLayout == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");

            // Takes the GUID of the first header entry; it is null when no header entries exist,
            // and that null goes to LayoutsRecNegocio.
            var layout = consultaLayout.FirstOrDefault()?.GuidConfigLayout.ToString();

            var registro = new ArquivoHeaderRetornoRalrotro();

            // Only this layout id is parsed; any other tipoLayout returns the header unfilled.
            switch (tipoLayout)
            {
                //NORRITOR
                case "01692a43-b65e-417b-be75-ee1fa2a9a3b3":
                    new LayoutsRecNegocio(layout).NorritorRemessaHeader(header, registro, consultaLayout);
                    break;
            }

            return registro;
        }

        /// <summary>
        /// Parses return detail lines. Unlike the header methods, it does not check the Header
        /// setting.
        /// </summary>
        public List<ArquivoRetornoRalrotro> GerarDetalheRetornoRalrotro(IEnumerable<string> linhas, string tipoLayout)
        {
            if (_layoutArquivo == null) { return new List<ArquivoRetornoRalrotro>(); }
            if (_layoutArquivo.ConfiguracaoLayout == null) { return new List<ArquivoRetornoRalrotro>(); }

            var consultaLayout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (consultaLayout == null) throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var layout = consultaLayout.FirstOrDefault()?.GuidConfigLayout.ToString();
            // One parser instance is reused for every line.
            var layoutNegocio = new LayoutsRecNegocio(layout);

            var registroLista = new List<ArquivoRetornoRalrotro>();

            foreach (var item in linhas)
            {
                var registro = new ArquivoRetornoRalrotro();

                // Lines are added only for the known layout id, so any other tipoLayout gives an
                // empty list.
                switch (tipoLayout)
                {
                    // NORRITOR
                    case "01692a43-b65e-417b-be75-ee1fa2a9a3b3":
                        layoutNegocio.NorritorRetornoDetalhe(item, registro, consultaLayout);
                        registroLista.Add(registro);
                        break;
                }
            }

            return registroLista;
        }

        /// <summary>
        /// Parses a write-off file header with the same guards as the return header, for its own
        /// layout id.
        /// </summary>
        public ArquivoHeaderBaixaRalrotro GerarHeaderBaixaRalrotro(string header, string tipoLayout)
        {
            if (_layoutArquivo == null) { return new ArquivoHeaderBaixaRalrotro(); }
            if (_layoutArquivo.ConfiguracaoLayout == null) { return new ArquivoHeaderBaixaRalrotro(); }
            if (!_layoutArquivo.ConfiguracaoLayout.Header) { return new ArquivoHeaderBaixaRalrotro(); }

            var consultaLayout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (consultaLayout == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");

            var layout = consultaLayout.FirstOrDefault()?.GuidConfigLayout.ToString();

            var registro = new ArquivoHeaderBaixaRalrotro();

            switch (tipoLayout)
            {
                // NORRITOR 444
                case "3a82211f-31a3-4856-a714-8b1bd6963625":
                    new LayoutsRecNegocio(layout).NorritorBaixaHeader(header, registro, consultaLayout);
                    break;
            }

            return registro;
        }

        /// <summary>
        /// Parses write-off detail lines with InsumosBaixa444Detalhe. Lines for any other
        /// tipoLayout are dropped.
        /// </summary>
        public List<ArquivoBaixaRalrotro> GerarDetalheBaixaRalrotro(IEnumerable<string> linhas, string tipoLayout)
        {
            if (_layoutArquivo == null) { return new List<ArquivoBaixaRalrotro>(); }
            if (_layoutArquivo.ConfiguracaoLayout == null) { return new List<ArquivoBaixaRalrotro>(); }

            var consultaLayout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (consultaLayout == null) throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var layout = consultaLayout.FirstOrDefault()?.GuidConfigLayout.ToString();
            var layoutNegocio = new LayoutsRecNegocio(layout);

            var registroLista = new List<ArquivoBaixaRalrotro>();

            foreach (var item in linhas)
            {
                var registro = new ArquivoBaixaRalrotro();

                switch (tipoLayout)
                {
                    // NORRITOR 444
                    case "3a82211f-31a3-4856-a714-8b1bd6963625":
                        layoutNegocio.InsumosBaixa444Detalhe(item, registro, consultaLayout);
                        registroLista.Add(registro);
                        break;
                }
            }

            return registroLista;
        }

        /// <summary>
        /// Parses a write-off return header with InsumosBaixaHeader, for a third layout id.
        /// </summary>
        public ArquivoHeaderBaixaRetRalrotro GerarHeaderBaixaRetRalrotro(string header, string tipoLayout)
        {
            if (_layoutArquivo == null) { return new ArquivoHeaderBaixaRetRalrotro(); }
            if (_layoutArquivo.ConfiguracaoLayout == null) { return new ArquivoHeaderBaixaRetRalrotro(); }
            if (!_layoutArquivo.ConfiguracaoLayout.Header) { return new ArquivoHeaderBaixaRetRalrotro(); }

            var consultaLayout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (consultaLayout == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");

            var layout = consultaLayout.FirstOrDefault()?.GuidConfigLayout.ToString();

            var registro = new ArquivoHeaderBaixaRetRalrotro();

            switch (tipoLayout)
            {
                // NORRITOR
                case "5a656d76-d345-4ee3-960f-ad31b1b3218e":
                    new LayoutsRecNegocio(layout).InsumosBaixaHeader(header, registro, consultaLayout);
                    break;
            }

            return registro;
        }

        /// <summary>
        /// Parses write-off return detail lines with InsumosBaixaDetalhe, sharing one parser.
        /// Unknown layout ids give an empty list.
        /// </summary>
        public List<ArquivoBaixaRetRalrotro> GerarDetalheBaixaRetRalrotro(IEnumerable<string> linhas, string tipoLayout)
        {
            if (_layoutArquivo == null) { return new List<ArquivoBaixaRetRalrotro>(); }
            if (_layoutArquivo.ConfiguracaoLayout == null) { return new List<ArquivoBaixaRetRalrotro>(); }

            var consultaLayout = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (consultaLayout == null) throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var layout = consultaLayout.FirstOrDefault()?.GuidConfigLayout.ToString();
            var layoutNegocio = new LayoutsRecNegocio(layout);

            var registroLista = new List<ArquivoBaixaRetRalrotro>();

            foreach (var item in linhas)
            {
                var registro = new ArquivoBaixaRetRalrotro();

                switch (tipoLayout)
                {
                    // NORRITOR
                    case "5a656d76-d345-4ee3-960f-ad31b1b3218e":
                        layoutNegocio.InsumosBaixaDetalhe(item, registro, consultaLayout);
                        registroLista.Add(registro);
                        break;
                }
            }

            return registroLista;
        }

    }
}
