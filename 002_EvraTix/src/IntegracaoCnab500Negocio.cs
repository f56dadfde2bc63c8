/*
 * Sends an imported CNAB 500 remittance, identified by its header id, to an outside service and
 * records each outcome on the stored header. Integracao500 marks the header and loads its detail
 * rows. EnviarCertificadora then stamps each row with an IPOC code, builds the request model for
 * the chosen Certificadora value, adds per-assignor titles through the Tratar methods, and sends
 * it through IntegracaoNegocioCertificadora. RecebimentoIntegracao500 takes the signed reply,
 * stores each title's Pkcs7 name and derives the header's signing status. IntegracaoRecContraparte
 * and IntegracaoId instead export the remittance as a layout file, zip it and post it to the REC
 * API or to the administrator endpoint, saving status, user and time on the header.
 */
using Atlas.Rec.ExternalServices.RecApi;
using Atlas.Rec.Utils;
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
using EvraTix.Helpers;
using Dapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace EvraTix
{
    /// <summary>
    /// Each method creates its own business and data objects when called; the only instance state
    /// is the REC connection string and the most recent certifier integration object.
    /// </summary>
    public class IntegracaoCnab500Negocio
    {
        /// <summary>
        /// Read once when the instance is created; only RecebimentoIntegracao500 uses it, to run
        /// the header-return SQL through SATDao.
        /// </summary>
        readonly string _connectionStringRec = ConnectionStringHelper.GetAtlasRecConnectionString();

		/// <summary>
		/// Replaced by a new instance on every send or log call, so it only ever holds the object
		/// from the latest call and carries nothing from one call to the next.
		/// </summary>
		IntegracaoNegocioCertificadora _integraCert = null;

        /// <summary>
        /// Runs the outbound certifier flow for one header. The header is first marked "Enviando",
        /// then reloaded with its detail rows, sent, and updated again with the returned text. A
        /// non-empty return from EnviarCertificadora is stored on the header and then thrown as an
        /// exception, so a normal return is always the empty string.
        /// </summary>
        public string Integracao500(int idHeader, string usuarioIntegracao, Certificadora certificadora,
            int? idDemaisParticipante = null, byte[] termoCessaoQCertifica = null)
        {
            //Atualizar Informações do Header Sendo Integrado
            AtualizarIntegracao(idHeader, usuarioIntegracao, "Enviando", idDemaisParticipante);

            //Obtendo Dados das Operações
            var dadosHeader = new ImportacaoNegocio().GetHeaderRemessaRalrotroCnab500ByIdReg(idHeader);
            if (dadosHeader == null) throw new Exception("Não encontrado dados para o header solicitado.");

            var dadosOperacoes = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);
            // An empty detail list stops the flow here, after the header was already marked as
            // sending.
            if (dadosOperacoes is null || !dadosOperacoes.Any()) throw new Exception("Não encontrado dados dos detalhes, para o header solicitado.");

            var retornoIntegracao = EnviarCertificadora(dadosHeader, dadosOperacoes, certificadora, termoCessaoQCertifica);
            // Second status write: an empty result becomes the Enviado display value, text
            // containing PENDENTE becomes "Pendente Assinatura", and anything else is stored as
            // given.
            AtualizarIntegracao(idHeader, usuarioIntegracao, retornoIntegracao, idDemaisParticipante);

            if (!string.IsNullOrEmpty(retornoIntegracao))
                throw new Exception(retornoIntegracao);

            return string.Empty;
        }

        /// <summary>
        /// Monta a requisição da certificadora com o header e as operações da remessa (também as da
        /// CNAB 444, nos mesmos campos) e a envia; devolve a resposta de falha ou vazio.
        /// </summary>
        internal string EnviarCertificadora(ArquivoHeaderCnab500RemessaRalrotro dadosHeader, List<ArquivoCnab500RemessaRalrotro> dadosOperacoes,
            Certificadora certificadora, byte[] termoCessaoQCertifica)
        {
            var idHeader = dadosHeader.Id;
            // The carteira supplies the fund CNPJ prefix for IPOC, the certifier token, and the
            // consultant, administrator and custodian ids used by the Montar methods.
            var carteiraModel = new CarteiraNegocio().GetCarteiraById(dadosHeader.IdCarteira);

            var demaisParticipantesNegocio = new DemaisParticipantesNegocio();
            var consultorCarteira = demaisParticipantesNegocio.ListarPrimeiroPor(a =>
                a.IdCarteira == dadosHeader.IdCarteira && a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor);

            // The assignment term number comes from the first detail row only and is trimmed;
            // every row of the remittance is sent under that single term.
            string termoCessao = dadosOperacoes.Select(x => x.NumeroTermoCessao).FirstOrDefault().Trim();

            // Deferred query of distinct assignor documents: the last 14 characters of Cedente for
            // legal entities (type text "PESSOA JURÍDICA" or code "02"), otherwise the last 11, so
            // Cedente must be at least that long. It is evaluated again each time it is
            // enumerated: at the lookup, in the error message and at each FirstOrDefault below.
            var cnpjsCedentes = dadosOperacoes.Select(x => ((x.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA") || (x.TipoPessoaCedente.ToUpper() == "02"))
                ? x.Cedente.Substring(x.Cedente.Length - 14, 14) : x.Cedente.Substring(x.Cedente.Length - 11, 11)).Distinct();

            // Builds each row's IPOC as fund CNPJ prefix + modality + type code + inscription +
            // participant control number and stores it on the row, where TratarCedentesCRDC later
            // sends it as chaveNfe, so this loop must run before the Tratar calls. Example: fund
            // 12345678000190, modality "0301", Coobrigacao "S", a legal-entity assignor whose
            // document ends 98765432000110, and control "ABC" give
            // "12345678"+"0301"+"2"+"98765432"+"ABC" = "123456780301298765432ABC".
            foreach (var item in dadosOperacoes)
            {
                // Only the first 8 characters of the cleaned fund CNPJ are used, so it must clean
                // to at least 8 characters; the value is the same for every row.
                var vCnpj = carteiraModel.Cnpj.LimparCnpj().Substring(0, 8);
                var vModalidadeOperacao = item.ModalidadeOperacao;
                // A modality longer than 4 characters or equal to "0000" is replaced by the Codigo
                // of the first de-para entry whose TipoTitulo equals the row's EspecieTitulo. With
                // no match it becomes "0000". Any other 4-character value is kept as is.
                if (vModalidadeOperacao.Length > 4 || vModalidadeOperacao == "0000")
                {
                    DeParaTipoTituloNegocio tituloNegocio = new DeParaTipoTituloNegocio();
                    var deParaTipoTituloList = tituloNegocio.ListarTodos().Where(x => x.TipoTitulo == item.EspecieTitulo);
                    if (deParaTipoTituloList.Any())
                    {
                        vModalidadeOperacao = deParaTipoTituloList.FirstOrDefault().Codigo;
                    }
                    else
                        vModalidadeOperacao = "0000";
                }
                var vCpfCnpj = ((item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA") || (item.TipoPessoaCedente.ToUpper() == "02")) ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11);
                // Coobrigacao equal to "N" after upper-casing selects the drawee's inscription
                // (PadLeft(1) leaves any non-empty string unchanged); any other value selects the
                // assignor document.
                var vNumero_Inscricao_Cedente = ((item.Coobrigacao.ToUpper().PadLeft(1) == "N") ? item.NumeroInscricaoSacado : vCpfCnpj);
                // The whole inscription is kept only for Coobrigacao "N" with a drawee of type
                // "01"; every other case keeps its first 8 characters.
                vNumero_Inscricao_Cedente = ((item.Coobrigacao.ToUpper().PadLeft(1) == "N") && (item.IdTipoInscricaoSacado == "01")) ? vNumero_Inscricao_Cedente: vNumero_Inscricao_Cedente.Substring(0, 8);
                // Type code: "1" for Coobrigacao "N" with drawee type "01" and "2" for other "N"
                // rows. For all remaining rows the next line gives "2" when the assignor is a
                // legal entity and "1" otherwise.
                var vCodigo_Tipo = ((item.Coobrigacao.ToUpper().PadLeft(1) == "N") && (item.IdTipoInscricaoSacado == "01")) ? "1" : "2";
                vCodigo_Tipo = item.Coobrigacao.ToUpper().PadLeft(1) == "N"? vCodigo_Tipo: ((item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA") || (item.TipoPessoaCedente.ToUpper() == "02")) ? "2":"1";

                var NumeroSequencial = (vCnpj + vModalidadeOperacao + vCodigo_Tipo + vNumero_Inscricao_Cedente + item.NumeroControleParticipante).ToString();

                item.IPOC = NumeroSequencial;
            }

            //Criar a requisição de certificado
            var cedenteNegocio = new CedenteNegocio();
            var todosCedentes = cedenteNegocio.ConsultaCedentesAprovados();
            var listaCedentesCarteira = todosCedentes.Where(x => x.IdCarteira == dadosHeader.IdCarteira).ToList();
            if (listaCedentesCarteira.Any())
                todosCedentes = listaCedentesCarteira;

            // Registered assignors are looked up by the distinct documents; finding none aborts
            // before any request model is built, and the message lists the documents joined by "|
            // ".
            var cedentesCadastrados = new CedenteNegocio().ConsultaPorCpfCnpj(cnpjsCedentes.ToList());

            if (cedentesCadastrados is null || cedentesCadastrados.Count() == 0)
                throw new Exception("Não foram encontrados cedentes cadastrados para as operações. " +
                    "CNPJ consultados: " + string.Join("| ", cnpjsCedentes));

			
			// All four request models are created up front so each variable is non-null whichever
			// certifier is chosen. A Certificadora value outside the switch builds nothing, sends
			// nothing and returns the empty string.
			var envioCnab = new EnvioCnabIntegracao();
			var cnabQCertifica = new QCertificaModel();
			var dadosCRDC = new CRDCModel();
			var envioFinanblue = new CRDCModel.RequisicaoCertificado();
			string retornoIntegracao = string.Empty;
			switch (certificadora)
            {
                case Certificadora.AssinePelaInternet:
                    envioCnab = MontarDadosAssinePelaInternet(dadosHeader, dadosOperacoes, carteiraModel, termoCessao);
                    break;
                case Certificadora.QCertifica:
                    // QCertifica sends both the exported file model and a CRDC model, which is
                    // passed as the extra argument of EnviarIntegracao.
                    cnabQCertifica = MontarDadosQCertifica(dadosHeader, carteiraModel.TokenqCertifica);
                    // The header-level assignor data of the CRDC model comes from the first
                    // distinct assignor document; TratarCedentesCRDC later overwrites the assignor
                    // name and CNPJ on each pass.
                    dadosCRDC = MontarDadosCRDC(dadosHeader, dadosOperacoes, carteiraModel, termoCessao, cnpjsCedentes.FirstOrDefault());
                    break;
                case Certificadora.CRDC_HomologParceiro:
                    dadosCRDC = MontarDadosCRDC(dadosHeader, dadosOperacoes, carteiraModel, termoCessao, cnpjsCedentes.FirstOrDefault());
                    break;
                case Certificadora.Finanblue:
                    envioFinanblue = MontarDadosFinanBlue(dadosHeader, dadosOperacoes, carteiraModel, termoCessao, cnpjsCedentes.FirstOrDefault());
                    break;
            }

			// The term file is set on the QCertifica model for every certifier, but that model is
			// only sent in the QCertifica case.
			cnabQCertifica.ArquivoCessao = termoCessaoQCertifica;
            // CRDC and Finanblue hold a single cedente node: each pass adds its assignor's titles to
            // that node's list (CRDC also names the node after the assignor of the pass).
            // AssinePelaInternet instead adds one entry per assignor.
            foreach (var cedenteCadastrado in cedentesCadastrados)
            {
                var cnpjCedente = cedenteCadastrado.CpfCnpj;
                var nomeCedente = cedenteCadastrado.Nome;

                if (certificadora == Certificadora.AssinePelaInternet)
                    TratarCedentesAssinePI(dadosOperacoes, envioCnab, cnpjCedente, nomeCedente);

                // QCertifica shares the CRDC title handling because it also sends the CRDC model.
                if (certificadora == Certificadora.CRDC_HomologParceiro || certificadora == Certificadora.QCertifica)
                    TratarCedentesCRDC(dadosOperacoes, dadosCRDC, cnpjCedente, nomeCedente
                    , cedenteCadastrado.Endereco, cedenteCadastrado.Numero, cedenteCadastrado.Complemento, cedenteCadastrado.Bairro,
                    cedenteCadastrado.Cidade, cedenteCadastrado.UF, cedenteCadastrado.Cep, string.Empty, cedenteCadastrado.InscricaoEstadual, cedenteCadastrado.InscricaoMunicipal);

                // The carteira's consultant and administrator ids are passed as 0 when unset.
                if (certificadora == Certificadora.Finanblue)
                    TratarCedentesFinanBlue(dadosOperacoes, envioFinanblue, nomeCedente, carteiraModel.IdConsultor.GetValueOrDefault(), carteiraModel.IdAdministrador.GetValueOrDefault());
            }

            switch (certificadora)
            {
                case Certificadora.AssinePelaInternet:
                    // codigoRemessa is the header id as text, which RecebimentoIntegracao500
                    // parses back to find the rows when the signed reply arrives.
                    retornoIntegracao = EnviarIntegracao(envioCnab, envioCnab.codigoRemessa, Certificadora.AssinePelaInternet);
                    break;
                case Certificadora.QCertifica:
                    // QCertifica is identified by the header id; CRDC and Finanblue use the id
                    // copied from the header into the request, which is the same number.
                    retornoIntegracao = EnviarIntegracao(cnabQCertifica, idHeader.ToString(), Certificadora.QCertifica, dadosCRDC);
                    break;
                case Certificadora.CRDC_HomologParceiro:
                    retornoIntegracao = EnviarIntegracao(dadosCRDC, dadosCRDC.requisicaoCertificado.id.ToString(), Certificadora.CRDC_HomologParceiro);
                    break;
                case Certificadora.Finanblue:
                    retornoIntegracao = EnviarIntegracao(envioFinanblue, envioFinanblue.id.ToString(), Certificadora.Finanblue);
                    break;
            }
            return retornoIntegracao;
        }

        /// <summary>
        /// Adds one cedente entry holding this assignor's CNPJ and the rows whose Cedente text
        /// contains the assignor's name; unlike TratarCedentesCRDC, rows are matched by name, not
        /// by document. Dates go out as yyyy-MM-dd and nomePkcs7 is left empty, to be filled from
        /// the signed reply in RecebimentoIntegracao500. A row matching no registered name is sent
        /// in no entry, and a row whose Cedente contains two names appears in both.
        /// </summary>
        private static void TratarCedentesAssinePI(List<ArquivoCnab500RemessaRalrotro> dadosOperacoes, EnvioCnabIntegracao dadosAssine, string cnpjCedente, string nomeCedente)
        {
            var cedenteModel = new EnvioCnabIntegracaoCedente()
            {
                cnpj = cnpjCedente,
                titulos = new List<EnvioCnabIntegracaoCedenteTitulos>()
            };

            var titulos = dadosOperacoes.Where(x => x.Cedente.Contains(nomeCedente))
                .Select(x => new EnvioCnabIntegracaoCedenteTitulos
                {
                    cnpjSacado = x.NumeroInscricaoSacado,
                    numeroDocumento = x.NumeroDocumento,
                    numeroNF = x.NumeroNotaFiscalDuplicata,
                    dataEmissao = x.DataEmissaoTitulo.ToString("yyyy-MM-dd"),
                    dataVencimento = x.DataVencimentoTitulo.ToString("yyyy-MM-dd"),
                    valorNominal = x.ValorTitulo,
                    nomePkcs7 = "",
                })
                .ToList();

            cedenteModel.titulos = titulos;
            // dadosAssine.cedentes must already be a list; MontarDadosAssinePelaInternet creates
            // it empty.
            dadosAssine.cedentes.Add(cedenteModel);
        }
        /// <summary>
        /// The address parameters are accepted, but every address field of the CRDC cedente node is
        /// set to empty. The assignor's titles are added to those already in the node.
        /// </summary>
        private static void TratarCedentesCRDC(List<ArquivoCnab500RemessaRalrotro> dadosOperacoes, CRDCModel dadosCRDC, string cnpjCedente,
            string nomeCedente, string endereco, string numero, string complemento, string bairro, string cidade, string uf, string cep, string telefone, string inscricaoEstadual, string inscricaolMunucipal)
        {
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

            // All registered drawees are reloaded on every pass. A title's drawee is the first
            // whose upper-cased name equals the row's trimmed, upper-cased NomeSacado. When found,
            // its document, type (TipoPessoa 2 gives CNPJ, else CPF) and address are used.
            // Otherwise the row's own address text and inscription are used, with the other
            // address fields null; the inscription is the last 11 characters shown as CPF when the
            // type is "01", and the full number shown as CNPJ otherwise.
            var sacados = new SacadoNegocio().ConsultaTodos();

            // Rows belong to this assignor when the cleaned CNPJ appears in their Cedente text.
            // chaveNfe takes the row's IPOC from EnviarCertificadora with spaces removed.
            // comCoobrigacao is true unless Coobrigacao contains the upper-case text "SEM".
            var titulos = dadosOperacoes.Where(c => c.Cedente.Contains(cnpjCedente.LimparCnpj()))
                .Select(c => new { c, sac = sacados.Where(a => a.Nome.ToUpper() == c.NomeSacado.ToUpper().Trim()).FirstOrDefault() })
                .Select(c => new CRDCModel.Titulo
                {
                    tipo = c.c.EspecieTitulo.ToUpper(),
                    numero = c.c.NumeroDocumento,
                    numeroControleParticipante = c.c.NumeroControleParticipante,
                    dataDeEmissaoDuplicata = c.c.DataEmissaoTitulo,
                    dataDeVencimentoDuplicata = c.c.DataVencimentoTitulo,
                    valorBruto = c.c.ValorTitulo,
                    valorLiquido = c.c.ValorPago,
                    chaveNfe = c.c.IPOC.Replace(" ", "").Trim() ?? string.Empty,
                    sacado = new CRDCModel.Sacado
                    {
                        nome = c.c.NomeSacado.Trim(),
                        cpf = c.sac != null ? c.sac?.CpfCnpj?.LimparCnpj() : c.c.IdTipoInscricaoSacado.ToString() == "01" ? c.c.NumeroInscricaoSacado.ToString().Substring(c.c.NumeroInscricaoSacado.Length - 11) : c.c.NumeroInscricaoSacado.ToString(),
                        tipo = c.sac == null ? c.c.IdTipoInscricaoSacado.ToString() == "01" ? "CPF" : "CNPJ" : c.sac?.TipoPessoa == 2 ? "CNPJ" : "CPF",
                        endereco = c.sac == null ? c.c.EnderecoCompleto : c.sac?.Endereco,
                        numero = c.sac?.Numero,
                        bairro = c.sac?.Bairro,
                        cep = c.sac?.Cep?.Replace("-",""),
                        cidade = c.sac?.Cidade,
                        uf = c.sac?.UF,
                        UF = c.sac?.UF,
                        pais = c.sac?.Pais,
                        complemento = c.sac?.Complemento
                    },
                    comCoobrigacao = !c.c.Coobrigacao.Contains("SEM")
                })
                .ToList();

            // Titles accumulate across passes: a null list counts as empty, and a new Titulos
            // object is built around the old titles plus the new ones.
            dadosCRDC.requisicaoCertificado.cedente.titulos = new CRDCModel.Titulos { titulo = (dadosCRDC.requisicaoCertificado.cedente.titulos?.titulo ?? new List<CRDCModel.Titulo>()).Concat(titulos).ToList() };
        }

        /// <summary>
        /// Adds the assignor's titles to the Finanblue titles. The consultant is filtered by
        /// idConsultor and the administrator by idAdministrador, and both must exist because their
        /// Guid is read. The same list of signing parties is attached to every drawee.
        /// </summary>
        private static void TratarCedentesFinanBlue(List<ArquivoCnab500RemessaRalrotro> dadosOperacoes,
            CRDCModel.RequisicaoCertificado dadosFinanBlue, string nomeCedente, int idConsultor, int idAdministrador)
        {
            // Participants and drawees are reloaded on every assignor pass.
            var demaisParticipantesNegocio = new DemaisParticipantesNegocio();
            var sacadoNegocio = new SacadoNegocio();
            var sacados = sacadoNegocio.ConsultaTodos();
            var demaisParticipantes = demaisParticipantesNegocio.ConsultaTodosDemaisParticipantess();
            // Consultant and administrator are each chosen by both participant type and the
            // carteira's id for that role.
            var consultor = demaisParticipantes.FirstOrDefault(a =>
                a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor && a.Id == idConsultor);
            var administrador = demaisParticipantes.FirstOrDefault(a =>
                a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Administrador && a.Id == idAdministrador);
            var consultorRepresentante =
                demaisParticipantesNegocio.ConsultaRepresentantesPorIdDemaisParticipantes(consultor.Guid.ToString());
            var administradorRepresentante =
                demaisParticipantesNegocio.ConsultaRepresentantesPorIdDemaisParticipantes(administrador.Guid.ToString());
            // Parties are the consultant's representatives followed by the administrator's.
            // Missing signing flags are copied as false and a missing email as empty.
            var partes = consultorRepresentante.Select(item =>
            {
                var parteRepresentante = new CRDCModel.Parte
                {
                    nome = item.Nome,
                    cpf = item.Cpf?.LimparCnpj(),
                    email = item.Email ?? string.Empty,
                    papel = item.TipoString,
                    assinaIsoladamente = item.AssinaSozinho.GetValueOrDefault(),
                    assinaPorEndosso = item.AssinaPorEndosso.GetValueOrDefault(),
                    assinaTermoCessao = item.AssinaTermoCessao.GetValueOrDefault(),
                    emiteDuplicata = item.EmiteDuplicata.GetValueOrDefault()
                };
                return parteRepresentante;
            }).ToList();
            partes.AddRange(administradorRepresentante.Select(item =>
            {
                var parteRepresentante = new CRDCModel.Parte
                {
                    nome = item.Nome,
                    cpf = item.Cpf?.LimparCnpj(),
                    email = item.Email ?? string.Empty,
                    papel = item.TipoString,
                    assinaIsoladamente = item.AssinaSozinho.GetValueOrDefault(),
                    assinaPorEndosso = item.AssinaPorEndosso.GetValueOrDefault(),
                    assinaTermoCessao = item.AssinaTermoCessao.GetValueOrDefault(),
                    emiteDuplicata = item.EmiteDuplicata.GetValueOrDefault()
                };
                return parteRepresentante;
            }));
            // Rows are matched to the assignor by name inside Cedente. Every title is sent as a
            // boleto with no original due date. The drawee's document and address come only from
            // the registry name match and stay null otherwise. Its type is JURIDICA only for
            // TipoPessoa 2, so an unmatched drawee is sent as FISICA.
            var titulos = dadosOperacoes.Where(item => item.Cedente.Contains(nomeCedente))
                .Select(item => new { item, sac = sacados.FirstOrDefault(a => a.Nome.ToUpper() == item.NomeSacado.ToUpper().Trim()) })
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
                    tipo = tipoTituloEnum.boleto,
                    sacado = new CRDCModel.Sacado
                    {
                        nome = a.item.NomeSacado.Trim(),
                        cpf = a.sac?.CpfCnpj?.LimparCnpj(),
                        tipo = a.sac?.TipoPessoa == 2 ? tipoPessoaEnum.JURIDICA : tipoPessoaEnum.FISICA,
                        endereco = a.sac?.Endereco,
                        numero = a.sac?.Numero,
                        email = a.sac?.Email,
                        complemento = a.sac?.Complemento,
                        partes = new CRDCModel.Partes { parte = partes }
                    }
                })
                .ToList();
            // Accumulates titles the same way as TratarCedentesCRDC; MontarDadosFinanBlue leaves
            // titulos null, so the first pass starts from an empty list.
            dadosFinanBlue.cedente.titulos = new CRDCModel.Titulos { titulo = (dadosFinanBlue.cedente.titulos?.titulo ?? new List<CRDCModel.Titulo>()).Concat(titulos).ToList() };
        }
        /// <summary>
        /// Builds the CRDC request without titles. It holds the operation totals, the custodian,
        /// the fund with the administrator's representatives as parties, the consultancy with the
        /// consultant's representatives, and the assignor with its own representatives. Titles and
        /// the final assignor name and CNPJ are set afterwards by TratarCedentesCRDC. The
        /// CarteiraModel parameter supplies the fund CNPJ and the three participant ids.
        /// </summary>
        private CRDCModel MontarDadosCRDC(ArquivoHeaderCnab500RemessaRalrotro dadosHeader, List<ArquivoCnab500RemessaRalrotro> dadosOperacoes, CarteiraModel cnpjFundo, string termoCessao, string cedenteCnpj)
        {
            // Consultant, administrator and custodian are each the first participant with the
            // matching type and the carteira's id for that role.
            var demaisParticipantes = new DemaisParticipantesNegocio().ConsultaTodosDemaisParticipantess();
            var consultor = demaisParticipantes.Where(a =>
                a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor && a.Id == cnpjFundo.IdConsultor).FirstOrDefault();
            var administrador = demaisParticipantes.Where(a =>
                a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Administrador && a.Id == cnpjFundo.IdAdministrador).FirstOrDefault();
            var custodiante = demaisParticipantes.Where(a =>
                a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Custodiante && a.Id == cnpjFundo.IdCustodiante).FirstOrDefault();

            // A carteira without a matching consultant gets an empty consultant party list; the
            // administrator lookup on the next line has no such fallback.
            IEnumerable<RepresentanteDemaisParticipantesModel> consultorRepresentante = consultor == null ? new List<RepresentanteDemaisParticipantesModel>() : new DemaisParticipantesNegocio().ConsultaRepresentantesPorIdDemaisParticipantes(consultor.Guid.ToString());

            var administradorRepresentante = new DemaisParticipantesNegocio().ConsultaRepresentantesPorIdDemaisParticipantes(administrador.Guid.ToString());

            // The assignor's header data is the first approved assignor whose CpfCnpj equals the
            // given document, compared without cleaning.
            var cedente = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().Where(a => a.CpfCnpj == cedenteCnpj).FirstOrDefault();
            var cedenteRepresentante = new List<RepresentanteCedenteModel>();
            if (cedenteCnpj != null)
                cedenteRepresentante = new CedenteNegocio().ConsultaRepresentantesPorIdCedente(cedente.Guid.ToString()).ToList();

            var dadosConsultor = new List<CRDCModel.Parte>();
            foreach (var consultorRep in consultorRepresentante)
            {
                var consult = new CRDCModel.Parte();
                consult.nome = consultorRep.Nome;
                consult.cpf = consultorRep.Cpf.LimparCnpj();
                consult.email = consultorRep.Email;
                // Tipo maps to "Sócio", "Representante" or "Avalista"; any other value gives an
                // empty role. AssinaSozinho true gives "INDIVIDUAL"; false or unset gives
                // "CONJUNTO".
                consult.papel = (consultorRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Socio ? "Sócio" : (consultorRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Representante ? "Representante" : (consultorRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Avalista ? "Avalista" : "")));
                consult.tipo = consultorRep.AssinaSozinho.GetValueOrDefault() ? "INDIVIDUAL" : "CONJUNTO";
                dadosConsultor.Add(consult);
            }

            var dadosAdmin = new List<CRDCModel.Parte>();
            foreach (var adminRep in administradorRepresentante)
            {
                var admin = new CRDCModel.Parte();
                admin.nome = adminRep.Nome;
                admin.cpf = adminRep.Cpf.LimparCnpj();
                admin.email = adminRep.Email;
                admin.papel = (adminRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Socio ? "Sócio" : (adminRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Representante ? "Representante" : (adminRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Avalista ? "Avalista" : "")));
                admin.tipo = adminRep.AssinaSozinho.GetValueOrDefault() ? "INDIVIDUAL" : "CONJUNTO";
                dadosAdmin.Add(admin);
            }

            var dadosCedente = new List<CRDCModel.ParteCedente>();
            foreach (var cedenteRep in cedenteRepresentante)
            {
                var cedente_ = new CRDCModel.ParteCedente();
                cedente_.nome = cedenteRep.Nome;
                cedente_.cpf = cedenteRep.Cpf.LimparCnpj();
                cedente_.email = cedenteRep.Email;
                cedente_.papel = (cedenteRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Socio ? "Sócio" : (cedenteRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Representante ? "Representante" : (cedenteRep.Tipo == (int)RepresentantesTipoDto.RepresentantesTipo.Avalista ? "Avalista" : "")));
                cedente_.assinaIsoladamente = cedenteRep.AssinaSozinho.GetValueOrDefault();
                // Assignor representatives always get emiteDuplicata, assinaPorEndosso and
                // assinaTermoCessao set to true; only assinaIsoladamente follows the record.
                cedente_.emiteDuplicata = true;
                cedente_.assinaPorEndosso = true;
                cedente_.assinaTermoCessao = true;
                dadosCedente.Add(cedente_);
            }


            // valorLiquido sums ValorPresenteParcela and valorBruto sums ValorTitulo over all
            // detail rows, not per assignor; recompra and reembolso go as 0 and the rates as null.
            var envioCRDC = new CRDCModel
            {
                requisicaoCertificado = new CRDCModel.RequisicaoCertificado()
                {
                    id = dadosHeader.Id,
                    prorrogacaoVencimento = null,
                    operacao = new CRDCModel.Operacao
                    {
                        valorLiquido = dadosOperacoes.Sum(x => x.ValorPresenteParcela),
                        valorBruto = dadosOperacoes.Sum(x => x.ValorTitulo),
                        comAdiantamento = false,
                        termoCessao = termoCessao,
                        valorRecompra = 0,
                        taxaCessao = null,
                        valorReembolso = 0,
                        taxaCessaoAoMes = null,
                    },
                    custodiante = new CRDCModel.Custodiante
                    {
                        nomeCustodiante = custodiante?.Nome,
                        cnpjCustodiante = custodiante?.CpfCnpj?.LimparCnpj()
                    },
                    fundo = new CRDCModel.Fundo()
                    {
                        cnpjFundo = cnpjFundo.Cnpj.LimparCnpj(),
                        nomeFundo = cnpjFundo.Nome,
                        partes = new CRDCModel.Partes() { parte = dadosAdmin }
                    },
                    consultoria = new CRDCModel.Consultoria()
                    {
                        nomeConsultoria = consultor?.Nome,
                        cnpjConsultoria = consultor?.CpfCnpj?.LimparCnpj(),
                        partes = new CRDCModel.Partes() { parte = dadosConsultor },
                    },
                    cedente = new CRDCModel.Cedente()
                    {
                        nome = cedente?.Nome,
                        cnpj = cedente?.CpfCnpj?.LimparCnpj(),
                        partes = new CRDCModel.PartesCedentes() { parte = dadosCedente },
                        avalistas = null,
                    }
                }
            };
            return envioCRDC;
        }

        /// <summary>
        /// Exports the header through CargaArquivosNegocio with the same layout id used by the
        /// other exports here. The file text is decoded as UTF-8 and sent under the fixed name
        /// "CNAB 500.txt" with the carteira's token.
        /// </summary>
        private QCertificaModel MontarDadosQCertifica(ArquivoHeaderCnab500RemessaRalrotro dadosHeader, string qCertificaToken)
        {
            var export = new CargaArquivosNegocio().ExportarLayout("2152abe2-11fe-4678-bf5f-dfac102f9a90", dadosHeader.Id,
                           true, true, false, "");

            var envioCnab = new QCertificaModel
            {
                Arquivo = Encoding.UTF8.GetString(export.arquivo),
                NomeArquivo = "CNAB 500.txt",
                Token = qCertificaToken,
                Layout = "71f94251-425f-4dce-b631-c695224001a4",
                IdHeader = dadosHeader.Id
            };

            return envioCnab;
        }
        /// <summary>
        /// Builds the header-level request with an empty cedentes list, which
        /// TratarCedentesAssinePI fills one assignor at a time; the totals are summed over all
        /// rows, as in the CRDC model.
        /// </summary>
        private EnvioCnabIntegracao MontarDadosAssinePelaInternet(ArquivoHeaderCnab500RemessaRalrotro dadosHeader,
            List<ArquivoCnab500RemessaRalrotro> dadosOperacoes, CarteiraModel cnpjFundo, string termoCessao)
        {
            // The key is recomputed on each call from "wsapi" followed by the current local date
            // as eight ddMMyyyy digits and hashed by GerarHashMd5, so it changes when the local
            // date changes.
            string key = ("wsapi" + DateTime.Now.ToString("ddMMyyyy")).GerarHashMd5();
            //Converte Layout RALROTRO em Layout Assine Pela Internet para JSON
            var dadosAssine = new EnvioCnabIntegracao()
            {
                token = "<ASSINE_PELA_INTERNET_TOKEN>",
                key = key,
                versao = "1",
                codigoRemessa = dadosHeader.Id.ToString(),
                cnpjFundo = cnpjFundo.Cnpj.LimparCnpj(),
                termoCessao = termoCessao,
                valorBruto = dadosOperacoes.Sum(x => x.ValorTitulo),
                valorLiquido = dadosOperacoes.Sum(x => x.ValorPresenteParcela),
                cedentes = new List<EnvioCnabIntegracaoCedente>(),
            };

            return dadosAssine;
        }

        /// <summary>
        /// Builds the request without titles. The custodian node comes from the custodian
        /// participant, the consultancy from the consultant, and the assignor from the first
        /// approved assignor with the given document, with missing address fields sent as empty
        /// strings. Fund and consultancy carry no parties here, because TratarCedentesFinanBlue
        /// attaches consultant and administrator representatives to each drawee.
        /// </summary>
        private CRDCModel.RequisicaoCertificado MontarDadosFinanBlue(ArquivoHeaderCnab500RemessaRalrotro dadosHeader,
            List<ArquivoCnab500RemessaRalrotro> dadosOperacoes, CarteiraModel carteira, string termoCessao, string cedenteCnpj)
        {
            var demaisParticipantesNegocio = new DemaisParticipantesNegocio();
            var demaisParticipantes = demaisParticipantesNegocio.ConsultaTodosDemaisParticipantess();
            var consultorRepresentanteModel = demaisParticipantes.FirstOrDefault(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Consultor && a.Id == carteira.IdConsultor);
            // Holds the Custodiante-type participant matched by the carteira's IdCustodiante; it
            // only fills the custodiante node below.
            var administradorRepresentante = demaisParticipantes.FirstOrDefault(a => a.TipoParticipante == (int)DemaisParticipantesDto.DemaisParticipantes.Custodiante && a.Id == carteira.IdCustodiante);
            var cedenteModel = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().FirstOrDefault(a => a.CpfCnpj == cedenteCnpj);
            var cedenteRepresentanteModelList = new List<RepresentanteCedenteModel>();
            if (cedenteCnpj != null)
                cedenteRepresentanteModelList = new CedenteNegocio().ConsultaRepresentantesPorIdCedente(cedenteModel.Guid.ToString()).ToList();
            // Built from the assignor's own representatives, with the three fixed true flags, and
            // placed in cedente.partes.
            var consultoriaRepresentante = cedenteRepresentanteModelList.Select(item => new CRDCModel.ParteCedente
            {
                nome = item.Nome,
                cpf = item.Cpf.LimparCnpj(),
                email = item.Email ?? string.Empty,
                papel = item.TipoString,
                assinaIsoladamente = item.AssinaSozinho.GetValueOrDefault(),
                emiteDuplicata = true,
                assinaPorEndosso = true,
                assinaTermoCessao = true
            }).ToList();
            var envioFinanblue = new CRDCModel.RequisicaoCertificado
            {
                id = dadosHeader.Id,
                prorrogacaoVencimento = null
            };
            envioFinanblue.operacao = new CRDCModel.Operacao
            {
                valorLiquido = dadosOperacoes.Sum(x => x.ValorPresenteParcela),
                valorBruto = dadosOperacoes.Sum(x => x.ValorTitulo),
                comAdiantamento = false,
                termoCessao = termoCessao,
                valorRecompra = 0
            };
            envioFinanblue.custodiante = new CRDCModel.Custodiante
            {
                nomeCustodiante = administradorRepresentante?.Nome,
                cnpjCustodiante = administradorRepresentante?.CpfCnpj?.LimparCnpj()
            };
            envioFinanblue.fundo = new CRDCModel.Fundo
            {
                cnpjFundo = carteira.Cnpj.LimparCnpj(),
                nomeFundo = carteira.Nome
            };
            envioFinanblue.consultoria = new CRDCModel.Consultoria
            {
                nomeConsultoria = consultorRepresentanteModel?.Nome,
                cnpjConsultoria = consultorRepresentanteModel?.CpfCnpj?.LimparCnpj()
            };
            envioFinanblue.cedente = new CRDCModel.Cedente
            {
                nome = cedenteModel?.Nome,
                cnpj = cedenteModel?.CpfCnpj?.LimparCnpj(),
                endereco = cedenteModel?.Endereco ?? string.Empty,
                numero = cedenteModel?.Numero ?? string.Empty,
                complemento = cedenteModel?.Complemento ?? string.Empty,
                bairro = cedenteModel?.Bairro ?? string.Empty,
                cidade = cedenteModel?.Cidade ?? string.Empty,
                uf = cedenteModel?.UF ?? string.Empty,
                cep = cedenteModel?.Cep?.LimparCep() ?? string.Empty,
                telefone = string.Empty,
                inscricaoEstadual = cedenteModel?.InscricaoEstadual ?? string.Empty,
                inscricaoMunicipal = cedenteModel?.InscricaoMunicipal ?? string.Empty,
                partes = new CRDCModel.PartesCedentes { parte = consultoriaRepresentante },
                avalistas = null,
                titulos = null,
                titulosRecompra = null
            };

            return envioFinanblue;
        }

        /// <summary>
        /// Handles the signed reply for a remittance: a null reply, or one without assignors, is
        /// ignored. codigoRemessa must parse as the header id; a null value gives 0 and non-numeric
        /// text throws. Each returned title is matched to a detail row by drawee document, document
        /// number, header and invoice number, and its nomePkcs7 is stored. A missing row or a
        /// failed save ends the whole call with an exception.
        /// </summary>
        public void RecebimentoIntegracao500(EnvioCnabIntegracao dadosRecebidos)
        {
            if (dadosRecebidos == null)
                return;

            if (dadosRecebidos.cedentes == null)
                return;

            if (!dadosRecebidos.cedentes.Any())
                return;

            int idHeader = Convert.ToInt32(dadosRecebidos.codigoRemessa);

            foreach (var cedente in dadosRecebidos.cedentes)
            {
                foreach (var titulos in cedente.titulos)
                {
                    var dadosOperacoes = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroCnab500Por(x =>
                        x.NumeroInscricaoSacado == titulos.cnpjSacado && x.NumeroDocumento == titulos.numeroDocumento && x.IdHeader == idHeader &&
                        x.NumeroNotaFiscalDuplicata == titulos.numeroNF);

                    if (dadosOperacoes == null)
                        throw new Exception("Títulos não encontrados para retorno da assinatura CNAB 500");

                    dadosOperacoes.NomePkcs7 = titulos.nomePkcs7;

                    try
                    {
                        new ImportacaoNegocio().AtualizarDetalhesRemessaRalrotroCnab500(dadosOperacoes);
                    }
                    catch (Exception)
                    {
                        throw new Exception("Erro ao tentar atualizar Pkcs7 para o título:" + titulos.numeroDocumento.ToString() + ". Integração cancelada!");
                    }
                }
            }

            // Status is derived from all rows of the header after the updates. If every row has a
            // Pkcs7 name the status is "Assinado", a mix gives "Parcialmente Assinado", and none
            // leaves it empty. A header with no rows counts as "Assinado", because All over an
            // empty list is true. Example: 3 rows with 2 signed gives the partial status.
            var negocio = new ImportacaoNegocio();
            var cnab500Terminais = negocio.ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);
            var status = string.Empty;
            if (cnab500Terminais.All(x => !string.IsNullOrEmpty(x.NomePkcs7)))
            {
                status = "Assinado";
            }

            if (cnab500Terminais.Any(x => !string.IsNullOrEmpty(x.NomePkcs7)) && cnab500Terminais.Any(x => string.IsNullOrEmpty(x.NomePkcs7)))
            {
                status = "Parcialmente Assinado";
            }

            var header = negocio.GetHeaderRemessaRalrotroCnab500ByIdReg(idHeader);
            header.StatusIntegracao = status;

            // The header save and the named SQL command, formatted with the header id, run in that
            // order; a failure in either is replaced by a generic cancel message.
            try
            {
                negocio.AtualizarHeaderRemessaRalrotroCnab500(header);

                var dao = new SATDao(_connectionStringRec);
                var query = string.Format(SqlQuery.GetQuery("AtualizarHeaderRetornoAssinatura500"), idHeader);
                dao.Executar(query, _connectionStringRec);
            }
            catch (Exception)
            {
                throw new Exception("Erro ao tentar atualizar lote. Integração cancelada!");
            }

            // Gravar o Json dos dados recebidos
            this._integraCert = new IntegracaoNegocioCertificadora();
            this._integraCert.GravarLogIntegracao(idHeader, "RecebimentoIntegracao500 - Dados recebidos",
                    JsonConvert.SerializeObject(dadosRecebidos, Formatting.Indented), "termo",
                    "LayoutRalrotroRemessa", -1, Certificadora.AssinePelaInternet);

        }

        /// <summary>
        /// Wraps the shared certifier sender with the layout name "LayoutRalrotroRemessa";
        /// Integracao500 treats a non-empty returned string as an error.
        /// </summary>
        private string EnviarIntegracao(object envioCnab, string codigoRemessa, Certificadora certificadora, CRDCModel dadosCRDC = null)
        {
            _integraCert = new IntegracaoNegocioCertificadora();
            return _integraCert.EnviarIntegracao(envioCnab, codigoRemessa, certificadora, "LayoutRalrotroRemessa", dadosCRDC);
        }

        /// <summary>
        /// Always stamps the integration date, user and consultant id, setting the id to null when
        /// none is given. Status and description change only while the header is not already
        /// Integrado and the incoming text is not the Assinado display value. Examples: "aguardando
        /// pendente" gives status "Pendente Assinatura" with the raw text as description; "" gives
        /// the Enviado display value for both; "Enviando" is stored as given.
        /// </summary>
        private void AtualizarIntegracao(int idHeader, string usuarioIntegracao, string status, int? idDemaisParticipante = null)
        {
            var negocio = new ImportacaoNegocio();
            var header = negocio.GetHeaderRemessaRalrotroCnab500ByIdReg(idHeader);
            header.DataIntegracao = DateTime.Now;
            header.UsuarioIntegracao = usuarioIntegracao;
            if (header.StatusIntegracao != StatusIntegracao.Integrado.GetDisplayString()
                && status != StatusIntegracao.Assinado.GetDisplayString())
            {
                header.StatusIntegracao = status.ToUpper().Contains("PENDENTE") ? "Pendente Assinatura" : status == string.Empty
                    ? StatusIntegracao.Enviado.GetDisplayString() : status;
                header.DescricaoIntegracao = status == string.Empty
                    ? StatusIntegracao.Enviado.GetDisplayString() : status;
            }
            header.ConsultorId = idDemaisParticipante;
            negocio.AtualizarHeaderRemessaRalrotroCnab500(header);

        }

        /// <summary>
        /// Sends the header's exported file, zipped and Base64-encoded under its stored file name,
        /// to the REC API with the carteira's credentials. On failure the REC status becomes "Falha
        /// na Integração" and the error text is returned. On success the status is set to the
        /// eligibility status read back from the API, an automatic workflow approval is requested,
        /// and empty is returned.
        /// </summary>
        public string IntegracaoRecContraparte(int idHeader, CarteiraModel carteira, string usuarioIntegracao)
        {
            var header = ObterHeader(idHeader);
            var arquivoTxtZip = GerarArquivoTxtEmZipArquivoString64(idHeader, header.NomeArquivo);

            var recebimentoCnab = new RecebimentoCnab500
            {
                CnpjFundo = carteira.Cnpj.LimparCnpj(),
                Arquivo = arquivoTxtZip,
                ArquivoNaoZip = false,
                NomeArquivo = header.NomeArquivo,
                UsuarioIntegracao = carteira.UsuarioApiRec
            };

            var erroIntegracao = EnviarDadosApiRec(recebimentoCnab, carteira);
            if (!string.IsNullOrEmpty(erroIntegracao))
            {
                AtualizarStatusIntegracaoRecContraParte(idHeader, usuarioIntegracao, "Falha na Integração");
                return erroIntegracao;
            }
            else
            {
                var statusElegibilidade = ConsultaStatusElegibilidadeImportacao(carteira, idHeader);
                AtualizarStatusIntegracaoRecContraParte(idHeader, usuarioIntegracao, statusElegibilidade);

                EnviarAprovacaoAutomaticaWorkflow(carteira, idHeader);
                return string.Empty;
            }
        }

        private static string EnviarDadosApiRec(RecebimentoCnab500 recebimentoCnab, CarteiraModel carteira)
        {
            var apiRecService = ObterRecApiService(carteira);
            var retorno = apiRecService.SendEnvioCnab500(recebimentoCnab);

            // Only IsSuccessCreated is checked; the response body is not read.
            return !retorno.IsSuccessCreated ? "Erro ao integrar com a API do REC Contraparte" : string.Empty;
        }

        /// <summary>
        /// Finds the REC-side header id of the last import by carteira and file sequence number; a
        /// failed call yields 0, which ConsultaStatusElegibilidadeImportacao passes on unchanged.
        /// </summary>
        private static int ConsultaInformacaoImportacao(CarteiraModel carteira, int idHeader)
        {
            var header = ObterHeader(idHeader);
            var apiRecService = ObterRecApiService(carteira);
            var retorno = apiRecService.SendUltimaImportacao(carteira.Id, header.NumeroSequencialArquivo, "2152abe2-11fe-4678-bf5f-dfac102f9a90");

            return !retorno.IsSuccessCreated ? 0 : retorno.ToObject<IntegracaoContraparteRecViewModel>().IdHeader;
        }

        /// <summary>
        /// Returns the eligibility status text reported by the API, or "Falha na Integração" when
        /// the call fails; this text becomes the header's REC status.
        /// </summary>
        private static string ConsultaStatusElegibilidadeImportacao(CarteiraModel carteira, int idHeader)
        {
            var idHeaderContraparte = ConsultaInformacaoImportacao(carteira, idHeader);
            var apiRecService = ObterRecApiService(carteira);
            var retorno = apiRecService.SendElegibilidadeIntegracao(carteira.Id, idHeaderContraparte, "2152abe2-11fe-4678-bf5f-dfac102f9a90");

            return !retorno.IsSuccessCreated ? "Falha na Integração" : retorno.ToObject<ElegibilidadeConciliacaoContraparteRecViewModel>().Status;
        }

        /// <summary>
        /// The workflow request's result is not checked, so a failed approval does not change what
        /// IntegracaoRecContraparte returns.
        /// </summary>
        private static void EnviarAprovacaoAutomaticaWorkflow(CarteiraModel carteira, int idHeader)
        {
            var dadosAprovacao = new AprovacaoWorkFlowAutomaticaRecContraParte()
            {
                IdHeader = idHeader,
                LayoutArquivo = "2152abe2-11fe-4678-bf5f-dfac102f9a90",
                IdCarteira = carteira.Id,
                Login = carteira.UsuarioApiRec
            };
            var apiRecService = ObterRecApiService(carteira);
            apiRecService.SendEnviarAprovacaoWorkflow(dadosAprovacao);
        }

        /// <summary>
        /// Exports with the same layout id and flags as the other exports and zips the bytes as a
        /// single entry named nomeArquivo, returned as Base64 text.
        /// </summary>
        private static string GerarArquivoTxtEmZipArquivoString64(int idHeader, string nomeArquivo)
        {
            var export = new CargaArquivosNegocio().ExportarLayout("2152abe2-11fe-4678-bf5f-dfac102f9a90", idHeader, true, true, false, "");
            var arquivo = new Dictionary<string, byte[]> { { nomeArquivo, export.arquivo } };

            return ZipUtils.ZipFilesToBase64(arquivo);
        }

        /// <summary>
        /// Reloads the header and writes only the three REC Contraparte fields, so the certifier
        /// status fields keep their stored values.
        /// </summary>
        private static void AtualizarStatusIntegracaoRecContraParte(int idHeader, string usuarioIntegracao, string status)
        {
            var header = ObterHeader(idHeader);
            header.DataIntegracaoRecContraparte = DateTime.Now;
            header.UsuarioIntegracaoRecContraparte = usuarioIntegracao;
            header.StatusIntegracaoRecContraparte = status;

            new ImportacaoNegocio().AtualizarHeaderRemessaRalrotroCnab500(header);
        }

        /// <summary>
        /// Shared lookup for the REC helpers; a missing header throws instead of returning null.
        /// </summary>
        private static ArquivoHeaderCnab500RemessaRalrotro ObterHeader(int idHeader)
        {
            var negocio = new ImportacaoNegocio();
            var header = negocio.GetHeaderRemessaRalrotroCnab500ByIdReg(idHeader);

            if (header == null)
                throw new Exception("Header não encontrado para o ID informado.");

            return header;
        }

        /// <summary>
        /// A new client is built on each call from the carteira's REC URL, user and password;
        /// nothing is cached.
        /// </summary>
        private static RecApiService ObterRecApiService(CarteiraModel carteira)
        {
            return new RecApiService(carteira.UrlApiRec, carteira.UsuarioApiRec, carteira.SenhaApiRec);
        }

        /// <summary>
        /// Exports the header, zips it in memory as one .txt entry and posts it with the given
        /// token. Any failure, including an empty export, a rejected response or an exception,
        /// marks the administrator status Erro and is rethrown wrapped in "Erro ao enviar os dados,
        /// ...". On success the returned TransactionId is stored as the administrator integration
        /// id.
        /// </summary>
        public string IntegracaoId(int idHeader, string usuarioIntegracao, string token)
        {
            try
            {
                var export = new CargaArquivosNegocio().ExportarLayout("2152abe2-11fe-4678-bf5f-dfac102f9a90", idHeader,
                            true, true, false, "");

                // An empty export is reported as an error before anything is sent.
                if (export.arquivo == null || export.arquivo.Length == 0)
                    throw new ArgumentException("Não foi possível exportar o arquivo para integração.");

                byte[] zipBytes;
                using (var memoryStream = new MemoryStream())
                {
                    // leaveOpen is true so the MemoryStream survives the archive's disposal; the
                    // zip is only complete once the archive is disposed, which is why ToArray runs
                    // after the inner using block.
                    using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                    {
                        // Every "txt", "TXT", "rem" and "REM" is removed from the export name
                        // wherever it appears, and the result is placed after "CNAB 500" with no
                        // space and ".txt" appended; "ARQ01.REM" becomes "CNAB 500ARQ01..txt".
                        var fileInArchive = archive.CreateEntry("CNAB 500" + export.nomeArquivo.Replace("txt", "")
                            .Replace("TXT", "")
                            .Replace("rem", "")
                            .Replace("REM", "") + ".txt");
                        using (var entryStream = fileInArchive.Open())
                        {
                            entryStream.Write(export.arquivo, 0, export.arquivo.Length);
                        }
                    }

                    zipBytes = memoryStream.ToArray();
                }

                var envioCnab = new CriarOperacaoRequestIdDto()
                {
                    Token = token,
                    File = Convert.ToBase64String(zipBytes)
                };

                var retornoAdministradora = EnviarIntegracaoId(envioCnab);
                bool isErro = false;

                // The body is first read as the error DTO, and a Code other than 200 or 201 marks
                // an error even when the call reports success. A parse failure or a null object is
                // swallowed and leaves isErro false.
                try
                {
                    var obj = JsonConvert.DeserializeObject<CriarOperacaoResponseErroIdDto>(retornoAdministradora.Content);
                    if (obj.Code != 200 && obj.Code != 201)
                        isErro = true;
                }
                catch { }

                // The exception thrown here is caught by the outer catch, which sets Erro again
                // and wraps the message a second time.
                if (!retornoAdministradora.IsSuccessCreated || isErro)
                {
                    AtualizarIntegracaoAdministradora(idHeader, usuarioIntegracao, StatusIntegracaoAdministradora.Erro, string.Empty);
                    var retorno = JsonConvert.DeserializeObject<CriarOperacaoResponseErroIdDto>(retornoAdministradora.Content);
                    throw new Exception("Erro ao enviar os dados. " + retorno.Errors?.FirstOrDefault());
                }

                // Reached only when neither check failed; the same body is parsed again, as the
                // success DTO, to read the TransactionId.
                var result = JsonConvert.DeserializeObject<CriarOperacaoResponseIdDto>(retornoAdministradora.Content);

                AtualizarIntegracaoAdministradora(idHeader, usuarioIntegracao, StatusIntegracaoAdministradora.Integrado, result.TransactionId);
                return string.Empty;
            }
            catch (Exception ex)
            {
                AtualizarIntegracaoAdministradora(idHeader, usuarioIntegracao, StatusIntegracaoAdministradora.Erro, string.Empty);
                throw new Exception("Erro ao enviar os dados, " + ex.Message + ".");
            }
        }

        /// <summary>
        /// Uses the layout name "LayoutCnab500RemessaRalrotro", which differs from the
        /// "LayoutRalrotroRemessa" name used by EnviarIntegracao.
        /// </summary>
        private RetornoWS EnviarIntegracaoId(object envioCnab)
        {
            _integraCert = new IntegracaoNegocioCertificadora();

            return _integraCert.EnviarIntegracaoId(envioCnab, "LayoutCnab500RemessaRalrotro");
        }

        /// <summary>
        /// Reads and saves the header through GetHeaderRemessaRalrotroById and
        /// AtualizarHeaderRemessaRalrotro rather than the CNAB 500 methods used elsewhere. Status
        /// and description both get the status display string. The integration id is overwritten,
        /// and an error call passes empty.
        /// </summary>
        private static void AtualizarIntegracaoAdministradora(int idHeader, string usuarioIntegracao,
            StatusIntegracaoAdministradora status, string retornoAdministradora)
        {
            var negocio = new ImportacaoNegocio();
            var header = negocio.GetHeaderRemessaRalrotroById(idHeader);
            header.DataIntegracaoAdministradora = DateTime.Now;
            header.UsuarioIntegracaoAdministradora = usuarioIntegracao;
            header.StatusIntegracaoAdministradora = status.GetDisplayString();
            header.DescricaoIntegracaoAdministradora = status.GetDisplayString();
            header.IdIntegracaoAdministradora = retornoAdministradora;

            negocio.AtualizarHeaderRemessaRalrotro(header);
        }
    }
}
