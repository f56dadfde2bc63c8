#pragma warning disable 1591

namespace EvraTix.wsAuthBank {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Starts incluirAlterarPrincipalCliente without blocking. InvokeAsync looks up
        /// serialization settings from the class method with this exact name, so the string and
        /// that method must stay in step. The seven arguments go onto the wire in array order. The
        /// outcome arrives later through incluirAlterarPrincipalClienteCompleted, never as a return
        /// value or a thrown exception.
        /// </summary>
        public void incluirAlterarPrincipalClienteAsync(string operacao, string cgcCpf, string sequencia, string cgcCpfCliente, string tipoPessoaCliente, string nomeCliente, string perFaturamento, object userState) {
            // The callback delegate is created on the first async call and cached in this field.
            // Later calls reuse that one instance instead of allocating a new delegate each time.
            if ((this.incluirAlterarPrincipalClienteOperationCompleted == null)) {
                this.incluirAlterarPrincipalClienteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarPrincipalClienteOperationCompleted);
            }
            // A non-null userState must differ from that of every call still pending on this
            // proxy, or InvokeAsync throws ArgumentException. The same object comes back in the
            // completion event, which lets a caller match a result to its request.
            this.InvokeAsync("incluirAlterarPrincipalCliente", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        cgcCpfCliente,
                        tipoPessoaCliente,
                        nomeCliente,
                        perFaturamento}, this.incluirAlterarPrincipalClienteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when the remote call ends, on the SynchronizationContext that was current when
        /// InvokeAsync was called, such as the UI thread of a Windows Forms app. The operation
        /// returns nothing, so only Error, Cancelled and UserState are passed on in a plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private void OnincluirAlterarPrincipalClienteOperationCompleted(object arg) {
            // With no subscriber, the completion is dropped silently, including any SOAP fault or
            // network error. Callers that need the outcome must attach to the event before
            // starting the call.
            if ((this.incluirAlterarPrincipalClienteCompleted != null)) {
                // InvokeAsync hands an InvokeCompletedEventArgs to its callback, so this cast
                // matches what the base class passes in.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarPrincipalClienteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Document/literal with the Wrapped style places both parameters as child elements of a
        /// listarCidadania wrapper in the request namespace. The return is read from a
        /// listarCidadaniaReturn element, which must match the element the service sends or the
        /// result is not filled in. With an empty action string, routing rests on the wrapper
        /// element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarCidadaniaReturn")]
        public TOListaCidadania listarCidadania(string cgcCpf, string sequencia) {
            // Blocks the calling thread until the response arrives. A SOAP fault from the service
            // is thrown as SoapException and a transport failure as WebException; neither is
            // caught here.
            object[] results = this.Invoke("listarCidadania", new object[] {
                        cgcCpf,
                        sequencia});
            // results[0] holds the deserialized return element. The cast lets null through, so an
            // absent list comes back as null rather than as an exception.
            return ((TOListaCidadania)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState, so the results of overlapping calls cannot be told apart in
        /// listarCidadaniaCompleted.
        /// </summary>
        public void listarCidadaniaAsync(string cgcCpf, string sequencia) {
            this.listarCidadaniaAsync(cgcCpf, sequencia, null);
        }
        
        /// <summary>
        /// Reuses the cached callback after the first call, then queues the request with cgcCpf and
        /// sequencia in the same order as the blocking method's parameters.
        /// </summary>
        public void listarCidadaniaAsync(string cgcCpf, string sequencia, object userState) {
            if ((this.listarCidadaniaOperationCompleted == null)) {
                this.listarCidadaniaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarCidadaniaOperationCompleted);
            }
            this.InvokeAsync("listarCidadania", new object[] {
                        cgcCpf,
                        sequencia}, this.listarCidadaniaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Because this operation returns data, the raw Results array goes on inside
        /// listarCidadaniaCompletedEventArgs, together with the error, cancel flag and userState.
        /// Subscribers reach the list only through that type.
        /// </summary>
        private void OnlistarCidadaniaOperationCompleted(object arg) {
            // No subscriber means the fetched list and any error are discarded.
            if ((this.listarCidadaniaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listarCidadaniaCompleted(this, new listarCidadaniaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends six strings and expects no return element. A failure reaches the caller only as a
        /// thrown exception, because there is nothing else to signal it.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarCidadania(string operacao, string cgcCpf, string sequencia, string codPais, string renuncia, string motivoRenuncia) {
            // The array order must follow this method's parameter order, because the serializer
            // writes position i under parameter i's element name. For example, swapping codPais
            // and renuncia here would still compile, but each value would be sent under the
            // other's element.
            this.Invoke("incluirAlterarCidadania", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codPais,
                        renuncia,
                        motivoRenuncia});
        }
        
        /// <summary>
        /// Same call with a null userState; completion still goes through
        /// incluirAlterarCidadaniaCompleted.
        /// </summary>
        public void incluirAlterarCidadaniaAsync(string operacao, string cgcCpf, string sequencia, string codPais, string renuncia, string motivoRenuncia) {
            this.incluirAlterarCidadaniaAsync(operacao, cgcCpf, sequencia, codPais, renuncia, motivoRenuncia, null);
        }
        
        /// <summary>
        /// Binds the completion handler once, then queues the six arguments in the order required
        /// by the blocking incluirAlterarCidadania signature.
        /// </summary>
        public void incluirAlterarCidadaniaAsync(string operacao, string cgcCpf, string sequencia, string codPais, string renuncia, string motivoRenuncia, object userState) {
            if ((this.incluirAlterarCidadaniaOperationCompleted == null)) {
                this.incluirAlterarCidadaniaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarCidadaniaOperationCompleted);
            }
            this.InvokeAsync("incluirAlterarCidadania", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codPais,
                        renuncia,
                        motivoRenuncia}, this.incluirAlterarCidadaniaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises incluirAlterarCidadaniaCompleted with only the error, cancel flag and userState,
        /// since the operation returns nothing. The caller must check Error to learn whether the
        /// change was accepted.
        /// </summary>
        private void OnincluirAlterarCidadaniaOperationCompleted(object arg) {
            if ((this.incluirAlterarCidadaniaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarCidadaniaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same two keys as listarCidadania, cgcCpf then sequencia. The response is read
        /// from the listarReferenciaReturn element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarReferenciaReturn")]
        public TOListaReferencia listarReferencia(string cgcCpf, string sequencia) {
            // Synchronous round trip: the thread waits for the reply, and faults or transport
            // errors are thrown from here.
            object[] results = this.Invoke("listarReferencia", new object[] {
                        cgcCpf,
                        sequencia});
            // A missing return element yields null, not an exception, so callers should test the
            // list before using it.
            return ((TOListaReferencia)(results[0]));
        }
        
        /// <summary>
        /// Overload that forwards a null userState to the three-argument version.
        /// </summary>
        public void listarReferenciaAsync(string cgcCpf, string sequencia) {
            this.listarReferenciaAsync(cgcCpf, sequencia, null);
        }
        
        /// <summary>
        /// The first async call stores the handler delegate; every later call reuses it before
        /// handing the two keys to InvokeAsync.
        /// </summary>
        public void listarReferenciaAsync(string cgcCpf, string sequencia, object userState) {
            if ((this.listarReferenciaOperationCompleted == null)) {
                this.listarReferenciaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarReferenciaOperationCompleted);
            }
            this.InvokeAsync("listarReferencia", new object[] {
                        cgcCpf,
                        sequencia}, this.listarReferenciaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the raw Results array in listarReferenciaCompletedEventArgs so subscribers can
        /// read the TOListaReferencia produced by the reply.
        /// </summary>
        private void OnlistarReferenciaOperationCompleted(object arg) {
            if ((this.listarReferenciaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listarReferenciaCompleted(this, new listarReferenciaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// All 28 fields are plain strings, including clienteDesde, limiteCartao, validadeCartao
        /// and percentual. Nothing here parses, formats or validates them; that is left to the
        /// caller and the service.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarReferencia(string operacao, string cgcCpf, string sequencia, string codReferencia, string nome, string tipoReferencia, string contato, string endereco, string complemento, string bairro, string cidade, string uf, string cep, string telefone, string ramal, string fax, string codPais, string codCompensacao, string codAgencia, string nroConta, string clienteDesde, string numCartao, string limiteCartao, string validadeCartao, string bandeira, string tipo, string cnpj, string percentual) {
            // Positional example: telefone is element 14 and ramal element 15 in this array. If a
            // change put ramal first, a caller's phone number would be sent as ramal and the
            // extension as telefone.
            this.Invoke("incluirAlterarReferencia", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codReferencia,
                        nome,
                        tipoReferencia,
                        contato,
                        endereco,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        telefone,
                        ramal,
                        fax,
                        codPais,
                        codCompensacao,
                        codAgencia,
                        nroConta,
                        clienteDesde,
                        numCartao,
                        limiteCartao,
                        validadeCartao,
                        bandeira,
                        tipo,
                        cnpj,
                        percentual});
        }
        
        /// <summary>
        /// Forwards all 28 arguments plus a null userState. The order here must match the longer
        /// overload exactly, because every argument is a string and a slip compiles silently.
        /// </summary>
        public void incluirAlterarReferenciaAsync(string operacao, string cgcCpf, string sequencia, string codReferencia, string nome, string tipoReferencia, string contato, string endereco, string complemento, string bairro, string cidade, string uf, string cep, string telefone, string ramal, string fax, string codPais, string codCompensacao, string codAgencia, string nroConta, string clienteDesde, string numCartao, string limiteCartao, string validadeCartao, string bandeira, string tipo, string cnpj, string percentual) {
            this.incluirAlterarReferenciaAsync(operacao, cgcCpf, sequencia, codReferencia, nome, tipoReferencia, contato, endereco, complemento, bairro, cidade, uf, cep, telefone, ramal, fax, codPais, codCompensacao, codAgencia, nroConta, clienteDesde, numCartao, limiteCartao, validadeCartao, bandeira, tipo, cnpj, percentual, null);
        }
        
        /// <summary>
        /// Caches the completion delegate on first use, then sends the same 28 values in the order
        /// of the blocking method's parameters.
        /// </summary>
        public void incluirAlterarReferenciaAsync(string operacao, string cgcCpf, string sequencia, string codReferencia, string nome, string tipoReferencia, string contato, string endereco, string complemento, string bairro, string cidade, string uf, string cep, string telefone, string ramal, string fax, string codPais, string codCompensacao, string codAgencia, string nroConta, string clienteDesde, string numCartao, string limiteCartao, string validadeCartao, string bandeira, string tipo, string cnpj, string percentual, object userState) {
            if ((this.incluirAlterarReferenciaOperationCompleted == null)) {
                this.incluirAlterarReferenciaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarReferenciaOperationCompleted);
            }
            // The array mirrors the one in incluirAlterarReferencia. Both must change together if
            // the service's parameter list changes.
            this.InvokeAsync("incluirAlterarReferencia", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codReferencia,
                        nome,
                        tipoReferencia,
                        contato,
                        endereco,
                        complemento,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        telefone,
                        ramal,
                        fax,
                        codPais,
                        codCompensacao,
                        codAgencia,
                        nroConta,
                        clienteDesde,
                        numCartao,
                        limiteCartao,
                        validadeCartao,
                        bandeira,
                        tipo,
                        cnpj,
                        percentual}, this.incluirAlterarReferenciaOperationCompleted, userState);
        }
        
        /// <summary>
        /// The operation returns nothing, so subscribers receive only error, cancellation and
        /// userState. With no subscriber, even a failed update goes unnoticed.
        /// </summary>
        private void OnincluirAlterarReferenciaOperationCompleted(object arg) {
            if ((this.incluirAlterarReferenciaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarReferenciaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Reads with the same cgcCpf and sequencia keys as the other list methods, and takes its
        /// result from listarRendaPessoaReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarRendaPessoaReturn")]
        public TOListaRendaPessoa listarRendaPessoa(string cgcCpf, string sequencia) {
            // Blocks until the reply arrives; SOAP faults and network failures propagate to the
            // caller as exceptions.
            object[] results = this.Invoke("listarRendaPessoa", new object[] {
                        cgcCpf,
                        sequencia});
            // The cast lets null through, so a reply without the return element gives a null
            // TOListaRendaPessoa.
            return ((TOListaRendaPessoa)(results[0]));
        }
        
        /// <summary>
        /// Null userState variant; results come back only through listarRendaPessoaCompleted.
        /// </summary>
        public void listarRendaPessoaAsync(string cgcCpf, string sequencia) {
            this.listarRendaPessoaAsync(cgcCpf, sequencia, null);
        }
        
        /// <summary>
        /// Lazily creates and stores the callback, then queues the two-key request without waiting.
        /// </summary>
        public void listarRendaPessoaAsync(string cgcCpf, string sequencia, object userState) {
            if ((this.listarRendaPessoaOperationCompleted == null)) {
                this.listarRendaPessoaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarRendaPessoaOperationCompleted);
            }
            this.InvokeAsync("listarRendaPessoa", new object[] {
                        cgcCpf,
                        sequencia}, this.listarRendaPessoaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the Results array to listarRendaPessoaCompletedEventArgs. When Error is set, the
        /// array does not hold a reply from the service.
        /// </summary>
        private void OnlistarRendaPessoaOperationCompleted(object arg) {
            if ((this.listarRendaPessoaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listarRendaPessoaCompleted(this, new listarRendaPessoaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// data and valor travel as text. A value such as 1234.50 reaches the service exactly as
        /// the caller formatted it, with no culture conversion here.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarRendaPessoa(string operacao, string cgcCpf, string sequencia, string codRenda, string tipoRenda, string data, string valor, string codFaixaRenda, string observacoes) {
            // Nine values go out in this fixed order. operacao comes first, and its accepted
            // values are not checked on this side.
            this.Invoke("incluirAlterarRendaPessoa", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codRenda,
                        tipoRenda,
                        data,
                        valor,
                        codFaixaRenda,
                        observacoes});
        }
        
        /// <summary>
        /// Forwards the nine arguments with a null userState.
        /// </summary>
        public void incluirAlterarRendaPessoaAsync(string operacao, string cgcCpf, string sequencia, string codRenda, string tipoRenda, string data, string valor, string codFaixaRenda, string observacoes) {
            this.incluirAlterarRendaPessoaAsync(operacao, cgcCpf, sequencia, codRenda, tipoRenda, data, valor, codFaixaRenda, observacoes, null);
        }
        
        /// <summary>
        /// Binds the handler on first use and queues the request. Errors go to
        /// incluirAlterarRendaPessoaCompleted instead of being thrown.
        /// </summary>
        public void incluirAlterarRendaPessoaAsync(string operacao, string cgcCpf, string sequencia, string codRenda, string tipoRenda, string data, string valor, string codFaixaRenda, string observacoes, object userState) {
            if ((this.incluirAlterarRendaPessoaOperationCompleted == null)) {
                this.incluirAlterarRendaPessoaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarRendaPessoaOperationCompleted);
            }
            this.InvokeAsync("incluirAlterarRendaPessoa", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codRenda,
                        tipoRenda,
                        data,
                        valor,
                        codFaixaRenda,
                        observacoes}, this.incluirAlterarRendaPessoaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises the event with AsyncCompletedEventArgs only, since the operation has no result to
        /// carry.
        /// </summary>
        private void OnincluirAlterarRendaPessoaOperationCompleted(object arg) {
            if ((this.incluirAlterarRendaPessoaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarRendaPessoaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The only list operation here keyed by a single tipoPessoa string instead of cgcCpf and
        /// sequencia.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarTipoRendaReturn")]
        public TOListaTipoRenda listarTipoRenda(string tipoPessoa) {
            // Sends a one-element array, so the wrapper holds just the tipoPessoa element.
            object[] results = this.Invoke("listarTipoRenda", new object[] {
                        tipoPessoa});
            // Returns results[0] as TOListaTipoRenda; null comes through unchanged.
            return ((TOListaTipoRenda)(results[0]));
        }
        
        /// <summary>
        /// Null userState shortcut to the two-argument version.
        /// </summary>
        public void listarTipoRendaAsync(string tipoPessoa) {
            this.listarTipoRendaAsync(tipoPessoa, null);
        }
        
        /// <summary>
        /// Stores the callback delegate once, then starts the one-parameter request in the
        /// background.
        /// </summary>
        public void listarTipoRendaAsync(string tipoPessoa, object userState) {
            if ((this.listarTipoRendaOperationCompleted == null)) {
                this.listarTipoRendaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarTipoRendaOperationCompleted);
            }
            this.InvokeAsync("listarTipoRenda", new object[] {
                        tipoPessoa}, this.listarTipoRendaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps Results in listarTipoRendaCompletedEventArgs for subscribers; nothing happens if
        /// the event has no handlers.
        /// </summary>
        private void OnlistarTipoRendaOperationCompleted(object arg) {
            if ((this.listarTipoRendaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listarTipoRendaCompleted(this, new listarTipoRendaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no arguments. It returns the same TOListaDominioCadastro type as
        /// listarTipoAdministrador, so code that reads one of these lists can read the other.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarFaixaRendaReturn")]
        public TOListaDominioCadastro listarFaixaRenda() {
            // The empty array sends an empty listarFaixaRenda wrapper element.
            object[] results = this.Invoke("listarFaixaRenda", new object[0]);
            // results[0] is cast to TOListaDominioCadastro, or is null if the reply has no return
            // element.
            return ((TOListaDominioCadastro)(results[0]));
        }
        
        /// <summary>
        /// Parameterless form that passes a null userState.
        /// </summary>
        public void listarFaixaRendaAsync() {
            this.listarFaixaRendaAsync(null);
        }
        
        /// <summary>
        /// Creates the callback on first use and sends an empty argument array, the same as the
        /// blocking call.
        /// </summary>
        public void listarFaixaRendaAsync(object userState) {
            if ((this.listarFaixaRendaOperationCompleted == null)) {
                this.listarFaixaRendaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarFaixaRendaOperationCompleted);
            }
            this.InvokeAsync("listarFaixaRenda", new object[0], this.listarFaixaRendaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Packs Results into listarFaixaRendaCompletedEventArgs so subscribers can get the domain
        /// list.
        /// </summary>
        private void OnlistarFaixaRendaOperationCompleted(object arg) {
            if ((this.listarFaixaRendaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listarFaixaRendaCompleted(this, new listarFaixaRendaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends 17 strings, including dataNascimento, cpfContato and rgContato, as raw text. Their
        /// format is entirely up to the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarContato2(string operacao, string cgcCpf, string sequencia, string codContato, string nome, string telefone, string ramalTelefone, string fax, string ramalFax, string email, string departamento, string funcao, string observacao, string tipoContato, string cpfContato, string rgContato, string dataNascimento) {
            // Each value is written under the element name of the matching parameter position. For
            // example, moving email before ramalFax would send the address under ramalFax.
            this.Invoke("incluirAlterarContato2", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codContato,
                        nome,
                        telefone,
                        ramalTelefone,
                        fax,
                        ramalFax,
                        email,
                        departamento,
                        funcao,
                        observacao,
                        tipoContato,
                        cpfContato,
                        rgContato,
                        dataNascimento});
        }
        
        /// <summary>
        /// Adds a null userState and forwards the 17 arguments unchanged.
        /// </summary>
        public void incluirAlterarContato2Async(string operacao, string cgcCpf, string sequencia, string codContato, string nome, string telefone, string ramalTelefone, string fax, string ramalFax, string email, string departamento, string funcao, string observacao, string tipoContato, string cpfContato, string rgContato, string dataNascimento) {
            this.incluirAlterarContato2Async(operacao, cgcCpf, sequencia, codContato, nome, telefone, ramalTelefone, fax, ramalFax, email, departamento, funcao, observacao, tipoContato, cpfContato, rgContato, dataNascimento, null);
        }
        
        /// <summary>
        /// Lazily binds the completion callback, then queues the same 17 values in signature order.
        /// </summary>
        public void incluirAlterarContato2Async(string operacao, string cgcCpf, string sequencia, string codContato, string nome, string telefone, string ramalTelefone, string fax, string ramalFax, string email, string departamento, string funcao, string observacao, string tipoContato, string cpfContato, string rgContato, string dataNascimento, object userState) {
            if ((this.incluirAlterarContato2OperationCompleted == null)) {
                this.incluirAlterarContato2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarContato2OperationCompleted);
            }
            this.InvokeAsync("incluirAlterarContato2", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codContato,
                        nome,
                        telefone,
                        ramalTelefone,
                        fax,
                        ramalFax,
                        email,
                        departamento,
                        funcao,
                        observacao,
                        tipoContato,
                        cpfContato,
                        rgContato,
                        dataNascimento}, this.incluirAlterarContato2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Reports only error, cancellation and userState for this update. A subscriber is the only
        /// way to see a failure on the async path.
        /// </summary>
        private void OnincluirAlterarContato2OperationCompleted(object arg) {
            if ((this.incluirAlterarContato2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarContato2Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no input and reads its reply from the listarPropriedadeReturn element as a
        /// TOPropriedadeFAT.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarPropriedadeReturn")]
        public TOPropriedadeFAT listarPropriedade() {
            // An empty argument array produces an empty request wrapper.
            object[] results = this.Invoke("listarPropriedade", new object[0]);
            // Hands back results[0]; a missing element gives null.
            return ((TOPropriedadeFAT)(results[0]));
        }
        
        /// <summary>
        /// Shortcut that starts the call with a null userState.
        /// </summary>
        public void listarPropriedadeAsync() {
            this.listarPropriedadeAsync(null);
        }
        
        /// <summary>
        /// The first async call caches the handler, then the request goes out with no parameters.
        /// </summary>
        public void listarPropriedadeAsync(object userState) {
            if ((this.listarPropriedadeOperationCompleted == null)) {
                this.listarPropriedadeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarPropriedadeOperationCompleted);
            }
            this.InvokeAsync("listarPropriedade", new object[0], this.listarPropriedadeOperationCompleted, userState);
        }
        
        /// <summary>
        /// Passes Results to listarPropriedadeCompletedEventArgs; without subscribers the reply is
        /// discarded.
        /// </summary>
        private void OnlistarPropriedadeOperationCompleted(object arg) {
            if ((this.listarPropriedadeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listarPropriedadeCompleted(this, new listarPropriedadeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// After operacao come two key pairs: cgcGrupo with sequenciaGrupo, and cgcCpfParticipante
        /// with sequenciaParticipante. Eighteen further descriptive strings follow, making 24 in
        /// all. Flags such as capitalAberto and beneficiarioFinal are strings too, so their
        /// encoding is fixed by the caller.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarParticipacao2(string operacao, string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string nomeParticipante, string tipoPessoaParticipante, string perParticipacao, string tipoRelacionamento, string codFuncao, string sede, string valorCapitalSocial, string perCapitalVotante, string dataDe, string dataAte, string faturamentoAnoAnterior, string observacoes, string capitalAberto, string entidadeSemFinsLucrativos, string responsavelPorMenor, string beneficiarioFinal, string emissorOrdem, string formaEmissao, string tipoProprietario) {
            // This array must keep the 24 values in signature order. For example, exchanging
            // dataDe and dataAte would reverse the period sent without any compile-time warning.
            this.Invoke("incluirAlterarParticipacao2", new object[] {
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
                        entidadeSemFinsLucrativos,
                        responsavelPorMenor,
                        beneficiarioFinal,
                        emissorOrdem,
                        formaEmissao,
                        tipoProprietario});
        }
        
        /// <summary>
        /// Forwards all 24 arguments with a null userState.
        /// </summary>
        public void incluirAlterarParticipacao2Async(string operacao, string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string nomeParticipante, string tipoPessoaParticipante, string perParticipacao, string tipoRelacionamento, string codFuncao, string sede, string valorCapitalSocial, string perCapitalVotante, string dataDe, string dataAte, string faturamentoAnoAnterior, string observacoes, string capitalAberto, string entidadeSemFinsLucrativos, string responsavelPorMenor, string beneficiarioFinal, string emissorOrdem, string formaEmissao, string tipoProprietario) {
            this.incluirAlterarParticipacao2Async(operacao, cgcGrupo, sequenciaGrupo, cgcCpfParticipante, sequenciaParticipante, nomeParticipante, tipoPessoaParticipante, perParticipacao, tipoRelacionamento, codFuncao, sede, valorCapitalSocial, perCapitalVotante, dataDe, dataAte, faturamentoAnoAnterior, observacoes, capitalAberto, entidadeSemFinsLucrativos, responsavelPorMenor, beneficiarioFinal, emissorOrdem, formaEmissao, tipoProprietario, null);
        }
        
        /// <summary>
        /// Binds the handler once and queues the same 24 values; errors reach
        /// incluirAlterarParticipacao2Completed instead of being thrown.
        /// </summary>
        public void incluirAlterarParticipacao2Async(string operacao, string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string nomeParticipante, string tipoPessoaParticipante, string perParticipacao, string tipoRelacionamento, string codFuncao, string sede, string valorCapitalSocial, string perCapitalVotante, string dataDe, string dataAte, string faturamentoAnoAnterior, string observacoes, string capitalAberto, string entidadeSemFinsLucrativos, string responsavelPorMenor, string beneficiarioFinal, string emissorOrdem, string formaEmissao, string tipoProprietario, object userState) {
            if ((this.incluirAlterarParticipacao2OperationCompleted == null)) {
                this.incluirAlterarParticipacao2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarParticipacao2OperationCompleted);
            }
            this.InvokeAsync("incluirAlterarParticipacao2", new object[] {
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
                        entidadeSemFinsLucrativos,
                        responsavelPorMenor,
                        beneficiarioFinal,
                        emissorOrdem,
                        formaEmissao,
                        tipoProprietario}, this.incluirAlterarParticipacao2OperationCompleted, userState);
        }
        
        /// <summary>
        /// No result is carried, only error, cancellation and userState in a plain
        /// AsyncCompletedEventArgs.
        /// </summary>
        private void OnincluirAlterarParticipacao2OperationCompleted(object arg) {
            if ((this.incluirAlterarParticipacao2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarParticipacao2Completed(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Unlike every other incluirAlterar method in this class, it has no operacao argument. The
        /// request begins directly with the group key pair, followed by the participant pair,
        /// codigo and indTipoAdministrador.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarTipoAdministradorParticipacao(string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string codigo, string indTipoAdministrador) {
            // Six values go out in the order of this method's parameters; a fault surfaces as an
            // exception thrown from here.
            this.Invoke("incluirAlterarTipoAdministradorParticipacao", new object[] {
                        cgcGrupo,
                        sequenciaGrupo,
                        cgcCpfParticipante,
                        sequenciaParticipante,
                        codigo,
                        indTipoAdministrador});
        }
        
        /// <summary>
        /// Null userState form of the async call.
        /// </summary>
        public void incluirAlterarTipoAdministradorParticipacaoAsync(string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string codigo, string indTipoAdministrador) {
            this.incluirAlterarTipoAdministradorParticipacaoAsync(cgcGrupo, sequenciaGrupo, cgcCpfParticipante, sequenciaParticipante, codigo, indTipoAdministrador, null);
        }
        
        /// <summary>
        /// Caches the completion callback on first use, then sends the six values without waiting.
        /// </summary>
        public void incluirAlterarTipoAdministradorParticipacaoAsync(string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, string codigo, string indTipoAdministrador, object userState) {
            if ((this.incluirAlterarTipoAdministradorParticipacaoOperationCompleted == null)) {
                this.incluirAlterarTipoAdministradorParticipacaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarTipoAdministradorParticipacaoOperationCompleted);
            }
            this.InvokeAsync("incluirAlterarTipoAdministradorParticipacao", new object[] {
                        cgcGrupo,
                        sequenciaGrupo,
                        cgcCpfParticipante,
                        sequenciaParticipante,
                        codigo,
                        indTipoAdministrador}, this.incluirAlterarTipoAdministradorParticipacaoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards only the error, cancel flag and userState, since this update returns nothing.
        /// </summary>
        private void OnincluirAlterarTipoAdministradorParticipacaoOperationCompleted(object arg) {
            if ((this.incluirAlterarTipoAdministradorParticipacaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarTipoAdministradorParticipacaoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same four keys, in the same order, as the first four parameters of
        /// incluirAlterarTipoAdministradorParticipacao. The list is read from
        /// listarTipoAdministradorParticipacaoReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarTipoAdministradorParticipacaoReturn")]
        public TOListaTipoAdministradorParticipacao listarTipoAdministradorParticipacao(string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante) {
            // Blocks while the four-key request is answered; failures are thrown to the caller.
            object[] results = this.Invoke("listarTipoAdministradorParticipacao", new object[] {
                        cgcGrupo,
                        sequenciaGrupo,
                        cgcCpfParticipante,
                        sequenciaParticipante});
            // results[0] becomes a TOListaTipoAdministradorParticipacao, or null when the reply
            // omits it.
            return ((TOListaTipoAdministradorParticipacao)(results[0]));
        }
        
        /// <summary>
        /// Passes a null userState to the five-argument overload.
        /// </summary>
        public void listarTipoAdministradorParticipacaoAsync(string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante) {
            this.listarTipoAdministradorParticipacaoAsync(cgcGrupo, sequenciaGrupo, cgcCpfParticipante, sequenciaParticipante, null);
        }
        
        /// <summary>
        /// Binds the callback delegate on first use and queues the four keys.
        /// </summary>
        public void listarTipoAdministradorParticipacaoAsync(string cgcGrupo, string sequenciaGrupo, string cgcCpfParticipante, string sequenciaParticipante, object userState) {
            if ((this.listarTipoAdministradorParticipacaoOperationCompleted == null)) {
                this.listarTipoAdministradorParticipacaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarTipoAdministradorParticipacaoOperationCompleted);
            }
            this.InvokeAsync("listarTipoAdministradorParticipacao", new object[] {
                        cgcGrupo,
                        sequenciaGrupo,
                        cgcCpfParticipante,
                        sequenciaParticipante}, this.listarTipoAdministradorParticipacaoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps Results in listarTipoAdministradorParticipacaoCompletedEventArgs; with no handler
        /// attached, the data is lost.
        /// </summary>
        private void OnlistarTipoAdministradorParticipacaoOperationCompleted(object arg) {
            if ((this.listarTipoAdministradorParticipacaoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listarTipoAdministradorParticipacaoCompleted(this, new listarTipoAdministradorParticipacaoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Parameterless lookup returning the same TOListaDominioCadastro type as listarFaixaRenda,
        /// read from listarTipoAdministradorReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.torviro.com.br", ResponseNamespace="http://literal.torviro.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarTipoAdministradorReturn")]
        public TOListaDominioCadastro listarTipoAdministrador() {
            // Sends an empty wrapper, since the operation has no parameters.
            object[] results = this.Invoke("listarTipoAdministrador", new object[0]);
            // The cast passes null through when the reply lacks the return element.
            return ((TOListaDominioCadastro)(results[0]));
        }
        
        /// <summary>
        /// Starts the async lookup with a null userState.
        /// </summary>
        public void listarTipoAdministradorAsync() {
            this.listarTipoAdministradorAsync(null);
        }
        
        /// <summary>
        /// The first call stores a SendOrPostCallback bound to
        /// OnlistarTipoAdministradorOperationCompleted; later calls reuse it.
        /// </summary>
        public void listarTipoAdministradorAsync(object userState) {
            if ((this.listarTipoAdministradorOperationCompleted == null)) {
                this.listarTipoAdministradorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarTipoAdministradorOperationCompleted);
            }
            // Queues the parameterless request. The cached callback receives the
            // InvokeCompletedEventArgs once the reply or an error comes back.
            this.InvokeAsync("listarTipoAdministrador", new object[0], this.listarTipoAdministradorOperationCompleted, userState);
        }
    }
}

#pragma warning restore 1591
