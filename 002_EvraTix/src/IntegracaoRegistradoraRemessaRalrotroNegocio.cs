/*
 * Sends the detail records of one imported CNAB remittance header to a receivables registry: CERC
 * or Grafeno, as set on the portfolio. Integracao picks the registry. On the CERC path, CCB
 * records are grouped by participant control number, one contract per request, and duplicata
 * records go as one batch per control number. On the Grafeno path, all duplicatas of the header go
 * in one request, and the per-asset results are then fetched by batch id. Each path writes the
 * registry's ids back onto the detail rows and logs every request and response. The header's
 * status is recalculated before and after sending, and the Grafeno path marks it as an error on
 * any failure.
 */
using AtlasRec.Negocio.Helpers;
using Atlas.Rec.ExternalServices.CERC;
using Atlas.Rec.ExternalServices.CERC.Duplicatas;
using Atlas.Rec.ExternalServices.Grafeno;
using Atlas.Rec.Utils.Enums;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using ALROREN.Model.IntegracaoCerc;
using ALROREN.Model.IntegracaoCerc.Duplicatas.RegistroEmLote;
using ALROREN.Model.Sacado;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ALROREN.Model.API.Integracao.Grafeno.Requests.Duplicatas;

namespace EvraTix
{
    /// <summary>
    /// Holds no per-instance state beyond the two species lists, so an instance can be reused. The
    /// Grafeno batch id is kept in a thread-static field shared by all instances on a thread.
    /// </summary>
    public class IntegracaoRegistradoraRemessaRalrotroNegocio
    {
        /// <summary>
        /// Matched against EspecieTitulo exactly as imported, with no case change, so only these
        /// spellings route a record to the CCB contract path.
        /// </summary>
        private readonly List<string> _valoresCcb = new List<string> { "41", "70", "71", "CCB", "CCB PRE FIXADO", "CCB PRE DIGITAL" };
        /// <summary>
        /// Matched against EspecieTitulo after ToUpper, so "duplicata" and "Duplicata" both match.
        /// None of these values is in the CCB list, so no record is sent down both paths.
        /// </summary>
        private readonly List<string> _valoresDuplicatas = new List<string> { "01", "14", "11", "07", "73", "25", "97", "DUPLICATA", "DUPLICATAS" };
        #region Controle remessa
        /// <summary>
        /// Returns an empty string whenever it completes. Every failure, whether a missing header,
        /// a registry rejection or a validation message, comes back as an exception, so callers
        /// must catch rather than inspect the result.
        /// </summary>
        public string Integracao(int idHeader, string usuarioIntegracao, int idCarteira)
        {
            var registradora = ObterRegistradoraByCarteira(idCarteira);

            switch (registradora)
            {
                case Registradora.Cerc:
                    {
                        EnviarIntegracaoCerc(idHeader, usuarioIntegracao, idCarteira);
                        break;
                    }
                case Registradora.Grafeno:
                    {
                        EnviarIntegracaoGrafeno(idHeader, usuarioIntegracao);
                        break;
                    }
                default:
                    {
                        // Reached when the portfolio's registry parses to a Registradora value
                        // that has neither a CERC nor a Grafeno branch.
                        throw new ArgumentOutOfRangeException("registradora", registradora, null);
                    }
            }
            // The registry ids and statuses are persisted by the branches themselves, so nothing
            // is returned here.
            return string.Empty;
        }
        #endregion

        #region Funções

        /// <summary>
        /// Goes through ToString and Enum.Parse, so the portfolio may store either the enum name or
        /// its numeric text. A name that matches no member makes Enum.Parse throw ArgumentException
        /// before any dispatch.
        /// </summary>
        private static Registradora ObterRegistradoraByCarteira(int idCarteira)
        {
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            return (Registradora)Enum.Parse(typeof(Registradora), carteira.Registradora.ToString());
        }

        #endregion

        #region CERC

        /// <summary>
        /// Order matters. The header and details must exist, the header status is refreshed, CCBs
        /// are sent, then duplicatas, then the status is refreshed again. A throw from the CCB step
        /// leaves the duplicatas unsent and the header showing only what the first refresh
        /// computed.
        /// </summary>
        private void EnviarIntegracaoCerc(int idHeader, string usuarioIntegracao, int idCarteira)
        {
            #region Busca dados
            var dadosHeader = new ImportacaoNegocio().GetHeaderRemessaRalrotroById(idHeader);
            if (dadosHeader == null) throw new Exception("Não encontrado dados para o header solicitado.");

            var dadosOperacoes = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(idHeader);
            if (dadosOperacoes == null || !dadosOperacoes.Any()) throw new Exception("Não encontrado dados dos detalhes, para o header solicitado.");

            // The portfolio is read again from the header's own IdCarteira. Its CNPJ, registry key
            // and BasePeriodo drive the payloads below.
            var dadosCarteira = new CarteiraNegocio().GetCarteiraById(dadosHeader.IdCarteira);
            var dadosParametros = new DadosParametrosNegocio().ListarPrimeiro();
            #endregion



            // Stamps date, user and a status computed from which details already carry a registry
            // return, before anything is sent. A record left from an earlier run can therefore
            // already count as processed.
            AtualizarIntegracao(idHeader, usuarioIntegracao);

            // Records whose species matches neither list are not sent at all, and they keep the
            // header at partial or pending status in the final refresh.
            var dadosCcbs = dadosOperacoes.Where(x => _valoresCcb.Contains(x.EspecieTitulo)).ToList();
            if (dadosCcbs != null && dadosCcbs.Any())
                EnviarIntegracaoCercCcb(dadosCcbs, dadosHeader, idHeader, usuarioIntegracao, dadosCarteira, dadosParametros);

            // ToUpper is called directly on EspecieTitulo, so this filter needs a non-null species
            // on every detail.
            var dadosDuplicatas = dadosOperacoes.Where(x => _valoresDuplicatas.Contains(x.EspecieTitulo.ToUpper())).ToList();
            if (dadosDuplicatas != null && dadosDuplicatas.Any())
                EnviarIntegracaoCercDuplicatas(dadosDuplicatas, dadosHeader, idHeader, usuarioIntegracao, dadosCarteira, dadosParametros);

            // Recomputes the status now that the send methods have written registry returns onto
            // the details. If every detail has one, the header becomes Concluido.
            AtualizarIntegracao(idHeader, usuarioIntegracao);
        }

        /// <summary>
        /// Builds and sends one CERC credit-contract request per distinct
        /// NumeroControleParticipante. Each record with that number becomes one installment.
        /// Contracts are sent one after another. The first rejection throws, so contracts already
        /// sent keep their registry ids and the rest are not attempted.
        /// </summary>
        private void EnviarIntegracaoCercCcb(IEnumerable<ArquivoRemessaRalrotro> dadosOperacoes, ArquivoHeaderRemessaRalrotro dadosHeader, int idHeader, string usuarioIntegracao, CarteiraModel dadosCarteira, DadosParametros dadosParametros)
        {
            // One-based contract counter, appended to the contract number inside the standardized
            // identifier so that identifiers built in the same call differ.
            int controle = 1;
            var operacoes = dadosOperacoes.Select(x => x.NumeroControleParticipante).Distinct();
            foreach (var contrato in operacoes)
            {
                // A deferred query over the input. Every operacao.FirstOrDefault() below reads the
                // first installment of this contract, and that installment supplies the debtor,
                // cedente, species and rate data for the whole contract.
                var operacao = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato);
                var requestData = new RegistroRequestCercDto
                {
                    Agentes =
                    {
                        OriginadorCnpj = dadosHeader.CodigoOriginador.LimparCnpj(),
                        DetentorCarteira = dadosCarteira.ChaveRegistradora,
                        DetentorCnpj = dadosCarteira.Cnpj.LimparCnpj(),
                        CnpjAgenteRegistro = dadosParametros.Cnpj.LimparCnpj()
                    }
                };

                // 1 marks a CPF (inscription type "01") and 2 a CNPJ for any other value. The same
                // digit is used for the debtor, for the beneficiary and inside the identifier.
                var tipoCpfCnpj = operacao.FirstOrDefault().IdTipoInscricaoSacado == "01" ? 1 : 2;
                string cpfSacadoImportado = tipoCpfCnpj == 1 ? operacao.FirstOrDefault().NumeroInscricaoSacado?.LimparCPF() : operacao.FirstOrDefault().NumeroInscricaoSacado?.LimparCnpj(); //importado
                // Imported CPFs can arrive zero-padded to a CNPJ width, so only the last 11 digits
                // are kept. For example, "00012345678901" becomes "12345678901".
                cpfSacadoImportado = tipoCpfCnpj == 1 && cpfSacadoImportado.Length > 11 ? cpfSacadoImportado.Substring(cpfSacadoImportado.Length - 11) : cpfSacadoImportado;
                
                // Loads the whole debtor registry for each contract and matches on digits only. No
                // match leaves the registry-backed fields (CEP fallback, email, bank account)
                // empty.
                var cadastroSacado = new SacadoNegocio().ConsultaTodos().FirstOrDefault(a => a.CpfCnpj.LimparCnpj() == cpfSacadoImportado.Trim());
                ContaBancariaSacadoModel sacadoContaBancaria = null;
                if (cadastroSacado != null)
                {
                    var contasBancariasCadastro = new SacadoNegocio().ConsultaContasPorIdSacado(cadastroSacado.Id.ToString());
                    if (contasBancariasCadastro.Any())
                    {
                        // Only the account flagged as main is used. If the debtor has accounts but
                        // none is main, the bank fields stay empty, as when there are no accounts.
                        sacadoContaBancaria = contasBancariasCadastro.FirstOrDefault(x => x.ContaPrincipal);
                    }
                }

                // The cedente document is the tail of the Cedente text field: the last 14
                // characters when the type is "PESSOA JURÍDICA" or "02", otherwise the last 11.
                var cpfCnpjCedente = operacao.FirstOrDefault().TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || operacao.FirstOrDefault().TipoPessoaCedente.Trim() == "02" ? operacao.FirstOrDefault().Cedente.Substring(operacao.FirstOrDefault().Cedente.Length - 14, 14).LimparCnpj() : operacao.FirstOrDefault().Cedente.Substring(operacao.FirstOrDefault().Cedente.Length - 11, 11).LimparCnpj(); //importado
                // Compares the untrimmed value with "01" only, so "PESSOA JURÍDICA", "02" or any
                // other text all give 2 here.
                var tipoCpfCnpjEmissor = operacao.FirstOrDefault().TipoPessoaCedente == "01" ? 1 : 2;

                // The issuer's CEP and email come from the debtor registry, looked up by the
                // cedente's document, not from the cedente registry.
                var cadastroEmissor = new SacadoNegocio().ConsultaTodos().FirstOrDefault(a => a.CpfCnpj.LimparCnpj() == cpfCnpjCedente.Trim());

                #region Carteira

                requestData.Agentes.Devedores = new List<Devedor>
                {
                    new Devedor
                    {
                        Id = null,
                        DevedorTipoPessoa = tipoCpfCnpj,
                        DevedorNumeroDocumento = cpfSacadoImportado,
                        DevedorNomeRazaoSocial = operacao.FirstOrDefault()?.NomeSacado?.Trim(),
                        DevedorCep = operacao.FirstOrDefault().CEP?.LimparCep() ?? cadastroSacado?.Cep?.LimparCep(),
                        DevedorNumeroCelular = string.Empty,
                        DevedorEmail = cadastroSacado?.Email ?? string.Empty,
                        DevedorStatus = true
                    }
                };

                requestData.Agentes.Garantidores = null;
                requestData.Agentes.BeneficiarioTipoPessoa = tipoCpfCnpj;
                requestData.Agentes.BeneficiarioNumeroDocumento = cpfSacadoImportado;
                // Without a main bank account the credit fields are sent as empty strings rather
                // than left null.
                if (sacadoContaBancaria == null)
                {
                    requestData.Agentes.BeneficiarioBancoCredito = "";
                    requestData.Agentes.BeneficiarioAgenciaCredito = "";
                    requestData.Agentes.BeneficiarioContaCorrenteCredito = "";
                }
                else
                {
                    requestData.Agentes.BeneficiarioBancoCredito = sacadoContaBancaria.Banco ?? string.Empty;
                    requestData.Agentes.BeneficiarioAgenciaCredito = sacadoContaBancaria.Agencia ?? string.Empty;
                    requestData.Agentes.BeneficiarioContaCorrenteCredito = sacadoContaBancaria.NumeroConta ?? string.Empty;
                }

                requestData.Agentes.TipoPessoaEmissor = tipoCpfCnpjEmissor;
                // The issuer document is the portfolio CNPJ, while its person type came from the
                // cedente record above.
                requestData.Agentes.NumeroDocumentoEmissor = dadosCarteira.Cnpj.LimparCnpj();
                requestData.Agentes.CepBeneficiario = cadastroEmissor?.Cep?.LimparCep() ?? string.Empty;
                requestData.Agentes.CelularBeneficiario = string.Empty;
                requestData.Agentes.EmailBeneficiario = cadastroEmissor?.Email ?? string.Empty;
                // The single creditor is always the portfolio, typed as a legal entity (2).
                requestData.Agentes.Credores = new List<Credor>
                {
                    new Credor
                    {
                        Id = null,
                        CredorTipoPessoa = 2,
                        CredorNumeroDocumento = dadosCarteira.Cnpj.LimparCnpj(),
                        CredorStatus = true,
                        Endossatario = null,
                        DataEndosso = null
                    }
                };

                #endregion

                #region Contrato operação de crédito

                // Whole-term rate from the first installment's face value over its present value.
                // For example, 1100 / 1000 gives (1.1 − 1) × 100 = 10. A present value of zero
                // gives 0 instead of a division.
                var percentualTaxa = operacao.FirstOrDefault().ValorPresenteParcela == 0 ? 0 : ((operacao.FirstOrDefault().ValorTitulo / operacao.FirstOrDefault().ValorPresenteParcela - 1) * 100);
                decimal taxaMensalJurosCompostos = 0;
                // A null BasePeriodo counts as 0. Values 0 and 1 send the whole-term rate
                // unchanged, 3 converts it to a 21-business-day month, and any other value from 2
                // up converts it to a 252-business-day year.
                var basePeriodo = dadosCarteira.BasePeriodo ?? 0;
                if (basePeriodo < 2)
                {
                    taxaMensalJurosCompostos = percentualTaxa;
                }
                else
                {
                    // Counted from the first installment's issue date to the latest due date among
                    // all installments of the contract.
                    decimal dias = new DatasNegocio().QuantidadeDiasUteis(operacao.FirstOrDefault().DataEmissaoTitulo, operacao.Max(x => x.DataVencimentoTitulo));
                    // valorPercentualTaxa is (rate/100 + 1) * 100. For a 10% rate that is 110, and
                    // faoTaxa is then 110/100 = 1.1, the growth factor.
                    double valorPercentualTaxa = (double)((percentualTaxa / 100) + 1) * 100;
                    double faoTaxa = (valorPercentualTaxa / 100);
                    // When the issue date and the latest due date have no business days between
                    // them, the whole-term rate is kept.
                    decimal fatorPotencial = dias == 0 ? 1 : (basePeriodo == 3) ? 21 / dias : 252 / dias;
                    // Compounds the factor over the period. For 10% over 42 business days with
                    // base 3, 1.1^(21/42) ≈ 1.0488, which is sent as 4.88 after the rounding
                    // below. With base 2 over 126 days, 1.1^2 = 1.21, which is sent as 21.
                    double valorFinal = Math.Pow(faoTaxa, (double)fatorPotencial);
                    taxaMensalJurosCompostos = (decimal)(valorFinal - 1) * 100;
                }

                var especieOperacao = operacao.FirstOrDefault().ModalidadeOperacao;
                // The first 8 digits of the portfolio CNPJ, its root.
                var cpfOriginador = dadosCarteira.Cnpj.LimparCnpj().Substring(0, 8);
                // A CPF is zero-padded to 11 digits, and a CNPJ contributes only its first 8
                // digits.
                var cpfSacado = tipoCpfCnpj == 1 ? cpfSacadoImportado.PadLeft(11, '0') : cpfSacadoImportado.Substring(0, 8);
                // The trimmed contract number and the counter are left-padded with zeros to 20
                // characters and cut to the first 20. "ABC123" with counter 2 becomes
                // "0000000000000ABC1232". A contract longer than 19 characters loses the trailing
                // counter digits.
                var numeroContrato = $"{contrato.TrimCompleto()}{controle}".PadLeft(20, '0').Substring(0, 20);
                string identificadorPadronizado = $"{cpfOriginador}{especieOperacao}{tipoCpfCnpj}{cpfSacado}{numeroContrato}";
                // Total, net and financed values are all the sum of ValorTitulo over the
                // contract's installments, and the installment count is the record count. The rate
                // is rounded to 2 decimals here.
                requestData.ContratoValores = new ALROREN.Model.IntegracaoCerc.ContratoValores
                {
                    TipoAtivo = "CCB", //Fixo
                    IdentificacaoPadronizadaOperacaoCredito = identificadorPadronizado,
                    CodigoModalidadeOperacaoCredito = 3,
                    CodigoSub = 1,
                    CodigoContratoOperacaoCredito = contrato.TrimCompleto(),
                    DataRegistro = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    DataTransacao = dadosHeader.DataGravacaoArquivo.ToString("yyyy-MM-dd"),
                    DataContratoSistemaIF = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    ValorTotalCredito = operacao.Sum(x => x.ValorTitulo),
                    ValorLiquidoCredito = operacao.Sum(x => x.ValorTitulo),
                    Indexacao = "1",
                    TaxaJurosOperacao = Math.Round(taxaMensalJurosCompostos, 2),
                    QuantidadeParcelaContratada = operacao.Count(),
                    ReferenciaExterna = $"REC{dadosHeader.Id}",
                    ValorFinanciadoContrato = operacao.Sum(x => x.ValorTitulo),
                    CodigoContratoScr = null,
                    PercentualIndexador = 0,
                    CodigoMoeda = "R$",
                    NaturezaOperacao = null,
                };

                #region Garantias

                requestData.Garantias = null;

                #endregion

                #region Parcelas

                // Installments are numbered from 1 within each contract, in the order the detail
                // records were listed.
                requestData.Parcelas = new List<Parcela>();
                int controleParcelas = 1;
                foreach (ArquivoRemessaRalrotro detOperacao in operacao)
                {
                    // The control code "REC{header}_{detail}_{n}" must keep the detail Id as the
                    // second underscore-separated part, because the response handler splits on '_'
                    // and takes index 1 to find the row to update.
                    var parcela = new Parcela
                    {
                        CodigoControleParcelaContratoIf = $"REC{dadosHeader.Id}_{detOperacao.Id}_{controleParcelas}",
                        DataVencimentoParcela = detOperacao.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                        ValorParcela = detOperacao.ValorTitulo,
                        ValorPrincipalParcela = detOperacao.ValorTitulo,
                        NumeroParcela = controleParcelas
                    };

                    requestData.Parcelas.Add(parcela);
                    controleParcelas++;
                }

                #endregion

                requestData.Status = "1";
                requestData.Aditivo = null;

                // Incremented once per contract, before the send. A contract that fails still
                // consumes its counter value.
                controle++;

                #endregion

                // The full request is logged before sending, so a rejected contract can be
                // inspected from the log.
                GravarLogIntegracao(idHeader, $"Enviando dados registradora, contrato:{contrato.TrimCompleto()}", JsonConvert.SerializeObject(requestData, Formatting.Indented));

                var resultBatch = EnviarIntegracaoCerc(requestData);

                // Any status other than the success-created one is read as a CERC error body. The
                // Detalhe of each error is joined into the exception message, and the remaining
                // contracts are skipped.
                if (!resultBatch.IsSuccessCreated)
                {
                    GravarLogIntegracao(idHeader, "Retorno dados registradora, com erro", resultBatch.Content);
                    var retornoErro = JsonConvert.DeserializeObject<RegistroResponseErroCercDto>(resultBatch.Content);
                    var msgErro = "Msg CERC: ";
                    foreach (var erro in retornoErro.Erros)
                    {
                        msgErro += $"{erro.Detalhe}, ";
                    }
                    throw new Exception(msgErro);
                }

                // Every detail row of this contract receives the same registry id. Each
                // installment is then updated separately with "IdParcela_Status".
                RegistroResponseCercDto responseBatch = JsonConvert.DeserializeObject<RegistroResponseCercDto>(resultBatch.Content);

                // These are the same records as operacao. Their ids are joined with commas by
                // AtualizarDetalhes into a single update call.
                var idsAtualizar = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Select(x => x.Id.ToString()).Distinct();
                AtualizarDetalhes(idsAtualizar, responseBatch.Data.IdRegistro.ToString());

                foreach (RegistroResponseCerParcelaDto responseParcela in responseBatch.Data.Parcelas)
                {
                    // Index 1 of the split control code is the detail Id placed there when the
                    // installment was built.
                    var idParcela = responseParcela.CodigoControleParcelaContratoIf.Split(new char[] { '_' })[1];
                    AtualizarDetalhesParcela(idParcela, $"{responseParcela.IdParcela}_{responseParcela.Status}");
                }

                // The success entry stores the request JSON, not the response.
                GravarLogIntegracao(idHeader, "Retorno dados registradora, com sucesso", JsonConvert.SerializeObject(requestData, Formatting.Indented));
            }
        }

        /// <summary>
        /// Serializes with indentation and posts to CERC's contract registration. The raw RetornoWS
        /// is returned so that the caller can check IsSuccessCreated and read the body.
        /// </summary>
        private RetornoWS EnviarIntegracaoCerc(RegistroRequestCercDto dadosEnviar)
        {
            var Inputjson = JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented);

            IntegracaoCercService service = new IntegracaoCercService();

            RetornoWS Outputjson = service.EnviarRegistros(Inputjson);

            return Outputjson;
        }

        /// <summary>
        /// Sends one CERC batch registration per distinct NumeroControleParticipante, with one
        /// registry entry per duplicata. The error handling, the response parsing and the per-row
        /// updates follow the same pattern as the CCB path, so a rejection stops the remaining
        /// batches.
        /// </summary>
        private void EnviarIntegracaoCercDuplicatas(IEnumerable<ArquivoRemessaRalrotro> dadosOperacoes, ArquivoHeaderRemessaRalrotro dadosHeader, int idHeader, string usuarioIntegracao, CarteiraModel dadosCarteira, DadosParametros dadosParametros)
        {
            int controle = 1;
            var operacoes = dadosOperacoes.Select(x => x.NumeroControleParticipante).Distinct();
            foreach (var contrato in operacoes)
            {
                var operacao = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato);
                // The vehicle id is the portfolio's registry key. Both document flags are set on
                // every batch.
                var requestData = new RegistroEmLoteRequestCercDto()
                {
                    Veiculo = new RegistroEmLoteVeiculo { Id = dadosCarteira.ChaveRegistradora },
                    AguardarDocumentos = true,
                    BuscarDocumentos = true,
                    Registros = new List<RegistroEmLoteRegistro>()
                };

                // The latest due date of the batch. It is used as the usage-operation maturity of
                // every entry, while each receivable keeps its own due date.
                var maiorVencimento = operacao.Max(x => x.DataVencimentoTitulo);
                // Same tail-of-Cedente extraction as the CCB path, then formatted as a CNPJ or
                // CPF. One cedente document, from the first record, is applied to the whole batch.
                var cpfCnpj = operacao.FirstOrDefault().TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || operacao.FirstOrDefault().TipoPessoaCedente.Trim() == "02" ? operacao.FirstOrDefault().Cedente.Substring(operacao.FirstOrDefault().Cedente.Length - 14, 14).LimparCnpj().FormatCnpj() : operacao.FirstOrDefault().Cedente.Substring(operacao.FirstOrDefault().Cedente.Length - 11, 11).LimparCnpj().FormatCpf(); //importado
                // The length is checked on the digits only, so a CPF gives "cpf" and a CNPJ
                // gives "cnpj".
                var tipoDocumento = cpfCnpj.LimparCnpj().Length <= 11 ? "cpf" : "cnpj";

                int controleOperacao = 1;
                // The per-entry counter restarts at 1 for each batch. It forms the code and
                // external reference "REC{header}_{detail}_{n}", whose second part is read back as
                // the detail Id.
                foreach (var item in operacao)
                {
                    // Tipo is 1 unless the co-obligation text contains "SEM" (case-sensitive),
                    // then 2. Contains runs directly on Coobrigacao, so that field must be
                    // non-null.
                    var detalheOperacao = new RegistroEmLoteOperacaoDeUso
                    {
                        Codigo = $"REC{dadosHeader.Id}_{item.Id}_{controleOperacao}",
                        Data = dadosHeader.DataGravacaoArquivo.ToString("yyyy-MM-dd"),
                        Tipo = !item.Coobrigacao.Contains("SEM") ? 1 : 2,
                        Valor = item.ValorPresenteParcela,
                        Vencimento = maiorVencimento.ToString("yyyy-MM-dd"),
                        TaxaDeJuros = 0,
                        Estado = string.Empty,
                        Cidade = string.Empty,
                        CorrecaoMonetaria = string.Empty,
                        ClausulaPenal = string.Empty,
                        DividaTotal = 0,
                        DemaisEncargos = string.Empty,
                        InformacaoAdicional = string.Empty,
                        Envolvidos = new RegistroEmLoteEnvolvidos
                        {
                            Cedente = new RegistroEmLoteCedente
                            {
                                Documento = new RegistroEmLoteDocumento
                                {
                                    Identificador = new RegistroEmLoteIdentificador
                                    {
                                        Numero = cpfCnpj
                                    },
                                    Tipo = tipoDocumento
                                }
                            }
                        },
                        Modalidade = item.ModalidadeOperacao
                    };

                    // Receivables are sent as service duplicatas backed by an "nfs" fiscal
                    // document keyed by ChaveNota, and valued at the present value of the
                    // installment, not its face value.
                    var detalheRegistro = new RegistroEmLoteRegistro
                    {
                        Recebivel = new RegistroEmLoteRecebivel
                        {
                            Tipo = "duplicata_servico",
                            Identificador = new RegistroEmLoteIdentificador
                            {
                                Numero = item.NumeroDocumento
                            },
                            Vencimento = item.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                            Valor = item.ValorPresenteParcela,
                            DocumentoFiscal = new RegistroEmLoteDocumentoFiscal
                            {
                                Identificador = new RegistroEmLoteIdentificador
                                {
                                    Numero = item.ChaveNota
                                },
                                Tipo = "nfs"
                            },
                            Partes = new RegistroEmLotePartes
                            {
                                Originador = new RegistroEmLoteOriginador
                                {
                                    Documento = new RegistroEmLoteDocumento
                                    {
                                        Identificador = new RegistroEmLoteIdentificador
                                        {
                                            Numero = ""
                                        },
                                        Tipo = ""
                                    }
                                },
                                Pagador = new RegistroEmLotePagador
                                {
                                    Documento = new RegistroEmLoteDocumento
                                    {
                                        Identificador = new RegistroEmLoteIdentificador
                                        {
                                            Numero = ""
                                        },
                                        Tipo = ""
                                    }
                                }
                            }
                        },
                        OperacaoDeUso = detalheOperacao,
                        ReferenciaExterna = $"REC{dadosHeader.Id}_{item.Id}_{controleOperacao}",
                        Publicidade = false
                    };

                    requestData.Registros.Add(detalheRegistro);

                    controleOperacao++;
                }

                // Not read anywhere else in this method.
                controle++;

                GravarLogIntegracao(idHeader, "Enviando dados registradora, contrato:" + contrato.TrimCompleto(), JsonConvert.SerializeObject(requestData, Formatting.Indented));

                // On success the response is read as RegistroResponseCercDto, the same shape as
                // the CCB path, and its Parcelas list drives the per-row updates.
                var resultBatch = EnviarIntegracaoCercDuplicatas(requestData);

                // Rejection handling mirrors the CCB path: log the body, join the error details
                // and throw, leaving earlier batches recorded.
                if (!resultBatch.IsSuccessCreated)
                {
                    GravarLogIntegracao(idHeader, "Retorno dados registradora, com erro", resultBatch.Content);
                    var retornoErro = JsonConvert.DeserializeObject<RegistroResponseErroCercDto>(resultBatch.Content);
                    var msgErro = "Msg CERC: ";
                    foreach (var erro in retornoErro.Erros)
                    {
                        msgErro += $"{erro.Detalhe}, ";
                    }
                    throw new Exception(msgErro);
                }

                RegistroResponseCercDto responseBatch = JsonConvert.DeserializeObject<RegistroResponseCercDto>(resultBatch.Content);

                // Every duplicata of the batch receives the batch's IdRegistro before the
                // per-entry statuses are written.
                var idsAtualizar = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Select(x => x.Id.ToString()).Distinct();
                AtualizarDetalhes(idsAtualizar, responseBatch.Data.IdRegistro.ToString());

                foreach (RegistroResponseCerParcelaDto responseParcela in responseBatch.Data.Parcelas)
                {
                    // Uses the detail Id from the second part of the returned control code,
                    // exactly as built in Codigo above.
                    var idParcela = responseParcela.CodigoControleParcelaContratoIf.Split(new char[] { '_' })[1];
                    AtualizarDetalhesParcela(idParcela, $"{responseParcela.IdParcela}_{responseParcela.Status}");
                }

                GravarLogIntegracao(idHeader, "Retorno dados registradora, com sucesso", JsonConvert.SerializeObject(requestData, Formatting.Indented));

            }
        }

        /// <summary>
        /// Serializes the batch and posts it to CERC's batch endpoint, returning the raw result for
        /// the caller to check.
        /// </summary>
        private RetornoWS EnviarIntegracaoCercDuplicatas(RegistroEmLoteRequestCercDto dadosEnviar)
        {
            var Inputjson = JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented);

            IntegracaoCercDuplicatasService service = new IntegracaoCercDuplicatasService();

            RetornoWS Outputjson = service.EnviarRegistrosEmLote(Inputjson);

            return Outputjson;
        }


        #endregion

        #region GRAFENO

        /// <summary>
        /// This is thread-static, so the value set by one Grafeno send is visible to later calls on
        /// the same thread until it is overwritten. After a detail error it is cleared to empty.
        /// </summary>
        [ThreadStatic]
        private static string _idRetornoRegistradora = string.Empty;

        /// <summary>
        /// Unlike the CERC path, any exception here resets the header to the error state before
        /// being rethrown. A partly successful Grafeno run therefore never leaves the header in a
        /// completed state.
        /// </summary>
        private void EnviarIntegracaoGrafeno(int idHeader, string usuarioIntegracao)
        {
            try
            {
                var dadosOperacoes = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(idHeader);
                if (dadosOperacoes == null || !dadosOperacoes.Any()) throw new Exception("Não encontrado dados dos detalhes, para o header solicitado.");
                // The first refresh runs before sending, as on the CERC path. It is overwritten
                // either by the final refresh or by the error reset.
                AtualizarIntegracao(idHeader, usuarioIntegracao);

                // Only duplicatas are sent to Grafeno. A remittance with none of them fails with
                // ArgumentException, which the catch below turns into an error status.
                var dadosDuplicatas = dadosOperacoes.Where(x => _valoresDuplicatas.Contains(x.EspecieTitulo.ToUpper())).ToList();
                if (dadosDuplicatas != null && dadosDuplicatas.Any())
                    EnviarIntegracaoGrafenoDuplicatas(dadosDuplicatas, idHeader);
                else
                    throw new ArgumentException("Não encontrado títulos de duplicatas para esse CNAB.");

                // Stores the batch id that the send step left in the thread-static field, along
                // with the recomputed status.
                AtualizarIntegracao(idHeader, usuarioIntegracao, _idRetornoRegistradora);
            }
            catch (Exception)
            {
                // Clears the date, user and registry id and sets the Erro status. The original
                // exception is then rethrown unchanged.
                AtualizarIntegracaoComErro(idHeader);
                throw;
            }
        }

        /// <summary>
        /// Builds a single trade-bill request for the whole header, validates it, and then sends
        /// it. Any exception during assembly is logged and replaced by a generic message.
        /// Validation failures surface their own message as ArgumentException.
        /// </summary>
        private static void EnviarIntegracaoGrafenoDuplicatas(IEnumerable<ArquivoRemessaRalrotro> dadosOperacoes, int idHeader)
        {
            DuplicataTradeBillRequestGrafeno requestData;

            try
            {
                var cadastroCedentes = new CedenteNegocio().ConsultaTodos();
                // Distinct cedente documents cut from the tail of each Cedente field (14
                // characters for legal entities, 11 otherwise). The comparison upper-cases but
                // does not trim the type.
                var cadastroCedentesPorPessoaOperacoes = dadosOperacoes.Select(x => x.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || x.TipoPessoaCedente.ToUpper() == "02" ? x.Cedente.Substring(x.Cedente.Length - 14, 14).LimparCnpj() : x.Cedente.Substring(x.Cedente.Length - 11, 11).LimparCnpj()).Distinct();
                // A deferred LINQ query, run again at each lookup inside the loop. Only cedentes
                // found in the registry survive, carrying document, name, email and city.
                var cedentesGrafeno = cadastroCedentesPorPessoaOperacoes.Select(cedente => new
                {
                    cedente,
                    cadastroCedente = cadastroCedentes.FirstOrDefault(x => x.CpfCnpj.LimparCnpj() == cedente)
                }).Where(a => a.cadastroCedente != null)
                .Select(a => new
                {
                    a.cadastroCedente.CpfCnpj,
                    a.cadastroCedente.Nome,
                    a.cadastroCedente.Email,
                    a.cadastroCedente.Cidade
                });

                // The whole debtor registry is loaded once and matched in memory for every
                // duplicata.
                var cadastroSacados = new SacadoNegocio().ConsultaTodos();

                string participantId = AppSettingsProvider.Get("Grafeno:ParticipantId");
                string participantDocumentNumber = AppSettingsProvider.Get("Grafeno:ParticipantDocumentNumber");
                // The request id is "REC_{header}_Cnab444". The participant id and document come
                // from application settings, and every duplicata of the header is added to this
                // one request.
                requestData = new DuplicataTradeBillRequestGrafeno($"REC_{idHeader}_Cnab444", participantId, participantDocumentNumber);
                var contratosOperacoes = dadosOperacoes.Select(x => x.NumeroControleParticipante).Distinct();
                foreach (var contrato in contratosOperacoes)
                {
                    var operacoes = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato);
                    foreach (var item in operacoes)
                    {
                        #region Montagem pagador e cedente

                        // The payer's document and name come from the import. Only the email comes
                        // from the registry, matched on cleaned digits, and a payer that is not
                        // registered gets a null email.
                        var sacadoCadastrado = cadastroSacados.FirstOrDefault(x => x.CpfCnpj.LimparDocumento() == item.NumeroInscricaoSacado?.LimparDocumento());
                        DuplicataTradeBillPessoaGrafeno pagador = new DuplicataTradeBillPessoaGrafeno(sacadoCadastrado?.Email, item?.NumeroInscricaoSacado, item.NomeSacado);

                        // The same tail-of-Cedente extraction, cleaned with LimparDocumento so
                        // that it compares with registry documents by digits.
                        var cpfCnpjCedenteOperacoes = item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.ToUpper() == "02"                                                                                         ? item.Cedente.Substring(item.Cedente.Length - 14, 14).LimparDocumento() : item.Cedente.Substring(item.Cedente.Length - 11, 11).LimparDocumento();
                        // A cedente missing from the registry yields null email, document and
                        // name. The validation step then rejects the whole batch.
                        var cedenteCadastrado = cedentesGrafeno.FirstOrDefault(x => x.CpfCnpj.LimparDocumento() == cpfCnpjCedenteOperacoes?.LimparDocumento());
                        DuplicataTradeBillPessoaGrafeno cedente = new DuplicataTradeBillPessoaGrafeno(cedenteCadastrado?.Email, cedenteCadastrado?.CpfCnpj, cedenteCadastrado?.Nome);
                        #endregion

                        // The contract type is co_obligation unless Coobrigacao contains "SEM".
                        // The invoice number fills both InvoiceNumber and NfeNumber. The cedente
                        // is both the original and the current endorser, and the payment place is
                        // the registered cedente's city.
                        var data = new DuplicataTradeBillDataGrafeno
                        {
                            DeclarationOfUniqueness = true,
                            ContractType = !item.Coobrigacao.Contains("SEM") ? "co_obligation" : "no_co_obligation",
                            DueDate = item.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                            IssueDate = item.DataEmissaoTitulo.ToString("yyyy-MM-dd"),
                            Kind = "services",
                            BallastKind = "invoice",
                            InvoiceNumber = item.NumeroNotaFiscalDuplicata,
                            NfeSeries = item.NumeroSerieNotaFiscalDuplicata,
                            Number = item.NumeroDocumento.LimparDocumento(),
                            PayerAlreadyNotified = false,
                            Payer = pagador,
                            PaymentPlace = cedenteCadastrado?.Cidade?.Trim() ?? string.Empty,
                            EndorserOriginal = cedente,
                            Value = item.ValorTitulo,
                            FirstAssignment = true,
                            NfeNumber = item.NumeroNotaFiscalDuplicata,
                            Endorser = cedente
                        };

                        requestData.Data.Add(data);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged. The caller receives a generic assembly
                // error, so the log is the place to find the cause.
                GravarLogIntegracao(idHeader, $"EnviarIntegracaoGrafenoDuplicatas", ex.Message, Registradora.Grafeno);
                throw new Exception("Erro na montagem dos dados para envio da registradora");
            }

            // Runs after assembly and before any network call. The first rule that any duplicata
            // breaks stops the send.
            var erroValidacao = ValidarCamposEnvioDuplicatas(requestData.Data);
            if (!string.IsNullOrWhiteSpace(erroValidacao))
            {
                GravarLogIntegracao(idHeader, $"Validacao", erroValidacao, Registradora.Grafeno);
                throw new ArgumentException(erroValidacao);
            }

            try
            {
                // Any send or result-processing failure propagates unchanged to
                // EnviarIntegracaoGrafeno, which marks the header as an error.
                EnviarIntegracaoGrafenoDuplicatas(requestData, idHeader, dadosOperacoes);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks the rules in a fixed order: cedente document, cedente name, payer name, payer
        /// document, payment place, invoice number, invoice series. Only the first failing rule's
        /// message is returned. An empty string means valid, and a null or empty list also returns
        /// empty.
        /// </summary>
        private static string ValidarCamposEnvioDuplicatas(IEnumerable<DuplicataTradeBillDataGrafeno> duplicatas)
        {
            if (duplicatas == null || !duplicatas.Any()) return string.Empty;
            // Reads Endorser and Payer without null checks, so both must have been constructed for
            // every entry, as the assembly loop does.
            if (duplicatas != null && duplicatas.Any(x => string.IsNullOrWhiteSpace(x.Endorser.DocumentNumber))) return "O campo Cedente Documento é obrigatório para todas as duplicatas.";
            if (duplicatas != null && duplicatas.Any(x => string.IsNullOrWhiteSpace(x.Endorser.Name))) return "O campo Cedente Nome é obrigatório para todas as duplicatas.";
            if (duplicatas != null && duplicatas.Any(x => string.IsNullOrWhiteSpace(x.Payer.Name))) return "O campo Sacado Nome é obrigatório para todas as duplicatas.";
            if (duplicatas != null && duplicatas.Any(x => string.IsNullOrWhiteSpace(x.Payer.DocumentNumber))) return "O campo Sacado Documento é obrigatório para todas as duplicatas.";
            if (duplicatas != null && duplicatas.Any(x => string.IsNullOrWhiteSpace(x.PaymentPlace))) return "O campo Cedente Cidade é obrigatório para todas as duplicatas.";
            if (duplicatas != null && duplicatas.Any(x => string.IsNullOrWhiteSpace(x.InvoiceNumber))) return "O campo NumeroNotaFiscalDuplicata é obrigatório para todas as duplicatas, verifique o CNAB.";
            return duplicatas != null && duplicatas.Any(x => string.IsNullOrWhiteSpace(x.NfeSeries)) ? "O campo NumeroSerieNotaFiscalDuplicata é obrigatório para todas as duplicatas, verifique o CNAB." : string.Empty;
        }

        /// <summary>
        /// Sends the batch, then queries its per-asset outcome by batch id. Each local duplicata is
        /// matched to a returned asset by its cleaned document number, and the asset id or the
        /// error text is written onto the row. Only after all rows are updated does it throw if any
        /// asset came back with errors.
        /// </summary>
        private static void EnviarIntegracaoGrafenoDuplicatas(DuplicataTradeBillRequestGrafeno dadosEnviar, int idHeader, IEnumerable<ArquivoRemessaRalrotro> dadosOperacoes)
        {
            var inputJson = JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented);
            // The request is logged before the call, so a failed send still leaves its payload on
            // record.
            GravarLogIntegracao(idHeader, "Enviando dados registradora grafeno", inputJson, Registradora.Grafeno);
            // The request object itself is passed here, while the logged JSON is a separate
            // serialization of it.
            var resultEnvio = new IntegracaoRegistradoraGrafenoService().EnviarDuplicata(dadosEnviar);
            if (!resultEnvio.IsSuccessCreated)
            {
                GravarLogIntegracao(idHeader, "Retorno dados registradora, com erro", resultEnvio.Content, Registradora.Grafeno);
                throw new Exception("Serviço registradora indisponível nesse momento, contate o administrador.");
            }

            // The response is assumed to carry Data.Attributes.BatchId once the send reports
            // success.
            var responseGrafeno = JsonConvert.DeserializeObject<DuplicataTradeBillResponseGrafeno>(resultEnvio.Content);
            // The batch id is kept in a thread-static field, so each thread has its own value.
            // EnviarIntegracaoGrafeno reads it afterwards to stamp the header. It is reset
            // to empty when any detail comes back with errors, so a failed batch id is not stored.
            _idRetornoRegistradora = responseGrafeno.Data.Attributes.BatchId.ToString();
            // The outcome of each asset is not in the send response. It is fetched separately with
            // the batch id just stored.
            var resultDetalhesEnvio = new IntegracaoRegistradoraGrafenoService().BuscarDetalhesRemessa(_idRetornoRegistradora);
            if (!resultDetalhesEnvio.IsSuccessCreated)
            {
                GravarLogIntegracao(idHeader, "Retorno dados registradora, com erro ao buscar detalhes", resultDetalhesEnvio.Content, Registradora.Grafeno);
                throw new Exception("Serviço registradora não foi possível consultar os registros de detalhes.");
            }

            var responseGetDuplicataGrafeno = JsonConvert.DeserializeObject<DuplicataAtivosResponseGrafeno>(resultDetalhesEnvio.Content);


            // An empty or missing asset list is treated as a failure, because no detail could then
            // be matched.
            if (responseGetDuplicataGrafeno?.Resources?.Data == null || responseGetDuplicataGrafeno?.Resources?.Data?.Any() == false)
            {
                GravarLogIntegracao(idHeader, "Retorno dados registradora, sem detalhes", resultDetalhesEnvio.Content, Registradora.Grafeno);
                throw new Exception("Serviço registradora não foi possível consultar os registros de detalhes.");
            }

            bool existeDetalhesComErro = false;
            // Iterates the filtered duplicatas that were sent, not every detail of the header.
            foreach (var detalhe in dadosOperacoes)
            {
                // Matching is on digits only. A local row with no returned asset is skipped and
                // keeps no registry return, and two local rows with the same number would both
                // match the same asset.
                var duplicataGrafeno = responseGetDuplicataGrafeno.Resources.Data.FirstOrDefault(x => x.Attributes.AssetNumber.LimparDocumento() == detalhe.NumeroDocumento.LimparDocumento());
                if (duplicataGrafeno == null) continue;
                List<string> errors = duplicataGrafeno.Attributes?.ResourceErrors?.Base;
                // Error texts are joined with ", " and saved through the error update. Rows
                // without errors receive the Grafeno asset id.
                if (errors != null && errors.Any())
                {
                    existeDetalhesComErro = true;
                    var erroRetorno = string.Join(", ", errors.AsEnumerable());
                    AtualizarDetalheErro(detalhe.Id.ToString(), erroRetorno);
                }
                else
                    AtualizarDetalhe(detalhe.Id.ToString(), duplicataGrafeno.Attributes.AssetId);
            }
            // The success log again stores the request JSON, not the registry's response.
            if (!existeDetalhesComErro)
            {
                GravarLogIntegracao(idHeader, "Retorno dados registradora, com sucesso", inputJson, Registradora.Grafeno);
            }
            else
            {
                _idRetornoRegistradora = string.Empty;
                throw new Exception("Erro na tentativa de registro junto a registradora. Verificar o retorno no detalhamento da remessa.");
            }
        }
        #endregion

        #region Atualizações nos registros

        /// <summary>
        /// The ids are joined with commas so that one persistence call updates every row of the
        /// contract with the same return value.
        /// </summary>
        private static void AtualizarDetalhes(IEnumerable<string> idsAtualizar, string retornoRegistradora)
        {
            new ImportacaoNegocio().AtualizarDetalhesRemessaRalrotroIntegracaoRegistradora(string.Join(",", idsAtualizar), retornoRegistradora);
        }

        /// <summary>
        /// Single-row form used by the Grafeno path, which stores each asset id on its own row.
        /// </summary>
        private static void AtualizarDetalhe(string idAtualizar, string retornoRegistradora)
        {
            new ImportacaoNegocio().AtualizarDetalhesRemessaRalrotroIntegracaoRegistradora(idAtualizar, retornoRegistradora);
        }
        /// <summary>
        /// Saves the registry's error text for one row through the dedicated error update.
        /// </summary>
        private static void AtualizarDetalheErro(string idAtualizar, string retornoRegistradora)
        {
            new ImportacaoNegocio().AtualizarDetalhesRemessaRalrotroIntegracaoRegistradoraErro(idAtualizar, retornoRegistradora);
        }

        /// <summary>
        /// Stores the "IdParcela_Status" text for the detail row whose Id was parsed from the
        /// installment control code.
        /// </summary>
        private static void AtualizarDetalhesParcela(string idAtualizar, string retornoRegistradoraParcela)
        {
            new ImportacaoNegocio().AtualizarDetalhesRemessaRalrotroIntegracaoRegistradoraParcelas(idAtualizar, retornoRegistradoraParcela);
        }

        /// <summary>
        /// The status is derived from the rows themselves. It is Concluido when every detail has a
        /// registry return, ConcluidoParcialmente when some do, and Pendente when none do. With no
        /// detail rows at all, LINQ's All is true, giving Concluido.
        /// </summary>
        private static void AtualizarIntegracao(int idHeader, string usuarioIntegracao, string idRetornoRegistradora = "")
        {
            var negocio = new ImportacaoNegocio();
            var detalhes = negocio.ListarDetalhesRemessaRalrotroPorHeader(idHeader);
            var todosProcessados = detalhes.All(x => !string.IsNullOrEmpty(x.RetornoRegistradora));
            StatusIntegracaoRegistradora status;
            if (todosProcessados)
                status = StatusIntegracaoRegistradora.Concluido;
            else
                status = detalhes.Any(x => !string.IsNullOrEmpty(x.RetornoRegistradora)) ? StatusIntegracaoRegistradora.ConcluidoParcialmente : StatusIntegracaoRegistradora.Pendente;
            // Status and description are set to the same display text. The date and user are
            // overwritten on every call, so the header shows the last refresh.
            var header = negocio.GetHeaderRemessaRalrotroById(idHeader);
            header.DataIntegracaoRegistradora = DateTime.Now;
            header.UsuarioIntegracaoRegistradora = usuarioIntegracao;
            header.StatusIntegracaoRegistradora = status.GetDisplayString();
            header.DescricaoIntegracaoRegistradora = status.GetDisplayString();
            // A null or empty id leaves any id already stored on the header as it is. Only a
            // non-empty Grafeno batch id replaces it.
            if (!string.IsNullOrEmpty(idRetornoRegistradora)) header.IdIntegracaoRegistradora = idRetornoRegistradora;
            negocio.AtualizarHeaderRemessaRalrotro(header);
        }

        /// <summary>
        /// Reverses what AtualizarIntegracao stamped. It clears the date, user and registry id and
        /// sets both status fields to the Erro display text, so the header reads as never
        /// integrated.
        /// </summary>
        private static void AtualizarIntegracaoComErro(int idHeader)
        {
            var negocio = new ImportacaoNegocio();
            var header = negocio.GetHeaderRemessaRalrotroById(idHeader);
            header.DataIntegracaoRegistradora = null;
            header.UsuarioIntegracaoRegistradora = string.Empty;
            header.IdIntegracaoRegistradora = null;
            header.StatusIntegracaoRegistradora = StatusIntegracaoRegistradora.Erro.GetDisplayString();
            header.DescricaoIntegracaoRegistradora = StatusIntegracaoRegistradora.Erro.GetDisplayString();
            negocio.AtualizarHeaderRemessaRalrotro(header);
        }
        #endregion

        #region Gravar logs
        /// <summary>
        /// Logs default to CERC. Grafeno callers pass the registry explicitly. Layout is always
        /// "Cnab444RemessaRalrotro".
        /// </summary>
        private static void GravarLogIntegracao(int idHeader, string metodo, string dados, Registradora certificadora = Registradora.Cerc)
        {
            // Each entry gets a fresh Guid and the current local time. The registry is stored by
            // its enum name, for example "Cerc" or "Grafeno".
            var log = new LogIntegracaoRegistradora
            {
                Guid = Guid.NewGuid(),
                IdHeader = idHeader,
                Metodo = metodo,
                Certificadora = Enum.GetName(typeof(Registradora), certificadora),
                Layout = "Cnab444RemessaRalrotro",
                Data = DateTime.Now,
                Dados = dados
            };
            // Logging goes straight to persistence. A failure to write the log is not caught here
            // and replaces whatever the caller was doing, including an error about to be thrown.
            new LogIntegracaoRegistradoraNegocio().Criar(log);
        }

        #endregion
    }
}
