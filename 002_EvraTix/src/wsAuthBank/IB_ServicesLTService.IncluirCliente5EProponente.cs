/*
 * Sends two customer-registration requests to a remote SOAP service over HTTP, and each can be
 * called in a blocking form or an event-based form. For each operation, the blocking method packs
 * its arguments into an object array in declaration order and passes it to the inherited Invoke,
 * which sends one wrapped literal request and returns the reply's string. The Async overloads post
 * the same array through InvokeAsync, along with a completion callback that is created once per
 * proxy instance and kept in a field. When the reply arrives, that callback wraps the base
 * completion data in the operation's own event arguments and raises the matching Completed event.
 */
namespace EvraTix.wsAuthBank {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The SOAP binding is set here. The empty first argument sends an empty SOAPAction header.
        /// Wrapped style puts the whole request inside one element named after the method, in the
        /// request namespace, with one child per parameter. Literal use sends plain XML elements
        /// without SOAP encoding type attributes. The response namespace is the same string joined
        /// to an empty one, so the reply is read in the same namespace. The return attribute tells
        /// the deserializer which child of the response wrapper holds the string result.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br" +
            "", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("incluirCliente5Return")]
        public string incluirCliente5(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, [System.Xml.Serialization.XmlElementAttribute("codEndereco")] string[] codEndereco, [System.Xml.Serialization.XmlElementAttribute("tipoEndereco")] string[] tipoEndereco, [System.Xml.Serialization.XmlElementAttribute("endereco")] string[] endereco, [System.Xml.Serialization.XmlElementAttribute("numero")] string[] numero, [System.Xml.Serialization.XmlElementAttribute("complemento")] string[] complemento, [System.Xml.Serialization.XmlElementAttribute("bairro")] string[] bairro, [System.Xml.Serialization.XmlElementAttribute("cidade")] string[] cidade, [System.Xml.Serialization.XmlElementAttribute("uf")] string[] uf, [System.Xml.Serialization.XmlElementAttribute("cep")] string[] cep, [System.Xml.Serialization.XmlElementAttribute("ddi")] string[] ddi, [System.Xml.Serialization.XmlElementAttribute("ddd")] string[] ddd, [System.Xml.Serialization.XmlElementAttribute("telefone")] string[] telefone, [System.Xml.Serialization.XmlElementAttribute("ddiCelular")] string[] ddiCelular, [System.Xml.Serialization.XmlElementAttribute("dddCelular")] string[] dddCelular, [System.Xml.Serialization.XmlElementAttribute("celular")] string[] celular, [System.Xml.Serialization.XmlElementAttribute("ramal")] string[] ramal, [System.Xml.Serialization.XmlElementAttribute("fax")] string[] fax, [System.Xml.Serialization.XmlElementAttribute("caixaPostal")] string[] caixaPostal, [System.Xml.Serialization.XmlElementAttribute("cepCaixaPostal")] string[] cepCaixaPostal, [System.Xml.Serialization.XmlElementAttribute("telex")] string[] telex, [System.Xml.Serialization.XmlElementAttribute("correspondenciaParam")] string[] correspondenciaParam, [System.Xml.Serialization.XmlElementAttribute("indInformeRenParam")] string[] indInformeRenParam, [System.Xml.Serialization.XmlElementAttribute("codPais")] string[] codPais, [System.Xml.Serialization.XmlElementAttribute("codMunicipioEndereco")] string[] codMunicipioEndereco, [System.Xml.Serialization.XmlElementAttribute("codIdentifica")] string[] codIdentifica, [System.Xml.Serialization.XmlElementAttribute("nroIdentifica")] string[] nroIdentifica) {
            // Invoke pairs array items with this method's parameters by position, not by name. The
            // array order must therefore match the signature exactly. If nome and nomeFantasia
            // were swapped here, each value would go out under the other's element name, and no
            // local error would be raised. Every scalar is sent as the given text with no
            // client-side checks, so dates, codes and amounts must already be in the server's
            // format. A null string with no nillable setting produces no element at all. The call
            // blocks until the reply arrives or the Timeout property expires.
            object[] results = this.Invoke("incluirCliente5", new object[] {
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
                        ddiCelular,
                        dddCelular,
                        celular,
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
                        nroIdentifica});
            // The base class returns the deserialized reply as an object array, with the return
            // value first and any out parameters after it. This operation has no out parameters,
            // so only index 0 is read. The cast is to string. If the reply lacks the
            // incluirCliente5Return element, the slot holds null and the method returns null
            // without throwing. SOAP faults from the server surface from Invoke as SoapException
            // before this line is reached. Transport or timeout failures surface as WebException.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// This overload is for callers that start at most one call at a time, or that do not need
        /// to tell completions apart. It takes exactly the same values as the blocking method. It
        /// returns at once, before any request is sent, and the outcome arrives later through
        /// incluirCliente5Completed. Because no user state is passed, a handler cannot distinguish
        /// which of several outstanding calls finished. A caller that needs to correlate or cancel
        /// calls should use the overload with userState instead.
        /// </summary>
        public void incluirCliente5Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica) {
            // All arguments are forwarded unchanged in the same order, and null is passed as the
            // user state. The element-building rules of the blocking call therefore apply
            // unchanged. Each array still yields one sibling element per item; for example, cidade
            // = {"X","Y"} produces two cidade elements, and a null or empty array produces none.
            this.incluirCliente5Async(operacao, cgcCpf, sequencia, codClienteParam, indCodClienteManual, nomeCompleto, nome, nomeFantasia, tipoPessoa, indCgcCpf, status, email, nacionalidade, dataAtualizacaoParam, origemCadastro, codPessoa, indTipIdentCli, dataCadastroParam, indPermiteBc, ufMunicipio, codMunicipio, dataVencimentoParam, paraisoFiscal, dataNascimentoParam, ganho, codCategoriaCli, tipoTributacao, codAtividade, codGerente, indFactoring, indTributaCpmf, clienteHomebank, dataRenovacaoParam, indIsentoIof, codColigada, codAgencia, codCCusto, codPaisOrigem, numDocumento, tipoDocumento, orgaoExpedidor, dataDocumentoParam, ufOrgaoExpedidor, codProfissao, pai, mae, estCivil, regCasamento, conjuge, cpfConjuge, sequenciaConjuge, sexo, indFuncionario, codFuncao, codNatureza, codCategoriaPes, codSetor, numRegistro, indCapitalAberto, controleAcionario, capitalSocial, capitalAberto, indImportacao, perImportacao, indExportacao, perExportacao, numEmpregados, infoFaturamento, regimeTributacao, codBanco, codControle, porte, tipoInstituicao, codIspb, codSelic, codCetip, dataBalancoParam, patrimonioLiquido, indInvestInstit, codFirma, codGlobal, codEndereco, tipoEndereco, endereco, numero, complemento, bairro, cidade, uf, cep, ddi, ddd, telefone, ddiCelular, dddCelular, celular, ramal, fax, caixaPostal, cepCaixaPostal, telex, correspondenciaParam, indInformeRenParam, codPais, codMunicipioEndereco, codIdentifica, nroIdentifica, null);
        }
        
        /// <summary>
        /// This is the full event-based form. userState is an arbitrary object handed back
        /// untouched in the completion arguments. It lets a handler match a reply to the call that
        /// produced it, and it is the key that the inherited CancelAsync takes to abandon that
        /// call. Any object may be used, but it should differ between calls that overlap in time if
        /// they are to be told apart.
        /// </summary>
        public void incluirCliente5Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica, object userState) {
            // The completion delegate is created lazily on the first asynchronous call and then
            // stored. Every later call on this proxy instance reuses the same delegate instead of
            // allocating a new one.
            if ((this.incluirCliente5OperationCompleted == null)) {
                // The delegate points to OnincluirCliente5OperationCompleted. If this assignment
                // were skipped, InvokeAsync would receive a null callback and no result, error or
                // cancellation would ever reach incluirCliente5Completed.
                this.incluirCliente5OperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirCliente5OperationCompleted);
            }
            // The same positional array as the blocking call is used here, so the same ordering
            // rule applies: each item must sit at its parameter's index, or it is sent under the
            // wrong element name. InvokeAsync returns immediately and completes the HTTP exchange
            // in the background. When the call ends, it posts the stored callback through the
            // synchronization context that was current when this line ran. In a Windows Forms or
            // WPF application, the handler therefore runs on the UI thread. Errors are not thrown
            // here; they travel inside the completion arguments.
            this.InvokeAsync("incluirCliente5", new object[] {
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
                        ddiCelular,
                        dddCelular,
                        celular,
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
                        nroIdentifica}, this.incluirCliente5OperationCompleted, userState);
        }
        
        /// <summary>
        /// This is the completion callback for incluirCliente5. It runs on the synchronization
        /// context captured when the call started. Its only job is to translate the base class's
        /// completion data into the operation-specific event arguments and raise the public event.
        /// </summary>
        private void OnincluirCliente5OperationCompleted(object arg) {
            // If no handler is subscribed, the method does nothing. The reply, a SOAP fault or a
            // cancellation is then dropped without any exception reaching the caller, so subscribe
            // before starting the call if the outcome matters.
            if ((this.incluirCliente5Completed != null)) {
                // InvokeAsync always hands its callback an InvokeCompletedEventArgs, so this cast
                // matches what the base class posts. That object carries the raw results array,
                // any error, the cancelled flag and the caller's userState.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // All four values are passed through unchanged, including the whole results array
                // rather than just its first item. This lets the event arguments expose the
                // returned string while keeping Error, Cancelled and UserState intact. The event
                // is raised with this proxy as sender, so one handler attached to several proxies
                // can tell which one completed.
                this.incluirCliente5Completed(this, new incluirCliente5CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The binding matches incluirCliente5: empty SOAPAction, literal wrapped body, and one
        /// namespace for request and response. The wrapper element is named
        /// incluirProponenteWorkflow instead, and the reply's string is read from the
        /// incluirProponenteWorkflowReturn element. Any other element name there yields a null
        /// result rather than an error.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br" +
            "", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("incluirProponenteWorkflowReturn")]
        public string incluirProponenteWorkflow(string operacao, string cnpjCpf, string codCliente, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string status, string email, string nacionalidade, string origemCadastro, string codPessoa, string dataCadastro, string indPermiteBc, string ufMunicipio, string codMunicipio, string nomeMunicipio, string dataVencimento, string paraisoFiscal, string dataNascimento, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomeBank, string dataRenovacao, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumento, string ufDocumento, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalanco, string patrimonioLiquido, string indInvestInstit, string codFirma, [System.Xml.Serialization.XmlElementAttribute("codEndereco")] string[] codEndereco, [System.Xml.Serialization.XmlElementAttribute("tipoEndereco")] string[] tipoEndereco, [System.Xml.Serialization.XmlElementAttribute("endereco")] string[] endereco, [System.Xml.Serialization.XmlElementAttribute("numero")] string[] numero, [System.Xml.Serialization.XmlElementAttribute("complemento")] string[] complemento, [System.Xml.Serialization.XmlElementAttribute("bairro")] string[] bairro, [System.Xml.Serialization.XmlElementAttribute("cidade")] string[] cidade, [System.Xml.Serialization.XmlElementAttribute("uf")] string[] uf, [System.Xml.Serialization.XmlElementAttribute("cep")] string[] cep, [System.Xml.Serialization.XmlElementAttribute("ddiTelefone")] string[] ddiTelefone, [System.Xml.Serialization.XmlElementAttribute("dddTelefone")] string[] dddTelefone, [System.Xml.Serialization.XmlElementAttribute("telefone")] string[] telefone, [System.Xml.Serialization.XmlElementAttribute("ddiCelular")] string[] ddiCelular, [System.Xml.Serialization.XmlElementAttribute("dddCelular")] string[] dddCelular, [System.Xml.Serialization.XmlElementAttribute("celular")] string[] celular, [System.Xml.Serialization.XmlElementAttribute("ramal")] string[] ramal, [System.Xml.Serialization.XmlElementAttribute("fax")] string[] fax, [System.Xml.Serialization.XmlElementAttribute("caixaPostal")] string[] caixaPostal, [System.Xml.Serialization.XmlElementAttribute("cepCaixaPostal")] string[] cepCaixaPostal, [System.Xml.Serialization.XmlElementAttribute("telex")] string[] telex, [System.Xml.Serialization.XmlElementAttribute("correspondencia")] string[] correspondencia, [System.Xml.Serialization.XmlElementAttribute("indInformeRen")] string[] indInformeRen, [System.Xml.Serialization.XmlElementAttribute("codPais")] string[] codPais, [System.Xml.Serialization.XmlElementAttribute("codIdentifica")] string[] codIdentifica, [System.Xml.Serialization.XmlElementAttribute("nroIdentifica")] string[] nroIdentifica, string cargoDadoProfissional, string nomeEmpresaDadoProfissional, string cnpjEmpresaDadoProfissional, string salarioDadoProfissional, string dataBaseDadoProfissional, [System.Xml.Serialization.XmlElementAttribute("codReferencia")] string[] codReferencia, [System.Xml.Serialization.XmlElementAttribute("tipoReferencia")] string[] tipoReferencia, [System.Xml.Serialization.XmlElementAttribute("nomeReferencia")] string[] nomeReferencia, [System.Xml.Serialization.XmlElementAttribute("telefoneReferencia")] string[] telefoneReferencia, [System.Xml.Serialization.XmlElementAttribute("codCompensacaoReferencia")] string[] codCompensacaoReferencia, [System.Xml.Serialization.XmlElementAttribute("codAgenciaReferencia")] string[] codAgenciaReferencia, [System.Xml.Serialization.XmlElementAttribute("nroContaReferencia")] string[] nroContaReferencia, [System.Xml.Serialization.XmlElementAttribute("bandeiraReferencia")] string[] bandeiraReferencia, string situacaoReceita, string codControleReceita, string dataSituacaoReceita, [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] conteudoArquivoReceita, string codFatca, string clienteDigital, string codTipoPropositoCC, string valorPatrimonio) {
            // The order again must follow the signature exactly. Many values share meaning with
            // incluirCliente5 but go out under different element names. For example, cnpjCpf
            // replaces cgcCpf, ufDocumento replaces ufOrgaoExpedidor, ddiTelefone and dddTelefone
            // replace ddi and ddd, and correspondencia replaces correspondenciaParam. codGlobal
            // and codMunicipioEndereco are not sent at all. The reference arrays are written as
            // separate runs of sibling elements, all codReferencia items first, so items are
            // linked only by their index. conteudoArquivoReceita is written as base64 text: 3
            // bytes become 4 characters, and 4 bytes become 8 with padding.
            object[] results = this.Invoke("incluirProponenteWorkflow", new object[] {
                        operacao,
                        cnpjCpf,
                        codCliente,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        status,
                        email,
                        nacionalidade,
                        origemCadastro,
                        codPessoa,
                        dataCadastro,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        nomeMunicipio,
                        dataVencimento,
                        paraisoFiscal,
                        dataNascimento,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomeBank,
                        dataRenovacao,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumento,
                        ufDocumento,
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
                        dataBalanco,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        numero,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        ddiTelefone,
                        dddTelefone,
                        telefone,
                        ddiCelular,
                        dddCelular,
                        celular,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondencia,
                        indInformeRen,
                        codPais,
                        codIdentifica,
                        nroIdentifica,
                        cargoDadoProfissional,
                        nomeEmpresaDadoProfissional,
                        cnpjEmpresaDadoProfissional,
                        salarioDadoProfissional,
                        dataBaseDadoProfissional,
                        codReferencia,
                        tipoReferencia,
                        nomeReferencia,
                        telefoneReferencia,
                        codCompensacaoReferencia,
                        codAgenciaReferencia,
                        nroContaReferencia,
                        bandeiraReferencia,
                        situacaoReceita,
                        codControleReceita,
                        dataSituacaoReceita,
                        conteudoArquivoReceita,
                        codFatca,
                        clienteDigital,
                        codTipoPropositoCC,
                        valorPatrimonio});
            // As with the other call, index 0 of the results holds the returned string, and it is
            // null when the return element is absent. SOAP faults and transport failures are
            // raised by Invoke as exceptions before this cast runs. The caller should therefore
            // wrap the call in exception handling rather than test the result for errors.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// This is the no-state convenience form of the workflow call. It returns immediately, and
        /// the outcome arrives later through incluirProponenteWorkflowCompleted. Since no user
        /// state is given, overlapping calls cannot be told apart in the handler, and none of them
        /// can be singled out for cancellation.
        /// </summary>
        public void incluirProponenteWorkflowAsync(string operacao, string cnpjCpf, string codCliente, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string status, string email, string nacionalidade, string origemCadastro, string codPessoa, string dataCadastro, string indPermiteBc, string ufMunicipio, string codMunicipio, string nomeMunicipio, string dataVencimento, string paraisoFiscal, string dataNascimento, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomeBank, string dataRenovacao, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumento, string ufDocumento, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalanco, string patrimonioLiquido, string indInvestInstit, string codFirma, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddiTelefone, string[] dddTelefone, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondencia, string[] indInformeRen, string[] codPais, string[] codIdentifica, string[] nroIdentifica, string cargoDadoProfissional, string nomeEmpresaDadoProfissional, string cnpjEmpresaDadoProfissional, string salarioDadoProfissional, string dataBaseDadoProfissional, string[] codReferencia, string[] tipoReferencia, string[] nomeReferencia, string[] telefoneReferencia, string[] codCompensacaoReferencia, string[] codAgenciaReferencia, string[] nroContaReferencia, string[] bandeiraReferencia, string situacaoReceita, string codControleReceita, string dataSituacaoReceita, byte[] conteudoArquivoReceita, string codFatca, string clienteDigital, string codTipoPropositoCC, string valorPatrimonio) {
            // Every argument is forwarded in order, including the byte array, and null is appended
            // as the user state. A null conteudoArquivoReceita produces no element, while an empty
            // array produces an empty element.
            this.incluirProponenteWorkflowAsync(operacao, cnpjCpf, codCliente, nomeCompleto, nome, nomeFantasia, tipoPessoa, status, email, nacionalidade, origemCadastro, codPessoa, dataCadastro, indPermiteBc, ufMunicipio, codMunicipio, nomeMunicipio, dataVencimento, paraisoFiscal, dataNascimento, ganho, codCategoriaCli, tipoTributacao, codAtividade, codGerente, indFactoring, indTributaCpmf, clienteHomeBank, dataRenovacao, indIsentoIof, codColigada, codAgencia, codCCusto, codPaisOrigem, numDocumento, tipoDocumento, orgaoExpedidor, dataDocumento, ufDocumento, codProfissao, pai, mae, estCivil, regCasamento, conjuge, cpfConjuge, sequenciaConjuge, sexo, indFuncionario, codFuncao, codNatureza, codCategoriaPes, codSetor, numRegistro, indCapitalAberto, controleAcionario, capitalSocial, capitalAberto, indImportacao, perImportacao, indExportacao, perExportacao, numEmpregados, infoFaturamento, regimeTributacao, codBanco, codControle, porte, tipoInstituicao, codIspb, codSelic, codCetip, dataBalanco, patrimonioLiquido, indInvestInstit, codFirma, codEndereco, tipoEndereco, endereco, numero, complemento, bairro, cidade, uf, cep, ddiTelefone, dddTelefone, telefone, ddiCelular, dddCelular, celular, ramal, fax, caixaPostal, cepCaixaPostal, telex, correspondencia, indInformeRen, codPais, codIdentifica, nroIdentifica, cargoDadoProfissional, nomeEmpresaDadoProfissional, cnpjEmpresaDadoProfissional, salarioDadoProfissional, dataBaseDadoProfissional, codReferencia, tipoReferencia, nomeReferencia, telefoneReferencia, codCompensacaoReferencia, codAgenciaReferencia, nroContaReferencia, bandeiraReferencia, situacaoReceita, codControleReceita, dataSituacaoReceita, conteudoArquivoReceita, codFatca, clienteDigital, codTipoPropositoCC, valorPatrimonio, null);
        }
        
        /// <summary>
        /// This is the full event-based form of the workflow call. userState comes back unchanged
        /// in the completion arguments and serves as the key for the inherited CancelAsync. The
        /// parameter list mirrors the blocking method without its XML attributes. The element names
        /// are still taken from the blocking method that carries the same operation name, so
        /// renaming parameters here alone changes nothing on the wire.
        /// </summary>
        public void incluirProponenteWorkflowAsync(string operacao, string cnpjCpf, string codCliente, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string status, string email, string nacionalidade, string origemCadastro, string codPessoa, string dataCadastro, string indPermiteBc, string ufMunicipio, string codMunicipio, string nomeMunicipio, string dataVencimento, string paraisoFiscal, string dataNascimento, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomeBank, string dataRenovacao, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumento, string ufDocumento, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalanco, string patrimonioLiquido, string indInvestInstit, string codFirma, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddiTelefone, string[] dddTelefone, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondencia, string[] indInformeRen, string[] codPais, string[] codIdentifica, string[] nroIdentifica, string cargoDadoProfissional, string nomeEmpresaDadoProfissional, string cnpjEmpresaDadoProfissional, string salarioDadoProfissional, string dataBaseDadoProfissional, string[] codReferencia, string[] tipoReferencia, string[] nomeReferencia, string[] telefoneReferencia, string[] codCompensacaoReferencia, string[] codAgenciaReferencia, string[] nroContaReferencia, string[] bandeiraReferencia, string situacaoReceita, string codControleReceita, string dataSituacaoReceita, byte[] conteudoArquivoReceita, string codFatca, string clienteDigital, string codTipoPropositoCC, string valorPatrimonio, object userState) {
            // The workflow operation keeps its own delegate field, separate from
            // incluirCliente5's. Replies from the two operations are therefore always routed to
            // their own Completed events, even when both are pending on the same proxy at once.
            if ((this.incluirProponenteWorkflowOperationCompleted == null)) {
                // The delegate is created on the first asynchronous workflow call and reused
                // afterwards. Without it, InvokeAsync would have no callback to post, and
                // incluirProponenteWorkflowCompleted would never fire.
                this.incluirProponenteWorkflowOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirProponenteWorkflowOperationCompleted);
            }
            // The positional array repeats the blocking call's order exactly, so any parameter
            // added to or moved in the signature must be moved here too. The request is built and
            // sent in the background after this call returns. The stored callback is posted back
            // on the caller's synchronization context when the reply, a fault or a cancellation
            // arrives.
            this.InvokeAsync("incluirProponenteWorkflow", new object[] {
                        operacao,
                        cnpjCpf,
                        codCliente,
                        nomeCompleto,
                        nome,
                        nomeFantasia,
                        tipoPessoa,
                        status,
                        email,
                        nacionalidade,
                        origemCadastro,
                        codPessoa,
                        dataCadastro,
                        indPermiteBc,
                        ufMunicipio,
                        codMunicipio,
                        nomeMunicipio,
                        dataVencimento,
                        paraisoFiscal,
                        dataNascimento,
                        ganho,
                        codCategoriaCli,
                        tipoTributacao,
                        codAtividade,
                        codGerente,
                        indFactoring,
                        indTributaCpmf,
                        clienteHomeBank,
                        dataRenovacao,
                        indIsentoIof,
                        codColigada,
                        codAgencia,
                        codCCusto,
                        codPaisOrigem,
                        numDocumento,
                        tipoDocumento,
                        orgaoExpedidor,
                        dataDocumento,
                        ufDocumento,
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
                        dataBalanco,
                        patrimonioLiquido,
                        indInvestInstit,
                        codFirma,
                        codEndereco,
                        tipoEndereco,
                        endereco,
                        numero,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        ddiTelefone,
                        dddTelefone,
                        telefone,
                        ddiCelular,
                        dddCelular,
                        celular,
                        ramal,
                        fax,
                        caixaPostal,
                        cepCaixaPostal,
                        telex,
                        correspondencia,
                        indInformeRen,
                        codPais,
                        codIdentifica,
                        nroIdentifica,
                        cargoDadoProfissional,
                        nomeEmpresaDadoProfissional,
                        cnpjEmpresaDadoProfissional,
                        salarioDadoProfissional,
                        dataBaseDadoProfissional,
                        codReferencia,
                        tipoReferencia,
                        nomeReferencia,
                        telefoneReferencia,
                        codCompensacaoReferencia,
                        codAgenciaReferencia,
                        nroContaReferencia,
                        bandeiraReferencia,
                        situacaoReceita,
                        codControleReceita,
                        dataSituacaoReceita,
                        conteudoArquivoReceita,
                        codFatca,
                        clienteDigital,
                        codTipoPropositoCC,
                        valorPatrimonio}, this.incluirProponenteWorkflowOperationCompleted, userState);
        }
        
        /// <summary>
        /// This is the completion callback for incluirProponenteWorkflow, posted by the base class
        /// when the background exchange ends. It runs on the synchronization context captured at
        /// the start of the call.
        /// </summary>
        private void OnincluirProponenteWorkflowOperationCompleted(object arg) {
            // With no subscriber, the outcome, including any error, is dropped without notice.
            // Handlers must be attached before the asynchronous call if its result or failure
            // matters.
            if ((this.incluirProponenteWorkflowCompleted != null)) {
                // The argument is always the base class's InvokeCompletedEventArgs, which holds
                // the results array, the error, the cancelled flag and the userState given to
                // InvokeAsync.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The four values are copied unchanged into the operation-specific event
                // arguments, and the event is raised with this proxy as sender. Handlers can then
                // check Error and Cancelled before relying on the returned string, and use
                // UserState to match the reply to the original call.
                this.incluirProponenteWorkflowCompleted(this, new incluirProponenteWorkflowCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
