/*
 * Exposes the operations of a remote SOAP service as typed C# calls: it lists and records
 * participations, documents, representatives, responsible parties per act and power compositions,
 * and it lists domain values and restrictions. The operations share one shape. A synchronous
 * method packs its string arguments, in the order they are declared, into an object array and
 * passes it to the inherited Invoke, then casts the first result element to the list type or
 * string the server returns. A pair of Async overloads starts the same request through
 * InvokeAsync. Completion is routed through a per-operation SendOrPostCallback field, created on
 * first use, to a private On...Completed handler, which raises the public Completed event only
 * when a handler is attached.
 */
namespace EvraTix.wsAuthBank {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Passing null as the state object means the completion handler receives a null UserState,
        /// so this overload fits callers that never need to tell overlapping listarIndexador calls
        /// apart.
        /// </summary>
        public void listarIndexadorAsync() {
            this.listarIndexadorAsync(null);
        }

        /// <summary>
        /// The service operation takes no inputs, so an empty array is sent and the request wrapper
        /// element has no child elements.
        /// </summary>
        public void listarIndexadorAsync(object userState) {
            // The delegate is built only on the first asynchronous call and then kept in the
            // field. Later calls reuse the same instance instead of allocating a new callback each
            // time.
            if ((this.listarIndexadorOperationCompleted == null)) {
                this.listarIndexadorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarIndexadorOperationCompleted);
            }
            // InvokeAsync returns at once and the result comes back later through the callback.
            // Under the event-based asynchronous pattern, a UI application normally receives that
            // callback on the thread that started the call, so handlers can touch controls
            // directly.
            this.InvokeAsync("listarIndexador", new object[0], this.listarIndexadorOperationCompleted, userState);
        }

        /// <summary>
        /// The base class passes an InvokeCompletedEventArgs as a plain object, which is cast back
        /// here. It is then rewrapped in the operation-specific args type so subscribers can read a
        /// typed result instead of a raw object array.
        /// </summary>
        private void OnlistarIndexadorOperationCompleted(object arg) {
            // When nobody is subscribed the outcome is discarded, including any Error. A caller
            // that starts the call without attaching to listarIndexadorCompleted first never
            // learns that it failed.
            if ((this.listarIndexadorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState are passed through unchanged. Results is the raw
                // response array, which the typed args class reads to expose the returned list.
                this.listarIndexadorCompleted(this, new listarIndexadorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Document/literal wrapped style: the request is one element named after the method in the
        /// given request namespace, and each parameter becomes a child element named exactly as in
        /// the signature. The return attribute names the response element that is read back as the
        /// result.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarParticipacaoReturn")]
        public TOListaParticipacao listarParticipacao(string filtro, string valor) {
            // Invoke blocks until the response arrives. A SOAP fault surfaces as a SoapException
            // and transport trouble as a WebException, so this method returns only on success. The
            // filtro and valor strings are sent as-is, and the server decides which combinations
            // it accepts.
            object[] results = this.Invoke("listarParticipacao", new object[] {
                        filtro,
                        valor});
            // Element 0 of the results array holds the deserialized listarParticipacaoReturn
            // element. The cast assumes the serializer produced a TOListaParticipacao for it.
            return ((TOListaParticipacao)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that forwards with a null state object. It is best kept for callers
        /// with a single outstanding listarParticipacao call.
        /// </summary>
        public void listarParticipacaoAsync(string filtro, string valor) {
            this.listarParticipacaoAsync(filtro, valor, null);
        }
        
        /// <summary>
        /// Takes the same filtro and valor as the synchronous method. userState comes back
        /// untouched in listarParticipacaoCompletedEventArgs, so a caller can match each response
        /// to its request.
        /// </summary>
        public void listarParticipacaoAsync(string filtro, string valor, object userState) {
            // The callback field is created lazily once per client instance, following the same
            // reuse rule as the other operations.
            if ((this.listarParticipacaoOperationCompleted == null)) {
                this.listarParticipacaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarParticipacaoOperationCompleted);
            }
            // Keep this argument array in the same order as the synchronous one. The values are
            // matched by position to the method's declared parameters.
            this.InvokeAsync("listarParticipacao", new object[] {
                        filtro,
                        valor}, this.listarParticipacaoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the background request finishes, successfully or not. It hands the typed
        /// listarParticipacaoCompletedEventArgs to subscribers of listarParticipacaoCompleted.
        /// </summary>
        private void OnlistarParticipacaoOperationCompleted(object arg) {
            if ((this.listarParticipacaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Subscribers should check Error and Cancelled before reading the result. On
                // failure the Results array carries no usable list.
                this.listarParticipacaoCompleted(this, new listarParticipacaoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// This operation declares no return element, so success shows only as the absence of an
        /// exception. All nineteen values travel as text, including percentages, amounts and the
        /// two dates. Nothing here converts or validates them, so their format must match what the
        /// server parses.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarParticipacao(string operacao, string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string nomeParticipante, string tipoPessoaParticipante, string perParticipacao, string tipoRelacionamento, string codFuncao, string sede, string valorCapitalSocial, string perCapitalVotante, string dataDe, string dataAte, string faturamentoAnoAnterior, string observacoes, string capitalAberto, string entidadeSemFinsLucrativos) {
            // The position of each value must match its parameter in the signature, because the
            // values are paired with element names by index. Reordering the signature without
            // reordering this array, and the copy in the Async overload, would send values under
            // the wrong element names.
            this.Invoke("incluirAlterarParticipacao", new object[] {
                        operacao,
                        cgcGrupo,
                        sequenciaGrupo,
                        cgcCpfParticipante,
                        sequenciaParticipante,
                        nomeParticipante,
                        tipoPessoaParticipante,
                        perParticipacao,
                        tipoRelacionamento,
                        codFuncao,
                        sede,
                        valorCapitalSocial,
                        perCapitalVotante,
                        dataDe,
                        dataAte,
                        faturamentoAnoAnterior,
                        observacoes,
                        capitalAberto,
                        entidadeSemFinsLucrativos});
        }
        
        /// <summary>
        /// Forwards all nineteen values unchanged with a null state object. The result can only be
        /// observed through incluirAlterarParticipacaoCompleted.
        /// </summary>
        public void incluirAlterarParticipacaoAsync(string operacao, string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string nomeParticipante, string tipoPessoaParticipante, string perParticipacao, string tipoRelacionamento, string codFuncao, string sede, string valorCapitalSocial, string perCapitalVotante, string dataDe, string dataAte, string faturamentoAnoAnterior, string observacoes, string capitalAberto, string entidadeSemFinsLucrativos) {
            this.incluirAlterarParticipacaoAsync(operacao, cgcGrupo, sequenciaGrupo, cgcCpfParticipante, sequenciaParticipante, nomeParticipante, tipoPessoaParticipante, perParticipacao, tipoRelacionamento, codFuncao, sede, valorCapitalSocial, perCapitalVotante, dataDe, dataAte, faturamentoAnoAnterior, observacoes, capitalAberto, entidadeSemFinsLucrativos, null);
        }
        
        /// <summary>
        /// Mirrors the synchronous incluirAlterarParticipacao parameter for parameter, plus the
        /// state object. Any change to one signature must be repeated here.
        /// </summary>
        public void incluirAlterarParticipacaoAsync(string operacao, string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string nomeParticipante, string tipoPessoaParticipante, string perParticipacao, string tipoRelacionamento, string codFuncao, string sede, string valorCapitalSocial, string perCapitalVotante, string dataDe, string dataAte, string faturamentoAnoAnterior, string observacoes, string capitalAberto, string entidadeSemFinsLucrativos, object userState) {
            // The same lazy, create-once callback initialization is used for every operation's
            // asynchronous path.
            if ((this.incluirAlterarParticipacaoOperationCompleted == null)) {
                this.incluirAlterarParticipacaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarParticipacaoOperationCompleted);
            }
            // This array duplicates the one in the synchronous method. The two lists must stay in
            // the same nineteen-item order or the asynchronous request will differ from the
            // synchronous one.
            this.InvokeAsync("incluirAlterarParticipacao", new object[] {
                        operacao,
                        cgcGrupo,
                        sequenciaGrupo,
                        cgcCpfParticipante,
                        sequenciaParticipante,
                        nomeParticipante,
                        tipoPessoaParticipante,
                        perParticipacao,
                        tipoRelacionamento,
                        codFuncao,
                        sede,
                        valorCapitalSocial,
                        perCapitalVotante,
                        dataDe,
                        dataAte,
                        faturamentoAnoAnterior,
                        observacoes,
                        capitalAberto,
                        entidadeSemFinsLucrativos}, this.incluirAlterarParticipacaoOperationCompleted, userState);
        }
        
        /// <summary>
        /// The operation returns nothing, so the completion is wrapped in a plain
        /// AsyncCompletedEventArgs rather than a typed args class. Subscribers get only Error,
        /// Cancelled and UserState.
        /// </summary>
        private void OnincluirAlterarParticipacaoOperationCompleted(object arg) {
            if ((this.incluirAlterarParticipacaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array is ignored here because the response carries no value the
                // client reads.
                this.incluirAlterarParticipacaoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same wrapped literal binding as the other operations. The response element
        /// listarDocumentoReturn is read back as the result.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarDocumentoReturn")]
        public TOListaDocumento listarDocumento(string filtro, string valor) {
            // Sends the two filter strings and blocks for the reply. Faults surface as exceptions
            // rather than as an empty list.
            object[] results = this.Invoke("listarDocumento", new object[] {
                        filtro,
                        valor});
            // The first and only result element is cast to TOListaDocumento, the typed list this
            // client exposes.
            return ((TOListaDocumento)(results[0]));
        }
        
        /// <summary>
        /// Shortcut that starts listarDocumento asynchronously with no state object.
        /// </summary>
        public void listarDocumentoAsync(string filtro, string valor) {
            this.listarDocumentoAsync(filtro, valor, null);
        }
        
        /// <summary>
        /// userState is carried to listarDocumentoCompletedEventArgs so concurrent document
        /// listings can be told apart on completion.
        /// </summary>
        public void listarDocumentoAsync(string filtro, string valor, object userState) {
            if ((this.listarDocumentoOperationCompleted == null)) {
                this.listarDocumentoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarDocumentoOperationCompleted);
            }
            // Same two values in the same order as the synchronous call.
            this.InvokeAsync("listarDocumento", new object[] {
                        filtro,
                        valor}, this.listarDocumentoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the base class completion data into the typed listarDocumento event args and
        /// raises the event only when a handler is attached.
        /// </summary>
        private void OnlistarDocumentoOperationCompleted(object arg) {
            if ((this.listarDocumentoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passing invokeArgs.Results lets the typed args class read the document list from
                // the raw response array.
                this.listarDocumentoCompleted(this, new listarDocumentoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike the other include-or-alter operations shown, this one returns a value, read from
        /// the incluirAlterarDocumentoReturn element as a string. Its meaning is decided by the
        /// server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("incluirAlterarDocumentoReturn")]
        public string incluirAlterarDocumento(string operacao, string codCliente, string numDocumento, string codDocumento, string dataInicioValidade, string dataFimValidade, string observacoes, string outrasInformacoes, string indVenceIndeterminado, string indDesabilitado, string documentoEntregue, string cartorio, string livro, string folha, string registro, string dataInicioInstit, string dataDesativacao, string indRenovacaoAnulada) {
            // Eighteen positional values, all strings. This includes the indicator flags and the
            // dates, whose accepted spellings are defined by the server and are not checked here.
            object[] results = this.Invoke("incluirAlterarDocumento", new object[] {
                        operacao,
                        codCliente,
                        numDocumento,
                        codDocumento,
                        dataInicioValidade,
                        dataFimValidade,
                        observacoes,
                        outrasInformacoes,
                        indVenceIndeterminado,
                        indDesabilitado,
                        documentoEntregue,
                        cartorio,
                        livro,
                        folha,
                        registro,
                        dataInicioInstit,
                        dataDesativacao,
                        indRenovacaoAnulada});
            // The single response element is cast to string, which is what the caller receives
            // from the synchronous form.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards the eighteen values with a null state object. The returned string then arrives
        /// only through incluirAlterarDocumentoCompleted.
        /// </summary>
        public void incluirAlterarDocumentoAsync(string operacao, string codCliente, string numDocumento, string codDocumento, string dataInicioValidade, string dataFimValidade, string observacoes, string outrasInformacoes, string indVenceIndeterminado, string indDesabilitado, string documentoEntregue, string cartorio, string livro, string folha, string registro, string dataInicioInstit, string dataDesativacao, string indRenovacaoAnulada) {
            this.incluirAlterarDocumentoAsync(operacao, codCliente, numDocumento, codDocumento, dataInicioValidade, dataFimValidade, observacoes, outrasInformacoes, indVenceIndeterminado, indDesabilitado, documentoEntregue, cartorio, livro, folha, registro, dataInicioInstit, dataDesativacao, indRenovacaoAnulada, null);
        }
        
        /// <summary>
        /// Same eighteen parameters as the synchronous method, in the same order, plus the state
        /// object handed back on completion.
        /// </summary>
        public void incluirAlterarDocumentoAsync(string operacao, string codCliente, string numDocumento, string codDocumento, string dataInicioValidade, string dataFimValidade, string observacoes, string outrasInformacoes, string indVenceIndeterminado, string indDesabilitado, string documentoEntregue, string cartorio, string livro, string folha, string registro, string dataInicioInstit, string dataDesativacao, string indRenovacaoAnulada, object userState) {
            // Creates the completion callback on first use and reuses it for every later
            // asynchronous call on this instance.
            if ((this.incluirAlterarDocumentoOperationCompleted == null)) {
                this.incluirAlterarDocumentoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarDocumentoOperationCompleted);
            }
            // Must stay aligned with the array in incluirAlterarDocumento, because both are
            // matched to parameter names by position.
            this.InvokeAsync("incluirAlterarDocumento", new object[] {
                        operacao,
                        codCliente,
                        numDocumento,
                        codDocumento,
                        dataInicioValidade,
                        dataFimValidade,
                        observacoes,
                        outrasInformacoes,
                        indVenceIndeterminado,
                        indDesabilitado,
                        documentoEntregue,
                        cartorio,
                        livro,
                        folha,
                        registro,
                        dataInicioInstit,
                        dataDesativacao,
                        indRenovacaoAnulada}, this.incluirAlterarDocumentoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Because this operation returns a string, completion uses a typed args class built from
        /// Results rather than a plain AsyncCompletedEventArgs.
        /// </summary>
        private void OnincluirAlterarDocumentoOperationCompleted(object arg) {
            if ((this.incluirAlterarDocumentoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The args carry the raw Results array from which the returned string is read.
                // Error is set when the call failed.
                this.incluirAlterarDocumentoCompleted(this, new incluirAlterarDocumentoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Third listing operation that takes the same filtro and valor pair. It returns a
        /// TOListaRepresentante read from listarRepresentanteReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarRepresentanteReturn")]
        public TOListaRepresentante listarRepresentante(string filtro, string valor) {
            // Blocks until the server replies. An error reply is thrown as an exception rather
            // than returned as an empty list.
            object[] results = this.Invoke("listarRepresentante", new object[] {
                        filtro,
                        valor});
            // Cast of the only response element to the representative list type.
            return ((TOListaRepresentante)(results[0]));
        }
        
        /// <summary>
        /// Starts listarRepresentante without a state object, so the completion carries a null
        /// UserState.
        /// </summary>
        public void listarRepresentanteAsync(string filtro, string valor) {
            this.listarRepresentanteAsync(filtro, valor, null);
        }
        
        /// <summary>
        /// The state object lets the handler of listarRepresentanteCompleted tell which request a
        /// given list belongs to.
        /// </summary>
        public void listarRepresentanteAsync(string filtro, string valor, object userState) {
            if ((this.listarRepresentanteOperationCompleted == null)) {
                this.listarRepresentanteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarRepresentanteOperationCompleted);
            }
            // The two filter values in declaration order, matching the synchronous call.
            this.InvokeAsync("listarRepresentante", new object[] {
                        filtro,
                        valor}, this.listarRepresentanteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for listarRepresentante. If no handler is attached, both the result
        /// and any error are dropped.
        /// </summary>
        private void OnlistarRepresentanteOperationCompleted(object arg) {
            if ((this.listarRepresentanteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps Results, Error, Cancelled and UserState in the typed representative args
                // for subscribers.
                this.listarRepresentanteCompleted(this, new listarRepresentanteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Void operation with nine string inputs. The server's response body is not read, so only
        /// an exception signals failure.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarRepresentante(string operacao, string codCliente, string dataDataVigenciaDe, string nroRepresentante, string cpfRepresentante, string sequenciaRepresentante, string dataMandato, string codCategoria, string codFuncao) {
            // Nine values matched by position to the signature's parameter names. The name
            // dataDataVigenciaDe is sent exactly as written, so renaming the parameter would
            // change the element name on the wire.
            this.Invoke("incluirAlterarRepresentante", new object[] {
                        operacao,
                        codCliente,
                        dataDataVigenciaDe,
                        nroRepresentante,
                        cpfRepresentante,
                        sequenciaRepresentante,
                        dataMandato,
                        codCategoria,
                        codFuncao});
        }
        
        /// <summary>
        /// Forwards all nine values with a null state object to the overload that actually starts
        /// the request.
        /// </summary>
        public void incluirAlterarRepresentanteAsync(string operacao, string codCliente, string dataDataVigenciaDe, string nroRepresentante, string cpfRepresentante, string sequenciaRepresentante, string dataMandato, string codCategoria, string codFuncao) {
            this.incluirAlterarRepresentanteAsync(operacao, codCliente, dataDataVigenciaDe, nroRepresentante, cpfRepresentante, sequenciaRepresentante, dataMandato, codCategoria, codFuncao, null);
        }
        
        /// <summary>
        /// Same nine parameters as incluirAlterarRepresentante plus userState. Keep both signatures
        /// in step.
        /// </summary>
        public void incluirAlterarRepresentanteAsync(string operacao, string codCliente, string dataDataVigenciaDe, string nroRepresentante, string cpfRepresentante, string sequenciaRepresentante, string dataMandato, string codCategoria, string codFuncao, object userState) {
            // The callback is allocated once per client instance on first use.
            if ((this.incluirAlterarRepresentanteOperationCompleted == null)) {
                this.incluirAlterarRepresentanteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarRepresentanteOperationCompleted);
            }
            // Duplicate of the synchronous argument list. Its order must match the parameter order
            // or values land under the wrong names.
            this.InvokeAsync("incluirAlterarRepresentante", new object[] {
                        operacao,
                        codCliente,
                        dataDataVigenciaDe,
                        nroRepresentante,
                        cpfRepresentante,
                        sequenciaRepresentante,
                        dataMandato,
                        codCategoria,
                        codFuncao}, this.incluirAlterarRepresentanteOperationCompleted, userState);
        }
        
        /// <summary>
        /// No result to expose, so subscribers receive a plain AsyncCompletedEventArgs with Error,
        /// Cancelled and UserState only.
        /// </summary>
        private void OnincluirAlterarRepresentanteOperationCompleted(object arg) {
            if ((this.incluirAlterarRepresentanteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is left out because the void operation returns nothing the client reads.
                this.incluirAlterarRepresentanteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Listing keyed by client, document, responsible party and act. The four exibir... strings
        /// are passed through as text, and their accepted values are decided by the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarDocumentoResponsavelAtoReturn")]
        public TOListaDocumentoResponsavelAto listarDocumentoResponsavelAto(string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string exibirDocumentosDesabilitado, string exibirDocumentoNaoEntregue, string exibirDocumentoVencido, string exibirResponsavelDesabilitado) {
            // Nine positional values, sent in the same order as the parameters are declared.
            object[] results = this.Invoke("listarDocumentoResponsavelAto", new object[] {
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        exibirDocumentosDesabilitado,
                        exibirDocumentoNaoEntregue,
                        exibirDocumentoVencido,
                        exibirResponsavelDesabilitado});
            // The response element listarDocumentoResponsavelAtoReturn is cast to the typed list
            // returned to the caller.
            return ((TOListaDocumentoResponsavelAto)(results[0]));
        }
        
        /// <summary>
        /// Forwards the nine filters with a null state object.
        /// </summary>
        public void listarDocumentoResponsavelAtoAsync(string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string exibirDocumentosDesabilitado, string exibirDocumentoNaoEntregue, string exibirDocumentoVencido, string exibirResponsavelDesabilitado) {
            this.listarDocumentoResponsavelAtoAsync(codCliente, numDocumento, cpfResponsavel, sequenciaResponsavel, codAto, exibirDocumentosDesabilitado, exibirDocumentoNaoEntregue, exibirDocumentoVencido, exibirResponsavelDesabilitado, null);
        }
        
        /// <summary>
        /// userState comes back in listarDocumentoResponsavelAtoCompletedEventArgs, letting
        /// concurrent queries be matched to their results.
        /// </summary>
        public void listarDocumentoResponsavelAtoAsync(string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string exibirDocumentosDesabilitado, string exibirDocumentoNaoEntregue, string exibirDocumentoVencido, string exibirResponsavelDesabilitado, object userState) {
            // Create-once callback, shared by every later asynchronous call on this instance.
            if ((this.listarDocumentoResponsavelAtoOperationCompleted == null)) {
                this.listarDocumentoResponsavelAtoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarDocumentoResponsavelAtoOperationCompleted);
            }
            // Must match the synchronous array item for item, since names are assigned by
            // position.
            this.InvokeAsync("listarDocumentoResponsavelAto", new object[] {
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        exibirDocumentosDesabilitado,
                        exibirDocumentoNaoEntregue,
                        exibirDocumentoVencido,
                        exibirResponsavelDesabilitado}, this.listarDocumentoResponsavelAtoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises listarDocumentoResponsavelAtoCompleted only when subscribed, so an unobserved
        /// failure goes unnoticed.
        /// </summary>
        private void OnlistarDocumentoResponsavelAtoOperationCompleted(object arg) {
            if ((this.listarDocumentoResponsavelAtoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Typed args are built from the raw response array so handlers can read the list
                // directly.
                this.listarDocumentoResponsavelAtoCompleted(this, new listarDocumentoResponsavelAtoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The widest operation here, with twenty-one string inputs and no return value. The
        /// movimenta... values, valor and the dates all travel as text with no client-side
        /// conversion.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarDocumentoResponsavelAto(string operacao, string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor, string indValorIndeterminado, string codIndice, string codCategoria, string codFuncao, string movimentaCC, string movimentaCtaInvest, string movimentaPoupanca, string movimentaCC5, string movimentaCP, string movimentaOutros, string dataAtivacao, string dataDesativacao, string observacoes) {
            // Positional array of twenty-one values. Inserting or removing a parameter means
            // editing this list, the signatures and the asynchronous copy together.
            this.Invoke("incluirAlterarDocumentoResponsavelAto", new object[] {
                        operacao,
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        tipoPoder,
                        valor,
                        indValorIndeterminado,
                        codIndice,
                        codCategoria,
                        codFuncao,
                        movimentaCC,
                        movimentaCtaInvest,
                        movimentaPoupanca,
                        movimentaCC5,
                        movimentaCP,
                        movimentaOutros,
                        dataAtivacao,
                        dataDesativacao,
                        observacoes});
        }
        
        /// <summary>
        /// Forwards the twenty-one values unchanged with a null state object.
        /// </summary>
        public void incluirAlterarDocumentoResponsavelAtoAsync(string operacao, string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor, string indValorIndeterminado, string codIndice, string codCategoria, string codFuncao, string movimentaCC, string movimentaCtaInvest, string movimentaPoupanca, string movimentaCC5, string movimentaCP, string movimentaOutros, string dataAtivacao, string dataDesativacao, string observacoes) {
            this.incluirAlterarDocumentoResponsavelAtoAsync(operacao, codCliente, numDocumento, cpfResponsavel, sequenciaResponsavel, codAto, tipoPoder, valor, indValorIndeterminado, codIndice, codCategoria, codFuncao, movimentaCC, movimentaCtaInvest, movimentaPoupanca, movimentaCC5, movimentaCP, movimentaOutros, dataAtivacao, dataDesativacao, observacoes, null);
        }
        
        /// <summary>
        /// Same twenty-one parameters in the same order as the synchronous method, plus the state
        /// object returned on completion.
        /// </summary>
        public void incluirAlterarDocumentoResponsavelAtoAsync(string operacao, string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor, string indValorIndeterminado, string codIndice, string codCategoria, string codFuncao, string movimentaCC, string movimentaCtaInvest, string movimentaPoupanca, string movimentaCC5, string movimentaCP, string movimentaOutros, string dataAtivacao, string dataDesativacao, string observacoes, object userState) {
            // The completion callback is initialized once and reused.
            if ((this.incluirAlterarDocumentoResponsavelAtoOperationCompleted == null)) {
                this.incluirAlterarDocumentoResponsavelAtoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarDocumentoResponsavelAtoOperationCompleted);
            }
            // Keep this list identical in order to the synchronous one so both paths send the same
            // request.
            this.InvokeAsync("incluirAlterarDocumentoResponsavelAto", new object[] {
                        operacao,
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        tipoPoder,
                        valor,
                        indValorIndeterminado,
                        codIndice,
                        codCategoria,
                        codFuncao,
                        movimentaCC,
                        movimentaCtaInvest,
                        movimentaPoupanca,
                        movimentaCC5,
                        movimentaCP,
                        movimentaOutros,
                        dataAtivacao,
                        dataDesativacao,
                        observacoes}, this.incluirAlterarDocumentoResponsavelAtoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Void operation, so subscribers get only AsyncCompletedEventArgs. Checking Error is the
        /// only way to know the write failed.
        /// </summary>
        private void OnincluirAlterarDocumentoResponsavelAtoOperationCompleted(object arg) {
            if ((this.incluirAlterarDocumentoResponsavelAtoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is not passed on because the response carries no value for the client.
                this.incluirAlterarDocumentoResponsavelAtoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Seven filter strings select the composition list, and tipoPoder and valor are among the
        /// keys. The response element listarComposPoderesReturn becomes the result.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarComposPoderesReturn")]
        public TOListaComposPoderes listarComposPoderes(string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor) {
            // Seven values in declared order. A fault reply is raised as an exception.
            object[] results = this.Invoke("listarComposPoderes", new object[] {
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        tipoPoder,
                        valor});
            // The single response element is cast to TOListaComposPoderes.
            return ((TOListaComposPoderes)(results[0]));
        }
        
        /// <summary>
        /// Starts the listing asynchronously with a null state object.
        /// </summary>
        public void listarComposPoderesAsync(string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor) {
            this.listarComposPoderesAsync(codCliente, numDocumento, cpfResponsavel, sequenciaResponsavel, codAto, tipoPoder, valor, null);
        }
        
        /// <summary>
        /// Same seven filters plus userState, which is echoed back in the completion args.
        /// </summary>
        public void listarComposPoderesAsync(string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor, object userState) {
            // The callback is created on first use and then kept for later calls.
            if ((this.listarComposPoderesOperationCompleted == null)) {
                this.listarComposPoderesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarComposPoderesOperationCompleted);
            }
            // Same order as the synchronous call, because element names are assigned by position.
            this.InvokeAsync("listarComposPoderes", new object[] {
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        tipoPoder,
                        valor}, this.listarComposPoderesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Delivers the typed composition list to listarComposPoderesCompleted subscribers, if
        /// there are any.
        /// </summary>
        private void OnlistarComposPoderesOperationCompleted(object arg) {
            if ((this.listarComposPoderesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the raw Results through so the typed args can expose the list.
                this.listarComposPoderesCompleted(this, new listarComposPoderesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Void write with ten inputs. qtdCategoria is sent as text, like every other value, so any
        /// numeric check happens on the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarComposPoderes(string operacao, string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor, string codCategoria, string qtdCategoria) {
            // Ten positional values that must follow the parameter order exactly.
            this.Invoke("incluirAlterarComposPoderes", new object[] {
                        operacao,
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        tipoPoder,
                        valor,
                        codCategoria,
                        qtdCategoria});
        }
        
        /// <summary>
        /// Forwards the ten values with a null state object.
        /// </summary>
        public void incluirAlterarComposPoderesAsync(string operacao, string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor, string codCategoria, string qtdCategoria) {
            this.incluirAlterarComposPoderesAsync(operacao, codCliente, numDocumento, cpfResponsavel, sequenciaResponsavel, codAto, tipoPoder, valor, codCategoria, qtdCategoria, null);
        }
        
        /// <summary>
        /// Mirrors incluirAlterarComposPoderes plus userState, and must change together with it.
        /// </summary>
        public void incluirAlterarComposPoderesAsync(string operacao, string codCliente, string numDocumento, string cpfResponsavel, string sequenciaResponsavel, string codAto, string tipoPoder, string valor, string codCategoria, string qtdCategoria, object userState) {
            // Lazy, create-once initialization of the completion callback.
            if ((this.incluirAlterarComposPoderesOperationCompleted == null)) {
                this.incluirAlterarComposPoderesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarComposPoderesOperationCompleted);
            }
            // Duplicates the synchronous array. Keep the ten items in the same order.
            this.InvokeAsync("incluirAlterarComposPoderes", new object[] {
                        operacao,
                        codCliente,
                        numDocumento,
                        cpfResponsavel,
                        sequenciaResponsavel,
                        codAto,
                        tipoPoder,
                        valor,
                        codCategoria,
                        qtdCategoria}, this.incluirAlterarComposPoderesOperationCompleted, userState);
        }
        
        /// <summary>
        /// Plain AsyncCompletedEventArgs, because there is no result. Handlers see only whether the
        /// call failed or was cancelled.
        /// </summary>
        private void OnincluirAlterarComposPoderesOperationCompleted(object arg) {
            if ((this.incluirAlterarComposPoderesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is dropped because the operation returns nothing the client reads.
                this.incluirAlterarComposPoderesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Looks up domain values from five text keys. dataVigencia is sent as a string, so its
        /// format must be the one the server expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarDominioReturn")]
        public TOListaDominio listarDominio(string codMsg, string tipoM, string codSistema, string nomeCampo, string dataVigencia) {
            // Five values in declared order, turned into child elements of the listarDominio
            // wrapper.
            object[] results = this.Invoke("listarDominio", new object[] {
                        codMsg,
                        tipoM,
                        codSistema,
                        nomeCampo,
                        dataVigencia});
            // Cast of the listarDominioReturn element to the domain list type.
            return ((TOListaDominio)(results[0]));
        }
        
        /// <summary>
        /// Convenience form that passes a null state object.
        /// </summary>
        public void listarDominioAsync(string codMsg, string tipoM, string codSistema, string nomeCampo, string dataVigencia) {
            this.listarDominioAsync(codMsg, tipoM, codSistema, nomeCampo, dataVigencia, null);
        }
        
        /// <summary>
        /// userState lets a caller issuing several domain lookups at once match each list to its
        /// request.
        /// </summary>
        public void listarDominioAsync(string codMsg, string tipoM, string codSistema, string nomeCampo, string dataVigencia, object userState) {
            // The callback is created only on the first asynchronous call.
            if ((this.listarDominioOperationCompleted == null)) {
                this.listarDominioOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarDominioOperationCompleted);
            }
            // Same five values in the same order as the synchronous method.
            this.InvokeAsync("listarDominio", new object[] {
                        codMsg,
                        tipoM,
                        codSistema,
                        nomeCampo,
                        dataVigencia}, this.listarDominioOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises listarDominioCompleted with typed args when a handler is attached, and otherwise
        /// discards the outcome.
        /// </summary>
        private void OnlistarDominioOperationCompleted(object arg) {
            if ((this.listarDominioCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the typed args from Results, Error, Cancelled and UserState.
                this.listarDominioCompleted(this, new listarDominioCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Lists restrictions for the person identified by cgcCpf and sequencia, optionally
        /// narrowed by codRestricao. All three are passed through as text.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarRestricaoPessoaReturn")]
        public TOListaRestricaoPessoa listarRestricaoPessoa(string cgcCpf, string sequencia, string codRestricao) {
            // Three positional values, and a fault reply is raised as an exception.
            object[] results = this.Invoke("listarRestricaoPessoa", new object[] {
                        cgcCpf,
                        sequencia,
                        codRestricao});
            // The listarRestricaoPessoaReturn element is cast to the restriction list type.
            return ((TOListaRestricaoPessoa)(results[0]));
        }
        
        /// <summary>
        /// Forwards the three values with a null state object.
        /// </summary>
        public void listarRestricaoPessoaAsync(string cgcCpf, string sequencia, string codRestricao) {
            this.listarRestricaoPessoaAsync(cgcCpf, sequencia, codRestricao, null);
        }
        
        /// <summary>
        /// The state object is echoed back in listarRestricaoPessoaCompletedEventArgs.
        /// </summary>
        public void listarRestricaoPessoaAsync(string cgcCpf, string sequencia, string codRestricao, object userState) {
            // Create-once callback for this operation's asynchronous path.
            if ((this.listarRestricaoPessoaOperationCompleted == null)) {
                this.listarRestricaoPessoaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarRestricaoPessoaOperationCompleted);
            }
            // Same three values in declaration order as the synchronous call.
            this.InvokeAsync("listarRestricaoPessoa", new object[] {
                        cgcCpf,
                        sequencia,
                        codRestricao}, this.listarRestricaoPessoaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge that raises listarRestricaoPessoaCompleted only when subscribed.
        /// </summary>
        private void OnlistarRestricaoPessoaOperationCompleted(object arg) {
            if ((this.listarRestricaoPessoaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Typed args expose the restriction list read from the raw Results array.
                this.listarRestricaoPessoaCompleted(this, new listarRestricaoPessoaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Filter-and-value listing of restrictions, read back from listarRestricaoReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarRestricaoReturn")]
        public TOListaRestricao listarRestricao(string filtro, string valor) {
            // Sends filtro and valor and blocks for the reply, so call it off the UI thread or use
            // the Async form.
            object[] results = this.Invoke("listarRestricao", new object[] {
                        filtro,
                        valor});
            // Cast of the single response element to TOListaRestricao.
            return ((TOListaRestricao)(results[0]));
        }
        
        /// <summary>
        /// Starts listarRestricao asynchronously without a state object, so the completion will
        /// carry a null UserState.
        /// </summary>
        public void listarRestricaoAsync(string filtro, string valor) {
            // Delegates to the overload that takes userState, passing null.
            this.listarRestricaoAsync(filtro, valor, null);
        }
    }
}
