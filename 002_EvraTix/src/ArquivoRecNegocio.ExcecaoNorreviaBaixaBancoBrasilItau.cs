/*
 * Checks each Norrevia remittance title against a portfolio's eligibility exception rules, and
 * turns return, write-off and Selveren remittance file lines into typed records using the
 * configured layout. The eligibility pass loads a few lookups once: the cedente and sacado
 * document lists, the latest monitoring period and the defaulting sacados. It then adds one text
 * reason for each failed rule to every title and sets the title's status from whether any reason
 * was added. The parsing methods all read the instance's _layoutArquivo field and select header or
 * detail rows by Tipo. They hand each line to a LayoutsRecNegocio parser built from the first
 * selected row's GuidConfigLayout, but only when tipoLayout equals the one identifier that method
 * accepts.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using NPOI.SS.Formula.Functions;
using Atlas.Rec.Utils.Utils;
using Model = ALROREN.Model;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        #region REMESSA ARQUIVOS
        #region GERAR ELNODOR TITULOS
        /// <summary>
        /// Changes the passed items in place and returns the same list, so callers can use either
        /// reference. The flags on excecao decide which rules run. A reason string stays empty only
        /// if every enabled rule passes.
        /// </summary>
        private List<ArquivoRemessaNorrevia> RodarElegibilidadeExcecaoRemessaElnodor(List<ArquivoRemessaNorrevia> dados, CarteiraModel dadosCarteira,DateTime dataAquisicao, CarteiraExcecaoElegibilidade excecao)
        {
            var idCarteira = dadosCarteira.Id;

            // Starts as empty sequences so later lookups need no null checks when the registry
            // rules are off. The queries run once here, not once per title.
            var cedentes = new List<Model.Cedente.CedenteModel>() as IEnumerable<Model.Cedente.CedenteModel>;
            if (excecao.HabilitarElegibilidadeCadastroCedente)
            {
                cedentes = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados();
            }
            var sacados = new List<string>() as IEnumerable<string>;
            if (excecao.HabilitarElegibilidadeCadastroSacado)
            {
                sacados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }
            // A null result from the monitoring query becomes an empty list. When periods exist,
            // only the one with the latest DataFim supplies the concentration limits.
            var monitoramentos = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<Model.MonitoramentoPeriodoModel>();
            Model.MonitoramentoPeriodoModel monitoramento = null;
            if (monitoramentos.Any())
            {
                monitoramento = monitoramentos.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            // A null day limit counts as 0, and 0 switches off the defaulting-sacado lookup. The
            // same value is reused later as the overdue-days threshold.
            int limiteInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault(0);
            bool validaInadimplencia = excecao.ElegibilidadeAceitaSacadoInadimplente == 1 && limiteInadimplente > 0;
            List<string> sacadosInadimplentes = new List<string>();
            if (validaInadimplencia)
            {
                // Holds only the sacado documents, so the per-title check below is a plain string
                // Contains on the normalized document.
                sacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, limiteInadimplente).Select(x => x.CpfCnpjSacado).ToList();
            }

            foreach (var dado in dados)
            {
                string validacao = "";

                // Compares issue date and due date directly. This is the only check that always
                // runs, apart from the document-validity checks below.
                if (dado.DataEmissaoNF > dado.DataVencimento)
                {
                    validacao += "Data de emissão do título maior que a data de vencimento.";
                }
                if (monitoramento != null)
                {
                    if (monitoramento.HabilitarConcentracaoCedente)
                    {
                        // Concentration is computed for this title's value within the portfolio at
                        // the acquisition date. A null maximum becomes 0, so the limit is reached
                        // as soon as the computed concentration is 0 or more.
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(dado.NumeroInscricaoCedente, dado.ValorNominalSacado, idCarteira, dataAquisicao);
                        validacao += concentracaoCedente >= monitoramento.MaximoConcentracaoCedente.GetValueOrDefault(0) ? "Concentração Cedente;" : "";
                    }

                    if (monitoramento.HabilitarConcentracaoSacado)
                    {
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(dado.NumeroInscricao, dado.ValorNominalSacado, idCarteira, dataAquisicao);
                        validacao += concentracaoSacado >= monitoramento.MaximoConcentracaoSacado.GetValueOrDefault(0) ? "Concentração Sacado;" : "";
                    }
                }
                if (validaInadimplencia)
                {
                    // The title's document is normalized with TrimCompleto and LimparCnpj before
                    // lookup, so it matches however the file formats it.
                    validacao += sacadosInadimplentes.Contains(dado.NumeroInscricao.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }

                if (excecao.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    // Uses the document type code and the nominal value. As with the other
                    // concentration rules, reaching the limit exactly already rejects.
                    var concentracaoTipoTitulo = CalcularElegibilidadeConcentracaoTitulo(dado.CodigoIdDocumento, dado.ValorNominalSacado);
                    validacao += concentracaoTipoTitulo >= excecao.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault(0) ? "Concentração Título;" : "";
                }
                if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo || excecao.HabilitarElegibilidadePrazoVencimentoMinimo || excecao.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // A due date after the acquisition date counts as 0. Otherwise the helper's
                    // result is negated. The maximum and minimum term rules read the days to
                    // maturity instead.
                    var prazoVencimento = dado.DataVencimento > dataAquisicao ? 0 : (CalcularElegibilidadePrazoVencimento(dado.DataVencimento, dataAquisicao)) * -1;
                    // prazoAVencer is the helper's raw result, used as is by both term limits. A
                    // null limit becomes 0. So with only the maximum enabled and no value set, any
                    // positive term is rejected.
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(dado.DataVencimento, dataAquisicao);
                    if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        validacao += prazoAVencer > excecao.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault(0) ? "Prazo Vencimento Máximo;" : "";
                    }
                    if (excecao.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        validacao += prazoAVencer < excecao.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault(0) ? "Prazo Vencimento Mínimo;" : "";
                    }
                    // Example: with limiteInadimplente 5, a title 6 days overdue gives
                    // prazoVencimento 6 > 5 and is flagged. With limiteInadimplente 0 the right
                    // side becomes prazoVencimento itself, so this rule adds nothing.
                    if (excecao.ElegibilidadeAceitaTitulosVencido == 1
                        && prazoVencimento > (limiteInadimplente == 0 ? prazoVencimento : limiteInadimplente)
                    )
                    {
                        validacao += "Título Vencido;";
                    }
                }
                if (excecao.HabilitarElegibilidadeInadiplencia)
                {
                    // Any positive count from the default query rejects the title. No threshold
                    // applies here.
                    var quantidadeInadimplencia = CalcularElegibilidadeInadimplencia(dado.NumeroInscricao, dadosCarteira.Id);
                    validacao += quantidadeInadimplencia > 0 ? "Inadimplência Sacado;" : "";
                }
                if (excecao.HabilitarElegibilidadeTaxaCessao)
                {
                    // Period rate in percent, taken from nominal over present value. Example:
                    // nominal 110 and present 100 give 10. A present value of 0 gives 0 rather
                    // than dividing by zero.
                    decimal taxaCessao = dado.ValorPresenteTitulo == 0 ? 0 : ((dado.ValorNominalSacado / dado.ValorPresenteTitulo) - 1) * 100;
                    var taxaCessaoMensal = 0m;
                    var basePeriodo = excecao.BasePeriodo.GetValueOrDefault(0);
                    // A base below the Indefinido enum value compares the raw period rate directly
                    // against the limits, with no conversion.
                    if (basePeriodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessaoMensal = taxaCessao;
                    }
                    else
                    {
                        // Business days between issue and due date set the exponent. Zero days
                        // gives an exponent of 1, which avoids dividing by zero.
                        var quantidadeDias = new DatasNegocio().QuantidadeDiasUteis(dado.DataEmissaoNF, dado.DataVencimento);
                        // Worked example: taxaCessao 10 gives taxaPercentual 110, and fatorTaxa =
                        // 110 / 100 = 1.1.
                        var taxaPercentual = (double)(((taxaCessao / 100) + 1) * 100);
                        var fatorTaxa = taxaPercentual / 100;
                        // Monthly base uses 21 business days, any other base uses 252. Example:
                        // rate 10% over 42 business days on the monthly base gives exponent 0.5.
                        // 1.1^0.5 ≈ 1.0488, so the monthly rate is about 4.88%.
                        var numeroDias = quantidadeDias == 0 ? 1 : basePeriodo == (int)EFatorDeCalculo.Mensal ? (21m / quantidadeDias) : (252m / quantidadeDias);
                        var fatorPeriodo = Math.Pow(fatorTaxa, (double)numeroDias);
                        taxaCessaoMensal = ((decimal)(fatorPeriodo - 1) * 100);
                    }
                    // Both bounds are inclusive. Null bounds become 0, so an enabled rule with no
                    // maximum rejects every positive rate.
                    var taxaMin = excecao.ElegibilidadeTaxaCessaoMinima.GetValueOrDefault(0);
                    var taxaMax = excecao.ElegibilidadeTaxaCessaoMaxima.GetValueOrDefault(0);
                    validacao += (taxaMin <= taxaCessaoMensal && taxaCessaoMensal <= taxaMax) ? "" : "Taxa Cessão;";
                }
                if (excecao.HabilitarElegibilidadeValorNominalMaximo)
                {
                    // Nominal limits compare ValorNominalSacado, while the acquisition limits
                    // below compare ValorPresenteTitulo. Values equal to a limit pass.
                    var excecaoValor = excecao.ElegibilidadeValorNominalMaximo.GetValueOrDefault(0);
                    var valorRemessa = dado.ValorNominalSacado;
                    validacao += valorRemessa > excecaoValor ? "Valor Nominal Máximo;" : "";
                }
                if (excecao.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var excecaoValor = excecao.ElegibilidadeValorNominalMinimo.GetValueOrDefault(0);
                    var valorRemessa = dado.ValorNominalSacado;
                    validacao += valorRemessa < excecaoValor ? "Valor Nominal Mínimo;" : "";
                }
                if (excecao.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var excecaoValor = excecao.ElegibilidadeValorAquisicaoMaximo.GetValueOrDefault(0);
                    var valorRemessa = dado.ValorPresenteTitulo;
                    validacao += valorRemessa > excecaoValor ? "Valor Aquisição Máximo;" : "";
                }
                if (excecao.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var excecaoValor = excecao.ElegibilidadeValorAquisicaoMinimo.GetValueOrDefault(0);
                    var valorRemessa = dado.ValorPresenteTitulo;
                    validacao += valorRemessa < excecaoValor ? "Valor Aquisição Mínimo;" : "";
                }
				// Here the cedente document is only Trimmed before LimparCnpj, while the sacado
				// document uses TrimCompleto. The result must be a valid CPF or CNPJ, and the
				// reason embeds the cleaned value.
				var valorCedenteImportado = dado.NumeroInscricaoCedente.Trim().LimparCnpj();
				if (!Atlas.Rec.Utils.Utils.ValidadorCPF.ValidarCPF(valorCedenteImportado) && !Atlas.Rec.Utils.Utils.ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                {
					validacao += $"Cedente CPF/CNPJ {valorCedenteImportado} inválido;";
				}
                if (excecao.HabilitarElegibilidadeCadastroCedente)
                {
				    // Membership is tested against the CpfCnpj of the cedentes loaded at the
				    // start. That list is filled only under this same flag.
				    validacao += cedentes.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";

                    if (excecao.HabilitarElegibilidadeLimiteCreditoVN || excecao.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        // The credit limit check needs a matching cedente with a positive
                        // LimiteCredito. Otherwise it is skipped silently, even when the title
                        // failed the registry check above.
                        var cedente = cedentes.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        if (cedente?.LimiteCredito != null && cedente?.LimiteCredito > 0)
                        {
                            // When both limit flags are on, the nominal value (VN) wins. The same
                            // flag tells BuscarEstoque which value to sum. Example: limit 1000,
                            // stock 900, title 150 gives 1050 > 1000, so the title is rejected
                            // with the VN reason.
                            var fatorLimite = excecao.HabilitarElegibilidadeLimiteCreditoVN;
                            var valorTitulo = fatorLimite ? dado.ValorNominalSacado : dado.ValorPresenteTitulo;
                            var estoqueCedente = BuscarEstoque(idCarteira, valorCedenteImportado, fatorLimite);
                            validacao += valorTitulo + estoqueCedente > cedente?.LimiteCredito ? (fatorLimite ? "Limite Crédito VN;" : "Limite Crédito VPA;") : "";
                        }
                    }
                }
                // This normalized sacado document is reused for the validity check, the registry
                // lookup and the earlier movement query.
                var documentoSacado = dado.NumeroInscricao.TrimCompleto().LimparCnpj();
                if (!Atlas.Rec.Utils.Utils.ValidadorCPF.ValidarCPF(documentoSacado) && !Atlas.Rec.Utils.Utils.ValidadorCNPJ.ValidarCNPJ(documentoSacado))
                {
					validacao += $"Sacado CPF/CNPJ {documentoSacado} inválido;";
				}
                if (excecao.HabilitarElegibilidadeCadastroSacado)
                {
                    validacao += sacados.Contains(documentoSacado) ? "" : "Cadastro Sacado;";
                }

                // The duplicate check applies only to occurrence code "01". Two lookups run:
                // remittances of the same portfolio and acquisition date, and earlier movements
                // for the same sacado. A non-empty text from the second is embedded in the reason.
                if (excecao.HabilitarElegibilidadeNumeroDocumento && dado.IdOcorrencia == "01")
                {
                    var titulosJaExistentesNorrevia = new ImportacaoNegocio().ConsultaExisteDocumentoRemessaNorrevia(dado.NumeroTItulo, idCarteira, dataAquisicao);
                    validacao += titulosJaExistentesNorrevia ? $"Número Documento Duplicado - Data Compra: {dataAquisicao.ToString("dd/MM/yy")}; " : "";

                    var movAnterior = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(dado.NumeroTItulo, idCarteira, documentoSacado);
                    validacao += movAnterior == "" ? "" : $"Número Documento Duplicado - {movAnterior}; ";
                }
                // Every title gets both fields written, so results from an earlier run are
                // overwritten.
                dado.MotivosElegibilidade = validacao;
                dado.StatusElegibilidade = string.IsNullOrEmpty(validacao) ? "Aceito" : "Rejeitado";
            }
            return dados;
        }
        #endregion
        #endregion

        #region RETORNO ARQUIVOS
        #region NORREVIA

        /// <summary>
        /// Returns an empty header object when there is no layout, no configuration, or the
        /// configuration says the file has no header. Callers therefore never get null.
        /// </summary>
        public ArquivoHeaderRetornoNorrevia GerarHeaderRetornoNorrevia(string header, string tipoLayout)
        {
            if (_layoutArquivo == null)
                return new ArquivoHeaderRetornoNorrevia();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderRetornoNorrevia();
            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderRetornoNorrevia();

            // Tipo is compared in upper case, so stored values in any letter case match "HEADER".
            var layoutsHeader = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (layoutsHeader == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");
            var arquivoEsperado = new ArquivoHeaderRetornoNorrevia();
            // Only the one accepted identifier triggers parsing. Any other tipoLayout returns the
            // empty object with no error.
            switch (tipoLayout)
            {
                case "7838602b-ca50-413e-ad37-5b5016f00b9e":
                    // The parser is built from the first header row's GuidConfigLayout. With no
                    // header rows this passes null, and the whole row list still goes to the parse
                    // call.
                    var guidHeaderTalnetraRetorno = layoutsHeader.FirstOrDefault()?.GuidConfigLayout.ToString();
                    new LayoutsRecNegocio(guidHeaderTalnetraRetorno).TalnetraRetornoHeader(header, arquivoEsperado, layoutsHeader);
                    break;
            }

            return arquivoEsperado;
        }

        /// <summary>
        /// Parses each detail line with the configured layout. Lines under an unrecognised
        /// tipoLayout are dropped, which gives an empty list.
        /// </summary>
        public List<ArquivoRetornoNorrevia> GerarDetalheRetornoNorrevia(IEnumerable<string> linhas, string tipoLayout)
        {
            // Unlike the header method, this one does not check the Header flag. Only a missing
            // layout or configuration gives an empty list.
            if (_layoutArquivo == null)
                return new List<ArquivoRetornoNorrevia>();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRetornoNorrevia>();

            var layoutsDetail = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layoutsDetail == null) throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var guidDetailTalnetraRetorno = layoutsDetail.FirstOrDefault()?.GuidConfigLayout.ToString();
            // One parser instance is created before the loop and shared by every line, keyed on
            // the first detail row's GuidConfigLayout.
            var layoutNegocio = new LayoutsRecNegocio(guidDetailTalnetraRetorno);
            var lstRetornoNorrevia = new List<ArquivoRetornoNorrevia>();
            foreach (var detail in linhas)
            {
                // A fresh record is filled for each line, so the output keeps input order with one
                // entry per parsed line.
                var arquivoEsperado = new ArquivoRetornoNorrevia();
                switch (tipoLayout)
                {
                    case "7838602b-ca50-413e-ad37-5b5016f00b9e":
                        layoutNegocio.TalnetraRetornoDetalhe(detail, arquivoEsperado, layoutsDetail);
                        lstRetornoNorrevia.Add(arquivoEsperado);
                        break;
                }
            }
            return lstRetornoNorrevia;
        }
        #endregion
        #endregion

        #region BAIXA ARQUIVOS
        #region BAIXA ELNODOR

        /// <summary>
        /// Follows the same guard order as the return header: no layout, no configuration, or no
        /// header flag gives an empty object. Otherwise the header line is parsed only for the
        /// accepted write-off identifier.
        /// </summary>
        public ArquivoHeaderBaixaNorrevia GerarHeaderBaixaElnodor(string header, string tipoLayout)
        {

            if (_layoutArquivo == null)
                return new ArquivoHeaderBaixaNorrevia();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderBaixaNorrevia();
            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderBaixaNorrevia();

            var layoutsHeader = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (layoutsHeader == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");
            var arquivoEsperado = new ArquivoHeaderBaixaNorrevia();
            switch (tipoLayout)
            {
                case "655d87ac-a9dc-48a3-b836-1ef526666d8b":
                    var guidHeaderTalnetraRetorno = layoutsHeader.FirstOrDefault()?.GuidConfigLayout.ToString();
                    // The Elnodor write-off header parser fills arquivoEsperado in place, and the
                    // method returns that object.
                    new LayoutsRecNegocio(guidHeaderTalnetraRetorno).ElnodorBaixaHeader(header, arquivoEsperado, layoutsHeader);
                    break;
            }

            return arquivoEsperado;
        }

        /// <summary>
        /// Write-off detail lines are parsed one by one with a shared parser. A tipoLayout other
        /// than the accepted identifier gives an empty list.
        /// </summary>
        public List<ArquivoBaixaNorrevia> GerarDetalheBaixaElnodor(IEnumerable<string> linhas, string tipoLayout)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoBaixaNorrevia>();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoBaixaNorrevia>();

            var layoutsDetail = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layoutsDetail == null) throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var guidDetailTalnetraRetorno = layoutsDetail.FirstOrDefault()?.GuidConfigLayout.ToString();
            var layoutNegocio = new LayoutsRecNegocio(guidDetailTalnetraRetorno);
            var lstRetornoNorreviaBaixa = new List<ArquivoBaixaNorrevia>();
            // The tipoLayout switch runs inside the loop, so with a non-matching identifier each
            // line is read and then skipped.
            foreach (var detail in linhas)
            {
                var arquivoEsperado = new ArquivoBaixaNorrevia();
                switch (tipoLayout)
                {
                    case "655d87ac-a9dc-48a3-b836-1ef526666d8b":
                        layoutNegocio.ElnodorBaixaDetalhe(detail, arquivoEsperado, layoutsDetail);
                        lstRetornoNorreviaBaixa.Add(arquivoEsperado);
                        break;
                }
            }
            return lstRetornoNorreviaBaixa;
        }
        #endregion

        #region BAIXA BANCO BRASIL

        /// <summary>
        /// Banco do Brasil write-off header: returns an empty object unless a layout with a
        /// configuration and the header flag is present. It fills the object only for its accepted
        /// identifier.
        /// </summary>
        public ArquivoHeaderBaixaBancoBrasil GerarHeaderBaixaBancoBrasil(string header, string tipoLayout)
        {

            if (_layoutArquivo == null)
                return new ArquivoHeaderBaixaBancoBrasil();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderBaixaBancoBrasil();
            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderBaixaBancoBrasil();

            var layoutsHeader = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (layoutsHeader == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");
            var arquivoEsperado = new ArquivoHeaderBaixaBancoBrasil();
            switch (tipoLayout)
            {
                case "5e869a89-f161-4281-a161-36e485c70002":
                    var guidHeaderTalnetraRetorno = layoutsHeader.FirstOrDefault()?.GuidConfigLayout.ToString();
                    // The parser is built from the first header row's configuration GUID, then
                    // given the raw header line and all header rows.
                    new LayoutsRecNegocio(guidHeaderTalnetraRetorno).BaixaBancoBrasilHeader(header, arquivoEsperado, layoutsHeader);
                    break;
            }

            return arquivoEsperado;
        }

        /// <summary>
        /// Detail lines are parsed only when tipoLayout matches. Otherwise the list is empty.
        /// </summary>
        public List<ArquivoBaixaBancoBrasil> GerarBaixaBancoBrasil(IEnumerable<string> linhas, string tipoLayout)
        {
            // The detail path does not check the Header flag. Header and detail parsing can
            // therefore be called independently of each other.
            if (_layoutArquivo == null)
                return new List<ArquivoBaixaBancoBrasil>();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoBaixaBancoBrasil>();

            var layoutsDetail = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layoutsDetail == null) throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var guidDetailTalnetraRetorno = layoutsDetail.FirstOrDefault()?.GuidConfigLayout.ToString();
            var layoutNegocio = new LayoutsRecNegocio(guidDetailTalnetraRetorno);
            var lstRetornoNorreviaBaixa = new List<ArquivoBaixaBancoBrasil>();
            foreach (var detail in linhas)
            {
                var arquivoEsperado = new ArquivoBaixaBancoBrasil();
                switch (tipoLayout)
                {
                    case "5e869a89-f161-4281-a161-36e485c70002":
                        // Each line gets its own record, filled in place by the shared parser
                        // before it is added.
                        layoutNegocio.BaixaBancoBrasilDetalhes(detail, arquivoEsperado, layoutsDetail);
                        lstRetornoNorreviaBaixa.Add(arquivoEsperado);
                        break;
                }
            }
            return lstRetornoNorreviaBaixa;
        }
        #endregion

        #region BAIXA ITAU

        /// <summary>
        /// Itaú write-off header: same guard sequence and same single-identifier switch as the
        /// other header methods, with a parser specific to this bank.
        /// </summary>
        public ArquivoHeaderBaixaItau GerarHeaderBaixaItau(string header, string tipoLayout)
        {

            if (_layoutArquivo == null)
                return new ArquivoHeaderBaixaItau();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderBaixaItau();
            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderBaixaItau();

            var layoutsHeader = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (layoutsHeader == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");
            var arquivoEsperado = new ArquivoHeaderBaixaItau();
            switch (tipoLayout)
            {
                case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6":
                    var guidHeaderTalnetraRetorno = layoutsHeader.FirstOrDefault()?.GuidConfigLayout.ToString();
                    new LayoutsRecNegocio(guidHeaderTalnetraRetorno).BaixaItauHeader(header, arquivoEsperado, layoutsHeader);
                    break;
            }

            return arquivoEsperado;
        }

        /// <summary>
        /// Parses Itaú write-off detail lines. The output has one record per input line when
        /// tipoLayout matches, and is empty otherwise.
        /// </summary>
        public List<ArquivoBaixaItau> GerarBaixaItau(IEnumerable<string> linhas, string tipoLayout)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoBaixaItau>();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoBaixaItau>();

            // Row selection uses the same upper-case comparison, so the configured rows must carry
            // Tipo "DETAIL" in some letter case.
            var layoutsDetail = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
            if (layoutsDetail == null) throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            var guidDetailTalnetraRetorno = layoutsDetail.FirstOrDefault()?.GuidConfigLayout.ToString();
            var layoutNegocio = new LayoutsRecNegocio(guidDetailTalnetraRetorno);
            var lstRetornoNorreviaBaixa = new List<ArquivoBaixaItau>();
            foreach (var detail in linhas)
            {
                var arquivoEsperado = new ArquivoBaixaItau();
                switch (tipoLayout)
                {
                    case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6":
                        // The parser writes into arquivoEsperado, and the record is added even if
                        // the parser leaves some fields unset.
                        layoutNegocio.BaixaItauDetalhes(detail, arquivoEsperado, layoutsDetail);
                        lstRetornoNorreviaBaixa.Add(arquivoEsperado);
                        break;
                }
            }
            return lstRetornoNorreviaBaixa;
        }
        #endregion
        #endregion

        #region REMESSA SELVEREN ELNODOR

        /// <summary>
        /// Parses the Selveren remittance header line into a typed object. It returns an empty
        /// object when the layout, its configuration or the header flag is missing, or when
        /// tipoLayout is not the accepted identifier.
        /// </summary>
        public ArquivoHeaderRemessaSelveren GerarHeaderRemessaSelveren(string header, string tipoLayout)
        {

            if (_layoutArquivo == null)
                return new ArquivoHeaderRemessaSelveren();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderRemessaSelveren();
            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderRemessaSelveren();

            var layoutsHeader = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
            if (layoutsHeader == null) throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");
            var arquivoEsperado = new ArquivoHeaderRemessaSelveren();
            switch (tipoLayout)
            {
                case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                    // As in the other header methods, the parser is keyed on the first header
                    // row's GuidConfigLayout, which is null if no header rows are configured.
                    var guidHeaderSelverenRetorno = layoutsHeader.FirstOrDefault()?.GuidConfigLayout.ToString();
                    new LayoutsRecNegocio(guidHeaderSelverenRetorno).SelverenRemessaHeader(header, arquivoEsperado, layoutsHeader);
                    break;
            }

            return arquivoEsperado;
        }
        #endregion
    }
}
