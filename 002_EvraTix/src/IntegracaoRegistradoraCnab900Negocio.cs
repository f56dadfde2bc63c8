/*
 * Sends the detail rows of an imported CNAB 900 remittance to the CERC registry and writes the
 * results back. Integracao picks the registry from the portfolio, and EnviarIntegracaoCerc loads
 * the header and its details, splits the details by EspecieTitulo into a CCB group and a duplicata
 * group, and sends each group one contract at a time. A contract is every detail that shares
 * NumeroControleParticipante. Each request carries keys shaped "REC{header}_{detail}_{index}", and
 * each success response is mapped back to detail rows through the middle segment of those keys.
 * AtualizarIntegracao runs before and after the sends and derives the header status from which
 * details already hold a registry return.
 */
using Atlas.Rec.ExternalServices.CERC;
using Atlas.Rec.ExternalServices.CERC.Duplicatas;
using Atlas.Rec.Utils;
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
    public class IntegracaoRegistradoraCnab900Negocio
    {
        /// <summary>
        /// Entry point for one header. The registry is chosen from the portfolio, and only
        /// Registradora.Cerc is handled; any other value throws ArgumentOutOfRangeException. When
        /// no exception is raised, the result is an empty string.
        /// </summary>
        public string Integracao(int idHeader, string usuarioIntegracao, int idCarteira)
        {
            var registradora = ObterRegistradoraByCarteira(idCarteira);

            switch (registradora)
            {
                case Registradora.Cerc:
                    this.EnviarIntegracaoCerc(idHeader, usuarioIntegracao, idCarteira);

                    break;
                default:
                    throw new ArgumentOutOfRangeException("registradora", registradora, null);
            }

            return string.Empty;
        }

        /// <summary>
        /// Parses the portfolio's Registradora through its string form, so the stored value can be
        /// either the enum name or its numeric text. Enum.Parse throws if the value matches no
        /// member.
        /// </summary>
        private static Registradora ObterRegistradoraByCarteira(int idCarteira)
        {
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            return (Registradora)Enum.Parse(typeof(Registradora), carteira.Registradora.ToString());
        }

        /// <summary>
        /// Fails fast when the header or its details are missing, so nothing is sent. The CCB group
        /// is sent before the duplicata group, and an exception in either send propagates out of
        /// this method. If the CCB send throws, the duplicata group is not sent and the closing
        /// status refresh does not run.
        /// </summary>
        private void EnviarIntegracaoCerc(
            int idHeader,
            string usuarioIntegracao,
            int idCarteira)
        {
            var dadosHeader = new ImportacaoNegocio().GetHeaderRemessaCnab900ById(idHeader);

            if (dadosHeader == null)
                throw new Exception("Não encontrado dados para o header solicitado.");

            var dadosOperacoes = new ImportacaoNegocio().ListarDetalhesRemessaCnab900PorHeader(idHeader);

            if (dadosOperacoes == null || !dadosOperacoes.Any())
                throw new Exception("Não encontrado dados dos detalhes, para o header solicitado.");

            // Status refresh before anything is sent, recording the user and date against the
            // current state of the details.
            this.AtualizarIntegracao(idHeader, usuarioIntegracao);

            // The portfolio used in the payloads is loaded from the header's own IdCarteira.
            var dadosCarteira = new CarteiraNegocio().GetCarteiraById(dadosHeader.IdCarteira);
            var dadosParametros = new DadosParametrosNegocio().ListarPrimeiro();

            var valoresCcb = new List<string>
                {
                    "41",
                    "70",
                    "71",
                    "CCB"
                };
            // The CCB match is an exact, case-sensitive comparison with the listed codes. A detail
            // whose code is in neither list is not sent by this method.
            var dadosCcb = dadosOperacoes.Where(x => valoresCcb.Contains(x.EspecieTitulo)).ToList();

            if (dadosCcb?.Any() == true)
                this.EnviarIntegracaoCercCcb(dadosCcb, dadosHeader, idHeader, usuarioIntegracao, dadosCarteira, dadosParametros);

            var valoresDuplicatas = new List<string>
                {
                    "01",
                    "14",
                    "11",
                    "07",
                    "73",
                    "25",
                    "97",
                    "DUPLICATA",
                    "DUPLICATAS"
                };
            // Unlike the CCB filter, EspecieTitulo is upper-cased here, so "duplicata" and
            // "Duplicata" both match; a null EspecieTitulo would throw here.
            var dadosDuplicata = dadosOperacoes.Where(x => valoresDuplicatas.Contains(x.EspecieTitulo.ToUpper())).ToList();

            if (dadosDuplicata?.Any() == true)
                this.EnviarIntegracaoCercDuplicatas(dadosDuplicata, dadosHeader, idHeader, usuarioIntegracao, dadosCarteira, dadosParametros);

            // Second status refresh, run after both groups have been sent, so the header reflects
            // the detail returns written during the sends.
            this.AtualizarIntegracao(idHeader, usuarioIntegracao);
        }

        /// <summary>
        /// Builds and sends one RegistroRequestCercDto per contract. Debtor, issuer and rate data
        /// come from the contract's first row, while the totals and installments cover all of its
        /// rows. An error response throws and stops the loop, so contracts already sent keep their
        /// written returns and later contracts are not sent.
        /// </summary>
        private void EnviarIntegracaoCercCcb(
            IEnumerable<ArquivoCnab900Remessa> dadosOperacoes,
            ArquivoHeaderCnab900Remessa dadosHeader,
            int idHeader,
            string usuarioIntegracao,
            CarteiraModel dadosCarteira,
            DadosParametros dadosParametros)
        {
            // Counts contracts rather than installments, starting at 1 and rising by one per
            // contract. It is used as the suffix of referenciaContrato.
            var numeroParcela = 1;
            var contratos = dadosOperacoes.Select(x => x.NumeroControleParticipante).Distinct();
            foreach (var contrato in contratos)
            {
                var valoresContrato = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato);
                var acoes = new RegistroRequestCercDto();

                acoes.Agentes.OriginadorCnpj = dadosHeader.CodigoOriginador.LimparCnpj();
                acoes.Agentes.DetentorCarteira = dadosCarteira.ChaveRegistradora;
                acoes.Agentes.DetentorCnpj = dadosCarteira.Cnpj.LimparCnpj();
                acoes.Agentes.CnpjAgenteRegistro = dadosParametros.Cnpj.LimparCnpj();

                // An inscription type of "01" maps to person type 1, and any other value maps to
                // 2.
                var tipoInscritoSacado = valoresContrato.FirstOrDefault().IdTipoInscricaoSacado == "01" ? 1 : 2;
                var cpfSacadoImportado = tipoInscritoSacado == 1 ? valoresContrato.FirstOrDefault().NumeroInscricaoSacado?.LimparCPF() : valoresContrato.FirstOrDefault().NumeroInscricaoSacado?.LimparCnpj();
                // For type 1, a cleaned number longer than 11 characters keeps only its last 11.
                // For example, "00012345678901" becomes "12345678901".
                cpfSacadoImportado = (tipoInscritoSacado == 1 && cpfSacadoImportado.Length > 11) ? cpfSacadoImportado.Substring(cpfSacadoImportado.Length - 11) : cpfSacadoImportado;

                var sacado = new SacadoNegocio().ConsultaTodos().FirstOrDefault(a => a.CpfCnpj.LimparCnpj() == cpfSacadoImportado.Trim());

                ContaBancariaSacadoModel contaBancariaSacado = null;
                if (sacado != null)
                {
                    var contasBancarias = new SacadoNegocio().ConsultaContasPorIdSacado(sacado.Id.ToString());
                    if (contasBancarias.Any())
                    {
                        // Only an account flagged ContaPrincipal is used. If none is flagged, the
                        // beneficiary bank fields are sent as empty strings.
                        contaBancariaSacado = contasBancarias.FirstOrDefault(x => x.ContaPrincipal);
                    }
                }

                // For a legal entity (text "PESSOA JURÍDICA" or code "02"), the document is the
                // last 14 characters of Cedente; otherwise it is the last 11. A Cedente shorter
                // than that makes Substring throw.
                var cpfCnpjCedente = (valoresContrato.FirstOrDefault().TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || valoresContrato.FirstOrDefault().TipoPessoaCedente.Trim() == "02") ? valoresContrato.FirstOrDefault().Cedente.Substring(valoresContrato.FirstOrDefault().Cedente.Length - 14, 14).LimparCnpj() : valoresContrato.FirstOrDefault().Cedente.Substring(valoresContrato.FirstOrDefault().Cedente.Length - 11, 11).LimparCnpj();

                // The person type is inferred from the cleaned length: 11 characters or fewer
                // gives 1, and anything longer gives 2.
                var isTipoPessoaCedente = cpfCnpjCedente.Length <= 11 ? 1 : 2;
                var cedente = new SacadoNegocio().ConsultaTodos().FirstOrDefault(a => a.CpfCnpj.LimparCnpj() == cpfCnpjCedente.Trim());

                acoes.Agentes.Devedores = new List<Devedor>
                {
                    new Devedor
                    {
                        Id = null,
                        DevedorTipoPessoa = tipoInscritoSacado,
                        DevedorNumeroDocumento = cpfSacadoImportado,
                        DevedorNomeRazaoSocial = valoresContrato.FirstOrDefault()?.NomeSacado?.Trim(),
                        DevedorCep = valoresContrato.FirstOrDefault().CEP?.LimparCep() ?? sacado?.Cep?.LimparCep(),
                        DevedorNumeroCelular = string.Empty,
                        DevedorEmail = sacado?.Email ?? string.Empty,
                        DevedorStatus = true
                    }
                };

                acoes.Agentes.Garantidores = null;
                // The beneficiary document and bank data are the debtor's, while the issuer fields
                // below come from the cedente.
                acoes.Agentes.BeneficiarioTipoPessoa = tipoInscritoSacado;
                acoes.Agentes.BeneficiarioNumeroDocumento = cpfSacadoImportado;
                if (contaBancariaSacado == null)
                {
                    acoes.Agentes.BeneficiarioBancoCredito = "";
                    acoes.Agentes.BeneficiarioAgenciaCredito = "";
                    acoes.Agentes.BeneficiarioContaCorrenteCredito = "";
                }
                else
                {
                    acoes.Agentes.BeneficiarioBancoCredito = contaBancariaSacado.Banco ?? string.Empty;
                    acoes.Agentes.BeneficiarioAgenciaCredito = contaBancariaSacado.Agencia ?? string.Empty;
                    acoes.Agentes.BeneficiarioContaCorrenteCredito = contaBancariaSacado.NumeroConta ?? string.Empty;
                }

                acoes.Agentes.TipoPessoaEmissor = isTipoPessoaCedente;
                acoes.Agentes.NumeroDocumentoEmissor = cpfCnpjCedente;
                acoes.Agentes.CepBeneficiario = cedente?.Cep?.LimparCep() ?? string.Empty;
                acoes.Agentes.CelularBeneficiario = string.Empty;
                acoes.Agentes.EmailBeneficiario = cedente?.Email ?? string.Empty;

                // The single creditor is always the portfolio's CNPJ, sent as person type 2.
                acoes.Agentes.Credores = new List<Credor>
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

                // Markup of the first row's face value over its present value, in percent. For
                // example, ValorTitulo 110 and ValorPresenteParcela 100 give (110/100 − 1) × 100 =
                // 10. A zero present value yields 0 instead of dividing by zero.
                var valorPresenteParcela = valoresContrato.FirstOrDefault().ValorPresenteParcela == 0 ? 0 : ((valoresContrato.FirstOrDefault().ValorTitulo / valoresContrato.FirstOrDefault().ValorPresenteParcela) - 1) * 100;

                decimal valorTaxa = default;
                // A null BasePeriodo becomes 0, which falls into the branch that sends the markup
                // unchanged.
                var periodoUsuario = dadosCarteira.BasePeriodo.GetValueOrDefault();

                if (periodoUsuario < 2)
                    valorTaxa = valorPresenteParcela;
                else
                {
                    System.DateTime dataPrimeiraParcela = valoresContrato.FirstOrDefault().DataEmissaoTitulo;
                    System.DateTime dataUltimaParcela = valoresContrato.Max(x => x.DataVencimentoTitulo);
                    // The day count spans from the first row's issue date to the latest due date
                    // in the contract.
                    var diasCorridosMensal = new DatasNegocio().QuantidadeDiasUteis(dataPrimeiraParcela, dataUltimaParcela);
                    var jurosAoMes = Convert.ToDouble(valorPresenteParcela);
                    var jurosAoDia = jurosAoMes / 100 + 1;
                    // The markup is compounded over the business-day count between issue and last
                    // due date. The exponent is 21/days for BasePeriodo 3 and 252/days otherwise.
                    // A zero day count keeps the whole-term markup.
                    var exp = diasCorridosMensal == 0 ? 1 : (periodoUsuario == 3) ? (21 / Convert.ToDecimal(diasCorridosMensal)) : (252 / Convert.ToDecimal(diasCorridosMensal));
                    // The division is done in decimal, so 21/30 does not truncate to zero. For
                    // example, a markup of 10 with BasePeriodo 2 over 126 days gives exponent
                    // 252/126 = 2, and 1.1² − 1 yields a rate of 21.
                    var valorJurosAoAno = Math.Pow(Convert.ToDouble(jurosAoDia), Convert.ToDouble(exp));
                    valorTaxa = Convert.ToDecimal((valorJurosAoAno - 1)) * 100;
                }

                var modalidadeOperacao = valoresContrato.FirstOrDefault().ModalidadeOperacao;
                // The first 8 digits of the portfolio CNPJ.
                var codigoCerc = dadosCarteira.Cnpj.LimparCnpj().Substring(0, 8);
                // A CPF is left-padded to 11 digits, while a CNPJ keeps its first 8 digits.
                var codigoSacado = tipoInscritoSacado == 1 ? cpfSacadoImportado.PadLeft(11, '0') : cpfSacadoImportado.Substring(0, 8);
                // Contract text plus the contract counter, left-padded with zeros to 20 characters
                // and cut to the first 20. For example, contract "ABC" with counter 2 gives
                // "0000000000000000ABC2".
                var referenciaContrato = $"{contrato.TrimCompleto()}{numeroParcela}".PadLeft(20, '0').Substring(0, 20);
                var identificacao = $"{codigoCerc}{modalidadeOperacao}{tipoInscritoSacado}{codigoSacado}{referenciaContrato}";

                // The total, net and financed values are all the sum of ValorTitulo over the
                // contract's rows, and the installment count is the number of those rows.
                acoes.ContratoValores = new ContratoValores
                {
                    TipoAtivo = "CCB",
                    IdentificacaoPadronizadaOperacaoCredito = identificacao,
                    CodigoModalidadeOperacaoCredito = 3,
                    CodigoSub = 1,
                    CodigoContratoOperacaoCredito = contrato.TrimCompleto(),
                    DataRegistro = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    DataTransacao = dadosHeader.DataGravacaoArquivo.ToString("yyyy-MM-dd"),
                    DataContratoSistemaIF = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    ValorTotalCredito = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Sum(x => x.ValorTitulo),
                    ValorLiquidoCredito = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Sum(x => x.ValorTitulo),
                    Indexacao = "1",
                    TaxaJurosOperacao = Math.Round(valorTaxa, 2),
                    QuantidadeParcelaContratada = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Count(),
                    ReferenciaExterna = $"REC{dadosHeader.Id}",
                    ValorFinanciadoContrato = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Sum(x => x.ValorTitulo),
                    CodigoContratoScr = null,
                    PercentualIndexador = 0,
                    CodigoMoeda = "R$",
                    NaturezaOperacao = null
                };

                acoes.Garantias = null;

                acoes.Parcelas = new List<Parcela>();
                int indexParcela = 1;

                foreach (var parcela in dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato))
                {
                    var parcelaRegistro =
                        new Parcela
                        {
                            CodigoControleParcelaContratoIf = $"REC{dadosHeader.Id}_{parcela.Id}_{indexParcela}",
                            DataVencimentoParcela = parcela.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                            ValorParcela = parcela.ValorTitulo,
                            ValorPrincipalParcela = parcela.ValorTitulo,
                            NumeroParcela = indexParcela
                        };

                    acoes.Parcelas.Add(parcelaRegistro);
                    indexParcela++;
                }

                acoes.Status = "1";
                acoes.Aditivo = null;

                numeroParcela++;

                // The request is logged before it is sent, so a failed call still leaves the
                // payload in the log.
                this.GravarLogIntegracao(idHeader, $"Enviando dados registradora, contrato:{contrato.TrimCompleto()}", JsonConvert.SerializeObject(acoes, Formatting.Indented));
                var resultadoEnvioCerc = this.EnviarIntegracaoCerc(acoes);

                if (!resultadoEnvioCerc.IsSuccessCreated)
                {
                    this.GravarLogIntegracao(idHeader, $"Retorno dados registradora, com erro", resultadoEnvioCerc.Content);
                    // The error body is parsed for its Erros list, and every Detalhe is joined
                    // into the exception message, each followed by ", ".
                    var resultadoErro = JsonConvert.DeserializeObject<RegistroResponseErroCercDto>(resultadoEnvioCerc.Content);
                    var msgRetorno = "Msg CERC: ";
                    foreach (var erro in resultadoErro.Erros)
                    {
                        msgRetorno += $"{erro.Detalhe}, ";
                    }
                    throw new Exception(msgRetorno);
                }
                else
                {
                    RegistroResponseCercDto resultado = JsonConvert.DeserializeObject<RegistroResponseCercDto>(resultadoEnvioCerc.Content);
                    var idsAtualiza = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Select(x => x.Id.ToString()).Distinct();
                    // Every row of the contract receives the registry's IdRegistro, which is what
                    // AtualizarIntegracao later counts as integrated.
                    this.AtualizarDetalhes(idsAtualiza, resultado.Data.IdRegistro.ToString());
                    foreach (var parcelaRetorno in resultado.Data.Parcelas)
                    {
                        var controleParcela = parcelaRetorno.CodigoControleParcelaContratoIf.Split('_')[1];
                        // Each returned installment writes "IdParcela_Status" onto the detail row
                        // named by the middle segment of its control code.
                        this.AtualizarDetalhesParcela(controleParcela, $"{parcelaRetorno.IdParcela}_{parcelaRetorno.Status}");
                    }
                    // The success entry logs the request payload again, not the response body.
                    this.GravarLogIntegracao(idHeader, $"Retorno dados registradora, com sucesso", JsonConvert.SerializeObject(acoes, Formatting.Indented));
                }
            }
        }

        /// <summary>
        /// Serializes the request as indented JSON and hands it to
        /// IntegracaoCercService.EnviarRegistros, returning the raw RetornoWS for the caller to
        /// inspect.
        /// </summary>
        private RetornoWS EnviarIntegracaoCerc(
            RegistroRequestCercDto dadosEnviar)
        {
            var intCercService = new IntegracaoCercService();
            RetornoWS resultadoEnvioCerc = intCercService.EnviarRegistros(JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented));

            return resultadoEnvioCerc;
        }

        /// <summary>
        /// Sends one batch request per contract, with one registro per detail row, under the
        /// portfolio's ChaveRegistradora as the vehicle id. Error and success handling mirror the
        /// CCB flow, including stopping on the first error response.
        /// </summary>
        private void EnviarIntegracaoCercDuplicatas(
            IEnumerable<ArquivoCnab900Remessa> dadosOperacoes,
            ArquivoHeaderCnab900Remessa dadosHeader,
            int idHeader,
            string usuarioIntegracao,
            CarteiraModel dadosCarteira,
            DadosParametros dadosParametros)
        {
            var numeroParcela = 1;
            var contratos = dadosOperacoes.Select(x => x.NumeroControleParticipante).Distinct();
            foreach (var contrato in contratos)
            {
                var valoresContrato = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato);
                var acoes = new RegistroEmLoteRequestCercDto
                {
                    Veiculo = new RegistroEmLoteVeiculo
                    {
                        Id = dadosCarteira.ChaveRegistradora
                    },
                    AguardarDocumentos = true,
                    BuscarDocumentos = true,
                    Registros = new List<RegistroEmLoteRegistro>()
                };

                // Every operation in the batch uses the contract's latest due date, while each
                // receivable keeps its own due date.
                var dataMaiorVencimento = valoresContrato.Max(x => x.DataVencimentoTitulo);
                var nomeCedente = (valoresContrato.FirstOrDefault().TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || valoresContrato.FirstOrDefault().TipoPessoaCedente.Trim() == "02") ? valoresContrato.FirstOrDefault().Cedente.Substring(valoresContrato.FirstOrDefault().Cedente.Length - 14, 14).LimparCnpj().FormatCnpj() : valoresContrato.FirstOrDefault().Cedente.Substring(valoresContrato.FirstOrDefault().Cedente.Length - 11, 11).LimparCnpj().FormatCpf();
                var tipoDocumentoFiscal = nomeCedente.LimparCnpj().Length <= 11 ? "cpf" : "cnpj";

                var indexParcela = 1;

                RegistroEmLoteRegistro registroEmLote;
                foreach (var parcela in valoresContrato)
                {
                    var operacaoRecebivel = new RegistroEmLoteOperacaoDeUso
                    {
                        Codigo = $"REC{dadosHeader.Id}_{parcela.Id}_{indexParcela}",
                        Data = parcela.DataEmissaoTitulo.ToString("yyyy-MM-dd"),
                        Tipo = parcela.Coobrigacao.Contains("SEM") ? 2 : 1,
                        Valor = parcela.ValorPresenteParcela,
                        Vencimento = dataMaiorVencimento.ToString("yyyy-MM-dd"),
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
                                        Numero = nomeCedente
                                    },
                                    Tipo = tipoDocumentoFiscal
                                }
                            }
                        },

                        Modalidade = string.Empty
                    };

                    registroEmLote = new RegistroEmLoteRegistro
                    {
                        Recebivel = new RegistroEmLoteRecebivel
                        {
                            Tipo = "duplicata_servico",
                            Identificador = new RegistroEmLoteIdentificador
                            {
                                Numero = parcela.NumeroDocumento
                            },
                            Vencimento = parcela.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                            Valor = parcela.ValorPresenteParcela,
                            DocumentoFiscal = new RegistroEmLoteDocumentoFiscal
                            {
                                Identificador = new RegistroEmLoteIdentificador
                                {
                                    Numero = parcela.ChaveNota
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


                        OperacaoDeUso = operacaoRecebivel,

                        ReferenciaExterna = $"REC{dadosHeader.Id}_{parcela.Id}_{indexParcela}",
                        Publicidade = false
                    };

                    acoes.Registros.Add(registroEmLote);
                    indexParcela++;
                }

                numeroParcela++;
                this.GravarLogIntegracao(idHeader, $"Enviando dados registradora, contrato:{contrato.TrimCompleto()}", JsonConvert.SerializeObject(acoes, Formatting.Indented));
                var resultadoEnvioCerc = this.EnviarIntegracaoCercDuplicatas(acoes);

                if (!resultadoEnvioCerc.IsSuccessCreated)
                {
                    this.GravarLogIntegracao(idHeader, $"Retorno dados registradora, com erro", resultadoEnvioCerc.Content);
                    var resultadoErro = JsonConvert.DeserializeObject<RegistroResponseErroCercDto>(resultadoEnvioCerc.Content);
                    var msgRetorno = "Msg CERC: ";
                    foreach (var erro in resultadoErro.Erros)
                    {
                        msgRetorno += $"{erro.Detalhe}, ";
                    }
                    throw new Exception(msgRetorno);
                }
                else
                {
                    RegistroResponseCercDto resultado = JsonConvert.DeserializeObject<RegistroResponseCercDto>(resultadoEnvioCerc.Content);
                    var idsAtualiza = dadosOperacoes.Where(x => x.NumeroControleParticipante == contrato).Select(x => x.Id.ToString()).Distinct();
                    this.AtualizarDetalhes(idsAtualiza, resultado.Data.IdRegistro.ToString());
                    foreach (var parcelaRetorno in resultado.Data.Parcelas)
                    {
                        var controleParcela = parcelaRetorno.CodigoControleParcelaContratoIf.Split('_')[1];
                        this.AtualizarDetalhesParcela(controleParcela, $"{parcelaRetorno.IdParcela}_{parcelaRetorno.Status}");
                    }
                    this.GravarLogIntegracao(idHeader, $"Retorno dados registradora, com sucesso", JsonConvert.SerializeObject(acoes, Formatting.Indented));
                }
            }
        }

        /// <summary>
        /// Serializes the batch as indented JSON and posts it through
        /// IntegracaoCercDuplicatasService.EnviarRegistrosEmLote.
        /// </summary>
        private RetornoWS EnviarIntegracaoCercDuplicatas(
            RegistroEmLoteRequestCercDto dadosEnviar)
        {
            var intCercService = new IntegracaoCercDuplicatasService();
            RetornoWS resultadoEnvioCerc = intCercService.EnviarRegistrosEmLote(JsonConvert.SerializeObject(dadosEnviar, Formatting.Indented));

            return resultadoEnvioCerc;
        }

        private void AtualizarDetalhes(IEnumerable<string> idsAtualizar, string retornoRegistradora)
        {
            // Passes the ids as one comma-separated string, for example "12,13,14", so all rows of
            // a contract are updated in one call.
            new ImportacaoNegocio().AtualizarDetalhesRemessa900IntegracaoRegistradora(string.Join(",", idsAtualizar), retornoRegistradora);
        }

        private void AtualizarDetalhesParcela(string idAtualizar, string retornoRegistradoraParcela)
        {
            new ImportacaoNegocio().AtualizarDetalhesRemessa900IntegracaoRegistradoraParcela(idAtualizar, retornoRegistradoraParcela);
        }

        /// <summary>
        /// Reloads the details and classifies them. If every detail has a RetornoRegistradora, the
        /// status is Integrado; if only some do, it is IntegradoComFalha; if none do, it is
        /// NaoIntegrado. Both the status and the description receive the same display string.
        /// </summary>
        private void AtualizarIntegracao(int idHeader, string usuarioIntegracao)
        {
            var negocioImportacao = new ImportacaoNegocio();
            StatusIntegracaoRegistradora statusIntegracao;

            var dadosOperacoes = negocioImportacao.ListarDetalhesRemessaCnab900PorHeader(idHeader);

            var todosDetalhesIntegrados = dadosOperacoes.All(x => !string.IsNullOrEmpty(x.RetornoRegistradora));
            if (todosDetalhesIntegrados)
                statusIntegracao = StatusIntegracaoRegistradora.Integrado;
            else
            {
                var algunsDetalhesIntegrados = dadosOperacoes.Any(x => !string.IsNullOrEmpty(x.RetornoRegistradora));
                statusIntegracao = algunsDetalhesIntegrados ? StatusIntegracaoRegistradora.IntegradoComFalha : StatusIntegracaoRegistradora.NaoIntegrado;
            }

            // The header is re-read here rather than passed in, so the update starts from its
            // stored state.
            var dadosHeader = negocioImportacao.GetHeaderRemessaCnab900ById(idHeader);

            dadosHeader.DataIntegracaoRegistradora = DateTime.Now;
            dadosHeader.UsuarioIntegracaoRegistradora = usuarioIntegracao;
            dadosHeader.StatusIntegracaoRegistradora = statusIntegracao.GetDisplayString();
            dadosHeader.DescricaoIntegracaoRegistradora = statusIntegracao.GetDisplayString();

            negocioImportacao.AtualizarHeaderRemessaCnab900(dadosHeader);
        }

        /// <summary>
        /// Each log entry gets a fresh Guid and the current local time. Certificadora is stored as
        /// the enum member name, defaulting to Cerc.
        /// </summary>
        private void GravarLogIntegracao(int idHeader, string metodo, string dados,
            Registradora certificadora = Registradora.Cerc)
        {
            var reg = new LogIntegracaoRegistradora()
            {
                Guid = Guid.NewGuid(),
                IdHeader = idHeader,
                Metodo = metodo,
                Certificadora = Enum.GetName(typeof(Registradora), certificadora),
                Layout = "Cnab900RemessaRalrotro",
                Data = DateTime.Now,
                Dados = dados,
            };

            new LogIntegracaoRegistradoraNegocio().Criar(reg);
        }
    }
}
