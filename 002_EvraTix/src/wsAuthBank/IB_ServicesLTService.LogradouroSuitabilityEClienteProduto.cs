/*
 * Wraps a set of remote SOAP operations as ordinary C# methods on a SoapHttpClientProtocol
 * subclass: person lookup by phone or email, a business-day check, address and locality lookups,
 * suitability questionnaires and profiles, asset listing and insert/update, and client-product
 * listing and insert/update. Most operations come in the same shape. A blocking method hands its
 * arguments to Invoke and casts the first returned element. Two Async overloads start the same
 * request without waiting, and a private handler turns the base class's completion data into the
 * matching Completed event. The only state written here is one lazily created SendOrPostCallback
 * field per operation, built on first use and reused for every later asynchronous call.
 */
namespace EvraTix.wsAuthBank {
    using System.Xml.Serialization;
    
    
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Completion handler for the asynchronous listarTipoAdministrador call. SendOrPostCallback
        /// only accepts an object argument, so the base class's InvokeCompletedEventArgs arrives
        /// untyped and is cast back before use.
        /// </summary>
        private void OnlistarTipoAdministradorOperationCompleted(object arg) {
            // With no subscriber the response is dropped, including any Error it carries, so a
            // failed asynchronous call goes unnoticed unless something handles
            // listarTipoAdministradorCompleted.
            if ((this.listarTipoAdministradorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies Results, Error, Cancelled and UserState into the operation's own args
                // type. A handler can then match the finished call by its userState and check
                // Error and Cancelled before touching the result.
                this.listarTipoAdministradorCompleted(this, new listarTipoAdministradorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarPessoaPorTelefoneOuEmailReturn")]
        public TOListaRetorno listarPessoaPorTelefoneOuEmail(string filtro, string valor) {
            // Invoke finds the SOAP metadata by this string, so it must equal the method's own
            // name. The array is serialized by position against the parameter list. Swapping
            // filtro and valor here would send each value under the other's element name, and
            // because both are strings nothing would fail to compile. The call blocks until the
            // reply arrives, and a fault from the service surfaces as a SoapException.
            object[] results = this.Invoke("listarPessoaPorTelefoneOuEmail", new object[] {
                        filtro,
                        valor});
            // With a single return value and no out parameters, the reply deserializes into a
            // one-element array. Index 0 holds the content of the element named
            // listarPessoaPorTelefoneOuEmailReturn, which the return attribute names in place of
            // the serializer's default methodName+Result element.
            return ((TOListaRetorno)(results[0]));
        }
        
        /// <remarks/>
        public void listarPessoaPorTelefoneOuEmailAsync(string filtro, string valor) {
            // Forwards with a null userState, so the completion event cannot tell overlapping
            // calls apart. A caller that starts several at once should use the next overload and
            // give each call its own state object.
            this.listarPessoaPorTelefoneOuEmailAsync(filtro, valor, null);
        }
        
        /// <remarks/>
        public void listarPessoaPorTelefoneOuEmailAsync(string filtro, string valor, object userState) {
            // The callback is built only on the first asynchronous call and then reused. The check
            // and assignment are not locked, so two threads on a new instance may each create one,
            // but both target the same handler method.
            if ((this.listarPessoaPorTelefoneOuEmailOperationCompleted == null)) {
                this.listarPessoaPorTelefoneOuEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarPessoaPorTelefoneOuEmailOperationCompleted);
            }
            // Returns at once. The base class posts the outcome through the callback on the
            // synchronization context captured when the call began, such as a UI thread, so the
            // event handler can run there. The same userState identifies the call for CancelAsync.
            this.InvokeAsync("listarPessoaPorTelefoneOuEmail", new object[] {
                        filtro,
                        valor}, this.listarPessoaPorTelefoneOuEmailOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs through the callback field set up in the Async overload above. It is the only path
        /// by which that call's result reaches the caller.
        /// </summary>
        private void OnlistarPessoaPorTelefoneOuEmailOperationCompleted(object arg) {
            // Nothing is raised without a subscriber, so the asynchronous result is lost; attach
            // to listarPessoaPorTelefoneOuEmailCompleted before starting the call.
            if ((this.listarPessoaPorTelefoneOuEmailCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is handed over unread. Its first element is the same TOListaRetorno the
                // blocking method would have returned.
                this.listarPessoaPorTelefoneOuEmailCompleted(this, new listarPessoaPorTelefoneOuEmailCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("consultaDiaUtilReturn")]
        public string consultaDiaUtil(string data, string codColigada, string codAgencia) {
            // The three strings go out in this order, and it must stay aligned with the parameter
            // list. The date travels as text exactly as passed; nothing here parses or formats it,
            // so the caller controls its layout.
            object[] results = this.Invoke("consultaDiaUtil", new object[] {
                        data,
                        codColigada,
                        codAgencia});
            // The reply here is a bare string rather than one of the TO result objects, so any
            // interpretation of it falls to the caller.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void consultaDiaUtilAsync(string data, string codColigada, string codAgencia) {
            // Same path as the four-argument overload, only with null as the state object.
            this.consultaDiaUtilAsync(data, codColigada, codAgencia, null);
        }
        
        /// <remarks/>
        public void consultaDiaUtilAsync(string data, string codColigada, string codAgencia, object userState) {
            // Lazy one-time creation of the completion callback for consultaDiaUtil, shared by
            // every later asynchronous call on this instance.
            if ((this.consultaDiaUtilOperationCompleted == null)) {
                this.consultaDiaUtilOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconsultaDiaUtilOperationCompleted);
            }
            // The argument array must match the blocking method's order. InvokeAsync reuses that
            // method's SOAP metadata through the name string, not through this overload's own
            // parameters.
            this.InvokeAsync("consultaDiaUtil", new object[] {
                        data,
                        codColigada,
                        codAgencia}, this.consultaDiaUtilOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the base class's completion callback to the consultaDiaUtilCompleted event.
        /// </summary>
        private void OnconsultaDiaUtilOperationCompleted(object arg) {
            if ((this.consultaDiaUtilCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error is set instead of Results when the remote call failed. A handler should
                // inspect it before reading the string result.
                this.consultaDiaUtilCompleted(this, new consultaDiaUtilCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarTipoLogradouroReturn")]
        public TOListaRetorno listarTipoLogradouro() {
            // The operation takes no arguments, but Invoke still needs an argument array matching
            // the empty parameter list, so an empty one is passed.
            object[] results = this.Invoke("listarTipoLogradouro", new object[0]);
            // The single returned element is cast to TOListaRetorno, the same type
            // listarPessoaPorTelefoneOuEmail returns. The two lookups share that result shape.
            return ((TOListaRetorno)(results[0]));
        }
        
        /// <remarks/>
        public void listarTipoLogradouroAsync() {
            // Parameterless form that supplies a null userState.
            this.listarTipoLogradouroAsync(null);
        }
        
        /// <remarks/>
        public void listarTipoLogradouroAsync(object userState) {
            // The callback field is created once and reused by every later
            // listarTipoLogradouroAsync call.
            if ((this.listarTipoLogradouroOperationCompleted == null)) {
                this.listarTipoLogradouroOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarTipoLogradouroOperationCompleted);
            }
            // An empty array again stands for the missing arguments. The completion arrives
            // through the callback with the given userState.
            this.InvokeAsync("listarTipoLogradouro", new object[0], this.listarTipoLogradouroOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for listarTipoLogradouro. It is silent when no handler is attached.
        /// </summary>
        private void OnlistarTipoLogradouroOperationCompleted(object arg) {
            if ((this.listarTipoLogradouroCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The Results array from the base class goes unchanged into
                // listarTipoLogradouroCompletedEventArgs.
                this.listarTipoLogradouroCompleted(this, new listarTipoLogradouroCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarLocalidadeReturn")]
        public TOListaLocalidade listarLocalidade(string uf) {
            // uf is the only value sent. An empty or unexpected value is not checked here and goes
            // to the service as is.
            object[] results = this.Invoke("listarLocalidade", new object[] {
                        uf});
            // The reply is cast to TOListaLocalidade; a reply of another type would throw
            // InvalidCastException at this cast.
            return ((TOListaLocalidade)(results[0]));
        }
        
        /// <remarks/>
        public void listarLocalidadeAsync(string uf) {
            // Delegates to the overload below with no state object.
            this.listarLocalidadeAsync(uf, null);
        }
        
        /// <remarks/>
        public void listarLocalidadeAsync(string uf, object userState) {
            // One-time creation of the listarLocalidade completion callback.
            if ((this.listarLocalidadeOperationCompleted == null)) {
                this.listarLocalidadeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarLocalidadeOperationCompleted);
            }
            // Starts the request and returns without waiting. The outcome arrives later through
            // listarLocalidadeCompleted.
            this.InvokeAsync("listarLocalidade", new object[] {
                        uf}, this.listarLocalidadeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Turns the untyped completion argument into the listarLocalidadeCompleted event.
        /// </summary>
        private void OnlistarLocalidadeOperationCompleted(object arg) {
            if ((this.listarLocalidadeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Error, Cancelled and UserState ride along with Results, so the handler can tell
                // a failure or a cancellation from a normal reply.
                this.listarLocalidadeCompleted(this, new listarLocalidadeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarLogradouroPorCepReturn")]
        public TOListaLogradouro listarLogradouroPorCep(string cep) {
            // cep is typed as a string, so leading zeros and any punctuation the caller includes
            // are sent unchanged. No normalization happens here.
            object[] results = this.Invoke("listarLogradouroPorCep", new object[] {
                        cep});
            // Returns the TOListaLogradouro from the first reply element.
            // listarLogradouroPorFiltro returns the same type, so both lookups can feed the same
            // consumer.
            return ((TOListaLogradouro)(results[0]));
        }
        
        /// <remarks/>
        public void listarLogradouroPorCepAsync(string cep) {
            // Calls the stateful overload with null userState.
            this.listarLogradouroPorCepAsync(cep, null);
        }
        
        /// <remarks/>
        public void listarLogradouroPorCepAsync(string cep, object userState) {
            // The callback field is filled on the first asynchronous call and kept for reuse.
            if ((this.listarLogradouroPorCepOperationCompleted == null)) {
                this.listarLogradouroPorCepOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarLogradouroPorCepOperationCompleted);
            }
            // Non-blocking counterpart of listarLogradouroPorCep. Completion is posted through the
            // shared callback.
            this.InvokeAsync("listarLogradouroPorCep", new object[] {
                        cep}, this.listarLogradouroPorCepOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the postal-code lookup.
        /// </summary>
        private void OnlistarLogradouroPorCepOperationCompleted(object arg) {
            if ((this.listarLogradouroPorCepCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds listarLogradouroPorCepCompletedEventArgs from the four pieces of
                // completion data and raises the event on this instance.
                this.listarLogradouroPorCepCompleted(this, new listarLogradouroPorCepCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarLogradouroPorFiltroReturn")]
        public TOListaLogradouro listarLogradouroPorFiltro(string uf, string cidade, string bairro, string tipoLogradouro, string logradouro) {
            // Five filter values are sent by position. tipoLogradouro and logradouro are adjacent
            // strings, so a reordering would still compile but would query the wrong fields. An
            // empty filter is passed through as is.
            object[] results = this.Invoke("listarLogradouroPorFiltro", new object[] {
                        uf,
                        cidade,
                        bairro,
                        tipoLogradouro,
                        logradouro});
            // The reply element is cast to TOListaLogradouro, matching the result type of the
            // postal-code search.
            return ((TOListaLogradouro)(results[0]));
        }
        
        /// <remarks/>
        public void listarLogradouroPorFiltroAsync(string uf, string cidade, string bairro, string tipoLogradouro, string logradouro) {
            // Passes all five filters straight through and adds a null state object.
            this.listarLogradouroPorFiltroAsync(uf, cidade, bairro, tipoLogradouro, logradouro, null);
        }
        
        /// <remarks/>
        public void listarLogradouroPorFiltroAsync(string uf, string cidade, string bairro, string tipoLogradouro, string logradouro, object userState) {
            // Lazily creates the callback for the filtered address search; later calls reuse it.
            if ((this.listarLogradouroPorFiltroOperationCompleted == null)) {
                this.listarLogradouroPorFiltroOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarLogradouroPorFiltroOperationCompleted);
            }
            // Same argument order as the blocking version, which InvokeAsync relies on for
            // serialization.
            this.InvokeAsync("listarLogradouroPorFiltro", new object[] {
                        uf,
                        cidade,
                        bairro,
                        tipoLogradouro,
                        logradouro}, this.listarLogradouroPorFiltroOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for listarLogradouroPorFiltro.
        /// </summary>
        private void OnlistarLogradouroPorFiltroOperationCompleted(object arg) {
            if ((this.listarLogradouroPorFiltroCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Repackages the base completion data as
                // listarLogradouroPorFiltroCompletedEventArgs.
                this.listarLogradouroPorFiltroCompleted(this, new listarLogradouroPorFiltroCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarQuestionarioSuitabilityReturn")]
        public TOListaQuestionarioSuitability listarQuestionarioSuitability(string tipoPessoa) {
            // tipoPessoa is the only argument. Whatever values the service accepts are not checked
            // on this side.
            object[] results = this.Invoke("listarQuestionarioSuitability", new object[] {
                        tipoPessoa});
            // Casts the single reply element to TOListaQuestionarioSuitability.
            return ((TOListaQuestionarioSuitability)(results[0]));
        }
        
        /// <remarks/>
        public void listarQuestionarioSuitabilityAsync(string tipoPessoa) {
            // Null-state shortcut into the full overload.
            this.listarQuestionarioSuitabilityAsync(tipoPessoa, null);
        }
        
        /// <remarks/>
        public void listarQuestionarioSuitabilityAsync(string tipoPessoa, object userState) {
            // The callback for listarQuestionarioSuitability is created once and reused.
            if ((this.listarQuestionarioSuitabilityOperationCompleted == null)) {
                this.listarQuestionarioSuitabilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarQuestionarioSuitabilityOperationCompleted);
            }
            // Sends tipoPessoa without blocking; the completion event carries the questionnaire
            // list.
            this.InvokeAsync("listarQuestionarioSuitability", new object[] {
                        tipoPessoa}, this.listarQuestionarioSuitabilityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for the questionnaire listing. It raises nothing without a subscriber.
        /// </summary>
        private void OnlistarQuestionarioSuitabilityOperationCompleted(object arg) {
            if ((this.listarQuestionarioSuitabilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed on so listarQuestionarioSuitabilityCompletedEventArgs can
                // expose the reply.
                this.listarQuestionarioSuitabilityCompleted(this, new listarQuestionarioSuitabilityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarPerfilPessoaSuitabilityReturn")]
        public TOPessoaSuitability listarPerfilPessoaSuitability(string cgcCpf, string sequencia, string dataVigencia) {
            // Sends cgcCpf, sequencia and dataVigencia in this order. All three are strings, so a
            // swap compiles and goes out under the wrong element names.
            object[] results = this.Invoke("listarPerfilPessoaSuitability", new object[] {
                        cgcCpf,
                        sequencia,
                        dataVigencia});
            // The reply element is cast to TOPessoaSuitability, a single object rather than one of
            // the TOLista types.
            return ((TOPessoaSuitability)(results[0]));
        }
        
        /// <remarks/>
        public void listarPerfilPessoaSuitabilityAsync(string cgcCpf, string sequencia, string dataVigencia) {
            // Forwards the three arguments with a null state.
            this.listarPerfilPessoaSuitabilityAsync(cgcCpf, sequencia, dataVigencia, null);
        }
        
        /// <remarks/>
        public void listarPerfilPessoaSuitabilityAsync(string cgcCpf, string sequencia, string dataVigencia, object userState) {
            // The callback is created on first use of listarPerfilPessoaSuitabilityAsync.
            if ((this.listarPerfilPessoaSuitabilityOperationCompleted == null)) {
                this.listarPerfilPessoaSuitabilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarPerfilPessoaSuitabilityOperationCompleted);
            }
            // Starts the profile query and returns; the result arrives through
            // listarPerfilPessoaSuitabilityCompleted.
            this.InvokeAsync("listarPerfilPessoaSuitability", new object[] {
                        cgcCpf,
                        sequencia,
                        dataVigencia}, this.listarPerfilPessoaSuitabilityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for the per-person profile query.
        /// </summary>
        private void OnlistarPerfilPessoaSuitabilityOperationCompleted(object arg) {
            if ((this.listarPerfilPessoaSuitabilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The handler receives Results together with the error and cancellation flags.
                this.listarPerfilPessoaSuitabilityCompleted(this, new listarPerfilPessoaSuitabilityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("calcularPerfilSuitabilityReturn")]
        public TOPerfilSuitability calcularPerfilSuitability([System.Xml.Serialization.XmlElementAttribute("codPergunta")] string[] codPergunta, [System.Xml.Serialization.XmlElementAttribute("codResposta")] string[] codResposta) {
            // The XmlElement attributes on both array parameters make each string its own
            // codPergunta or codResposta element, written straight into the request wrapper with
            // no enclosing array element. Nothing here checks that the two arrays have the same
            // length; any pairing between them is left to the service.
            object[] results = this.Invoke("calcularPerfilSuitability", new object[] {
                        codPergunta,
                        codResposta});
            // Casts the reply to TOPerfilSuitability, the type for a calculated profile as opposed
            // to the listed profile types.
            return ((TOPerfilSuitability)(results[0]));
        }
        
        /// <remarks/>
        public void calcularPerfilSuitabilityAsync(string[] codPergunta, string[] codResposta) {
            // Passes both arrays through unchanged with a null state object.
            this.calcularPerfilSuitabilityAsync(codPergunta, codResposta, null);
        }
        
        /// <remarks/>
        public void calcularPerfilSuitabilityAsync(string[] codPergunta, string[] codResposta, object userState) {
            // One-time setup of the completion callback for calcularPerfilSuitability.
            if ((this.calcularPerfilSuitabilityOperationCompleted == null)) {
                this.calcularPerfilSuitabilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OncalcularPerfilSuitabilityOperationCompleted);
            }
            // The same two arrays go out as repeated elements, exactly as in the blocking call,
            // because InvokeAsync uses that method's metadata.
            this.InvokeAsync("calcularPerfilSuitability", new object[] {
                        codPergunta,
                        codResposta}, this.calcularPerfilSuitabilityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the profile calculation.
        /// </summary>
        private void OncalcularPerfilSuitabilityOperationCompleted(object arg) {
            if ((this.calcularPerfilSuitabilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Wraps Results so the event can hand back the calculated profile, or the Error if
                // the call failed.
                this.calcularPerfilSuitabilityCompleted(this, new calcularPerfilSuitabilityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarTipoPerfilSuitabilityReturn")]
        public TOListaPerfilSuitability listarTipoPerfilSuitability() {
            // No arguments, so an empty array matches the empty parameter list.
            object[] results = this.Invoke("listarTipoPerfilSuitability", new object[0]);
            // The first reply element is cast to TOListaPerfilSuitability.
            return ((TOListaPerfilSuitability)(results[0]));
        }
        
        /// <remarks/>
        public void listarTipoPerfilSuitabilityAsync() {
            // Parameterless form with null state.
            this.listarTipoPerfilSuitabilityAsync(null);
        }
        
        /// <remarks/>
        public void listarTipoPerfilSuitabilityAsync(object userState) {
            // The callback field is created once and reused afterwards.
            if ((this.listarTipoPerfilSuitabilityOperationCompleted == null)) {
                this.listarTipoPerfilSuitabilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarTipoPerfilSuitabilityOperationCompleted);
            }
            // Asynchronous listing of profile types; completion arrives through
            // listarTipoPerfilSuitabilityCompleted.
            this.InvokeAsync("listarTipoPerfilSuitability", new object[0], this.listarTipoPerfilSuitabilityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges completion for the profile-type listing.
        /// </summary>
        private void OnlistarTipoPerfilSuitabilityOperationCompleted(object arg) {
            if ((this.listarTipoPerfilSuitabilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes the results on in listarTipoPerfilSuitabilityCompletedEventArgs.
                this.listarTipoPerfilSuitabilityCompleted(this, new listarTipoPerfilSuitabilityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirQuestionarioSuitability(string cgcCpf, string sequencia, string dataVigenciaDe, string dataVigenciaAte, string codTipoPerfilCalculado, string codTipoPerfilDeclarado, string observacoes, [System.Xml.Serialization.XmlElementAttribute("codPergunta")] string[] codPergunta, [System.Xml.Serialization.XmlElementAttribute("codResposta")] string[] codResposta) {
            // The operation has no return value, so Invoke's result array is ignored and success
            // simply means no SoapException was thrown. Nine arguments are sent by position. The
            // last two arrays go out as repeated codPergunta and codResposta elements, as in
            // calcularPerfilSuitability.
            this.Invoke("incluirQuestionarioSuitability", new object[] {
                        cgcCpf,
                        sequencia,
                        dataVigenciaDe,
                        dataVigenciaAte,
                        codTipoPerfilCalculado,
                        codTipoPerfilDeclarado,
                        observacoes,
                        codPergunta,
                        codResposta});
        }
        
        /// <remarks/>
        public void incluirQuestionarioSuitabilityAsync(string cgcCpf, string sequencia, string dataVigenciaDe, string dataVigenciaAte, string codTipoPerfilCalculado, string codTipoPerfilDeclarado, string observacoes, string[] codPergunta, string[] codResposta) {
            // Forwards all nine arguments with a null state; their order must match the full
            // overload's signature.
            this.incluirQuestionarioSuitabilityAsync(cgcCpf, sequencia, dataVigenciaDe, dataVigenciaAte, codTipoPerfilCalculado, codTipoPerfilDeclarado, observacoes, codPergunta, codResposta, null);
        }
        
        /// <remarks/>
        public void incluirQuestionarioSuitabilityAsync(string cgcCpf, string sequencia, string dataVigenciaDe, string dataVigenciaAte, string codTipoPerfilCalculado, string codTipoPerfilDeclarado, string observacoes, string[] codPergunta, string[] codResposta, object userState) {
            // Lazily creates the callback for incluirQuestionarioSuitability.
            if ((this.incluirQuestionarioSuitabilityOperationCompleted == null)) {
                this.incluirQuestionarioSuitabilityOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirQuestionarioSuitabilityOperationCompleted);
            }
            // The argument array repeats the blocking call's order exactly. Any change to the
            // signature has to be made in all three places.
            this.InvokeAsync("incluirQuestionarioSuitability", new object[] {
                        cgcCpf,
                        sequencia,
                        dataVigenciaDe,
                        dataVigenciaAte,
                        codTipoPerfilCalculado,
                        codTipoPerfilDeclarado,
                        observacoes,
                        codPergunta,
                        codResposta}, this.incluirQuestionarioSuitabilityOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion for an operation that returns nothing.
        /// </summary>
        private void OnincluirQuestionarioSuitabilityOperationCompleted(object arg) {
            if ((this.incluirQuestionarioSuitabilityCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // With no return value there are no Results to carry, so a plain
                // AsyncCompletedEventArgs holds only the error, the cancellation flag and the
                // state.
                this.incluirQuestionarioSuitabilityCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarBemReturn")]
        public TOListaBem listarBem(string cgcCpf, string sequencia, string especificacao) {
            // Sends cgcCpf, sequencia and especificacao in that order; the same person keys appear
            // in the other person-related calls.
            object[] results = this.Invoke("listarBem", new object[] {
                        cgcCpf,
                        sequencia,
                        especificacao});
            // Casts the single reply element to TOListaBem.
            return ((TOListaBem)(results[0]));
        }
        
        /// <remarks/>
        public void listarBemAsync(string cgcCpf, string sequencia, string especificacao) {
            // Null-state shortcut into the four-parameter overload.
            this.listarBemAsync(cgcCpf, sequencia, especificacao, null);
        }
        
        /// <remarks/>
        public void listarBemAsync(string cgcCpf, string sequencia, string especificacao, object userState) {
            // The callback for listarBem is created on first use.
            if ((this.listarBemOperationCompleted == null)) {
                this.listarBemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarBemOperationCompleted);
            }
            // Asynchronous asset listing; the list arrives later through listarBemCompleted.
            this.InvokeAsync("listarBem", new object[] {
                        cgcCpf,
                        sequencia,
                        especificacao}, this.listarBemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for listarBem.
        /// </summary>
        private void OnlistarBemOperationCompleted(object arg) {
            if ((this.listarBemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Packs the results and completion flags into listarBemCompletedEventArgs.
                this.listarBemCompleted(this, new listarBemCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarBem(string operacao, string cgcCpf, string sequencia, string codBem, string especificacao, string valor, string tipoBem, string indSeguro, string endereco, string complemento, string bairro, string cidade, string uf, string areaTerreno, string areaTerrenoUnidade, string areaConstruida, string areaConstruidaUnidade, string areaVerde, string areaVerdeUnidade, string indHipoteca, string numRegistro, string dataRegistro, string numMatricula, string numCartorio, string nomeCartorio, string marca, string modelo, string ano, string placa, string modalidade, string vlrCobertura, string dataVencimento, string companhia, string cndFinancia, string qtdPrestacoes, string vlrPrestacao, string sldDevedor, string indAlienado, string dataContratoLeasing, string dataVencimentoLeasing, string empresaLeasing, string nomeProprietario, string cnpjEmpresa, string nomeEmpresa, string perParticipacao, string valorTotalEmpresa, string codPais) {
            // Sends 47 string arguments by position and returns nothing. Because every argument is
            // a string, a mismatch compiles silently and sends values under the wrong element
            // names. The order must agree across the signature, this array, the forwarding
            // overload and the asynchronous array. Amounts, areas, dates and percentages all
            // travel as text with no parsing here, so their formats are up to the caller.
            this.Invoke("incluirAlterarBem", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codBem,
                        especificacao,
                        valor,
                        tipoBem,
                        indSeguro,
                        endereco,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        areaTerreno,
                        areaTerrenoUnidade,
                        areaConstruida,
                        areaConstruidaUnidade,
                        areaVerde,
                        areaVerdeUnidade,
                        indHipoteca,
                        numRegistro,
                        dataRegistro,
                        numMatricula,
                        numCartorio,
                        nomeCartorio,
                        marca,
                        modelo,
                        ano,
                        placa,
                        modalidade,
                        vlrCobertura,
                        dataVencimento,
                        companhia,
                        cndFinancia,
                        qtdPrestacoes,
                        vlrPrestacao,
                        sldDevedor,
                        indAlienado,
                        dataContratoLeasing,
                        dataVencimentoLeasing,
                        empresaLeasing,
                        nomeProprietario,
                        cnpjEmpresa,
                        nomeEmpresa,
                        perParticipacao,
                        valorTotalEmpresa,
                        codPais});
        }
        
        /// <remarks/>
        public void incluirAlterarBemAsync(string operacao, string cgcCpf, string sequencia, string codBem, string especificacao, string valor, string tipoBem, string indSeguro, string endereco, string complemento, string bairro, string cidade, string uf, string areaTerreno, string areaTerrenoUnidade, string areaConstruida, string areaConstruidaUnidade, string areaVerde, string areaVerdeUnidade, string indHipoteca, string numRegistro, string dataRegistro, string numMatricula, string numCartorio, string nomeCartorio, string marca, string modelo, string ano, string placa, string modalidade, string vlrCobertura, string dataVencimento, string companhia, string cndFinancia, string qtdPrestacoes, string vlrPrestacao, string sldDevedor, string indAlienado, string dataContratoLeasing, string dataVencimentoLeasing, string empresaLeasing, string nomeProprietario, string cnpjEmpresa, string nomeEmpresa, string perParticipacao, string valorTotalEmpresa, string codPais) {
            // Forwards all 47 values in signature order and appends a null userState; an argument
            // inserted out of place shifts every later one.
            this.incluirAlterarBemAsync(operacao, cgcCpf, sequencia, codBem, especificacao, valor, tipoBem, indSeguro, endereco, complemento, bairro, cidade, uf, areaTerreno, areaTerrenoUnidade, areaConstruida, areaConstruidaUnidade, areaVerde, areaVerdeUnidade, indHipoteca, numRegistro, dataRegistro, numMatricula, numCartorio, nomeCartorio, marca, modelo, ano, placa, modalidade, vlrCobertura, dataVencimento, companhia, cndFinancia, qtdPrestacoes, vlrPrestacao, sldDevedor, indAlienado, dataContratoLeasing, dataVencimentoLeasing, empresaLeasing, nomeProprietario, cnpjEmpresa, nomeEmpresa, perParticipacao, valorTotalEmpresa, codPais, null);
        }
        
        /// <remarks/>
        public void incluirAlterarBemAsync(string operacao, string cgcCpf, string sequencia, string codBem, string especificacao, string valor, string tipoBem, string indSeguro, string endereco, string complemento, string bairro, string cidade, string uf, string areaTerreno, string areaTerrenoUnidade, string areaConstruida, string areaConstruidaUnidade, string areaVerde, string areaVerdeUnidade, string indHipoteca, string numRegistro, string dataRegistro, string numMatricula, string numCartorio, string nomeCartorio, string marca, string modelo, string ano, string placa, string modalidade, string vlrCobertura, string dataVencimento, string companhia, string cndFinancia, string qtdPrestacoes, string vlrPrestacao, string sldDevedor, string indAlienado, string dataContratoLeasing, string dataVencimentoLeasing, string empresaLeasing, string nomeProprietario, string cnpjEmpresa, string nomeEmpresa, string perParticipacao, string valorTotalEmpresa, string codPais, object userState) {
            // The callback for incluirAlterarBem is created once and reused.
            if ((this.incluirAlterarBemOperationCompleted == null)) {
                this.incluirAlterarBemOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarBemOperationCompleted);
            }
            // The same 47-element array as the blocking call, now sent without waiting. Completion
            // is reported through incluirAlterarBemCompleted.
            this.InvokeAsync("incluirAlterarBem", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codBem,
                        especificacao,
                        valor,
                        tipoBem,
                        indSeguro,
                        endereco,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        areaTerreno,
                        areaTerrenoUnidade,
                        areaConstruida,
                        areaConstruidaUnidade,
                        areaVerde,
                        areaVerdeUnidade,
                        indHipoteca,
                        numRegistro,
                        dataRegistro,
                        numMatricula,
                        numCartorio,
                        nomeCartorio,
                        marca,
                        modelo,
                        ano,
                        placa,
                        modalidade,
                        vlrCobertura,
                        dataVencimento,
                        companhia,
                        cndFinancia,
                        qtdPrestacoes,
                        vlrPrestacao,
                        sldDevedor,
                        indAlienado,
                        dataContratoLeasing,
                        dataVencimentoLeasing,
                        empresaLeasing,
                        nomeProprietario,
                        cnpjEmpresa,
                        nomeEmpresa,
                        perParticipacao,
                        valorTotalEmpresa,
                        codPais}, this.incluirAlterarBemOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion handler for the asset insert/update, which has no return value.
        /// </summary>
        private void OnincluirAlterarBemOperationCompleted(object arg) {
            if ((this.incluirAlterarBemCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // A plain AsyncCompletedEventArgs carries only the error, cancellation flag and
                // state, since the operation returns nothing.
                this.incluirAlterarBemCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarClienteProdutoReturn")]
        public TOListaClienteProduto listarClienteProduto(string filtro, string valor) {
            // filtro and valor are sent in that order, the same two-string pattern
            // listarPessoaPorTelefoneOuEmail uses.
            object[] results = this.Invoke("listarClienteProduto", new object[] {
                        filtro,
                        valor});
            // The reply element is cast to TOListaClienteProduto.
            return ((TOListaClienteProduto)(results[0]));
        }
        
        /// <remarks/>
        public void listarClienteProdutoAsync(string filtro, string valor) {
            // Calls the stateful overload with null userState.
            this.listarClienteProdutoAsync(filtro, valor, null);
        }
        
        /// <remarks/>
        public void listarClienteProdutoAsync(string filtro, string valor, object userState) {
            // Lazily creates the callback for listarClienteProduto.
            if ((this.listarClienteProdutoOperationCompleted == null)) {
                this.listarClienteProdutoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarClienteProdutoOperationCompleted);
            }
            // Non-blocking form of the client-product listing; results arrive through
            // listarClienteProdutoCompleted.
            this.InvokeAsync("listarClienteProduto", new object[] {
                        filtro,
                        valor}, this.listarClienteProdutoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Completion bridge for the client-product listing.
        /// </summary>
        private void OnlistarClienteProdutoOperationCompleted(object arg) {
            if ((this.listarClienteProdutoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Carries Results and the completion flags into
                // listarClienteProdutoCompletedEventArgs.
                this.listarClienteProdutoCompleted(this, new listarClienteProdutoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarClienteProduto(string operacao, string codCliente, string codProduto, string codGerente) {
            // Returns nothing: success is the absence of a SoapException. operacao is sent as
            // plain text, and the values the service accepts for it are not checked on this side.
            this.Invoke("incluirAlterarClienteProduto", new object[] {
                        operacao,
                        codCliente,
                        codProduto,
                        codGerente});
        }
        
        /// <remarks/>
        public void incluirAlterarClienteProdutoAsync(string operacao, string codCliente, string codProduto, string codGerente) {
            // Forwards the four arguments with a null state object.
            this.incluirAlterarClienteProdutoAsync(operacao, codCliente, codProduto, codGerente, null);
        }
        
        /// <remarks/>
        public void incluirAlterarClienteProdutoAsync(string operacao, string codCliente, string codProduto, string codGerente, object userState) {
            // The callback is created on first use and targets
            // OnincluirAlterarClienteProdutoOperationCompleted.
            if ((this.incluirAlterarClienteProdutoOperationCompleted == null)) {
                this.incluirAlterarClienteProdutoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarClienteProdutoOperationCompleted);
            }
            // Sends the four values in signature order without waiting; the userState given here
            // comes back with the completion.
            this.InvokeAsync("incluirAlterarClienteProduto", new object[] {
                        operacao,
                        codCliente,
                        codProduto,
                        codGerente}, this.incluirAlterarClienteProdutoOperationCompleted, userState);
        }
    }
}
