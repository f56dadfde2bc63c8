/*
 * Calls two remote SOAP operations on a SoapHttpClientProtocol proxy. Each takes a long run of
 * scalar string fields plus groups of repeated string fields and replies with one string. Each
 * operation has a blocking form and an event-based asynchronous form. Every form packs its
 * arguments into an object array in the exact order of its parameter list. The base class
 * serializes that array as document/literal wrapped XML, sends it and deserializes the reply. The
 * asynchronous forms share a cached completion callback per operation, which turns the base
 * class's completion data into a typed event that the caller must subscribe to before starting a
 * call.
 */
namespace EvraTix.wsAuthBank {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Wrapped and Literal mean the request body is a single element named after the operation,
        /// in the request namespace, with one child element per parameter, written as plain XML
        /// without encoding type attributes. The reply is unwrapped the same way, and the result is
        /// read from the incluirClienteReturn element named by the return attribute. Each string[]
        /// parameter marked with XmlElementAttribute becomes repeated sibling elements of that name
        /// with no enclosing array element. For example, three endereco values give three endereco
        /// elements, while a null or empty array gives none. A null scalar string is left out of
        /// the request rather than sent as an empty element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("incluirClienteReturn")]
        public string incluirCliente(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, [System.Xml.Serialization.XmlElementAttribute("codEndereco")] string[] codEndereco, [System.Xml.Serialization.XmlElementAttribute("tipoEndereco")] string[] tipoEndereco, [System.Xml.Serialization.XmlElementAttribute("endereco")] string[] endereco, [System.Xml.Serialization.XmlElementAttribute("complemento")] string[] complemento, [System.Xml.Serialization.XmlElementAttribute("bairro")] string[] bairro, [System.Xml.Serialization.XmlElementAttribute("cidade")] string[] cidade, [System.Xml.Serialization.XmlElementAttribute("uf")] string[] uf, [System.Xml.Serialization.XmlElementAttribute("cep")] string[] cep, [System.Xml.Serialization.XmlElementAttribute("telefone")] string[] telefone, [System.Xml.Serialization.XmlElementAttribute("ramal")] string[] ramal, [System.Xml.Serialization.XmlElementAttribute("fax")] string[] fax, [System.Xml.Serialization.XmlElementAttribute("caixaPostal")] string[] caixaPostal, [System.Xml.Serialization.XmlElementAttribute("cepCaixaPostal")] string[] cepCaixaPostal, [System.Xml.Serialization.XmlElementAttribute("telex")] string[] telex, [System.Xml.Serialization.XmlElementAttribute("correspondenciaParam")] string[] correspondenciaParam, [System.Xml.Serialization.XmlElementAttribute("indInformeRenParam")] string[] indInformeRenParam, [System.Xml.Serialization.XmlElementAttribute("codPais")] string[] codPais, [System.Xml.Serialization.XmlElementAttribute("codIdentifica")] string[] codIdentifica, [System.Xml.Serialization.XmlElementAttribute("nroIdentifica")] string[] nroIdentifica) {
            // Invoke pairs this array with this method's parameters by position and takes each XML
            // element name from the matching parameter. The count and order must therefore match
            // the signature exactly: 81 scalars followed by 19 arrays, 100 entries in all. If two
            // adjacent string entries are swapped, nothing fails; each value is simply sent under
            // the other's element name. If a string and a string[] are swapped, serialization
            // fails instead. Every value is text, so dates, flags, percentages and amounts go out
            // exactly as the caller formatted them, because no conversion or validation happens
            // here. The call blocks until the reply arrives. A SOAP fault surfaces as a
            // SoapException and a transport failure as a WebException.
            object[] results = this.Invoke("incluirCliente", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codClienteParam,
                        indCodClienteManual,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        indCgcCpf,
                        status,
                        email,
                        nacionalidade,
                        dataAtualizacaoParam,
                        origemCadastro,
                        codPessoa,
                        indTipIdentCli,
                        dataCadastroParam,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        dataVencimentoParam,
                        paraisoFiscal,
                        dataNascimentoParam,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomebank,
                        dataRenovacaoParam,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumentoParam,
                        ufOrgaoExpedidor,
                        codProfissao,
                        pai,
                        mae,
                        estCivil,
                        regCasamento,
                        conjuge,
                        cpfConjuge,
                        sequenciaConjuge,
                        sexo,
                        indFuncionario,
                        codFuncao,
                        codNatureza,
                        codCategoriaPes,
                        codSetor,
                        numRegistro,
                        indCapitalAberto,
                        controleAcionario,
                        capitalSocial,
                        capitalAberto,
                        indImportacao,
                        perImportacao,
                        indExportacao,
                        perExportacao,
                        numEmpregados,
                        infoFaturamento,
                        regimeTributacao,
                        codBanco,
                        codControle,
                        porte,
                        tipoInstituicao,
                        codIspb,
                        codSelic,
                        codCetip,
                        dataBalancoParam,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codGlobal,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        telefone,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondenciaParam,
                        indInformeRenParam,
                        codPais,
                        codIdentifica,
                        nroIdentifica});
            // The operation has no out or ref parameters, so the results array carries only the
            // deserialized return element at index 0. The cast is a reference conversion, so a
            // null entry comes back as null instead of throwing.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// This overload starts the same asynchronous call with no caller token. Every call made
        /// through it reports a null UserState. As a result, completions of overlapping calls
        /// cannot be told apart by token, and CancelAsync cannot single one of them out.
        /// </summary>
        public void incluirClienteAsync(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] telefone, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codIdentifica, string[] nroIdentifica) {
            // The full argument list is forwarded unchanged in signature order, with null appended
            // as the userState.
            this.incluirClienteAsync(operacao, cgcCpf, sequencia, codClienteParam, indCodClienteManual, nomeCompleto, nome, nomeFantasia, tipoPessoa, indCgcCpf, status, email, nacionalidade, dataAtualizacaoParam, origemCadastro, codPessoa, indTipIdentCli, dataCadastroParam, indPermiteBc, ufMunicipio, codMunicipio, dataVencimentoParam, paraisoFiscal, dataNascimentoParam, ganho, codCategoriaCli, tipoTributacao, codAtividade, codGerente, indFactoring, indTributaCpmf, clienteHomebank, dataRenovacaoParam, indIsentoIof, codColigada, codAgencia, codCCusto, codPaisOrigem, numDocumento, tipoDocumento, orgaoExpedidor, dataDocumentoParam, ufOrgaoExpedidor, codProfissao, pai, mae, estCivil, regCasamento, conjuge, cpfConjuge, sequenciaConjuge, sexo, indFuncionario, codFuncao, codNatureza, codCategoriaPes, codSetor, numRegistro, indCapitalAberto, controleAcionario, capitalSocial, capitalAberto, indImportacao, perImportacao, indExportacao, perExportacao, numEmpregados, infoFaturamento, regimeTributacao, codBanco, codControle, porte, tipoInstituicao, codIspb, codSelic, codCetip, dataBalancoParam, patrimonioLiquido, indInvestInstit, codFirma, codGlobal, codEndereco, tipoEndereco, endereco, complemento, bairro, cidade, uf, cep, telefone, ramal, fax, caixaPostal, cepCaixaPostal, telex, correspondenciaParam, indInformeRenParam, codPais, codIdentifica, nroIdentifica, null);
        }
        
        /// <summary>
        /// This method returns as soon as the request is queued. The string result, any exception
        /// and the cancelled flag all arrive later through the incluirClienteCompleted event
        /// instead of being returned or thrown here. The event-based pattern posts the completion
        /// through the synchronization context captured when the call starts. In a UI application,
        /// the handler therefore runs on the thread that began the call. userState is the token
        /// that comes back in the event arguments, and it is also what CancelAsync accepts to abort
        /// this particular call.
        /// </summary>
        public void incluirClienteAsync(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] telefone, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codIdentifica, string[] nroIdentifica, object userState) {
            // The completion delegate is created on the first asynchronous call only and kept in
            // the field, so later calls reuse the same instance. The delegate must exist before
            // InvokeAsync runs, because it is passed in as the callback the base class fires when
            // the call finishes.
            if ((this.incluirClienteOperationCompleted == null)) {
                // Binds the callback to the private handler below. The handler is the only place
                // the untyped completion data is turned into the typed event.
                this.incluirClienteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirClienteOperationCompleted);
            }
            // The operation name must equal the synchronous method's name. The base class looks up
            // that method to get the SOAP attributes and parameter list, because this asynchronous
            // method carries none of its own. The object array follows the same positional rule as
            // the blocking call, with the same 100 entries in the same order. Changing one list
            // without the other would put values under the wrong element names.
            this.InvokeAsync("incluirCliente", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codClienteParam,
                        indCodClienteManual,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        indCgcCpf,
                        status,
                        email,
                        nacionalidade,
                        dataAtualizacaoParam,
                        origemCadastro,
                        codPessoa,
                        indTipIdentCli,
                        dataCadastroParam,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        dataVencimentoParam,
                        paraisoFiscal,
                        dataNascimentoParam,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomebank,
                        dataRenovacaoParam,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumentoParam,
                        ufOrgaoExpedidor,
                        codProfissao,
                        pai,
                        mae,
                        estCivil,
                        regCasamento,
                        conjuge,
                        cpfConjuge,
                        sequenciaConjuge,
                        sexo,
                        indFuncionario,
                        codFuncao,
                        codNatureza,
                        codCategoriaPes,
                        codSetor,
                        numRegistro,
                        indCapitalAberto,
                        controleAcionario,
                        capitalSocial,
                        capitalAberto,
                        indImportacao,
                        perImportacao,
                        indExportacao,
                        perExportacao,
                        numEmpregados,
                        infoFaturamento,
                        regimeTributacao,
                        codBanco,
                        codControle,
                        porte,
                        tipoInstituicao,
                        codIspb,
                        codSelic,
                        codCetip,
                        dataBalancoParam,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codGlobal,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        telefone,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondenciaParam,
                        indInformeRenParam,
                        codPais,
                        codIdentifica,
                        nroIdentifica}, this.incluirClienteOperationCompleted, userState);
        }
        
        /// <summary>
        /// The base class calls this when the asynchronous request completes, fails or is
        /// cancelled. arg is its InvokeCompletedEventArgs, which carries the results array, any
        /// exception, the cancelled flag and the caller's token.
        /// </summary>
        private void OnincluirClienteOperationCompleted(object arg) {
            // If nothing has subscribed to incluirClienteCompleted, the completion is discarded
            // here, including any error, so a failed call goes unnoticed. Handlers must be
            // attached before the asynchronous call is started.
            if ((this.incluirClienteCompleted != null)) {
                // The cast holds because this method is only ever registered as the callback
                // passed to InvokeAsync, and the base class hands that callback an
                // InvokeCompletedEventArgs.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied unchanged into the typed
                // event arguments. The sender is this proxy instance, so one handler attached to
                // several proxies can tell which proxy finished.
                this.incluirClienteCompleted(this, new incluirClienteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This uses the same wrapped literal binding and namespaces as the first operation, but a
        /// different operation name and return element. Compared with the first operation, it adds
        /// four repeated groups: numero, ddi, ddd and codMunicipioEndereco. It also adds four
        /// trailing scalars after the last array. Each repeated group is sent as sibling elements
        /// with no enclosing element. Nothing here checks that the arrays have matching lengths,
        /// since each one is serialized on its own.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("incluirCliente2Return")]
        public string incluirCliente2(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, [System.Xml.Serialization.XmlElementAttribute("codEndereco")] string[] codEndereco, [System.Xml.Serialization.XmlElementAttribute("tipoEndereco")] string[] tipoEndereco, [System.Xml.Serialization.XmlElementAttribute("endereco")] string[] endereco, [System.Xml.Serialization.XmlElementAttribute("numero")] string[] numero, [System.Xml.Serialization.XmlElementAttribute("complemento")] string[] complemento, [System.Xml.Serialization.XmlElementAttribute("bairro")] string[] bairro, [System.Xml.Serialization.XmlElementAttribute("cidade")] string[] cidade, [System.Xml.Serialization.XmlElementAttribute("uf")] string[] uf, [System.Xml.Serialization.XmlElementAttribute("cep")] string[] cep, [System.Xml.Serialization.XmlElementAttribute("ddi")] string[] ddi, [System.Xml.Serialization.XmlElementAttribute("ddd")] string[] ddd, [System.Xml.Serialization.XmlElementAttribute("telefone")] string[] telefone, [System.Xml.Serialization.XmlElementAttribute("ramal")] string[] ramal, [System.Xml.Serialization.XmlElementAttribute("fax")] string[] fax, [System.Xml.Serialization.XmlElementAttribute("caixaPostal")] string[] caixaPostal, [System.Xml.Serialization.XmlElementAttribute("cepCaixaPostal")] string[] cepCaixaPostal, [System.Xml.Serialization.XmlElementAttribute("telex")] string[] telex, [System.Xml.Serialization.XmlElementAttribute("correspondenciaParam")] string[] correspondenciaParam, [System.Xml.Serialization.XmlElementAttribute("indInformeRenParam")] string[] indInformeRenParam, [System.Xml.Serialization.XmlElementAttribute("codPais")] string[] codPais, [System.Xml.Serialization.XmlElementAttribute("codMunicipioEndereco")] string[] codMunicipioEndereco, [System.Xml.Serialization.XmlElementAttribute("codIdentifica")] string[] codIdentifica, [System.Xml.Serialization.XmlElementAttribute("nroIdentifica")] string[] nroIdentifica, string rendaTotal, string cargoDadoProfissional, string nomeEmpresaDadoProfissional, string alterarGerenteDaConta) {
            // The array must mirror the signature position by position: 81 scalars, then 23
            // arrays, then 4 scalars, for 108 entries. numero sits right after endereco, and ddi
            // and ddd sit between cep and telefone. codMunicipioEndereco sits between codPais and
            // codIdentifica. For example, leaving numero out would shift complemento into the
            // numero slot and every later value one slot earlier. The serializer would then fail
            // at the first spot where a scalar string lands in an array slot, or an array in a
            // scalar slot. Faults and transport errors are thrown just as in the first operation.
            object[] results = this.Invoke("incluirCliente2", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codClienteParam,
                        indCodClienteManual,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        indCgcCpf,
                        status,
                        email,
                        nacionalidade,
                        dataAtualizacaoParam,
                        origemCadastro,
                        codPessoa,
                        indTipIdentCli,
                        dataCadastroParam,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        dataVencimentoParam,
                        paraisoFiscal,
                        dataNascimentoParam,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomebank,
                        dataRenovacaoParam,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumentoParam,
                        ufOrgaoExpedidor,
                        codProfissao,
                        pai,
                        mae,
                        estCivil,
                        regCasamento,
                        conjuge,
                        cpfConjuge,
                        sequenciaConjuge,
                        sexo,
                        indFuncionario,
                        codFuncao,
                        codNatureza,
                        codCategoriaPes,
                        codSetor,
                        numRegistro,
                        indCapitalAberto,
                        controleAcionario,
                        capitalSocial,
                        capitalAberto,
                        indImportacao,
                        perImportacao,
                        indExportacao,
                        perExportacao,
                        numEmpregados,
                        infoFaturamento,
                        regimeTributacao,
                        codBanco,
                        codControle,
                        porte,
                        tipoInstituicao,
                        codIspb,
                        codSelic,
                        codCetip,
                        dataBalancoParam,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codGlobal,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        numero,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        ddi,
                        ddd,
                        telefone,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondenciaParam,
                        indInformeRenParam,
                        codPais,
                        codMunicipioEndereco,
                        codIdentifica,
                        nroIdentifica,
                        rendaTotal,
                        cargoDadoProfissional,
                        nomeEmpresaDadoProfissional,
                        alterarGerenteDaConta});
            // As in the first operation, there are no out or ref parameters, so index 0 holds the
            // only result, read from the incluirCliente2Return element. A null entry passes
            // through the cast as null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// This overload starts the asynchronous incluirCliente2 call without a caller token. Every
        /// completion reports a null UserState, so overlapping calls cannot be told apart or
        /// cancelled one by one through this overload.
        /// </summary>
        public void incluirCliente2Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica, string rendaTotal, string cargoDadoProfissional, string nomeEmpresaDadoProfissional, string alterarGerenteDaConta) {
            // The 108 arguments are forwarded in signature order, with null appended as the
            // userState.
            this.incluirCliente2Async(operacao, cgcCpf, sequencia, codClienteParam, indCodClienteManual, nomeCompleto, nome, nomeFantasia, tipoPessoa, indCgcCpf, status, email, nacionalidade, dataAtualizacaoParam, origemCadastro, codPessoa, indTipIdentCli, dataCadastroParam, indPermiteBc, ufMunicipio, codMunicipio, dataVencimentoParam, paraisoFiscal, dataNascimentoParam, ganho, codCategoriaCli, tipoTributacao, codAtividade, codGerente, indFactoring, indTributaCpmf, clienteHomebank, dataRenovacaoParam, indIsentoIof, codColigada, codAgencia, codCCusto, codPaisOrigem, numDocumento, tipoDocumento, orgaoExpedidor, dataDocumentoParam, ufOrgaoExpedidor, codProfissao, pai, mae, estCivil, regCasamento, conjuge, cpfConjuge, sequenciaConjuge, sexo, indFuncionario, codFuncao, codNatureza, codCategoriaPes, codSetor, numRegistro, indCapitalAberto, controleAcionario, capitalSocial, capitalAberto, indImportacao, perImportacao, indExportacao, perExportacao, numEmpregados, infoFaturamento, regimeTributacao, codBanco, codControle, porte, tipoInstituicao, codIspb, codSelic, codCetip, dataBalancoParam, patrimonioLiquido, indInvestInstit, codFirma, codGlobal, codEndereco, tipoEndereco, endereco, numero, complemento, bairro, cidade, uf, cep, ddi, ddd, telefone, ramal, fax, caixaPostal, cepCaixaPostal, telex, correspondenciaParam, indInformeRenParam, codPais, codMunicipioEndereco, codIdentifica, nroIdentifica, rendaTotal, cargoDadoProfissional, nomeEmpresaDadoProfissional, alterarGerenteDaConta, null);
        }
        
        /// <summary>
        /// This returns once the request is queued. The reply, any exception and the cancelled flag
        /// are delivered only through the incluirCliente2Completed event, on the synchronization
        /// context captured when the call began. userState comes back unchanged in the event
        /// arguments and is the token CancelAsync uses to target this call.
        /// </summary>
        public void incluirCliente2Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica, string rendaTotal, string cargoDadoProfissional, string nomeEmpresaDadoProfissional, string alterarGerenteDaConta, object userState) {
            // This callback is separate from the first operation's, so each operation's
            // completions reach only its own event. It is created once and cached on first use,
            // and it must exist before InvokeAsync runs.
            if ((this.incluirCliente2OperationCompleted == null)) {
                // Binds the incluirCliente2 handler below. It must not be pointed at the first
                // operation's handler, because that would raise the wrong event with the wrong
                // argument type.
                this.incluirCliente2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirCliente2OperationCompleted);
            }
            // The name selects the synchronous incluirCliente2 method, whose attributes and
            // parameters drive serialization, so the string must match that method exactly. The
            // array repeats the 108-entry order of the blocking call, and any change to the
            // parameters must be applied to the signature and to both arrays together.
            this.InvokeAsync("incluirCliente2", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codClienteParam,
                        indCodClienteManual,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        indCgcCpf,
                        status,
                        email,
                        nacionalidade,
                        dataAtualizacaoParam,
                        origemCadastro,
                        codPessoa,
                        indTipIdentCli,
                        dataCadastroParam,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        dataVencimentoParam,
                        paraisoFiscal,
                        dataNascimentoParam,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomebank,
                        dataRenovacaoParam,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumentoParam,
                        ufOrgaoExpedidor,
                        codProfissao,
                        pai,
                        mae,
                        estCivil,
                        regCasamento,
                        conjuge,
                        cpfConjuge,
                        sequenciaConjuge,
                        sexo,
                        indFuncionario,
                        codFuncao,
                        codNatureza,
                        codCategoriaPes,
                        codSetor,
                        numRegistro,
                        indCapitalAberto,
                        controleAcionario,
                        capitalSocial,
                        capitalAberto,
                        indImportacao,
                        perImportacao,
                        indExportacao,
                        perExportacao,
                        numEmpregados,
                        infoFaturamento,
                        regimeTributacao,
                        codBanco,
                        codControle,
                        porte,
                        tipoInstituicao,
                        codIspb,
                        codSelic,
                        codCetip,
                        dataBalancoParam,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codGlobal,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        numero,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        ddi,
                        ddd,
                        telefone,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondenciaParam,
                        indInformeRenParam,
                        codPais,
                        codMunicipioEndereco,
                        codIdentifica,
                        nroIdentifica,
                        rendaTotal,
                        cargoDadoProfissional,
                        nomeEmpresaDadoProfissional,
                        alterarGerenteDaConta}, this.incluirCliente2OperationCompleted, userState);
        }
        
        /// <summary>
        /// The base class calls this when an asynchronous incluirCliente2 request completes, fails
        /// or is cancelled. arg carries the results array, any exception, the cancelled flag and
        /// the caller's token.
        /// </summary>
        private void OnincluirCliente2OperationCompleted(object arg) {
            // With no subscriber, the outcome of the call is dropped, including a failure, so
            // handlers must be attached before the call is started.
            if ((this.incluirCliente2Completed != null)) {
                // The cast is valid because this method is registered only as the callback handed
                // to InvokeAsync for incluirCliente2.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The four values are copied unchanged into the operation-specific event
                // arguments, with this proxy as the sender. A handler can therefore read the
                // outcome and match it to its call through UserState.
                this.incluirCliente2Completed(this, new incluirCliente2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
