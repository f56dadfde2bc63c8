/*
 * Registers the detail records of a stored remittance header with the registry set on the header's
 * portfolio; Cerc is the only registry handled. The detail rows are split by EspecieTitulo into a
 * CCB group and a duplicata group, and each group is sent as one request per distinct
 * NumeroControleParticipante. Every request and every error response is logged before anything
 * else happens with it. On success, the registry's id is written to the detail rows and to each
 * installment. After both groups are sent, the header's integration status is worked out from the
 * saved details. An exception in any request stops the run: contracts already sent keep their
 * updates, but the header status is not written.
 */
using Atlas.Rec.ExternalServices.CERC;
using Atlas.Rec.ExternalServices.CERC.Duplicatas;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.IntegracaoCerc;
using ALROREN.Model.IntegracaoCerc.Duplicatas.RegistroEmLote;
using ALROREN.Model.Sacado;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Atlas.Rec.Utils.Enums;

namespace EvraTix
{
    public class IntegracaoRegistradoraCnab500Negocio
    {
        /// <summary>
        /// Resolves the registry from the portfolio and dispatches to it; any registry other than
        /// Cerc throws ArgumentOutOfRangeException. On success it returns an empty string; all
        /// failures surface as exceptions.
        /// </summary>
        public string Integracao(int idHeader, string usuarioIntegracao, int idCarteira)
        {
            var registradora = ObterRegistradoraByCarteira(idCarteira);
            switch (registradora)
            {
                case Registradora.Cerc:
                    EnviarIntegracaoCerc(idHeader, usuarioIntegracao, idCarteira);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("registradora", registradora, null);
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the portfolio's Registradora value to the local enum through its string form,
        /// so the text must match a Registradora member name or number, or Enum.Parse throws.
        /// </summary>
        static Registradora ObterRegistradoraByCarteira(int idCarteira)
        {
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            return (Registradora)Enum.Parse(typeof(Registradora), carteira.Registradora.ToString());
        }

        /// <summary>
        /// Loads the header, its detail rows, the header's own portfolio and the first parameters
        /// row, and throws if the header is missing or has no details. The CCB group is sent before
        /// the duplicata group, and the header status is updated only after both have finished.
        /// </summary>
        private void EnviarIntegracaoCerc(int idHeader, string usuarioIntegracao, int idCarteira)
        {
            var dadosHeader = new ImportacaoNegocio().GetHeaderRemessaRalrotroCnab500ByIdReg(idHeader);
            if (dadosHeader == null) throw new Exception("Não encontrado dados para o header solicitado.");

            var dadosOperacoes = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);
            if (dadosOperacoes == null || !dadosOperacoes.Any()) throw new Exception("Não encontrado dados dos detalhes, para o header solicitado.");

            var dadosCarteira = new CarteiraNegocio().GetCarteiraById(dadosHeader.IdCarteira);
            var dadosParametros = new DadosParametrosNegocio().ListarPrimeiro();

            //Cédulas de Credito Bancárias
            var valoresCcb = new List<string> {"41", "70", "71", "CCB"};
            // The CCB match compares EspecieTitulo exactly as stored, so only the upper-case text
            // "CCB" matches; the duplicata filter below upper-cases first.
            var dadosOpCcb = dadosOperacoes.Where(x => valoresCcb.Contains(x.EspecieTitulo)).ToList();
            if (dadosOpCcb != null && dadosOpCcb.Any()) EnviarIntegracaoCercCcb(dadosOpCcb, dadosHeader, idHeader, usuarioIntegracao, dadosCarteira, dadosParametros);

            //Duplicatas de Fomento
            var valoresDuplicatas = new List<string> {"01", "14", "11", "07", "73", "25", "97", "DUPLICATA", "DUPLICATAS"};
            var dadosOpDuplicatas = dadosOperacoes.Where(x => valoresDuplicatas.Contains(x.EspecieTitulo.ToUpper())).ToList();
            if (dadosOpDuplicatas != null && dadosOpDuplicatas.Any()) EnviarIntegracaoCercDuplicatas(dadosOpDuplicatas, dadosHeader, idHeader, usuarioIntegracao, dadosCarteira, dadosParametros);

            // Both lists come from ToList and are never null, so this throws only when no detail
            // matched either code list. Records whose code is in neither list are never sent, and
            // no error is raised for them while the other group has records.
            if (dadosOpCcb != null && !dadosOpCcb.Any() && dadosOpDuplicatas != null && !dadosOpDuplicatas.Any())
                throw new Exception("Não encontrado registros aptos para serem integrados com a registradora.");

            // The status is computed from every detail of the header, including rows left out by
            // the code filters, so such rows can turn a run into a partial result.
            AtualizarIntegracao(idHeader, usuarioIntegracao);
        }

        /// <summary>
        /// Builds and sends one Cerc contract registration per distinct contract number. Header,
        /// portfolio and party fields are taken from the first detail of the contract, and each
        /// detail becomes one installment.
        /// </summary>
        private void EnviarIntegracaoCercCcb(IEnumerable<ArquivoCnab500RemessaRalrotro> dadosOperacoes, ArquivoHeaderCnab500RemessaRalrotro dadosHeader, int idHeader, string usuarioIntegracao, CarteiraModel dadosCarteira, DadosParametros dadosParametros)
        {
            // Counts the contracts in this call, starting at 1, and is appended to the contract
            // code in the 20-position identifier so that ids differ between contracts.
            var sequencialContrato = 1;

            foreach (var contrato in (from x in dadosOperacoes select x.NumeroControleParticipante).Distinct())
            {
                var detalhes = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato);
                var requestCerc = new RegistroRequestCercDto();
                requestCerc.Agentes.OriginadorCnpj = dadosHeader.CodigoOriginador.LimparCnpj();
                requestCerc.Agentes.DetentorCarteira = dadosCarteira.ChaveRegistradora;
                requestCerc.Agentes.DetentorCnpj = dadosCarteira.Cnpj.LimparCnpj();
                requestCerc.Agentes.CnpjAgenteRegistro = dadosParametros.Cnpj.LimparCnpj();

                // An inscription type of "01" makes the debtor an individual (1); any other value,
                // including null, makes it an entity (2). This choice picks CPF or CNPJ cleaning
                // and the identifier layout below.
                var tipoPessoaSacado = detalhes.FirstOrDefault().IdTipoInscricaoSacado == "01" ? 1 : 2;
                var cpfSacadoImportado = (tipoPessoaSacado == 1 ? detalhes.FirstOrDefault().NumeroInscricaoSacado?.LimparCPF() : detalhes.FirstOrDefault().NumeroInscricaoSacado?.LimparCnpj());
                // For individuals only the last 11 characters are kept, so a 14-character
                // zero-padded value such as "00012345678901" becomes "12345678901".
                cpfSacadoImportado = tipoPessoaSacado == 1 && cpfSacadoImportado.Length > 11 ? cpfSacadoImportado.Substring(cpfSacadoImportado.Length - 11) : cpfSacadoImportado;

                // Loads every registered sacado and matches on the cleaned document. dadosConta
                // stays null when there is no match, no accounts, or no account flagged
                // ContaPrincipal.
                var sacadoCadastrado = new SacadoNegocio().ConsultaTodos().FirstOrDefault(a => a.CpfCnpj.LimparCnpj() == cpfSacadoImportado.Trim());
                ContaBancariaSacadoModel dadosConta = null;
                if (sacadoCadastrado != null)
                {
                    var contaSacado = new SacadoNegocio().ConsultaContasPorIdSacado(sacadoCadastrado.Id.ToString());
                    if (contaSacado.Any())
                    {
                        dadosConta = contaSacado.FirstOrDefault(x => x.ContaPrincipal);
                    }
                }

                // The assignor document is cut from the end of the Cedente text: the last 14
                // characters when the type is "PESSOA JURÍDICA" or "02", otherwise the last 11.
                // Cedente must therefore be at least that long.
                var cpfCnpjCedente =
                    (detalhes.FirstOrDefault().TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || detalhes.FirstOrDefault().TipoPessoaCedente.Trim() == "02") ? detalhes.FirstOrDefault().Cedente.Substring(detalhes.FirstOrDefault().Cedente.Length - 14, 14).LimparCnpj() :
                    detalhes.FirstOrDefault().Cedente.Substring(detalhes.FirstOrDefault().Cedente.Length - 11, 11).LimparCnpj();

                // The issuer type is taken from the length of the assignor's document.
                var tipoPessoaEmissor = cpfCnpjCedente.Length <= 11 ? 1 : 2;
                // Looks up the assignor the same way as the debtor. It only supplies the
                // beneficiary CEP and e-mail, which fall back to empty strings when there is no
                // match.
                var cedenteCadastrado = new SacadoNegocio().ConsultaTodos().FirstOrDefault(a => a.CpfCnpj.LimparCnpj() == cpfCnpjCedente.Trim());

                // One debtor per contract. Its CEP comes from the first detail and falls back to
                // the registered sacado only when the detail's CEP is null.
                requestCerc.Agentes.Devedores = new List<Devedor>
                {
                    new Devedor
                    {
                        Id = null,
                        DevedorTipoPessoa = tipoPessoaSacado,
                        DevedorNumeroDocumento = cpfSacadoImportado,
                        DevedorNomeRazaoSocial = detalhes.FirstOrDefault()?.NomeSacado?.Trim(),
                        DevedorCep = detalhes.FirstOrDefault().CEP?.LimparCep() ?? sacadoCadastrado?.Cep?.LimparCep(),
                        DevedorNumeroCelular = string.Empty,
                        DevedorEmail = sacadoCadastrado?.Email ?? string.Empty,
                        DevedorStatus = true
                    }
                };

                requestCerc.Agentes.Garantidores = null;
                // The beneficiary document is the debtor's document. Its bank fields are filled
                // from the principal account below, or left empty.
                requestCerc.Agentes.BeneficiarioTipoPessoa = tipoPessoaSacado;
                requestCerc.Agentes.BeneficiarioNumeroDocumento = cpfSacadoImportado;
                if (dadosConta == null)
                {
                    requestCerc.Agentes.BeneficiarioBancoCredito = "";
                    requestCerc.Agentes.BeneficiarioAgenciaCredito = "";
                    requestCerc.Agentes.BeneficiarioContaCorrenteCredito = "";
                }
                else
                {
                    requestCerc.Agentes.BeneficiarioBancoCredito = dadosConta.Banco ?? string.Empty;
                    requestCerc.Agentes.BeneficiarioAgenciaCredito = dadosConta.Agencia ?? string.Empty;
                    requestCerc.Agentes.BeneficiarioContaCorrenteCredito = dadosConta.NumeroConta ?? string.Empty;
                }

                requestCerc.Agentes.TipoPessoaEmissor = tipoPessoaEmissor;
                requestCerc.Agentes.NumeroDocumentoEmissor = cpfCnpjCedente;
                requestCerc.Agentes.CepBeneficiario = cedenteCadastrado?.Cep?.LimparCep() ?? string.Empty;
                requestCerc.Agentes.CelularBeneficiario = string.Empty;
                requestCerc.Agentes.EmailBeneficiario = cedenteCadastrado?.Email ?? string.Empty;
                // The only creditor is the portfolio's CNPJ, always sent as an entity (type 2).
                requestCerc.Agentes.Credores = new List<Credor>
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

                // Whole-term discount rate from the first detail only: (ValorTitulo /
                // ValorPresenteParcela - 1) * 100. For 1100 over 1000 this gives 10. A present
                // value of zero yields 0 and avoids dividing by zero.
                var taxaDescontoPeriodo = detalhes.FirstOrDefault().ValorPresenteParcela == 0 ? 0 : ((detalhes.FirstOrDefault().ValorTitulo / detalhes.FirstOrDefault().ValorPresenteParcela) - 1) * 100;
                decimal taxaJurosPeriodo = 0;
                // A null BasePeriodo counts as 0. Values below 2 send the whole-term rate
                // unchanged; 3 converts it with a base of 21 days, and any other value of 2 or
                // more uses 252.
                var basePeriodo = dadosCarteira.BasePeriodo.GetValueOrDefault(0);
                var tipoControle = "REC";

                if (basePeriodo < 2)
                {
                    taxaJurosPeriodo = taxaDescontoPeriodo;
                }
                else
                {
                    // Business days from the first record's issue date to the contract's latest
                    // maturity. A result of zero keeps the whole-term rate.
                    var diasBasePeriodo = new DatasNegocio().QuantidadeDiasUteis(detalhes.FirstOrDefault().DataEmissaoTitulo, detalhes.Max(x => x.DataVencimentoTitulo));
                    // Worked numbers for a 10% discount: taxa = (0.10 + 1) * 100 = 110, then
                    // taxaMensal = 110 / 100 = 1.1.
                    var taxa = (((double)taxaDescontoPeriodo / 100) + 1) * 100;
                    double taxaMensal = taxa / 100;
                    var divisor = basePeriodo == 3 ? 21 : 252;

                    decimal expoente = 1;
                    // expoente = divisor / diasBasePeriodo. With divisor 252 and 504 business days
                    // it is 0.5, so a 1.1 factor gives (1.1^0.5 - 1) * 100 ≈ 4.88.
                    expoente = diasBasePeriodo == 0 ? 1 : divisor * (expoente / diasBasePeriodo);

                    // Raised to divisor / diasBasePeriodo. With taxaMensal 1.1, divisor 21 and 21
                    // business days, the result is (1.1^1 - 1) * 100 = 10.
                    var baseCalc = Math.Pow(taxaMensal, (double)expoente);
                    taxaJurosPeriodo = (decimal)(baseCalc - 1) * 100;
                }

                var modalidadeOperacao = detalhes.FirstOrDefault().ModalidadeOperacao;
                // The first 8 digits of the portfolio CNPJ lead the standardized operation
                // identifier.
                var cnpjOriginador = dadosCarteira.Cnpj.LimparCnpj().Substring(0, 8);
                // Individuals contribute the 11-digit CPF left-padded with zeros. Entities
                // contribute the first 8 characters of the cleaned CNPJ, which must be at least 8
                // long.
                var cpfCnpj = ((tipoPessoaSacado == 1) ? cpfSacadoImportado.PadLeft(11, '0') : cpfSacadoImportado.Substring(0, 8));

                // Contract code plus sequence, left-padded with '0' to 20 and cut to 20. For
                // example, "ABC" with sequence 1 becomes "0000000000000000ABC1". A longer value
                // keeps its first 20 characters, which drops the sequence digits.
                var conntrato20posicoes = $"{contrato.TrimCompleto()}{sequencialContrato}".PadLeft(20, '0').Substring(0, 20);
                var idPadraoOperacao = $"{cnpjOriginador}{modalidadeOperacao}{tipoPessoaSacado}{cpfCnpj}{conntrato20posicoes}";

                requestCerc.ContratoValores = new ContratoValores();
                requestCerc.ContratoValores.TipoAtivo = "CCB";
                requestCerc.ContratoValores.IdentificacaoPadronizadaOperacaoCredito = idPadraoOperacao;
                requestCerc.ContratoValores.CodigoModalidadeOperacaoCredito = 3;
                requestCerc.ContratoValores.CodigoSub = 1;                
                requestCerc.ContratoValores.CodigoContratoOperacaoCredito = contrato.TrimCompleto();
                requestCerc.ContratoValores.DataRegistro = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ");
                requestCerc.ContratoValores.DataTransacao = dadosHeader.DataGravacaoArquivo.ToString("yyyy-MM-dd");
                requestCerc.ContratoValores.DataContratoSistemaIF = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ");
                // Total, net and financed amounts are all the same sum of ValorTitulo across the
                // contract's details.
                requestCerc.ContratoValores.ValorTotalCredito = detalhes.Sum(x => x.ValorTitulo);
                requestCerc.ContratoValores.ValorLiquidoCredito = detalhes.Sum(x => x.ValorTitulo);
                requestCerc.ContratoValores.Indexacao = "1";
                // The rate is sent rounded to two decimals, so 4.8809 goes out as 4.88.
                requestCerc.ContratoValores.TaxaJurosOperacao = Math.Round(taxaJurosPeriodo, 2);
                requestCerc.ContratoValores.QuantidadeParcelaContratada = detalhes.Count();
                requestCerc.ContratoValores.ReferenciaExterna = string.Format($"{tipoControle}{dadosHeader.Id}");
                requestCerc.ContratoValores.ValorFinanciadoContrato = detalhes.Sum(x => x.ValorTitulo);
                requestCerc.ContratoValores.CodigoContratoScr = null;
                requestCerc.ContratoValores.PercentualIndexador = 0;
                requestCerc.ContratoValores.CodigoMoeda = "R$";
                requestCerc.ContratoValores.NaturezaOperacao = null;

                requestCerc.Garantias = null;
                requestCerc.Parcelas = new List<Parcela>();

                // Installments are numbered from 1 in detail order. The control code
                // REC{header}_{detail}_{n} carries the detail Id in its second segment, which is
                // parsed back from the response.
                var indexParcela = 1;
                foreach (var detalhe in detalhes)
                {
                    var parcela = new Parcela()
                    {
                        CodigoControleParcelaContratoIf = $"{tipoControle}{dadosHeader.Id}_{detalhe.Id}_{indexParcela}",
                        DataVencimentoParcela = detalhe.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                        ValorParcela = detalhe.ValorTitulo,
                        ValorPrincipalParcela = detalhe.ValorTitulo,
                        NumeroParcela = indexParcela
                    };

                    requestCerc.Parcelas.Add(parcela);
                    indexParcela++;
                }

                requestCerc.Status = "1";
                requestCerc.Aditivo = null;

                // Incremented before sending, so the next contract gets the next number even
                // though this one has not yet been confirmed.
                sequencialContrato++;

                // The request JSON is logged before the call, so a failed send still leaves a
                // record of what was attempted.
                GravarLogIntegracao(idHeader, $"Enviando dados registradora, contrato:{contrato.TrimCompleto()}", JsonConvert.SerializeObject(requestCerc, Formatting.Indented));
                var retornoCerc = EnviarIntegracaoCerc(requestCerc);
                // On a non-created response the raw body is logged, parsed as an error list, and
                // each Detalhe is appended with ", " into the exception message. Remaining
                // contracts are not sent.
                if (!retornoCerc.IsSuccessCreated)
                {
                    GravarLogIntegracao(idHeader, "Retorno dados registradora, com erro", retornoCerc.Content);
                    var erroCerc = JsonConvert.DeserializeObject<RegistroResponseErroCercDto>(retornoCerc.Content);
                    var msgErroCerc = "Msg CERC: ";
                    foreach (var erro in erroCerc.Erros)
                    {
                        msgErroCerc += erro.Detalhe + ", ";
                    }
                    throw new Exception(msgErroCerc);
                }

                var retorno = JsonConvert.DeserializeObject<RegistroResponseCercDto>(retornoCerc.Content);
                //Atualiza dados detalhes
                var idRegistroAtualizar = (from x in detalhes select x.Id.ToString()).Distinct();
                // Every detail Id of the contract, joined with commas, receives the registry's
                // IdRegistro.
                AtualizarDetalhes(idRegistroAtualizar, retorno.Data.IdRegistro.ToString());

                //Atualizar dados parcelas
                foreach (var itemParcela in retorno.Data.Parcelas)
                {
                    // Splitting REC{header}_{detail}_{n} on '_' puts the detail Id at index 1, so
                    // each installment's id and status are stored on its own detail row.
                    var idParcela = itemParcela.CodigoControleParcelaContratoIf.Split('_')[1];
                    AtualizarDetalhesParcela(idParcela, $"{itemParcela.IdParcela}_{itemParcela.Status}");
                }

                // The success log stores the request JSON, not the response body.
                GravarLogIntegracao(idHeader, "Retorno dados registradora, com sucesso", JsonConvert.SerializeObject(requestCerc, Formatting.Indented));
            }
        }

        /// <summary>
        /// Serializes the request with indentation and passes the JSON to the Cerc service; the
        /// caller inspects the returned RetornoWS.
        /// </summary>
        private RetornoWS EnviarIntegracaoCerc(RegistroRequestCercDto dadosEnviar)
        {
            var dadosJson = JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented);
            return new IntegracaoCercService().EnviarRegistros(dadosJson);
        }

        /// <summary>
        /// Sends one batch request per distinct contract, holding one record per detail. It uses
        /// the portfolio's ChaveRegistradora as the vehicle id and asks the registry to wait for
        /// and fetch documents.
        /// </summary>
        private void EnviarIntegracaoCercDuplicatas(IEnumerable<ArquivoCnab500RemessaRalrotro> dadosOperacoes, ArquivoHeaderCnab500RemessaRalrotro dadosHeader, int idHeader, string usuarioIntegracao, CarteiraModel dadosCarteira, DadosParametros dadosParametros)
        {
            foreach (var contrato in (from x in dadosOperacoes select x.NumeroControleParticipante).Distinct())
            {
                var detalhes = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato);

                var dadosEnviar = new RegistroEmLoteRequestCercDto
                {
                    Veiculo = new RegistroEmLoteVeiculo
                    {
                        Id = dadosCarteira.ChaveRegistradora
                    },
                    AguardarDocumentos = true,
                    BuscarDocumentos = true,
                    Registros = new List<RegistroEmLoteRegistro>()
                };

                // The latest maturity of the contract becomes the usage operation's maturity for
                // every record, while each receivable keeps its own DataVencimentoTitulo.
                var maxVencimento = detalhes.Max(x => x.DataVencimentoTitulo);
                // The same end-of-text cut as in the CCB path, but the result is formatted as CNPJ
                // or CPF instead of left as digits.
                var cnpjCpfCedente = (detalhes.FirstOrDefault().TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || detalhes.FirstOrDefault().TipoPessoaCedente.Trim() == "02") ? 
                    detalhes.FirstOrDefault().Cedente.Substring(detalhes.FirstOrDefault().Cedente.Length - 14, 14).LimparCnpj().FormatCnpj() : 
                    detalhes.FirstOrDefault().Cedente.Substring(detalhes.FirstOrDefault().Cedente.Length - 11, 11).LimparCnpj().FormatCpf();
                // The type is judged on the formatted length, so anything of 14 characters or
                // fewer is "cpf". With the usual masks a CPF is 14 characters and a CNPJ is 18.
                var cnpjCpfCedenteTipo = cnpjCpfCedente.Length <= 14 ? "cpf" : "cnpj";

                var docSacado = detalhes.FirstOrDefault().NumeroInscricaoSacado?.LimparCnpj();
                // Cleaned values of up to 11 characters are formatted as CPF and longer ones as
                // CNPJ; the type on the next line again relies on the formatted length.
                docSacado = docSacado.Length <= 11 ? docSacado.FormatCpf() : docSacado.FormatCnpj();
                var docSacadoTipo = docSacado.Length <= 14 ? "cpf" : "cnpj";

                var indexDetalhe = 1;
                foreach (var detalhe in detalhes)
                {
                    // Tipo is 2 when Coobrigacao contains "SEM" (case-sensitive) and 1 otherwise.
                    // The amount is the present value, not the face value, and rate and total debt
                    // are sent as zero.
                    var operacaoDeUso = new RegistroEmLoteOperacaoDeUso()
                    {
                        Codigo = $"REC{dadosHeader.Id}_{detalhe.Id}_{indexDetalhe}",
                        Data = dadosHeader.DataGravacaoArquivo.ToString("yyyy-MM-dd"),
                        Tipo = detalhe.Coobrigacao.Contains("SEM") ? 2 : 1,
                        Valor = detalhe.ValorPresenteParcela,
                        Vencimento = maxVencimento.ToString("yyyy-MM-dd"),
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
                                    Identificador = new RegistroEmLoteIdentificador { Numero = cnpjCpfCedente },
                                    Tipo = cnpjCpfCedenteTipo
                                }
                            }
                        },
                        Modalidade = detalhe.ModalidadeOperacao
                    };

                    // Each receivable is a service duplicata identified by NumeroDocumento and
                    // backed by ChaveNota as an "nfs" document. The assignor is the originator and
                    // the debtor is the payer. Its external reference repeats the usage code.
                    var registroEmLote = new RegistroEmLoteRegistro
                    {
                        Recebivel = new RegistroEmLoteRecebivel
                        {
                            Tipo = "duplicata_servico",
                            Identificador = new RegistroEmLoteIdentificador { Numero = detalhe.NumeroDocumento },
                            Vencimento = detalhe.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                            Valor = detalhe.ValorPresenteParcela,
                            DocumentoFiscal = new RegistroEmLoteDocumentoFiscal
                            {
                                Identificador = new RegistroEmLoteIdentificador { Numero = detalhe.ChaveNota },
                                Tipo = "nfs"
                            },
                            Partes = new RegistroEmLotePartes
                            {
                                Originador = new RegistroEmLoteOriginador
                                {
                                    Documento = new RegistroEmLoteDocumento
                                    {
                                        Identificador = new RegistroEmLoteIdentificador { Numero = cnpjCpfCedente },
                                        Tipo = cnpjCpfCedenteTipo
                                    }
                                },
                                Pagador = new RegistroEmLotePagador()
                                {
                                    Documento = new RegistroEmLoteDocumento
                                    {
                                        Identificador = new RegistroEmLoteIdentificador { Numero = docSacado },
                                        Tipo = docSacadoTipo
                                    }
                                }
                            }
                        },
                        OperacaoDeUso = operacaoDeUso,
                        ReferenciaExterna = $"REC{dadosHeader.Id}_{detalhe.Id}_{indexDetalhe}",
                        Publicidade = false
                    };

                    dadosEnviar.Registros.Add(registroEmLote);

                    indexDetalhe++;
                }

                GravarLogIntegracao(idHeader, $"Enviando dados registradora, contrato:" + contrato.TrimCompleto(), JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented));
                var retornoEmLote = EnviarIntegracaoCercDuplicatas(dadosEnviar);
                // Failure handling mirrors the CCB path: log the body, join the error details into
                // the message, and throw before any later contract is sent.
                if (!retornoEmLote.IsSuccessCreated)
                {
                    GravarLogIntegracao(idHeader, "Retorno dados registradora, com erro", retornoEmLote.Content);
                    var erroEmLote = JsonConvert.DeserializeObject<RegistroResponseErroCercDto>(retornoEmLote.Content);
                    var msgErroEmLote = "Msg CERC: ";
                    foreach (var erro in erroEmLote.Erros)
                    {
                        msgErroEmLote += erro.Detalhe + ", ";
                    }
                    throw new Exception(msgErroEmLote);
                }

                // The batch response is read with the same response type as the CCB path, and its
                // installment codes are split on '_' in the same way, so they must carry the
                // detail Id in the second segment.
                var retorno = JsonConvert.DeserializeObject<RegistroResponseCercDto>(retornoEmLote.Content);
                //Atualiza dados detalhes
                var idRegistroAtualizar = (from x in detalhes select x.Id.ToString()).Distinct();
                AtualizarDetalhes(idRegistroAtualizar, retorno.Data.IdRegistro.ToString());

                //Atualizar dados parcelas
                foreach (var itemParcela in retorno.Data.Parcelas)
                {
                    var idParcela = itemParcela.CodigoControleParcelaContratoIf.Split('_')[1];
                    AtualizarDetalhesParcela(idParcela, $"{itemParcela.IdParcela}_{itemParcela.Status}");
                }

                GravarLogIntegracao(idHeader, "Retorno dados registradora, com sucesso", JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented));
            }
        }

        /// <summary>
        /// Serializes the batch request with indentation and posts it through the duplicata
        /// service.
        /// </summary>
        private RetornoWS EnviarIntegracaoCercDuplicatas(RegistroEmLoteRequestCercDto dadosEnviar)
        {
            var dadosJson = JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented);
            return new IntegracaoCercDuplicatasService().EnviarRegistrosEmLote(dadosJson);
        }

        #region Atualização de registros
        /// <summary>
        /// Writes one registry return value to all the given detail Ids in a single call, passing
        /// them as a comma-separated list.
        /// </summary>
        private void AtualizarDetalhes(IEnumerable<string> idsAtualizar, string retornoRegistradora)
        {
            new ImportacaoNegocio().AtualizarDetalhesRemessaCnab500IntegracaoRegistradora(string.Join(",", idsAtualizar), retornoRegistradora);
        }

        /// <summary>
        /// Stores the "{IdParcela}_{Status}" text returned for one installment on the detail
        /// identified by idAtualizar.
        /// </summary>
        private void AtualizarDetalhesParcela(string idAtualizar, string retornoRegistradoraParcela)
        {
            new ImportacaoNegocio().AtualizarDetalhesRemessaCnab500IntegracaoRegistradoraParcela(idAtualizar, retornoRegistradoraParcela);
        }

        /// <summary>
        /// Sucesso when every detail has a RetornoRegistradora (All is also true for an empty
        /// list), ParcialmenteConcluido when only some do, Falha when none do. The header is then
        /// stamped with the current time and the user.
        /// </summary>
        private void AtualizarIntegracao(int idHeader, string usuarioIntegracao)
        {
            var dadosNegocio = new ImportacaoNegocio();

            var dadosDetalhes = dadosNegocio.ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);
            StatusIntegracaoRegistradora status;
            if (dadosDetalhes.All(x => !string.IsNullOrEmpty(x.RetornoRegistradora)))
            {
                status = StatusIntegracaoRegistradora.Sucesso;
            }
            else
            {
                status = dadosDetalhes.Any(x => !string.IsNullOrEmpty(x.RetornoRegistradora)) ? StatusIntegracaoRegistradora.ParcialmenteConcluido : StatusIntegracaoRegistradora.Falha;
            }

            var dadosHeader = dadosNegocio.GetHeaderRemessaRalrotroCnab500ByIdReg(idHeader);
            dadosHeader.DataIntegracaoRegistradora = DateTime.Now;
            dadosHeader.UsuarioIntegracaoRegistradora = usuarioIntegracao;
            // Status and description receive the same display text of the computed status.
            dadosHeader.StatusIntegracaoRegistradora = status.GetDisplayString();
            dadosHeader.DescricaoIntegracaoRegistradora = status.GetDisplayString();
            dadosNegocio.AtualizarHeaderRemessaRalrotroCnab500(dadosHeader);
        }
        #endregion

        /// <summary>
        /// Writes one log row with a fresh Guid and the current time. The registry name comes from
        /// the enum, defaulting to Cerc, and the layout label is fixed; metodo holds the step
        /// description and dados holds the JSON or response body.
        /// </summary>
        private void GravarLogIntegracao(int idHeader, string metodo, string dados, Registradora certificadora = Registradora.Cerc)
        {
            var logIntegracao = new LogIntegracaoRegistradora()
            {
                Guid = Guid.NewGuid(),
                IdHeader = idHeader,
                Metodo = metodo,
                Certificadora = Enum.GetName(typeof(Registradora), certificadora),
                Layout = "Cnab500RemessaRalrotro",
                Data = DateTime.Now,
                Dados = dados
            };

            new LogIntegracaoRegistradoraNegocio().Criar(logIntegracao);
        }
    }
}
