/*
 * Client-side SOAP calls to a remote banking service: listing and fetching bank branches, listing
 * clients, registering a client, changing branch and manager records, and reading the service
 * version. Each operation has a blocking form and a pair of asynchronous forms. The blocking form
 * hands its arguments to the base class Invoke, which serializes them as a document/literal
 * wrapped request and returns the deserialized reply in an object array; the asynchronous forms go
 * through InvokeAsync. A per-operation SendOrPostCallback field is created on first use and
 * reused, and its private handler turns the untyped completion into typed event arguments and
 * raises the matching event. Arguments are matched to parameters by position, so every object
 * array must follow its signature's order exactly.
 */
#pragma warning disable 1591

namespace EvraTix.wsAuthBank {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.Xml;
    
    
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Wrapped document/literal binding: the request is a single wrapper element named after
        /// the operation in the request namespace, each argument becomes a literal child element
        /// named after its parameter, and the reply's listarBancoAgenciaReturn element becomes the
        /// return value.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarBancoAgenciaReturn")]
        public TOListaBancoAgencia listarBancoAgencia(string filtro, string codAgencia, string codBanco, string nome) {
            // Invoke blocks the calling thread until the reply arrives. It finds this method's
            // SOAP mapping by the name passed here, so the string must match a method in this
            // class that carries SoapDocumentMethod. A SOAP fault from the service is thrown as a
            // SoapException instead of being returned.
            object[] results = this.Invoke("listarBancoAgencia", new object[] {
                        filtro,
                        codAgencia,
                        codBanco,
                        nome});
            // results[0] holds the deserialized return element. If the reply leaves that element
            // out, the cast turns null into null without throwing, so callers can receive a null
            // list.
            return ((TOListaBancoAgencia)(results[0]));
        }
        
        /// <summary>
        /// Overload with no caller state: it forwards null as userState. The outcome reaches the
        /// caller only through listarBancoAgenciaCompleted, so that event must be subscribed before
        /// the call.
        /// </summary>
        public void listarBancoAgenciaAsync(string filtro, string codAgencia, string codBanco, string nome) {
            this.listarBancoAgenciaAsync(filtro, codAgencia, codBanco, nome, null);
        }
        
        /// <summary>
        /// Starts the request and returns at once. userState comes back unchanged in the completed
        /// event args, which lets one handler tell apart several calls that share the same event.
        /// </summary>
        public void listarBancoAgenciaAsync(string filtro, string codAgencia, string codBanco, string nome, object userState) {
            // The callback delegate is built lazily on the first async call and kept in the field.
            // Every later call reuses that one instance instead of allocating a new one.
            if ((this.listarBancoAgenciaOperationCompleted == null)) {
                this.listarBancoAgenciaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarBancoAgenciaOperationCompleted);
            }
            // The arguments must be in the same order as in the blocking listarBancoAgencia. The
            // base class posts completion through the callback, so
            // OnlistarBancoAgenciaOperationCompleted runs on the synchronization context that was
            // current when the call started.
            this.InvokeAsync("listarBancoAgencia", new object[] {
                        filtro,
                        codAgencia,
                        codBanco,
                        nome}, this.listarBancoAgenciaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Adapter from the base class's untyped completion to the typed event. arg is the
        /// InvokeCompletedEventArgs that InvokeAsync passes back.
        /// </summary>
        private void OnlistarBancoAgenciaOperationCompleted(object arg) {
            // When no handler is subscribed, the result is dropped, and so is any Error the call
            // produced. The caller gets no other signal.
            if ((this.listarBancoAgenciaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied straight into the typed args.
                // On a failed call, Error is set and Results carries no usable list.
                this.listarBancoAgenciaCompleted(this, new listarBancoAgenciaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same binding shape as listarBancoAgencia. The reply is read from the listarClienteReturn
        /// element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarClienteReturn")]
        public TOListaClienteIntegracaoFAT listarCliente(string filtro, string nome, string cnpjCpf) {
            // The order is filtro, nome, cnpjCpf. Swapping two entries would send each value under
            // the other parameter's element name, and nothing here would report it.
            object[] results = this.Invoke("listarCliente", new object[] {
                        filtro,
                        nome,
                        cnpjCpf});
            // listarCliente, listarClientePessoa and listarClientePessoa2 all return
            // TOListaClienteIntegracaoFAT. Only the operation name and the return element tell
            // them apart on the wire.
            return ((TOListaClienteIntegracaoFAT)(results[0]));
        }
        
        /// <summary>
        /// Forwards a null userState to the four-argument overload.
        /// </summary>
        public void listarClienteAsync(string filtro, string nome, string cnpjCpf) {
            this.listarClienteAsync(filtro, nome, cnpjCpf, null);
        }
        
        /// <summary>
        /// Non-blocking form. Its result arrives in listarClienteCompleted, not as a return value.
        /// </summary>
        public void listarClienteAsync(string filtro, string nome, string cnpjCpf, object userState) {
            // Lazy one-time creation of the shared completion delegate for this operation.
            if ((this.listarClienteOperationCompleted == null)) {
                this.listarClienteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarClienteOperationCompleted);
            }
            // Same argument order as the blocking listarCliente, so both forms produce identical
            // request bodies.
            this.InvokeAsync("listarCliente", new object[] {
                        filtro,
                        nome,
                        cnpjCpf}, this.listarClienteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the listarCliente request finishes or fails, and relays the outcome to
        /// subscribers.
        /// </summary>
        private void OnlistarClienteOperationCompleted(object arg) {
            // No subscriber means the returned list, or the error, is discarded.
            if ((this.listarClienteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args expose the same Results array that the blocking form reads at
                // index 0.
                this.listarClienteCompleted(this, new listarClienteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Binding for listarClientePessoa. It has the same three parameters as listarCliente but
        /// is a separate service operation with its own return element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarClientePessoaReturn")]
        public TOListaClienteIntegracaoFAT listarClientePessoa(string filtro, string nome, string cnpjCpf) {
            // The only difference from the listarCliente body is the operation name string, and
            // that name alone selects which remote operation runs.
            object[] results = this.Invoke("listarClientePessoa", new object[] {
                        filtro,
                        nome,
                        cnpjCpf});
            // The reply is cast to the same list type as listarCliente; null if the return element
            // is absent.
            return ((TOListaClienteIntegracaoFAT)(results[0]));
        }
        
        /// <summary>
        /// Null state passed on to the full overload.
        /// </summary>
        public void listarClientePessoaAsync(string filtro, string nome, string cnpjCpf) {
            this.listarClientePessoaAsync(filtro, nome, cnpjCpf, null);
        }
        
        /// <summary>
        /// userState is handed back in listarClientePessoaCompleted for correlation.
        /// </summary>
        public void listarClientePessoaAsync(string filtro, string nome, string cnpjCpf, object userState) {
            // The callback field is filled once and then reused by every later
            // listarClientePessoaAsync call.
            if ((this.listarClientePessoaOperationCompleted == null)) {
                this.listarClientePessoaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarClientePessoaOperationCompleted);
            }
            // The argument order must stay filtro, nome, cnpjCpf to match the blocking form.
            this.InvokeAsync("listarClientePessoa", new object[] {
                        filtro,
                        nome,
                        cnpjCpf}, this.listarClientePessoaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges base-class completion to the listarClientePessoaCompleted event.
        /// </summary>
        private void OnlistarClientePessoaOperationCompleted(object arg) {
            // Skips all work, including surfacing any error, when nobody listens.
            if ((this.listarClientePessoaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The error, cancellation flag and caller state travel alongside the results
                // without change.
                this.listarClientePessoaCompleted(this, new listarClientePessoaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Two-argument variant: a single generic valor replaces the separate nome and cnpjCpf
        /// arguments. The reply comes from listarClientePessoa2Return.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarClientePessoa2Return")]
        public TOListaClienteIntegracaoFAT listarClientePessoa2(string filtro, string valor) {
            // The request carries exactly two child elements, filtro then valor.
            object[] results = this.Invoke("listarClientePessoa2", new object[] {
                        filtro,
                        valor});
            // Same list type as the other client listings; null when the reply has no return
            // element.
            return ((TOListaClienteIntegracaoFAT)(results[0]));
        }
        
        /// <summary>
        /// Delegates with a null userState.
        /// </summary>
        public void listarClientePessoa2Async(string filtro, string valor) {
            this.listarClientePessoa2Async(filtro, valor, null);
        }
        
        /// <summary>
        /// Asynchronous form; the result arrives in listarClientePessoa2Completed.
        /// </summary>
        public void listarClientePessoa2Async(string filtro, string valor, object userState) {
            // The delegate is created only on first use so repeated calls do not allocate.
            if ((this.listarClientePessoa2OperationCompleted == null)) {
                this.listarClientePessoa2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarClientePessoa2OperationCompleted);
            }
            // Must keep filtro before valor, as the blocking form does.
            this.InvokeAsync("listarClientePessoa2", new object[] {
                        filtro,
                        valor}, this.listarClientePessoa2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays the finished listarClientePessoa2 call to its event.
        /// </summary>
        private void OnlistarClientePessoa2OperationCompleted(object arg) {
            // Without a handler the outcome is lost.
            if ((this.listarClientePessoa2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The base class's completion data is passed through unchanged into the typed
                // args.
                this.listarClientePessoa2Completed(this, new listarClientePessoa2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Each string[] parameter carries XmlElement with its own name, so the array is flattened
        /// into repeated sibling elements of that name directly under the request wrapper, with no
        /// enclosing array element. For example, codEndereco = {"1","2"} is written as two
        /// consecutive codEndereco elements. A null or empty array writes none. The twenty-six
        /// arrays travel as separate runs, so the pairing of, say, the second endereco with the
        /// second cep exists only in the order the caller fills them. Every scalar, including dates
        /// and amounts, is sent as text.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("incluirCliente6Return")]
        public string incluirCliente6(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, [System.Xml.Serialization.XmlElementAttribute("codEndereco")] string[] codEndereco, [System.Xml.Serialization.XmlElementAttribute("tipoEndereco")] string[] tipoEndereco, [System.Xml.Serialization.XmlElementAttribute("endereco")] string[] endereco, [System.Xml.Serialization.XmlElementAttribute("numero")] string[] numero, [System.Xml.Serialization.XmlElementAttribute("complemento")] string[] complemento, [System.Xml.Serialization.XmlElementAttribute("bairro")] string[] bairro, [System.Xml.Serialization.XmlElementAttribute("cidade")] string[] cidade, [System.Xml.Serialization.XmlElementAttribute("uf")] string[] uf, [System.Xml.Serialization.XmlElementAttribute("cep")] string[] cep, [System.Xml.Serialization.XmlElementAttribute("ddi")] string[] ddi, [System.Xml.Serialization.XmlElementAttribute("ddd")] string[] ddd, [System.Xml.Serialization.XmlElementAttribute("telefone")] string[] telefone, [System.Xml.Serialization.XmlElementAttribute("ddiCelular")] string[] ddiCelular, [System.Xml.Serialization.XmlElementAttribute("dddCelular")] string[] dddCelular, [System.Xml.Serialization.XmlElementAttribute("celular")] string[] celular, [System.Xml.Serialization.XmlElementAttribute("ramal")] string[] ramal, [System.Xml.Serialization.XmlElementAttribute("fax")] string[] fax, [System.Xml.Serialization.XmlElementAttribute("caixaPostal")] string[] caixaPostal, [System.Xml.Serialization.XmlElementAttribute("cepCaixaPostal")] string[] cepCaixaPostal, [System.Xml.Serialization.XmlElementAttribute("telex")] string[] telex, [System.Xml.Serialization.XmlElementAttribute("correspondenciaParam")] string[] correspondenciaParam, [System.Xml.Serialization.XmlElementAttribute("indInformeRenParam")] string[] indInformeRenParam, [System.Xml.Serialization.XmlElementAttribute("codPais")] string[] codPais, [System.Xml.Serialization.XmlElementAttribute("codMunicipioEndereco")] string[] codMunicipioEndereco, [System.Xml.Serialization.XmlElementAttribute("codIdentifica")] string[] codIdentifica, [System.Xml.Serialization.XmlElementAttribute("nroIdentifica")] string[] nroIdentifica, string rendaTotal, string numDependentes, string escolaridade, string enderecoEletronico, string indPermiteEmail, string etnia, string codFatca, string indPermiteFatca, string observacoesFatca, string situacaoReceita, string codControleReceita, string digitoReceita, string dataSituacaoReceita) {
            // Lists every scalar and array argument in signature order. With more than a hundred
            // positions, adding or moving a parameter means editing the signature, this array,
            // both async overloads and the InvokeAsync array in step; a mismatch shifts values
            // under wrong element names silently.
            object[] results = this.Invoke("incluirCliente6", new object[] {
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
                        nroIdentifica,
                        rendaTotal,
                        numDependentes,
                        escolaridade,
                        enderecoEletronico,
                        indPermiteEmail,
                        etnia,
                        codFatca,
                        indPermiteFatca,
                        observacoesFatca,
                        situacaoReceita,
                        codControleReceita,
                        digitoReceita,
                        dataSituacaoReceita});
            // The service answers with a plain string from incluirCliente6Return. Its content is
            // returned as is and not inspected here.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload with the full parameter list and no caller state.
        /// </summary>
        public void incluirCliente6Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica, string rendaTotal, string numDependentes, string escolaridade, string enderecoEletronico, string indPermiteEmail, string etnia, string codFatca, string indPermiteFatca, string observacoesFatca, string situacaoReceita, string codControleReceita, string digitoReceita, string dataSituacaoReceita) {
            // Forwards each argument unchanged and appends null as userState, so its order must
            // mirror the overload below.
            this.incluirCliente6Async(operacao, cgcCpf, sequencia, codClienteParam, indCodClienteManual, nomeCompleto, nome, nomeFantasia, tipoPessoa, indCgcCpf, status, email, nacionalidade, dataAtualizacaoParam, origemCadastro, codPessoa, indTipIdentCli, dataCadastroParam, indPermiteBc, ufMunicipio, codMunicipio, dataVencimentoParam, paraisoFiscal, dataNascimentoParam, ganho, codCategoriaCli, tipoTributacao, codAtividade, codGerente, indFactoring, indTributaCpmf, clienteHomebank, dataRenovacaoParam, indIsentoIof, codColigada, codAgencia, codCCusto, codPaisOrigem, numDocumento, tipoDocumento, orgaoExpedidor, dataDocumentoParam, ufOrgaoExpedidor, codProfissao, pai, mae, estCivil, regCasamento, conjuge, cpfConjuge, sequenciaConjuge, sexo, indFuncionario, codFuncao, codNatureza, codCategoriaPes, codSetor, numRegistro, indCapitalAberto, controleAcionario, capitalSocial, capitalAberto, indImportacao, perImportacao, indExportacao, perExportacao, numEmpregados, infoFaturamento, regimeTributacao, codBanco, codControle, porte, tipoInstituicao, codIspb, codSelic, codCetip, dataBalancoParam, patrimonioLiquido, indInvestInstit, codFirma, codGlobal, codEndereco, tipoEndereco, endereco, numero, complemento, bairro, cidade, uf, cep, ddi, ddd, telefone, ddiCelular, dddCelular, celular, ramal, fax, caixaPostal, cepCaixaPostal, telex, correspondenciaParam, indInformeRenParam, codPais, codMunicipioEndereco, codIdentifica, nroIdentifica, rendaTotal, numDependentes, escolaridade, enderecoEletronico, indPermiteEmail, etnia, codFatca, indPermiteFatca, observacoesFatca, situacaoReceita, codControleReceita, digitoReceita, dataSituacaoReceita, null);
        }
        
        /// <summary>
        /// Non-blocking client registration; the string reply arrives in incluirCliente6Completed
        /// together with userState.
        /// </summary>
        public void incluirCliente6Async(string operacao, string cgcCpf, string sequencia, string codClienteParam, string indCodClienteManual, string nomeCompleto, string nome, string nomeFantasia, string tipoPessoa, string indCgcCpf, string status, string email, string nacionalidade, string dataAtualizacaoParam, string origemCadastro, string codPessoa, string indTipIdentCli, string dataCadastroParam, string indPermiteBc, string ufMunicipio, string codMunicipio, string dataVencimentoParam, string paraisoFiscal, string dataNascimentoParam, string ganho, string codCategoriaCli, string tipoTributacao, string codAtividade, string codGerente, string indFactoring, string indTributaCpmf, string clienteHomebank, string dataRenovacaoParam, string indIsentoIof, string codColigada, string codAgencia, string codCCusto, string codPaisOrigem, string numDocumento, string tipoDocumento, string orgaoExpedidor, string dataDocumentoParam, string ufOrgaoExpedidor, string codProfissao, string pai, string mae, string estCivil, string regCasamento, string conjuge, string cpfConjuge, string sequenciaConjuge, string sexo, string indFuncionario, string codFuncao, string codNatureza, string codCategoriaPes, string codSetor, string numRegistro, string indCapitalAberto, string controleAcionario, string capitalSocial, string capitalAberto, string indImportacao, string perImportacao, string indExportacao, string perExportacao, string numEmpregados, string infoFaturamento, string regimeTributacao, string codBanco, string codControle, string porte, string tipoInstituicao, string codIspb, string codSelic, string codCetip, string dataBalancoParam, string patrimonioLiquido, string indInvestInstit, string codFirma, string codGlobal, string[] codEndereco, string[] tipoEndereco, string[] endereco, string[] numero, string[] complemento, string[] bairro, string[] cidade, string[] uf, string[] cep, string[] ddi, string[] ddd, string[] telefone, string[] ddiCelular, string[] dddCelular, string[] celular, string[] ramal, string[] fax, string[] caixaPostal, string[] cepCaixaPostal, string[] telex, string[] correspondenciaParam, string[] indInformeRenParam, string[] codPais, string[] codMunicipioEndereco, string[] codIdentifica, string[] nroIdentifica, string rendaTotal, string numDependentes, string escolaridade, string enderecoEletronico, string indPermiteEmail, string etnia, string codFatca, string indPermiteFatca, string observacoesFatca, string situacaoReceita, string codControleReceita, string digitoReceita, string dataSituacaoReceita, object userState) {
            // One delegate per client instance, created on the first asynchronous registration.
            if ((this.incluirCliente6OperationCompleted == null)) {
                this.incluirCliente6OperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirCliente6OperationCompleted);
            }
            // Must list the same values in the same order as the blocking incluirCliente6 array,
            // arrays included. Otherwise the asynchronous path would send a request different from
            // the blocking one.
            this.InvokeAsync("incluirCliente6", new object[] {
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
                        nroIdentifica,
                        rendaTotal,
                        numDependentes,
                        escolaridade,
                        enderecoEletronico,
                        indPermiteEmail,
                        etnia,
                        codFatca,
                        indPermiteFatca,
                        observacoesFatca,
                        situacaoReceita,
                        codControleReceita,
                        digitoReceita,
                        dataSituacaoReceita}, this.incluirCliente6OperationCompleted, userState);
        }
        
        /// <summary>
        /// Handles completion of incluirCliente6 requests started through InvokeAsync.
        /// </summary>
        private void OnincluirCliente6OperationCompleted(object arg) {
            // If no handler is attached, the returned string and any error are discarded.
            if ((this.incluirCliente6Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args wrap the same Results array whose first item is the string reply.
                this.incluirCliente6Completed(this, new incluirCliente6CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Fetches a single branch. Note the order: codBanco comes before codAgencia, the reverse
        /// of listarBancoAgencia, which takes codAgencia first.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getBancoAgenciaReturn")]
        public TOBancoAgencia getBancoAgencia(string codBanco, string codAgencia) {
            // Two child elements, codBanco then codAgencia, must match the signature.
            object[] results = this.Invoke("getBancoAgencia", new object[] {
                        codBanco,
                        codAgencia});
            // One TOBancoAgencia rather than a list; null when the service returns no
            // getBancoAgenciaReturn element.
            return ((TOBancoAgencia)(results[0]));
        }
        
        /// <summary>
        /// Passes null state through to the three-argument overload.
        /// </summary>
        public void getBancoAgenciaAsync(string codBanco, string codAgencia) {
            this.getBancoAgenciaAsync(codBanco, codAgencia, null);
        }
        
        /// <summary>
        /// Starts the lookup without blocking; the branch arrives in getBancoAgenciaCompleted.
        /// </summary>
        public void getBancoAgenciaAsync(string codBanco, string codAgencia, object userState) {
            // The callback is created lazily and kept for reuse by later calls.
            if ((this.getBancoAgenciaOperationCompleted == null)) {
                this.getBancoAgenciaOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetBancoAgenciaOperationCompleted);
            }
            // Same codBanco, codAgencia order as the blocking call.
            this.InvokeAsync("getBancoAgencia", new object[] {
                        codBanco,
                        codAgencia}, this.getBancoAgenciaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Routes the finished lookup to getBancoAgenciaCompleted.
        /// </summary>
        private void OngetBancoAgenciaOperationCompleted(object arg) {
            // No subscriber, no notification: the branch or error is dropped.
            if ((this.getBancoAgenciaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Packs the completion data into the operation-specific args type.
                this.getBancoAgenciaCompleted(this, new getBancoAgenciaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Parameterless operation; its reply is read from getVersaoServicesReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getVersaoServicesReturn")]
        public string getVersaoServices() {
            // An empty argument array yields a wrapper element with no children.
            object[] results = this.Invoke("getVersaoServices", new object[0]);
            // The version text is returned as sent by the service.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Shortcut with null userState.
        /// </summary>
        public void getVersaoServicesAsync() {
            this.getVersaoServicesAsync(null);
        }
        
        /// <summary>
        /// Asynchronous version query; the string is delivered in getVersaoServicesCompleted.
        /// </summary>
        public void getVersaoServicesAsync(object userState) {
            // The delegate is built on first use only.
            if ((this.getVersaoServicesOperationCompleted == null)) {
                this.getVersaoServicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVersaoServicesOperationCompleted);
            }
            // Uses an empty argument array, just like the blocking form.
            this.InvokeAsync("getVersaoServices", new object[0], this.getVersaoServicesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completion of the version query to its event.
        /// </summary>
        private void OngetVersaoServicesOperationCompleted(object arg) {
            // Result and error vanish when no handler is registered.
            if ((this.getVersaoServicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The typed args carry the Results array, whose first element is the version
                // string.
                this.getVersaoServicesCompleted(this, new getVersaoServicesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// One-way update: there is no return element attribute and the method returns nothing. The
        /// fourteen parameters are the same, in the same order, as incluirBancoAgencia; only the
        /// operation name differs.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void alterarBancoAgencia(string codBanco, string codAgencia, string nome, string endereco, string codCamara, string cgc, string dvAgencia, string indAtiva, string dataAtualizacao, string nomeUsuario, string dataInclusao, string usuarioInclusao, string uf, string cidade) {
            // The object array returned by Invoke is ignored. Success is known only by the absence
            // of an exception.
            this.Invoke("alterarBancoAgencia", new object[] {
                        codBanco,
                        codAgencia,
                        nome,
                        endereco,
                        codCamara,
                        cgc,
                        dvAgencia,
                        indAtiva,
                        dataAtualizacao,
                        nomeUsuario,
                        dataInclusao,
                        usuarioInclusao,
                        uf,
                        cidade});
        }
        
        /// <summary>
        /// Delegates with a null userState.
        /// </summary>
        public void alterarBancoAgenciaAsync(string codBanco, string codAgencia, string nome, string endereco, string codCamara, string cgc, string dvAgencia, string indAtiva, string dataAtualizacao, string nomeUsuario, string dataInclusao, string usuarioInclusao, string uf, string cidade) {
            this.alterarBancoAgenciaAsync(codBanco, codAgencia, nome, endereco, codCamara, cgc, dvAgencia, indAtiva, dataAtualizacao, nomeUsuario, dataInclusao, usuarioInclusao, uf, cidade, null);
        }

        /// <summary>
        /// Non-blocking branch update; completion is signalled through
        /// alterarBancoAgenciaCompleted.
        /// </summary>
        public void alterarBancoAgenciaAsync(string codBanco, string codAgencia, string nome, string endereco, string codCamara, string cgc, string dvAgencia, string indAtiva, string dataAtualizacao, string nomeUsuario, string dataInclusao, string usuarioInclusao, string uf, string cidade, object userState) {
            // Creates the completion delegate on first use and keeps it.
            if ((this.alterarBancoAgenciaOperationCompleted == null)) {
                this.alterarBancoAgenciaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnalterarBancoAgenciaOperationCompleted);
            }
            // Keeps the same fourteen-value order as the blocking alterarBancoAgencia.
            this.InvokeAsync("alterarBancoAgencia", new object[] {
                        codBanco,
                        codAgencia,
                        nome,
                        endereco,
                        codCamara,
                        cgc,
                        dvAgencia,
                        indAtiva,
                        dataAtualizacao,
                        nomeUsuario,
                        dataInclusao,
                        usuarioInclusao,
                        uf,
                        cidade}, this.alterarBancoAgenciaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Signals that a branch update finished, with no result payload.
        /// </summary>
        private void OnalterarBancoAgenciaOperationCompleted(object arg) {
            // Without a handler, even an Error from the update goes unseen.
            if ((this.alterarBancoAgenciaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Uses plain AsyncCompletedEventArgs because the operation returns nothing;
                // Results from the base class is not passed on.
                this.alterarBancoAgenciaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Void update of a manager record with thirteen string arguments. Dates and the IP address
        /// are sent as text.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void alterarGerente(string codGerente, string nome, string tipoGerente, string codNivel, string codCCusto, string loginGerente, string dataAtualizacao, string nomeUsuario, string email, string enderecoIp, string cgcCpf, string dataAtivacao, string dataDesativacao) {
            // Any reply values are discarded; a failed update shows up only as an exception from
            // Invoke.
            this.Invoke("alterarGerente", new object[] {
                        codGerente,
                        nome,
                        tipoGerente,
                        codNivel,
                        codCCusto,
                        loginGerente,
                        dataAtualizacao,
                        nomeUsuario,
                        email,
                        enderecoIp,
                        cgcCpf,
                        dataAtivacao,
                        dataDesativacao});
        }
        
        /// <summary>
        /// Null userState shortcut for the asynchronous manager update.
        /// </summary>
        public void alterarGerenteAsync(string codGerente, string nome, string tipoGerente, string codNivel, string codCCusto, string loginGerente, string dataAtualizacao, string nomeUsuario, string email, string enderecoIp, string cgcCpf, string dataAtivacao, string dataDesativacao) {
            this.alterarGerenteAsync(codGerente, nome, tipoGerente, codNivel, codCCusto, loginGerente, dataAtualizacao, nomeUsuario, email, enderecoIp, cgcCpf, dataAtivacao, dataDesativacao, null);
        }
        
        /// <summary>
        /// userState is returned in alterarGerenteCompleted so the caller can match the event to
        /// its request.
        /// </summary>
        public void alterarGerenteAsync(string codGerente, string nome, string tipoGerente, string codNivel, string codCCusto, string loginGerente, string dataAtualizacao, string nomeUsuario, string email, string enderecoIp, string cgcCpf, string dataAtivacao, string dataDesativacao, object userState) {
            // The callback is set up once and reused across calls.
            if ((this.alterarGerenteOperationCompleted == null)) {
                this.alterarGerenteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnalterarGerenteOperationCompleted);
            }
            // The order must stay aligned with the blocking alterarGerente signature.
            this.InvokeAsync("alterarGerente", new object[] {
                        codGerente,
                        nome,
                        tipoGerente,
                        codNivel,
                        codCCusto,
                        loginGerente,
                        dataAtualizacao,
                        nomeUsuario,
                        email,
                        enderecoIp,
                        cgcCpf,
                        dataAtivacao,
                        dataDesativacao}, this.alterarGerenteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Relays completion of the manager update.
        /// </summary>
        private void OnalterarGerenteOperationCompleted(object arg) {
            // Nothing is raised, and errors are lost, when no handler is attached.
            if ((this.alterarGerenteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Plain completion args: error, cancellation and caller state only, since the
                // update has no result.
                this.alterarGerenteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Creates a branch with the same parameter list as alterarBancoAgencia; the two calls are
        /// told apart only by the operation name sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirBancoAgencia(string codBanco, string codAgencia, string nome, string endereco, string codCamara, string cgc, string dvAgencia, string indAtiva, string dataAtualizacao, string nomeUsuario, string dataInclusao, string usuarioInclusao, string uf, string cidade) {
            // Any reply values are ignored. Success is known only because Invoke returns without
            // throwing.
            this.Invoke("incluirBancoAgencia", new object[] {
                        codBanco,
                        codAgencia,
                        nome,
                        endereco,
                        codCamara,
                        cgc,
                        dvAgencia,
                        indAtiva,
                        dataAtualizacao,
                        nomeUsuario,
                        dataInclusao,
                        usuarioInclusao,
                        uf,
                        cidade});
        }
    }
}

#pragma warning restore 1591
