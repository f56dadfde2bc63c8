/*
 * Checks the eligibility of CNAB 500 remittance records against a portfolio's exception rules, and
 * builds a CNAB 900 remittance header model from the loaded layout. The eligibility routine first
 * loads its reference data once: approved cedentes, approved sacados, the latest monitoring period
 * and the defaulting sacados. It then walks each record and appends a reason for every failed
 * check. It writes the reasons, an accepted or rejected status and the applied criteria back onto
 * the same objects it returns. The recompra and substitution checks look across the whole list, so
 * the full batch must be passed in one call. The header builder depends on the `_layoutArquivo`
 * field being populated before it is called.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Atlas.Rec.Utils;
using ALROREN.Model.Cedente;
using ALROREN.Model.Enum;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        #region [ :: ELEGIBILIDADE :: ]

        #region [ :: PRIVATE :: ]

        /// <summary>
        /// Mutates and returns the same list it receives. Each record's `MotivosElegibilidade` is a
        /// concatenation of reason texts, and `StatusElegibilidade` becomes "Aceito" only when that
        /// text stays empty.
        /// </summary>
        private List<ArquivoCnab500RemessaRalrotro> RodarElegibilidadeRemessaCnab500Excecao(List<ArquivoCnab500RemessaRalrotro> retorno,
                                                                          CarteiraModel dadosCarteira,
                                                                          DateTime dataAquisicao,
                                                                          CarteiraExcecaoElegibilidade excecao)
        {
            var idCarteira = dadosCarteira.Id;
            // Computed once per call and stamped on every evaluated record at the end of the loop.
            var criteriosAplicados = VerificaCriteriosAplicados(dadosCarteira);

            var cedentesAprovados = new List<CedenteModel>();
            // The approved lists are queried only when their flag is on. The later checks that
            // read them sit behind the same flags, so an empty list never rejects by itself.
            if (excecao.HabilitarElegibilidadeCadastroCedente)
                cedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();

            var sacadosAprovados = new List<String>();
            if (excecao.HabilitarElegibilidadeCadastroSacado)
                sacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados().ToList();

            // A null result becomes an empty list. The period with the greatest `DataFim` is then
            // taken as the current one, and if there is none, both concentration checks are
            // skipped.
            var monitoramentoPeriodos = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel ultimoMonitoramento = null;
            if(monitoramentoPeriodos.Any())
                ultimoMonitoramento = monitoramentoPeriodos.OrderByDescending(x => x.DataFim).FirstOrDefault();

            var diasSacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplenteDias ?? 0;
            // The defaulting-sacado check runs only when the flag equals 1 and a positive day
            // count is set. A null day count becomes 0 and so disables it.
            bool habilitarSacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplente == 1 && diasSacadoInadimplente > 0;

            var inadimplentesAceitos = new List<string>();
            if (habilitarSacadoInadimplente)
                inadimplentesAceitos = ConsultaSacadosInadimplentes(dadosCarteira.Id, diasSacadoInadimplente).Select(x => x.CpfCnpjSacado).ToList();

            foreach (var remessa in retorno)
            {
                // Records with these occurrence codes are left untouched, so they keep whatever
                // motives, status and criteria they already had. They are still counted by the
                // batch-wide recompra check further down.
                if (new List<string>
                        {
                            "14",
                            "71",
                            "72",
                            "73",
                            "74",
                            "75",
                            "77",
                            "76"
                        }.Contains(remessa.IdOcorrencia)) continue;

                var motivosElegibilidade = "";
                // For a legal-entity cedente the last 14 characters are taken, otherwise the last
                // 11. `Substring` throws `ArgumentOutOfRangeException` if `Cedente` is shorter
                // than that.
                var valorCedente = (remessa.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || remessa.TipoPessoaCedente.ToUpper() == "02")
                    ? remessa.Cedente.Substring(remessa.Cedente.Length - 14, 14) : remessa.Cedente.Substring(remessa.Cedente.Length - 11, 11);

                if (remessa.DataEmissaoTitulo > remessa.DataVencimentoTitulo)
                {
                    motivosElegibilidade += "Data de emissão do título maior que a data de vencimento.";
                }

                if (ultimoMonitoramento != null)
                {
                    if (ultimoMonitoramento.HabilitarConcentracaoCedente)
                    {
                        var cedenteConcentracao = CalcularElegibilidadeConcentracaoCedente(valorCedente, remessa.ValorTitulo, idCarteira, dataAquisicao);
                        // A null maximum becomes 0. Any concentration of zero or more then meets
                        // the threshold and adds the reason.
                        motivosElegibilidade += cedenteConcentracao >= (ultimoMonitoramento.MaximoConcentracaoCedente ?? 0) ? "Concentração Cedente;" : "";
                    }

                    if (ultimoMonitoramento.HabilitarConcentracaoSacado)
                    {
                        var sacadoConcentracao = CalcularElegibilidadeConcentracaoSacado(remessa.NumeroInscricaoSacado, remessa.ValorTitulo, idCarteira, dataAquisicao);
                        motivosElegibilidade += sacadoConcentracao >= (ultimoMonitoramento.MaximoConcentracaoSacado ?? 0) ? "Concentração Sacado;" : "";
                    }
                }

                if (habilitarSacadoInadimplente)
                {
                    // Sacados returned by `ConsultaSacadosInadimplentes` for the configured day
                    // window are flagged with this reason.
                    motivosElegibilidade += inadimplentesAceitos.Contains(remessa.NumeroInscricaoSacado) ? "Sacado Inadimplente;" : "";
                }

                if (excecao.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var concentracao = CalcularElegibilidadeConcentracaoTitulo(remessa.ModalidadeOperacao, remessa.ValorTitulo);
                    motivosElegibilidade += concentracao >= (excecao.ElegibilidadeConcentracaoTipoTitulo ?? 0) ? "Concentração Título;" : "";
                }

                if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo || excecao.HabilitarElegibilidadePrazoVencimentoMinimo || excecao.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // `prazoVencimento` is 0 when the due date is after the acquisition date.
                    // Otherwise it is the helper's result with its sign flipped. `prazoAVencer`
                    // keeps the helper's own sign.
                    var prazoVencimento = remessa.DataVencimentoTitulo > dataAquisicao ? 0 : CalcularElegibilidadePrazoVencimento(remessa.DataVencimentoTitulo, dataAquisicao) * -1;
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(remessa.DataVencimentoTitulo, dataAquisicao);

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo)
                        motivosElegibilidade += prazoAVencer > (excecao.ElegibilidadePrazoVencimentoMaximo ?? 0) ? "Prazo Vencimento Máximo;" : "";

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMinimo)
                        motivosElegibilidade += prazoAVencer < (excecao.ElegibilidadePrazoVencimentoMinimo ?? 0) ? "Prazo Vencimento Mínimo;" : "";

                    if (excecao.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (diasSacadoInadimplente == 0 ? prazoVencimento : diasSacadoInadimplente))
                        motivosElegibilidade += "Título Vencido;";
                }

                if (excecao.HabilitarElegibilidadeInadiplencia)
                {
                    var inadimplencia = CalcularElegibilidadeInadimplencia(remessa.NumeroInscricaoSacado, idCarteira);
                    motivosElegibilidade += inadimplencia > 0 ? "Inadimplência Sacado;" : "";
                }

                if (excecao.HabilitarElegibilidadeTaxaCessao)
                {
                    // The gross rate is the face value over the present value, minus one, in
                    // percent. Example: `ValorTitulo` 1100 and `ValorPresenteParcela` 1000 give
                    // (1.1 − 1) × 100 = 10. A zero present value yields 0 and avoids division by
                    // zero.
                    var taxaPrimer = remessa.ValorPresenteParcela == 0 ? 0 : ((remessa.ValorTitulo / remessa.ValorPresenteParcela) - 1) * 100;
                    decimal taxaMax = excecao.ElegibilidadeTaxaCessaoMaxima ?? 0;
                    decimal taxaMin = excecao.ElegibilidadeTaxaCessaoMinima ?? 0;
                    decimal taxaCalculada = 0;

                    var periodo = excecao.BasePeriodo ?? 0;

                    // Base periods below `Indefinido` use the gross rate as is. Other periods
                    // convert it by the number of business days between issue and due date.
                    if (periodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCalculada = taxaPrimer;
                    }
                    else
                    {
                        var calendario = new DatasNegocio();
                        var qntDias = calendario.QuantidadeDiasUteis(remessa.DataEmissaoTitulo, remessa.DataVencimentoTitulo);

                        var taxaMensal = (double)taxaPrimer;
                        var taxaDiariaDb = taxaMensal / 100 + 1;
                        // Exponent is 21 / business days when the base period is 3, and 252 /
                        // business days otherwise. Zero business days keep the rate unconverted.
                        var dias = qntDias == 0 ? 1 : periodo == (int)EFatorDeCalculo.Mensal ? 21m / qntDias : 252m / qntDias;
                        // Worked example with a gross rate of 10 and 42 business days. For the
                        // monthly base the exponent is 21/42 = 0.5, so 1.10^0.5 ≈ 1.0488 and the
                        // rate is about 4.88. For the other base the exponent is 252/42 = 6, so
                        // 1.10^6 ≈ 1.7716 and the rate is about 77.16.
                        var potencia = Math.Pow(taxaDiariaDb, (double)dias);
                        var resultado = (potencia - 1) * 100;

                        taxaCalculada = (decimal)resultado;
                    }

                    // The rate passes only inside the inclusive range [min, max]. Null bounds
                    // become 0, so a missing maximum rejects any positive rate.
                    motivosElegibilidade += taxaMin <= taxaCalculada && taxaCalculada <= taxaMax ? "" : "Taxa de Cessão;";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMaximo)
                {
                    decimal valorMaximo = excecao.ElegibilidadeValorNominalMaximo ?? 0;
                    decimal valorDoCampo = remessa.ValorTitulo;

                    // The nominal-value limits compare the face value (`ValorTitulo`). The
                    // acquisition-value limits below compare the present value
                    // (`ValorPresenteParcela`).
                    motivosElegibilidade += valorDoCampo > valorMaximo ? "Valor Nominal Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMinimo)
                {
                    decimal valorMinimo = excecao.ElegibilidadeValorNominalMinimo ?? 0;
                    decimal valorDoCampo = remessa.ValorTitulo;

                    motivosElegibilidade += valorDoCampo < valorMinimo ? "Valor Nominal Mínimo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    decimal valorMaximo = excecao.ElegibilidadeValorAquisicaoMaximo ?? 0;
                    decimal valorDoCampo = remessa.ValorPresenteParcela;

                    motivosElegibilidade += valorDoCampo > valorMaximo ? "Valor Aquisição Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    decimal valorMinimo = excecao.ElegibilidadeValorAquisicaoMinimo ?? 0;
                    decimal valorDoCampo = remessa.ValorPresenteParcela;

                    motivosElegibilidade += valorDoCampo < valorMinimo ? "Valor Aquisição Mínimo;" : "";
                }

                // Same slicing as `valorCedente`, but the type is trimmed before comparing and the
                // result is passed through `LimparCnpj`. This is the form used for the validation
                // and registry lookups that follow.
                var valorCedenteImportado = (remessa.TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" ||
                remessa.TipoPessoaCedente.Trim() == "02")
                    ? remessa.Cedente.Substring(remessa.Cedente.Length - 14, 14).LimparCnpj()
                    : remessa.Cedente.Substring(remessa.Cedente.Length - 11, 11).LimparCnpj();

                // Length decides the validator: more than 11 characters is treated as CNPJ,
                // otherwise as CPF. The invalid number is included in the reason text.
                if (valorCedenteImportado.Length > 11)
                {
                    if (!ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                        motivosElegibilidade += $"Cedente CNPJ {valorCedenteImportado} inválido;";
                }
                else
                {
                    if (!ValidadorCPF.ValidarCPF(valorCedenteImportado))
                        motivosElegibilidade += $"Cedente CPF {valorCedenteImportado} inválido;";
                }

                if (excecao.HabilitarElegibilidadeCadastroCedente)
                {
                    // The cedente is rejected unless its cleaned document appears among the
                    // approved cedentes' `CpfCnpj` values.
                    motivosElegibilidade += cedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";

                    if (excecao.HabilitarElegibilidadeLimiteCreditoVN || excecao.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var cedente = cedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        // The credit limit is checked only for an approved cedente with a positive
                        // limit. Unregistered cedentes and cedentes without a limit skip this
                        // step.
                        if (cedente?.LimiteCredito != null && cedente.LimiteCredito > 0)
                        {
                            // When both VN and VPA flags are on, VN wins: the face value and the
                            // VN stock are used.
                            var isVn = excecao.HabilitarElegibilidadeLimiteCreditoVN;
                            decimal valorCedenteRemessa = isVn ? remessa.ValorTitulo : remessa.ValorPresenteParcela;
                            decimal estoqueTotal = BuscarEstoque(idCarteira, valorCedenteImportado, isVn);

                            // Current exposure plus this record is compared to the limit. Example:
                            // a record of 500 plus a stock of 9,600 against a limit of 10,000
                            // gives 10,100, which exceeds the limit and adds "Limite Crédito VN;".
                            motivosElegibilidade += valorCedenteRemessa + estoqueTotal > cedente?.LimiteCredito ? isVn ? "Limite Crédito VN;" : "Limite Crédito VPA;" : "";
                        }
                    }
                }

                var valorSacadoImportado = remessa.NumeroInscricaoSacado.LimparCnpj();

                // The sacado document is rejected only when it passes neither the CPF nor the CNPJ
                // check.
                if (!ValidadorCPF.ValidarCPF(valorSacadoImportado) && !ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                    motivosElegibilidade += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";

                if (excecao.HabilitarElegibilidadeCadastroSacado)
                {
                    motivosElegibilidade += sacadosAprovados.Contains(valorSacadoImportado.LimparCnpj()) ? "" : "Cadastro Sacado;";
                }

                // The duplicate-document lookups run only for occurrences 01, 81 and 84, and only
                // when the number-document flag is on.
                var possuiVerificacaoDuplicados = new List<string> { "01", "81", "84" };


                if (excecao.HabilitarElegibilidadeNumeroDocumento && possuiVerificacaoDuplicados.Contains(remessa.IdOcorrencia))
                {
                    // The first lookup searches remittances of this portfolio on the same
                    // acquisition date. The second searches movements by document and sacado, and
                    // any non-empty text it returns is embedded in the reason.
                    var existeDocumentoDuplicado = new ImportacaoNegocio().ConsultaExisteDocumentoRemessaRalrotro500Cnab(remessa.NumeroDocumento, idCarteira, dataAquisicao);
                    motivosElegibilidade += existeDocumentoDuplicado ? $"Número Documento Duplicado - Data Compra: {dataAquisicao:dd/MM/yy}; " : "";

                    var duplicidadeMov = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(remessa.NumeroDocumento, idCarteira, remessa.NumeroInscricaoSacado);
                    motivosElegibilidade += duplicidadeMov == "" ? "" : $"Número Documento Duplicado - {duplicidadeMov}; ";
                }


                var lstRecompraEntrada = new List<string>
                        {
                            "81",
                            "84"
                        };

                // Both counts are taken over the whole batch, so they are the same for every
                // record. Example: two "81" records and no "71"/"74" give 2 and 0, and every
                // evaluated record in the batch receives "Recompra sem a contraparte;".
                var quantidadeEntradaRecompra = retorno.Where(x => lstRecompraEntrada.Contains(x.IdOcorrencia)).Count();

                var lstRecompraSaida = new List<string>
                        {
                            "71",
                            "74",
                        };

                var quantidadeSaidaRecompra = retorno.Where(x => lstRecompraSaida.Contains(x.IdOcorrencia)).Count();

                if ((quantidadeEntradaRecompra > 0 && quantidadeSaidaRecompra == 0) || (quantidadeEntradaRecompra == 0 && quantidadeSaidaRecompra > 0))
                    motivosElegibilidade += "Recompra sem a contraparte;";

                var listaVerificacaoSubstituicao = new List<string>
                    {
                        "90",
                        "91"
                    };
                // Substitution entries pair 90 with 92 and 91 with 93. A record is rejected when
                // no record with the paired code has a sacado number that contains this record's
                // cleaned sacado number.
                if (listaVerificacaoSubstituicao.Contains(remessa.IdOcorrencia))
                {
                    string correspondecia = string.Empty;

                    switch (remessa.IdOcorrencia)
                    {
                        case "90":
                            correspondecia = "92";
                            break;
                        case "91":
                            correspondecia = "93";
                            break;
                    }

                    // `Contains` is a substring match on the raw `NumeroInscricaoSacado`, so a
                    // formatted number still matches its cleaned digits.
                    var encontrouContraparte = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));

                    if (!encontrouContraparte) motivosElegibilidade += "Substituição sem a contraparte;";
                }

                var listaVerificarContraparteSubstituicao = new List<string>
                    {
                        "92",
                        "93"
                    };

                // The reverse direction: 92 looks for 90 and 93 looks for 91, using the same
                // sacado match.
                if (listaVerificarContraparteSubstituicao.Contains(remessa.IdOcorrencia))
                {
                    string correspondecia = string.Empty;

                    switch (remessa.IdOcorrencia)
                    {
                        case "92":
                            correspondecia = "90";
                            break;
                        case "93":
                            correspondecia = "91";
                            break;
                    }

                    var encontrouContraparte = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado));

                    if (!encontrouContraparte) motivosElegibilidade += "Substituição sem a contraparte;";
                }

                remessa.MotivosElegibilidade = motivosElegibilidade;
                // Any non-empty reason text, including a single failed check, marks the record
                // rejected.
                remessa.StatusElegibilidade = string.IsNullOrEmpty(motivosElegibilidade) ? "Aceito" : "Rejeitado";
                remessa.CriteriosAplicados = criteriosAplicados;
            }
            return retorno;
        }

        #endregion

        #endregion


        #region [ BUSCAS ]
        /// <summary>
        /// Returns an empty header model, without parsing, when no layout is loaded, when it has no
        /// configuration, or when headers are disabled in it. Only the one listed `tipoLayout`
        /// value fills the model through `LayoutsRecNegocio`; any other value also returns an empty
        /// model.
        /// </summary>
        public ArquivoHeaderCnab900Remessa GerarHeaderRemessaCnab900(string header, string tipoLayout)
        {
            if (_layoutArquivo == null) return new ArquivoHeaderCnab900Remessa();

            if (_layoutArquivo.ConfiguracaoLayout == null) return new ArquivoHeaderCnab900Remessa();

            if(!_layoutArquivo.ConfiguracaoLayout.Header) return new ArquivoHeaderCnab900Remessa();

            // Filters the loaded layout entries case-insensitively for "HEADER". The GUID of the
            // first match identifies the layout configuration passed to the parser.
            var layouts = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();

            if (layouts == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");

            var guidLayoutPadrao = layouts.FirstOrDefault()?.GuidConfigLayout.ToString();

            var headerCnabModel = new ArquivoHeaderCnab900Remessa();

            switch (tipoLayout)
            {
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                    // The parser receives the raw header line, the model to fill in place, and the
                    // header layout entries.
                    new LayoutsRecNegocio(guidLayoutPadrao).Cnab900RemessaHeader(header, headerCnabModel, layouts);
                    break;
            }

            return headerCnabModel;
        }
        #endregion
    }
}
