/*
 * Sends a remittance batch (a header plus its detail records, looked up by header id) to an
 * external signing or registration service, and records each step's outcome on the header.
 * Integracao2000 loads the batch and builds one request model for the chosen Certificadora. It
 * fills that model with titles in one pass per registered assignor, sends it through
 * IntegracaoNegocioCertificadora, and writes the returned status back. RecebimentoIntegracao2000
 * handles the reply: it stores each returned signed-file name on the matching detail rows and
 * derives the header status from how many rows now have one. IntegracaoRecContraparte and
 * IntegracaoId each export the batch as a layout file, zip it, post it to another API and write
 * their own status fields on the header. The layout id constant is shared by every export and REC
 * API query, and _integraCert is recreated before each use.
 */
using Atlas.Rec.ExternalServices.RecApi;
using Atlas.Rec.Utils.Enums;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.API.Integracao;
using ALROREN.Model.API.Integracao.Id.Request.Operacao;
using ALROREN.Model.API.Integracao.Id.Response.Operacao;
using ALROREN.Model.Cedente;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Importacao;
using ALROREN.Model.Integracao;
using ALROREN.Model.Sacado;
using ALROREN.Model.ViewModel;
using EvraTix.Dados;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace EvraTix
{
    public class IntegracaoCnab2000Negocio
    {

        /// <summary>
        /// Read once per instance. Only RecebimentoIntegracao2000 uses it, both to build the SATDao
        /// and as the target of the status query.
        /// </summary>
        readonly string _connectionStringRec = Helpers.ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Used for every ExportarLayout call and as the layout key in the REC API lookups and
        /// workflow request, so changing it affects all of them together.
        /// </summary>
        private const string IdLayoutArquivo = "0acc9999-bfa2-461c-9beb-9869a10bdb20";

        /// <summary>
        /// Reassigned to a new instance before every use, so no state carries over from one call to
        /// the next.
        /// </summary>
        private IntegracaoNegocioCertificadora _integraCert;

        /// <summary>
        /// Returns an empty string on success. Any failure, including a non-empty status from the
        /// send, is thrown as an exception after the status has been stored on the header.
        /// </summary>
        public string Integracao2000(int idHeader, string usuarioIntegracao, Certificadora certificadora, int? idDemaisParticipante = null, byte[] termoCessaoQCertifica = null)
        {
            // The header is marked before any validation, so if a lookup below throws, it keeps
            // this status. AtualizarIntegracao is called here without idDemaisParticipante, so
            // ConsultorId is set to null.
            AtualizarIntegracao(idHeader, usuarioIntegracao, "Enviando");

            var dadosHeader = new ImportacaoNegocio().GetHeaderRemessaCnab900ByIdReg(idHeader);
            if (dadosHeader == null)
                throw new Exception("Não encontrado dados para o header solicitado.");
            // An empty detail list is rejected because every builder below sums or filters these
            // rows.
            var dadosOperacoes = new ImportacaoNegocio().ListarDetalhesRemessaCnab900PorHeader(idHeader);
            if (dadosOperacoes == null || !dadosOperacoes.Any())
                throw new Exception("Não encontrado dados dos detalhes, para o header solicitado.");

            // Holds the full portfolio record, not just its CNPJ. Its Cnpj, Nome, TokenqCertifica,
            // IdConsultor, IdAdministrador and IdCustodiante fields are read by the builders.
            var cnpjFundo = new CarteiraNegocio().GetCarteiraById(dadosHeader.IdCarteira);

            var demaisNegocio = new DemaisParticipantesNegocio();
            var dadosDemaisConsulter = demaisNegocio.ListarPrimeiroPor(a => a.IdCarteira == dadosHeader.IdCarteira && a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor); 
            
            // The term number of the first detail stands for the whole batch. It reaches each
            // builder as its termoCessao argument.
            var cpfCnpjCedente = dadosOperacoes.Select(x => x.NumeroTermoCessao).FirstOrDefault().Trim();

            try
            {
                var dadosAssine = new EnvioCnabIntegracao();
                var dadosCRDC = new CRDCModel();
                var dadosQCertifica = new QCertificaModel();
                var dadosFinanBlue = new CRDCModel.RequisicaoCertificado();

                // The assignor document is the tail of the raw Cedente text: the last 14
                // characters for a legal entity (type "PESSOA JURÍDICA" or "02"), otherwise the
                // last 11. For example, "NOME 12345678000190" with type "02" yields
                // "12345678000190". Distinct keeps each document once.
                var arrayCedentesCpfCnpj = dadosOperacoes.Select(x => x.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" || x.TipoPessoaCedente.ToUpper() == "02"
                        ? x.Cedente.Substring(x.Cedente.Length - 14, 14)
                        : x.Cedente.Substring(x.Cedente.Length - 11, 11))
                    .Distinct(); //Pega os CNPJs dos cedentes para buscar par enviar as assinaturas

                // If any approved assignor belongs to this portfolio, the list is narrowed to
                // those; otherwise the full approved list is kept.
                var arrayCedentesCompletos = new CedenteNegocio().ConsultaCedentesAprovados();

                var arrayCedentes = arrayCedentesCompletos.Where(x => x.IdCarteira == dadosHeader.IdCarteira).ToList();
                if (arrayCedentes.Any())
                    arrayCedentesCompletos = arrayCedentes;
                
                var nomesCedentesValidos = new List<string>();
                if (nomesCedentesValidos == null)
                    throw new ArgumentNullException(nameof(nomesCedentesValidos));

                // Only assignors found here get a pass in the loop below. If none are found, the
                // exception lists the queried documents joined by "| ".
                var arrayCedentesCompletosPorCpfCnpjSis = new CedenteNegocio().ConsultaPorCpfCnpj(arrayCedentesCpfCnpj.ToList());
                if (arrayCedentesCompletosPorCpfCnpjSis == null || arrayCedentesCompletosPorCpfCnpjSis.Count() == 0)
                    throw new Exception("Não foram encontrados cedentes cadastrados para as operações. CNPJ consultados: " + String.Join("| ", arrayCedentesCpfCnpj));

                // Only the model for the chosen Certificadora is built; the others stay as empty
                // instances. Each builder gets the first extracted document as cedenteCnpj, so
                // signer parties come from that one assignor even when the batch has several.
                switch (certificadora)
                {
                    case Certificadora.AssinePelaInternet:
                        dadosAssine = MontarDadosAssinePelaInternet(dadosHeader, dadosOperacoes, cnpjFundo, cpfCnpjCedente);
                        break;
                    case Certificadora.QCertifica:
                        // QCertifica needs two payloads: the exported layout file here, and a CRDC
                        // model that is sent alongside it.
                        dadosQCertifica = MontarDadosQCertifica(dadosHeader, cnpjFundo.TokenqCertifica);

                        dadosCRDC = MontarDadosCRDC(dadosHeader, dadosOperacoes, cnpjFundo, cpfCnpjCedente, arrayCedentesCpfCnpj.FirstOrDefault());
                        break;
                    case Certificadora.Crdc:
                        dadosCRDC = MontarDadosCRDC(dadosHeader, dadosOperacoes, cnpjFundo, cpfCnpjCedente, arrayCedentesCpfCnpj.FirstOrDefault());
                        break;
                    case Certificadora.FinanBlue:
                        dadosFinanBlue = MontarDadosFinanBlue(dadosHeader, dadosOperacoes, cnpjFundo, cpfCnpjCedente, arrayCedentesCpfCnpj.FirstOrDefault());
                        break;
                }

                // One pass per registered assignor. CRDC and FinanBlue hold a single assignor in
                // their models, so each pass adds its titles to that assignor's list (CRDC also
                // names it after the assignor of the pass). AssinePelaInternet appends one entry
                // per assignor.
                foreach (var itemCedentes in arrayCedentesCompletosPorCpfCnpjSis)
                {
                    var cpfCnpjCedenteSis = itemCedentes.CpfCnpj;
                    var nomeCedenteSis = itemCedentes.Nome;

                    // AssinePelaInternet and CRDC match operations by the cleaned document of the
                    // registered assignor.
                    if (certificadora == Certificadora.AssinePelaInternet)
                        TratarCedentesAssinePI(dadosOperacoes, dadosAssine, cpfCnpjCedenteSis.LimparCpfCnpj(), nomeCedenteSis);

                    if (certificadora == Certificadora.Crdc || certificadora == Certificadora.QCertifica)
                        TratarCedentesCRDC(dadosOperacoes, dadosCRDC, cpfCnpjCedenteSis.LimparCpfCnpj(), nomeCedenteSis);

                    // FinanBlue matches operations by the assignor's registered name instead. A
                    // null consultant or administrator id on the portfolio becomes 0 before the
                    // participant lookup.
                    if (certificadora == Certificadora.FinanBlue)
                        TratarCedentesFinanBlue(dadosOperacoes, dadosFinanBlue, nomeCedenteSis, cnpjFundo.IdConsultor.GetValueOrDefault(), cnpjFundo.IdAdministrador.GetValueOrDefault());
                }

                var status = string.Empty;
                // All three codes equal the header id: codigoRemessa and both id fields are set
                // from dadosHeader.Id by the builders, and QCertifica passes idHeader directly.
                switch (certificadora)
                {
                    case Certificadora.AssinePelaInternet:
                        status = EnviarIntegracao(dadosAssine, dadosAssine.codigoRemessa, Certificadora.AssinePelaInternet);
                        break;
                    case Certificadora.QCertifica:
                        status = EnviarIntegracao(dadosQCertifica, idHeader.ToString(), Certificadora.QCertifica, dadosCRDC);
                        break;
                    case Certificadora.Crdc:
                        status = EnviarIntegracao(dadosCRDC, dadosCRDC.requisicaoCertificado.id.ToString(), Certificadora.Crdc);
                        break;
                    case Certificadora.FinanBlue:
                        status = EnviarIntegracao(dadosFinanBlue, dadosFinanBlue.id.ToString(), Certificadora.FinanBlue);
                        break;
                }

                // The status is saved before it is thrown. For example, a status containing
                // "pendente" in any case is stored as "Pendente Assinatura", with the raw text in
                // DescricaoIntegracao, and is still thrown because it is not empty.
                AtualizarIntegracao(idHeader, usuarioIntegracao, status);

                if (!string.IsNullOrEmpty(status))
                    throw new Exception(status);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The bare throw rethrows the exception with its original stack trace after
                // logging it.
                throw;
            }

            return string.Empty;
        }

        /// <summary>
        /// Appends one entry to dadosAssine.cedentes per call. nomePkcs7 starts empty and is filled
        /// later by RecebimentoIntegracao2000, which finds each title by cnpjSacado,
        /// numeroDocumento and numeroNF.
        /// </summary>
        private static void TratarCedentesAssinePI(List<ArquivoCnab900Remessa> dadosOperacoes, EnvioCnabIntegracao dadosAssine, string cnpjCedente, string nomeCedente)
        {
            var cedenteIterado = new EnvioCnabIntegracaoCedente
            {
                cnpj = cnpjCedente,
                titulos = new List<EnvioCnabIntegracaoCedenteTitulos>()
            };

            // Details are picked by a substring match of the document against the raw Cedente
            // text, which carries the document at its end. Dates are sent as yyyy-MM-dd text.
            var dadosOperacoesDoCedente = dadosOperacoes.Where(x => x.Cedente.Contains(cnpjCedente)).Select(x => new EnvioCnabIntegracaoCedenteTitulos()
            {
                cnpjSacado = x.NumeroInscricaoSacado,
                numeroDocumento = x.NumeroDocumento,
                numeroNF = x.NumeroNotaFiscalDuplicata,
                dataEmissao = x.DataEmissaoTitulo.ToString("yyyy-MM-dd"),
                dataVencimento = x.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                valorNominal = x.ValorTitulo,
                nomePkcs7 = ""
            }).ToList();

            cedenteIterado.titulos = dadosOperacoesDoCedente;
            dadosAssine.cedentes.Add(cedenteIterado);
        }

        /// <summary>
        /// Overwrites the single assignor block in the CRDC request and adds the assignor's titles
        /// to those already there. Address fields are blanked, and any value set by MontarDadosCRDC
        /// is lost.
        /// </summary>
        private static void TratarCedentesCRDC(List<ArquivoCnab900Remessa> dadosOperacoes, CRDCModel dadosCRDC, string cnpjCedente, string nomeCedente)
        {
            // Only these fields are overwritten. The partes list set by MontarDadosCRDC is left
            // untouched, so the signers stay those of the first extracted assignor.
            dadosCRDC.requisicaoCertificado.cedente.cnpj = cnpjCedente.LimparCnpj();
            dadosCRDC.requisicaoCertificado.cedente.nome = nomeCedente;
            dadosCRDC.requisicaoCertificado.cedente.endereco = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.numero = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.complemento = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.bairro = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.cidade = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.uf = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.cep = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.telefone = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.inscricaoEstadual = string.Empty;
            dadosCRDC.requisicaoCertificado.cedente.inscricaoMunicipal = string.Empty;

            // The full drawee list is reloaded on every pass, once per registered assignor.
            var sacados = new SacadoNegocio().ConsultaTodos();

            // A drawee record is matched by name, ignoring case, with only the detail's name
            // trimmed, and the first match wins. With no match, sac is null: address fields become
            // null and tipo falls to "CPF", because a null TipoPessoa is not 2.
            var dadosTitulos = dadosOperacoes.Where(c => c.Cedente.Contains(cnpjCedente))
                                             .Select(c => new
                                             {
                                                 c,
                                                 sac = sacados.Where(a => a.Nome.ToUpper() == c.NomeSacado.ToUpper().Trim()).FirstOrDefault()
                                             })
                                             .Select(c => new CRDCModel.Titulo
                                             {
                                                 tipo = "DUPLICATA",
                                                 numero = c.c.NumeroDocumento,
                                                 numeroControleParticipante = c.c.NumeroControleParticipante,
                                                 dataDeEmissaoDuplicata = c.c.DataEmissaoTitulo,
                                                 dataDeVencimentoDuplicata = c.c.DataVencimentoTitulo,
                                                 valorBruto = c.c.ValorTitulo,
                                                 valorLiquido = c.c.ValorPago,
                                                 comCoobrigacao = !c.c.Coobrigacao.Contains("SEM"),
                                                 sacado = new CRDCModel.Sacado
                                                 {
                                                     nome = c.c.NomeSacado.Trim(),
                                                     cpf = c.sac?.CpfCnpj.LimparCnpj(),
                                                     tipo = (c.sac?.TipoPessoa == 2 ? "CNPJ" : "CPF"),
                                                     endereco = c.sac?.Endereco,
                                                     numero = c.sac?.Numero,
                                                     bairro = c.sac?.Bairro,
                                                     cep = c.sac?.Cep?.Replace("-", ""),
                                                     cidade = c.sac?.Cidade,
                                                     uf = c.sac?.UF,
                                                     UF = c.sac?.UF,
                                                     pais = c.sac?.Pais,
                                                     complemento = c.sac?.Complemento
                                                 }
                                             })
                                             .ToList();

            // Titles accumulate across passes, and a null list counts as empty. Two titles from
            // the first assignor plus three from the second leave five.
            dadosCRDC.requisicaoCertificado.cedente.titulos = new CRDCModel.Titulos { titulo = (dadosCRDC.requisicaoCertificado.cedente.titulos?.titulo ?? new List<CRDCModel.Titulo>()).Concat(dadosTitulos).ToList() };
        }

        /// <summary>
        /// Adds the assignor's titles to the FinanBlue titles. Every drawee is given the same party
        /// list, built from the representatives of both the consultant and the administrator.
        /// </summary>
        private static void TratarCedentesFinanBlue(List<ArquivoCnab900Remessa> dadosOperacoes, CRDCModel.RequisicaoCertificado dadosFinanBlue, string nomeCedente, int idConsultor, int idAdministrador)
        {
            // Both lists are reloaded on every pass of the assignor loop.
            var sacados = new SacadoNegocio().ConsultaTodos();
            var demaisParticipantes = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess();
            // The consultant is looked up by idConsultor and the administrator by idAdministrador.
            // If either lookup is null, the Guid access that follows throws.
            var demaisConsulter = demaisParticipantes.FirstOrDefault(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor && a.Id == idConsultor);
            var demaisAdm = demaisParticipantes.FirstOrDefault(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Administrador && a.Id == idAdministrador);
            var demaisConsulterRepre = new DemaisParticipantesNegocio().ConsultaRepresentantesPorIdDemaisParticipantes(demaisConsulter.Guid.ToString());
            var demaisAdmRepre = new DemaisParticipantesNegocio().ConsultaRepresentantesPorIdDemaisParticipantes(demaisAdm.Guid.ToString());

            // Consultant representatives come first, then the administrator's. A null email
            // becomes an empty string and any unset flag becomes false. The one list object built
            // here is assigned to every drawee below.
            var partes = demaisConsulterRepre.Select(item => new CRDCModel.Parte
            {
                nome = item.Nome,
                cpf = item.Cpf?.LimparCnpj(),
                email = item.Email ?? string.Empty,
                papel = item.TipoString,
                assinaIsoladamente = item.AssinaSozinho ?? false,
                assinaPorEndosso = item.AssinaPorEndosso ?? false,
                assinaTermoCessao = item.AssinaTermoCessao ?? false,
                emiteDuplicata = item.EmiteDuplicata ?? false
            }).ToList();
            partes.AddRange(demaisAdmRepre.Select(item => new CRDCModel.Parte
            {
                nome = item.Nome,
                cpf = item.Cpf?.LimparCnpj(),
                email = item.Email ?? string.Empty,
                papel = item.TipoString,
                assinaIsoladamente = item.AssinaSozinho ?? false,
                assinaPorEndosso = item.AssinaPorEndosso ?? false,
                assinaTermoCessao = item.AssinaTermoCessao ?? false,
                emiteDuplicata = item.EmiteDuplicata ?? false
            }));


            // Unlike the CRDC path, details are matched by the registered name appearing in the
            // raw Cedente text. The match is case-sensitive, so "EMPRESA ABC" matches "EMPRESA ABC
            // 12345678000190" but not "Empresa Abc 12345678000190".
            var titulos = dadosOperacoes.Where(item => item.Cedente.Contains(nomeCedente))
                      .Select(item => new
                      {
                          item,
                          sac = sacados.FirstOrDefault(a => a.Nome.ToUpper() == item.NomeSacado.ToUpper().Trim())
                      })
                      .Select(a => new CRDCModel.Titulo
                      {
                          numero = a.item.NumeroDocumento,
                          numeroControleParticipante = a.item.NumeroControleParticipante,
                          dataDeEmissaoDuplicata = a.item.DataEmissaoTitulo,
                          dataDeVencimentoDuplicata = a.item.DataVencimentoTitulo,
                          valorBruto = a.item.ValorTitulo,
                          valorLiquido = a.item.ValorPago,
                          numeroDaNotaFiscal = a.item.NumeroNotaFiscalDuplicata,
                          serieDaNotaFiscal = a.item.NumeroSerieNotaFiscalDuplicata,
                          nomePkcs7 = string.Empty,
                          chaveNfe = a.item.ChaveNota,
                          comCoobrigacao = !a.item.Coobrigacao.Contains("SEM"),
                          dataVencimentoOriginal = null,
                          tipo = tipoTituloEnum.DUPLICATA,
                          sacado = new CRDCModel.Sacado
                          {
                              nome = a.item.NomeSacado.Trim(),
                              cpf = a.sac?.CpfCnpj?.LimparCnpj(),
                              tipo = (a.sac?.TipoPessoa == 2 ? tipoPessoaEnum.PESSOAJURIDICA : tipoPessoaEnum.PESSOAFISICA),
                              endereco = a.sac?.Endereco,
                              numero = a.sac?.Numero,
                              email = a.sac?.Email,
                              complemento = a.sac?.Complemento,
                              partes = new CRDCModel.Partes { parte = partes }
                          }
                      })
                      .ToList();

            // Titles accumulate across passes; MontarDadosFinanBlue leaves titulos null, so the
            // first pass starts from an empty list.
            dadosFinanBlue.cedente.titulos = new CRDCModel.Titulos { titulo = (dadosFinanBlue.cedente.titulos?.titulo ?? new List<CRDCModel.Titulo>()).Concat(titulos).ToList() };
        }

        /// <summary>
        /// The termoCessao argument receives the batch's term number from Integracao2000. The
        /// cedentes list starts empty and gets one entry per registered assignor in the loop.
        /// </summary>
        private static EnvioCnabIntegracao MontarDadosAssinePelaInternet(ArquivoHeaderCnab900Remessa dadosHeader, List<ArquivoCnab900Remessa> dadosOperacoes, CarteiraModel cnpjFundo, string termoCessao)
        {
            string token = "<ASSINE_API_TOKEN>";
            // The key is built from the helper named GerarHashMd5, applied to "wsapi" plus the
            // local date in ddMMyyyy form, so its value changes each day.
            string key = StringExtensions.GerarHashMd5("wsapi" + DateTime.Now.ToString("ddMMyyyy"));

            var dadosAssine = new EnvioCnabIntegracao
            {
                token = token,
                key = key,
                versao = "1",
                codigoRemessa = dadosHeader.Id.ToString(),
                cnpjFundo = cnpjFundo.Cnpj.LimparCnpj(),
                termoCessao = termoCessao,
                valorBruto = dadosOperacoes.Sum(x => x.ValorTitulo),
                valorLiquido = dadosOperacoes.Sum(x => x.ValorPresenteParcela),
                cedentes = new List<EnvioCnabIntegracaoCedente>()
            };
            return dadosAssine;
        }

        private static CRDCModel MontarDadosCRDC(ArquivoHeaderCnab900Remessa dadosHeader, List<ArquivoCnab900Remessa> dadosOperacoes, CarteiraModel carteira, string termoCessao, string cedenteCnpj)
        {
            // Each line reloads the full participant list and keeps the first entry whose type and
            // id match the portfolio.
            var demaisConsulter = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor && a.Id == carteira.IdConsultor).FirstOrDefault();
            var demaisAdm = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Administrador && a.Id == carteira.IdAdministrador).FirstOrDefault();
            var demaisCustodiante = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess().Where(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Custodiante && a.Id == carteira.IdCustodiante).FirstOrDefault();

            // Only a missing consultant is tolerated: it gives an empty consultancy. A missing
            // administrator or custodian throws when its Guid or name is read.
            var demaisConsulterRepre = demaisConsulter == null ? new List<RepresentanteDemaisParticipantesModel>()
                : new DemaisParticipantesNegocio().ConsultaRepresentantesPorIdDemaisParticipantes(demaisConsulter.Guid.ToString());

            var demaisAdmConsulterRepre = new DemaisParticipantesNegocio().ConsultaRepresentantesPorIdDemaisParticipantes(demaisAdm.Guid.ToString());

            // The approved assignor is found only when its stored CpfCnpj equals the extracted
            // digits exactly. Otherwise cedente is null, the assignor block gets null name and
            // CNPJ, and there are no representatives.
            var cedente = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().Where(a => a.CpfCnpj == cedenteCnpj).FirstOrDefault();

            var cedenteRepre = new List<RepresentanteCedenteModel>();
            if (cedenteCnpj != null && cedente != null)
                cedenteRepre = new CedenteNegocio().ConsultaRepresentantesPorIdCedente(cedente.Guid.ToString()).ToList();

            var partesConsulter = new List<CRDCModel.Parte>();
            foreach (var item in demaisConsulterRepre)
            {
                var crdcParte = new CRDCModel.Parte();
                crdcParte.nome = item.Nome;
                crdcParte.cpf = item.Cpf.LimparCnpj();
                crdcParte.email = item.Email;
                // Type codes map 1 to Sócio, 2 to Representante and 3 to Avalista; any other code
                // becomes an empty role. An unset AssinaSozinho counts as not signing alone.
                crdcParte.papel = item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Socio ? "Sócio" : item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Representante ? "Representante" : item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Avalista ? "Avalista" : "";
                // INDIVIDUAL means the representative signs alone; an unset AssinaSozinho gives
                // CONJUNTO.
                crdcParte.tipo = (item.AssinaSozinho ?? false) ? "INDIVIDUAL" : "CONJUNTO";
                partesConsulter.Add(crdcParte);
            }
            var partesAdm = new List<CRDCModel.Parte>();
            foreach (var item in demaisAdmConsulterRepre)
            {
                var crdcParte = new CRDCModel.Parte();
                crdcParte.nome = item.Nome;
                crdcParte.cpf = item.Cpf.LimparCnpj();
                crdcParte.email = item.Email;
                crdcParte.papel = item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Socio ? "Sócio" : item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Representante ? "Representante" : item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Avalista ? "Avalista" : "";
                crdcParte.tipo = (item.AssinaSozinho ?? false) ? "INDIVIDUAL" : "CONJUNTO";
                partesAdm.Add(crdcParte);
            }
            var partesCedenteCrdc = new List<CRDCModel.ParteCedente>();
            foreach (var item in cedenteRepre)
            {
                var crdcParte = new CRDCModel.ParteCedente();
                crdcParte.nome = item.Nome;
                crdcParte.cpf = item.Cpf.LimparCnpj();
                crdcParte.email = item.Email;
                crdcParte.papel = item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Socio ? "Sócio" : item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Representante ? "Representante" : item.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Avalista ? "Avalista" : "";
                crdcParte.assinaIsoladamente = item.AssinaSozinho ?? false;
                // Every assignor representative is flagged to issue the duplicate, sign by
                // endorsement and sign the assignment term, whatever the stored record says.
                crdcParte.emiteDuplicata = true;
                crdcParte.assinaPorEndosso = true;
                crdcParte.assinaTermoCessao = true;
                partesCedenteCrdc.Add(crdcParte);
            }
            // The operation totals cover all details of the batch. Repurchase and reimbursement
            // are fixed at zero, and both rates are left null.
            var dadosCRDC = new CRDCModel
            {
                requisicaoCertificado = new CRDCModel.RequisicaoCertificado
                {
                    id = dadosHeader.Id,
                    prorrogacaoVencimento = null,
                    operacao = new CRDCModel.Operacao
                    {
                        valorLiquido = dadosOperacoes.Sum(x => x.ValorPresenteParcela),
                        valorBruto = dadosOperacoes.Sum(x => x.ValorTitulo),
                        comAdiantamento = false,
                        termoCessao = termoCessao,
                        valorRecompra = 0.00M,
                        taxaCessao = null,
                        valorReembolso = 0,
                        taxaCessaoAoMes = null
                    },
                    custodiante = new CRDCModel.Custodiante
                    {
                        nomeCustodiante = demaisCustodiante.Nome,
                        cnpjCustodiante = demaisCustodiante.CpfCnpj.LimparCnpj()
                    },
                    fundo = new CRDCModel.Fundo
                    {
                        cnpjFundo = carteira.Cnpj.LimparCnpj(),
                        nomeFundo = carteira.Nome,
                        partes = new CRDCModel.Partes { parte = partesAdm }
                    },
                    consultoria = new CRDCModel.Consultoria
                    {
                        nomeConsultoria = demaisConsulter?.Nome,
                        cnpjConsultoria = demaisConsulter?.CpfCnpj.LimparCnpj(),
                        partes = new CRDCModel.Partes { parte = partesConsulter }
                    },
                    cedente = new CRDCModel.Cedente
                    {
                        nome = cedente?.Nome,
                        cnpj = cedente == null ? null : cedente.CpfCnpj.LimparCnpj(),
                        partes = new CRDCModel.PartesCedentes { parte = partesCedenteCrdc },
                        avalistas = null
                    }
                }
            };
            return dadosCRDC;
        }

        private ALROREN.Model.Integracao.QCertificaModel MontarDadosQCertifica(ArquivoHeaderCnab900Remessa dadosHeader, string qCertificaToken)
        {
            // The batch is exported with the shared layout id, and the returned bytes are sent as
            // UTF-8 text under a fixed file name.
            var dadosLayoutAOuB = new CargaArquivosNegocio()
                .ExportarLayout(IdLayoutArquivo, dadosHeader.Id, true, true, false, "");
            var dadosQCertifica = new QCertificaModel
            {
                Arquivo = Encoding.UTF8.GetString(dadosLayoutAOuB.Item1),
                NomeArquivo = "CNAB 900.txt",
                Token = qCertificaToken,
                Layout = "71f94251-425f-4dce-b631-c695224001a4",
                IdHeader = dadosHeader.Id
            };
            return dadosQCertifica;
        }

        /// <summary>
        /// Unlike MontarDadosCRDC, a missing consultant or custodian only leaves nulls here, and
        /// the fund carries no parties. Representatives of the consultant and administrator are
        /// attached per drawee by TratarCedentesFinanBlue.
        /// </summary>
        private CRDCModel.RequisicaoCertificado MontarDadosFinanBlue(ArquivoHeaderCnab900Remessa dadosHeader, List<ArquivoCnab900Remessa> dadosOperacoes, CarteiraModel carteira, string termoCessao, string cedenteCnpj)
        {
            var demaisParticipantes = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess();
            var demaisConsulter = demaisParticipantes.FirstOrDefault(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor && a.Id == carteira.IdConsultor);
            var demaisCustodiante = demaisParticipantes.FirstOrDefault(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Custodiante && a.Id == carteira.IdCustodiante);
            var cedente = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().Where(a => a.CpfCnpj == cedenteCnpj).FirstOrDefault();
            var cedenteRepre = new List<RepresentanteCedenteModel>();
            if (cedenteCnpj != null && cedente != null)
                cedenteRepre = new CedenteNegocio().ConsultaRepresentantesPorIdCedente(cedente.Guid.ToString()).ToList();
            // The role comes from TipoString, not from the numeric code mapping used in
            // MontarDadosCRDC. Signing flags are fixed to true, as in the CRDC builder.
            var partesCedenteFinan = cedenteRepre.Select(item => new CRDCModel.ParteCedente
            {
                nome = item.Nome,
                cpf = item.Cpf.LimparCnpj(),
                email = item.Email ?? string.Empty,
                papel = item.TipoString,
                assinaIsoladamente = item.AssinaSozinho ?? false,
                emiteDuplicata = true,
                assinaPorEndosso = true,
                assinaTermoCessao = true
            }).ToList();
            var dadosFinanBlue = new CRDCModel.RequisicaoCertificado
            {
                id = dadosHeader.Id,
                prorrogacaoVencimento = null
            };
            dadosFinanBlue.operacao = new CRDCModel.Operacao
            {
                valorLiquido = dadosOperacoes.Sum(x => x.ValorPresenteParcela),
                valorBruto = dadosOperacoes.Sum(x => x.ValorTitulo),
                comAdiantamento = false,
                termoCessao = termoCessao,
                valorRecompra = 0.00M
            };
            dadosFinanBlue.custodiante = new CRDCModel.Custodiante { nomeCustodiante = demaisCustodiante?.Nome, cnpjCustodiante = demaisCustodiante?.CpfCnpj?.LimparCnpj() };
            dadosFinanBlue.fundo = new CRDCModel.Fundo { cnpjFundo = carteira.Cnpj.LimparCnpj(), nomeFundo = carteira.Nome };
            dadosFinanBlue.consultoria = new CRDCModel.Consultoria { nomeConsultoria = demaisConsulter?.Nome, cnpjConsultoria = demaisConsulter?.CpfCnpj.LimparCnpj() };
            // Address fields fall back to empty strings when the assignor is not found. titulos
            // starts null and is filled pass by pass.
            dadosFinanBlue.cedente = new CRDCModel.Cedente
            {
                nome = cedente?.Nome,
                cnpj = cedente?.CpfCnpj.LimparCnpj(),
                endereco = cedente?.Endereco ?? string.Empty,
                numero = cedente?.Numero ?? string.Empty,
                complemento = cedente?.Complemento ?? string.Empty,
                bairro = cedente?.Bairro ?? string.Empty,
                cidade = cedente?.Cidade ?? string.Empty,
                uf = cedente?.UF ?? string.Empty,
                cep = cedente?.Cep?.LimparCep() ?? string.Empty,
                telefone = string.Empty,
                inscricaoEstadual = cedente?.InscricaoEstadual ?? string.Empty,
                inscricaoMunicipal = cedente?.InscricaoMunicipal ?? string.Empty,
                partes = new CRDCModel.PartesCedentes { parte = partesCedenteFinan },
                avalistas = null,
                titulos = null,
                titulosRecompra = null
            };
            return dadosFinanBlue;
        }

        /// <summary>
        /// Handles the reply to the AssinePelaInternet send. It returns silently on a null payload
        /// or on a missing or empty assignor list.
        /// </summary>
        public void RecebimentoIntegracao2000(EnvioCnabIntegracao dadosRecebidos)
        {
            if (dadosRecebidos == null) return;
            if (dadosRecebidos.cedentes == null) return;
            if (!dadosRecebidos.cedentes.Any()) return;

            // codigoRemessa carries the header id sent by MontarDadosAssinePelaInternet. A null
            // value converts to 0, and non-numeric text throws.
            var idHeader = Convert.ToInt32(dadosRecebidos.codigoRemessa);
            var importacao = new ImportacaoNegocio();
            var dadosOperacoes = importacao.ListarDetalhesRemessaCnab900PorHeader(idHeader);

            foreach (var item in dadosRecebidos.cedentes)
            {
                foreach (var titulos in item.titulos)
                {
                    // A detail is matched on drawee document, document number, header and invoice
                    // number together. The query is deferred and runs again for the Count check
                    // below; the loop changes only NomePkcs7, so the result is the same.
                    var listaDetalhesHeader = dadosOperacoes.Where(x => x.NumeroInscricaoSacado == titulos.cnpjSacado && x.NumeroDocumento == titulos.numeroDocumento && x.IdHeader == idHeader && x.NumeroNotaFiscalDuplicata == titulos.numeroNF);
                    foreach (var detalhe in listaDetalhesHeader)
                    {
                        detalhe.NomePkcs7 = titulos.nomePkcs7;
                        try
                        {
                            // Each matched row is saved right away. If a later title fails,
                            // earlier rows stay updated.
                            new ImportacaoNegocio().AtualizarDetalhesRemessaCnab900Integracao(detalhe);
                        }
                        catch (Exception)
                        {
                            throw new Exception("Erro na atualização do Pkcs7 do título: " + titulos.numeroDocumento + ". Integração cancelada!");
                        }
                    }
                    // A returned title with no matching detail cancels the rest of the processing,
                    // but only after the titles before it were saved.
                    if (listaDetalhesHeader.Count() == 0) throw new Exception("Títulos não encontrados para retorno da assinatura CNAB 2000");
                }
            }

            var statusRetorno = string.Empty;

            // The rows in dadosOperacoes were updated in place, so this check sees both earlier
            // and newly returned names. All signed gives "Assinado", some gives "Parcialmente
            // Assinado", none leaves the status empty. For example, two signed out of three is
            // partial.
            if (dadosOperacoes.All(x => !string.IsNullOrEmpty(x.NomePkcs7)))
            {
                statusRetorno = "Assinado";
            }
            if (dadosOperacoes.Any(x => !string.IsNullOrEmpty(x.NomePkcs7)) && dadosOperacoes.Any(x => string.IsNullOrEmpty(x.NomePkcs7)))
            {
                statusRetorno = "Parcialmente Assinado";
            }

            // The header is read again so the new status is written onto its current stored
            // values.
            var dadosHeader = importacao.GetHeaderRemessaCnab900ByIdReg(idHeader);
            dadosHeader.StatusIntegracao = statusRetorno;
            try
            {
                importacao.AtualizarHeaderRemessaCnab900(dadosHeader);

                SATDao dao = new SATDao(_connectionStringRec);
                // A named query is formatted with the header id and run on the REC connection.
                // Failure here or in the header update becomes one generic message.
                String query = String.Format(Dados.SqlQuery.GetQuery("AtualizarHeaderRetornoAssinatura2000"), idHeader);
                dao.Executar(query, _connectionStringRec);
            }
            catch (Exception)
            {
                throw new Exception("Erro na atualização do lote. Integração cancelada!");
            }

            // The log entry, with the payload as indented JSON, is written only after both updates
            // succeed.
            _integraCert = new IntegracaoNegocioCertificadora();
            _integraCert.GravarLogIntegracao(idHeader, "RecebimentoIntegracao2000 - Dados recebidos",
                Newtonsoft.Json.JsonConvert.SerializeObject(dadosRecebidos, Newtonsoft.Json.Formatting.Indented),
                "termo", "LayoutRalrotroRemessa");
        }

        /// <summary>
        /// Every send through this method uses the "LayoutRalrotroRemessa" layout name. An empty
        /// return means success to Integracao2000.
        /// </summary>
        private string EnviarIntegracao(object envioCnab, string codigoRemessa, Certificadora certificadora, CRDCModel dadosCRDC = null)
        {
            _integraCert = new IntegracaoNegocioCertificadora();
            return _integraCert.EnviarIntegracao(envioCnab, codigoRemessa, certificadora, "LayoutRalrotroRemessa", dadosCRDC);
        }

        /// <summary>
        /// Status and description change only when the header is not already Assinado and the new
        /// status is not Transferido. Date, user and ConsultorId are written in every case.
        /// </summary>
        private void AtualizarIntegracao(int idHeader, string usuarioIntegracao, string status, int? idDemaisParticipante = null)
        {
            var importacao = new ImportacaoNegocio();

            var dadosHeader = importacao.GetHeaderRemessaCnab900ByIdReg(idHeader);

            dadosHeader.DataIntegracao = DateTime.Now;
            dadosHeader.UsuarioIntegracao = usuarioIntegracao;
            if (dadosHeader.StatusIntegracao != StatusIntegracao.Assinado.GetDisplayString() && status != StatusIntegracao.Transferido.GetDisplayString())
            {
                // Mapping: any status containing "PENDENTE" in any case becomes "Pendente
                // Assinatura", and empty becomes the Enviado display text; anything else is kept
                // as is. The description keeps the raw text, or Enviado when empty.
                dadosHeader.StatusIntegracao = status.ToUpper().Contains("PENDENTE") ? "Pendente Assinatura" : status == string.Empty ? StatusIntegracao.Enviado.GetDisplayString() : status;
                dadosHeader.DescricaoIntegracao = status == string.Empty ? StatusIntegracao.Enviado.GetDisplayString() : status;
            }
            dadosHeader.ConsultorId = idDemaisParticipante;

            importacao.AtualizarHeaderRemessaCnab900(dadosHeader);
        }

        /// <summary>
        /// Order matters: the send comes first, and on failure the header is marked "Falha na
        /// Integração" and the message is returned rather than thrown. On success, the eligibility
        /// status is stored and then automatic workflow approval is requested. Empty string means
        /// success.
        /// </summary>
        public string IntegracaoRecContraparte(int idHeader, CarteiraModel carteira, string usuarioIntegracao)
        {
            var header = ObterHeader(idHeader);
            var arquivoEmBase64 = GerarArquivoTxtEmZipArquivoString64(idHeader, header.NomeArquivo);

            var recebimentoCnab = new RecebimentoCnab2000
            {
                CnpjFundo = carteira.Cnpj.LimparCnpj(),
                Arquivo = arquivoEmBase64,
                ArquivoNaoZip = false,
                NomeArquivo = header.NomeArquivo,
                UsuarioIntegracao = carteira.UsuarioApiRec
            };

            var status = EnviarDadosApiRec(recebimentoCnab, carteira);
            if (!string.IsNullOrEmpty(status))
            {
                AtualizarStatusIntegracaoRecContraParte(idHeader, usuarioIntegracao, "Falha na Integração");

                return status;
            }

            var situacaoImportacao = ConsultaStatusElegibilidadeImportacao(carteira, idHeader);
            AtualizarStatusIntegracaoRecContraParte(idHeader, usuarioIntegracao, situacaoImportacao);

            EnviarAprovacaoAutomaticaWorkflow(carteira, idHeader);

            return string.Empty;
        }

        private static string EnviarDadosApiRec(RecebimentoCnab2000 recebimentoCnab, CarteiraModel carteira)
        {
            // A failed send is reported only as a fixed message; details from retornoWs are not
            // kept.
            var recApiService = ObterRecApiService(carteira);
            RetornoWS retornoWs = recApiService.SendEnvioCnab2000(recebimentoCnab);

            return !retornoWs.IsSuccessCreated ? "Erro ao integrar com a API do REC Contraparte" : string.Empty;
        }

        /// <summary>
        /// Finds the header id the REC side assigned to this file, by portfolio, file sequence
        /// number and layout. A failed query returns 0, which is still passed on to the eligibility
        /// lookup.
        /// </summary>
        private static int ConsultaInformacaoImportacao(CarteiraModel carteira, int idHeader)
        {
            var header = ObterHeader(idHeader);

            var recApiService = ObterRecApiService(carteira);
            var consultaUltimaImportacao = recApiService.SendUltimaImportacao(carteira.Id, header.NumeroSequencialArquivo, IdLayoutArquivo);

            return !consultaUltimaImportacao.IsSuccessCreated ? 0 : consultaUltimaImportacao.ToObject<IntegracaoContraparteRecViewModel>().IdHeader;
        }

        /// <summary>
        /// Returns the eligibility Status text, or "Falha na Integração" when the query fails.
        /// Either way the result is stored as the header's REC status.
        /// </summary>
        private static string ConsultaStatusElegibilidadeImportacao(CarteiraModel carteira, int idHeader)
        {
            var idHeaderConsulta = ConsultaInformacaoImportacao(carteira, idHeader);

            var recApiService = ObterRecApiService(carteira);
            var statusElegibilidade = recApiService.SendElegibilidadeIntegracao(carteira.Id, idHeaderConsulta, IdLayoutArquivo);

            return !statusElegibilidade.IsSuccessCreated ? "Falha na Integração" : statusElegibilidade.ToObject<ElegibilidadeConciliacaoContraparteRecViewModel>().Status;
        }

        /// <summary>
        /// Sent even when the eligibility lookup failed, and its result is not checked.
        /// </summary>
        private static void EnviarAprovacaoAutomaticaWorkflow(CarteiraModel carteira, int idHeader)
        {
            var model = new AprovacaoWorkFlowAutomaticaRecContraParte
            {
                IdHeader = idHeader,
                LayoutArquivo = IdLayoutArquivo,
                IdCarteira = carteira.Id,
                Login = carteira.UsuarioApiRec
            };

            var recApiService = ObterRecApiService(carteira);
            recApiService.SendEnviarAprovacaoWorkflow(model);
        }

        /// <summary>
        /// The exported bytes go into a single zip entry named after the header's file name, and
        /// the archive is returned as base64 text.
        /// </summary>
        private static string GerarArquivoTxtEmZipArquivoString64(int idHeader, string nomeArquivo)
        {
            var dadosLayoutAOuB = new CargaArquivosNegocio().ExportarLayout(IdLayoutArquivo, idHeader, true, true, false, "");

            return ZipUtils.ZipFilesToBase64(new Dictionary<string, byte[]> { { nomeArquivo, dadosLayoutAOuB.Item1 } });
        }

        private static void AtualizarStatusIntegracaoRecContraParte(int idHeader, string usuarioIntegracao, string status)
        {
            var importacao = new ImportacaoNegocio();
            var dadosHeader = ObterHeader(idHeader);

            dadosHeader.DataIntegracaoRecContraparte = DateTime.Now;
            dadosHeader.UsuarioIntegracaoRecContraparte = usuarioIntegracao;
            dadosHeader.StatusIntegracaoRecContraparte = status;

            importacao.AtualizarHeaderRemessaCnab900(dadosHeader);
        }

        private static ArquivoHeaderCnab900Remessa ObterHeader(int idHeader)
        {
            var importacao = new ImportacaoNegocio();
            var dadosHeader = importacao.GetHeaderRemessaCnab900ByIdReg(idHeader);

            // Throws a clear exception for an unknown id, instead of letting callers dereference
            // null.
            return dadosHeader ?? throw new Exception("Header não encontrado para o ID informado.");
        }

        /// <summary>
        /// A new client is built on every call from the portfolio's URL and credentials, so one
        /// IntegracaoRecContraparte run creates four: send, last import, eligibility and workflow.
        /// </summary>
        private static RecApiService ObterRecApiService(CarteiraModel carteira)
        {
            return new RecApiService(carteira.UrlApiRec, carteira.UsuarioApiRec, carteira.SenhaApiRec);
        }

        public string IntegracaoId(int idHeader, string usuarioIntegracao, string token)
        {
            try
            {
                // Errors raised anywhere in this block, including this empty-export check, are
                // caught below and rethrown with a prefixed message after the header is marked
                // rejected.
                var dadosLayoutAOuB = new CargaArquivosNegocio().ExportarLayout(IdLayoutArquivo, idHeader, true, true, false, "");
                if ((dadosLayoutAOuB.Item1 == null) || (dadosLayoutAOuB.Item1.Length == 0))
                {
                    throw new ArgumentException("Não foi possível exportar o arquivo para integração.");
                }

                var zip = new MemoryStream();

                // leaveOpen is true so the memory stream survives disposal of the archive. The
                // archive writes its central directory when disposed, so ToArray must run after
                // this using block.
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
                {
                    // Every "txt", "TXT", "rem" and "REM" is removed from the exported name, then
                    // ".txt" is appended, so "arquivo.rem" becomes "CNAB 900_arquivo..txt".
                    var entry = archive.CreateEntry("CNAB 900_" + dadosLayoutAOuB.Item2
                            .Replace("txt", "")
                            .Replace("TXT", "")
                            .Replace("rem", "")
                            .Replace("REM", "") + ".txt");
                    using (var stream = entry.Open())
                    {
                        stream.Write(dadosLayoutAOuB.Item1, 0, dadosLayoutAOuB.Item1.Length);
                    }
                }

                var arrayZip = zip.ToArray();

                var envioCnab = new CriarOperacaoRequestIdDto
                {
                    Token = token,
                    File = Convert.ToBase64String(arrayZip)
                };

                var retorno = EnviarIntegracaoId(envioCnab);

                var retornoErro = false;
                // The body is first read as an error object, and any Code other than 200 or 201
                // marks it as an error. If the body does not parse, the flag stays false and only
                // the transport result decides.
                try
                {
                    var erroIdJson = Newtonsoft.Json.JsonConvert.DeserializeObject<CriarOperacaoResponseErroIdDto>(retorno.Content);
                    if (erroIdJson.Code != 200 && erroIdJson.Code != 201)
                        retornoErro = true;
                }
                catch { }

                // Either a failed send or an error code in the body routes to the rejection
                // branch.
                if (!retorno.IsSuccessCreated | retornoErro)
                {
                    AtualizarIntegracaoAdministradora(idHeader, usuarioIntegracao, StatusIntegracaoAdministradora.RejeitadoAdm, string.Empty);

                    var erroIdJson = Newtonsoft.Json.JsonConvert.DeserializeObject<CriarOperacaoResponseErroIdDto>(retorno.Content);
                    // This exception is caught by the outer handler, which marks the header
                    // rejected again and rewraps the message, giving "Erro ao enviar os dados,
                    // Erro ao enviar os dados. X." for error X.
                    throw new Exception("Erro ao enviar os dados. " + erroIdJson.Errors?.FirstOrDefault());
                }
                else
                {
                    var erroIdJson = Newtonsoft.Json.JsonConvert.DeserializeObject<CriarOperacaoResponseIdDto>(retorno.Content);
                    // On success, the TransactionId from the response is stored as the
                    // administrator integration id and the batch awaits client approval.
                    AtualizarIntegracaoAdministradora(idHeader, usuarioIntegracao, StatusIntegracaoAdministradora.PendenteAprovacaoCliente, erroIdJson.TransactionId);
                }

                return String.Empty;

            }
            catch (Exception ex)
            {
                AtualizarIntegracaoAdministradora(idHeader, usuarioIntegracao, StatusIntegracaoAdministradora.RejeitadoAdm, string.Empty);
                throw new Exception("Erro ao enviar os dados, " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Uses the Ralrotro header lookup and update, unlike the CNAB 900 header methods used
        /// elsewhere in this class. The display text of the status is written to both the status
        /// and the description.
        /// </summary>
        private static void AtualizarIntegracaoAdministradora(int idHeader, string usuarioIntegracao, StatusIntegracaoAdministradora status, string retornoAdministradora)
        {
            var importacao = new ImportacaoNegocio();

            var dadosHeader = importacao.GetHeaderRemessaRalrotroById(idHeader);

            dadosHeader.DataIntegracaoAdministradora = DateTime.Now;
            dadosHeader.UsuarioIntegracaoAdministradora = usuarioIntegracao;
            dadosHeader.StatusIntegracaoAdministradora = status.GetDisplayString();
            dadosHeader.DescricaoIntegracaoAdministradora = status.GetDisplayString();
            dadosHeader.IdIntegracaoAdministradora = retornoAdministradora;

            importacao.AtualizarHeaderRemessaRalrotro(dadosHeader);
        }

        /// <summary>
        /// Sends with the "LayoutCnab900Remessa" layout name, not the "LayoutRalrotroRemessa" used
        /// by EnviarIntegracao.
        /// </summary>
        private RetornoWS EnviarIntegracaoId(object envioCnab)
        {
            _integraCert = new IntegracaoNegocioCertificadora();
            return _integraCert.EnviarIntegracaoId(envioCnab, "LayoutCnab900Remessa");
        }
    }
}
