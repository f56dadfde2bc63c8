/*
 * Client-side SOAP proxy members that register and update bank branches, managers, cost centers,
 * external accounts, contact data and delivered documents, and that query banks, managers,
 * external accounts and charged fees on a remote web service. Most operations have a blocking
 * method that calls the base Invoke and, when the service returns a value, casts the first result.
 * Each operation also has a pair of Async methods that pass the same argument array to
 * InvokeAsync. Async completion goes through a per-operation SendOrPostCallback field, created on
 * first use and then reused, which unwraps InvokeCompletedEventArgs and raises the matching
 * Completed event. All calls share this instance's Url, credentials and timeout, and each array
 * must follow the parameter order the server operation expects.
 */
namespace EvraTix.wsAuthBank {
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Shorthand that forwards to the userState overload with null. The Completed handler then
        /// sees a null UserState, so callers who run overlapping requests and need to tell the
        /// replies apart should use the other overload.
        /// </summary>
        public void incluirBancoAgenciaAsync(string codBanco, string codAgencia, string nome, string endereco, 
                string codCamara, string cgc, string dvAgencia, string indAtiva, string dataAtualizacao, string nomeUsuario, 
                string dataInclusao, string usuarioInclusao, string uf, string cidade) {
            this.incluirBancoAgenciaAsync(codBanco, codAgencia, nome, endereco, codCamara, cgc, dvAgencia, indAtiva, dataAtualizacao, nomeUsuario, dataInclusao, usuarioInclusao, uf, cidade, null);
        }

        /// <summary>
        /// Starts the incluirBancoAgencia request without blocking. InvokeAsync serializes the
        /// fourteen values and returns immediately, and the outcome arrives later through
        /// incluirBancoAgenciaCompleted. userState is returned unchanged in the event args and is
        /// also the key that CancelAsync takes.
        /// </summary>
        public void incluirBancoAgenciaAsync(string codBanco, string codAgencia, string nome, string endereco, string codCamara, string cgc, string dvAgencia, string indAtiva, string dataAtualizacao, string nomeUsuario, string dataInclusao, string usuarioInclusao, string uf, string cidade, object userState) {
            // The delegate is built on the first call and stored in the field, so later calls
            // reuse the same SendOrPostCallback instead of creating a new one each time.
            if ((this.incluirBancoAgenciaOperationCompleted == null)) {
                this.incluirBancoAgenciaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirBancoAgenciaOperationCompleted);
            }
            // The array is serialized by position against the operation's parameter list. Swapping
            // two entries, for example uf and cidade, would send the state in the city slot, and
            // no client-side check would catch it.
            this.InvokeAsync("incluirBancoAgencia", new object[] {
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
                        cidade}, this.incluirBancoAgenciaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Runs when InvokeAsync finishes, posted through the synchronization context captured when
        /// the call started; in a UI app this is normally the UI thread. It converts the library's
        /// completion data into the public event's argument type.
        /// </summary>
        private void OnincluirBancoAgenciaOperationCompleted(object arg) {
            // If nothing is subscribed, the completion, including any Error, is dropped. A
            // fire-and-forget call therefore fails silently.
            if ((this.incluirBancoAgenciaCompleted != null)) {
                // InvokeAsync delivers its completion data as InvokeCompletedEventArgs, so this
                // downcast only fails if the method is wired to some other source.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The operation returns nothing, so plain AsyncCompletedEventArgs is enough.
                // Results is discarded, and only Error, Cancelled and UserState reach the handler,
                // which must check Error before assuming the branch was stored.
                this.incluirBancoAgenciaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Document-literal, wrapped style: the request body is one element named after the
        /// operation, qualified by the given namespace, with one child per parameter. The empty
        /// first argument sends an empty SOAPAction header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirGerente(
                    string codGerente, 
                    string nome, 
                    string tipoGerente, 
                    string codNivel, 
                    string codCCusto, 
                    string loginGerente, 
                    string dataAtualizacao, 
                    string nomeUsuario, 
                    string email, 
                    string enderecoIp, 
                    string cgcCpf, 
                    string dataAtivacao, 
                    string dataDesativacao) {
            // Blocks the calling thread until the reply arrives or the Timeout elapses. A SOAP
            // fault is thrown as SoapException and a transport failure as WebException. The
            // returned array is ignored because the operation declares no return value.
            this.Invoke("incluirGerente", new object[] {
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
        /// Same as the userState overload with null. Use the other overload when several manager
        /// inserts may be pending at once and the handler must know which one finished.
        /// </summary>
        public void incluirGerenteAsync(string codGerente, string nome, string tipoGerente, string codNivel, string codCCusto, string loginGerente, string dataAtualizacao, string nomeUsuario, string email, string enderecoIp, string cgcCpf, string dataAtivacao, string dataDesativacao) {
            this.incluirGerenteAsync(codGerente, nome, tipoGerente, codNivel, codCCusto, loginGerente, dataAtualizacao, nomeUsuario, email, enderecoIp, cgcCpf, dataAtivacao, dataDesativacao, null);
        }
        
        /// <summary>
        /// Non-blocking form of incluirGerente. It sends the same thirteen values and reports back
        /// through incluirGerenteCompleted instead of throwing, so a SOAP fault shows up as the
        /// event's Error.
        /// </summary>
        public void incluirGerenteAsync(string codGerente, string nome, string tipoGerente, string codNivel, string codCCusto, string loginGerente, string dataAtualizacao, string nomeUsuario, string email, string enderecoIp, string cgcCpf, string dataAtivacao, string dataDesativacao, object userState) {
            // Created on first use only. This field and incluirGerenteCompleted are the only state
            // this operation keeps between calls.
            if ((this.incluirGerenteOperationCompleted == null)) {
                this.incluirGerenteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirGerenteOperationCompleted);
            }
            // The order must match the blocking incluirGerente parameter list, because InvokeAsync
            // finds the operation's serialization metadata by the name "incluirGerente" and maps
            // the array by position.
            this.InvokeAsync("incluirGerente", new object[] {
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
                        dataDesativacao}, this.incluirGerenteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Converts the library completion into the incluirGerenteCompleted event and runs in the
        /// context captured when the call began.
        /// </summary>
        private void OnincluirGerenteOperationCompleted(object arg) {
            if ((this.incluirGerenteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Because the operation returns void, the handler learns of success only from
                // Error being null and Cancelled being false.
                this.incluirGerenteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The return attribute makes the serializer read the result from the listarBancoReturn
        /// element inside the wrapped response.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarBancoReturn")]
        public TOListaBanco listarBanco(string filtro, string codBanco, string nome) {
            // Invoke returns an object array holding the deserialized return value, in the order
            // the response declares it.
            object[] results = this.Invoke("listarBanco", new object[] {
                        filtro,
                        codBanco,
                        nome});
            // A single return value is declared, so it sits at index 0. For example, a reply
            // carrying a TOListaBanco becomes results[0], and the cast returns it unchanged. A
            // value of another type would raise InvalidCastException here.
            return ((TOListaBanco)(results[0]));
        }
        
        /// <summary>
        /// Convenience overload that forwards with a null userState.
        /// </summary>
        public void listarBancoAsync(string filtro, string codBanco, string nome) {
            this.listarBancoAsync(filtro, codBanco, nome, null);
        }
        
        /// <summary>
        /// Non-blocking form of listarBanco. The list reaches the caller only through
        /// listarBancoCompleted, never as a return value.
        /// </summary>
        public void listarBancoAsync(string filtro, string codBanco, string nome, object userState) {
            if ((this.listarBancoOperationCompleted == null)) {
                this.listarBancoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarBancoOperationCompleted);
            }
            // Same three arguments, in the same order as the blocking listarBanco, so both paths
            // produce identical requests.
            this.InvokeAsync("listarBanco", new object[] {
                        filtro,
                        codBanco,
                        nome}, this.listarBancoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Called once per finished listarBanco async request. If no handler is attached, the
        /// fetched list is lost.
        /// </summary>
        private void OnlistarBancoOperationCompleted(object arg) {
            if ((this.listarBancoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Unlike the void operations, the Results array is passed into
                // listarBancoCompletedEventArgs. This is how the handler reaches the TOListaBanco
                // returned by the server.
                this.listarBancoCompleted(this, new listarBancoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same wrapped literal binding as the other operations. The response value is read from
        /// the listarGerenteReturn element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarGerenteReturn")]
        public TOListaGerente listarGerente(string filtro, string codGerente, string nome) {
            // The three values become the three child elements of the listarGerente request, in
            // this order.
            object[] results = this.Invoke("listarGerente", new object[] {
                        filtro,
                        codGerente,
                        nome});
            // Index 0 holds the single declared return value. For example, a reply whose
            // listarGerenteReturn element deserializes to a TOListaGerente is returned unchanged.
            return ((TOListaGerente)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState. Concurrent calls made through this overload cannot be
        /// told apart in the handler.
        /// </summary>
        public void listarGerenteAsync(string filtro, string codGerente, string nome) {
            this.listarGerenteAsync(filtro, codGerente, nome, null);
        }
        
        /// <summary>
        /// Queues listarGerente and returns immediately. The TOListaGerente arrives later in
        /// listarGerenteCompleted.
        /// </summary>
        public void listarGerenteAsync(string filtro, string codGerente, string nome, object userState) {
            if ((this.listarGerenteOperationCompleted == null)) {
                this.listarGerenteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarGerenteOperationCompleted);
            }
            // Argument order matches the blocking listarGerente: filtro, codGerente, nome.
            this.InvokeAsync("listarGerente", new object[] {
                        filtro,
                        codGerente,
                        nome}, this.listarGerenteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges the async completion to listarGerenteCompleted on the captured context.
        /// </summary>
        private void OnlistarGerenteOperationCompleted(object arg) {
            if ((this.listarGerenteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Passes Results along so the typed event args can expose the manager list,
                // together with Error, Cancelled and UserState.
                this.listarGerenteCompleted(this, new listarGerenteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// One operation covers both insert and update. The client only forwards operacao, and the
        /// server decides what each value means.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarCCusto(
                    string operacao, 
                    string codCCusto, 
                    string nome, 
                    string codCCustoSuperior, 
                    string status, 
                    string indLancamento, 
                    string nomeResponsavel, 
                    string tipo, 
                    string codNivel, 
                    string email, 
                    string dataInicioParam, 
                    string dataFimParam, 
                    string nomeUsuario) {
            // Thirteen values go out in declaration order. dataInicioParam and dataFimParam are
            // plain strings, so their date format must be agreed with the server; the client does
            // no conversion or validation.
            this.Invoke("incluirAlterarCCusto", new object[] {
                        operacao,
                        codCCusto,
                        nome,
                        codCCustoSuperior,
                        status,
                        indLancamento,
                        nomeResponsavel,
                        tipo,
                        codNivel,
                        email,
                        dataInicioParam,
                        dataFimParam,
                        nomeUsuario});
        }
        
        /// <summary>
        /// Shorthand that forwards with a null userState.
        /// </summary>
        public void incluirAlterarCCustoAsync(string operacao, string codCCusto, string nome, string codCCustoSuperior, string status, string indLancamento, string nomeResponsavel, string tipo, string codNivel, string email, string dataInicioParam, string dataFimParam, string nomeUsuario) {
            this.incluirAlterarCCustoAsync(operacao, codCCusto, nome, codCCustoSuperior, status, indLancamento, nomeResponsavel, tipo, codNivel, email, dataInicioParam, dataFimParam, nomeUsuario, null);
        }
        
        /// <summary>
        /// Non-blocking cost-center insert or update. Errors, including SOAP faults, arrive in
        /// incluirAlterarCCustoCompleted's Error rather than being thrown here.
        /// </summary>
        public void incluirAlterarCCustoAsync(string operacao, string codCCusto, string nome, string codCCustoSuperior, string status, string indLancamento, string nomeResponsavel, string tipo, string codNivel, string email, string dataInicioParam, string dataFimParam, string nomeUsuario, object userState) {
            // The callback is created on the first async call and cached for every later one.
            if ((this.incluirAlterarCCustoOperationCompleted == null)) {
                this.incluirAlterarCCustoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarCCustoOperationCompleted);
            }
            // The order must stay in step with the blocking incluirAlterarCCusto, because both are
            // serialized against that operation's parameter list.
            this.InvokeAsync("incluirAlterarCCusto", new object[] {
                        operacao,
                        codCCusto,
                        nome,
                        codCCustoSuperior,
                        status,
                        indLancamento,
                        nomeResponsavel,
                        tipo,
                        codNivel,
                        email,
                        dataInicioParam,
                        dataFimParam,
                        nomeUsuario}, this.incluirAlterarCCustoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises incluirAlterarCCustoCompleted only when a handler is attached. Otherwise the
        /// completion, success or failure, is discarded.
        /// </summary>
        private void OnincluirAlterarCCustoOperationCompleted(object arg) {
            if ((this.incluirAlterarCCustoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // No result is returned, so a handler can only tell success from failure by Error
                // and Cancelled.
                this.incluirAlterarCCustoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same document-literal wrapped binding as the other calls in this class.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void mudarGerente(string codGerenteAnt, string codGerenteNovo, string nomeUsuario, string alterarGerenteDaConta) {
            // Four values go out in order: old manager, new manager, user name and
            // alterarGerenteDaConta, which is a string whose accepted values are set by the
            // server. The call blocks and any fault is thrown.
            this.Invoke("mudarGerente", new object[] {
                        codGerenteAnt,
                        codGerenteNovo,
                        nomeUsuario,
                        alterarGerenteDaConta});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void mudarGerenteAsync(string codGerenteAnt, string codGerenteNovo, string nomeUsuario, string alterarGerenteDaConta) {
            this.mudarGerenteAsync(codGerenteAnt, codGerenteNovo, nomeUsuario, alterarGerenteDaConta, null);
        }
        
        /// <summary>
        /// Non-blocking manager change. The outcome is reported through mudarGerenteCompleted.
        /// </summary>
        public void mudarGerenteAsync(string codGerenteAnt, string codGerenteNovo, string nomeUsuario, string alterarGerenteDaConta, object userState) {
            // The callback is created once per proxy instance and reused afterwards.
            if ((this.mudarGerenteOperationCompleted == null)) {
                this.mudarGerenteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnmudarGerenteOperationCompleted);
            }
            // Same four-element order as the blocking mudarGerente, since the array is mapped by
            // position.
            this.InvokeAsync("mudarGerente", new object[] {
                        codGerenteAnt,
                        codGerenteNovo,
                        nomeUsuario,
                        alterarGerenteDaConta}, this.mudarGerenteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Translates the library completion into the mudarGerenteCompleted event.
        /// </summary>
        private void OnmudarGerenteOperationCompleted(object arg) {
            if ((this.mudarGerenteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only Error, Cancelled and UserState are passed on, because the operation returns
                // nothing.
                this.mudarGerenteCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// incluirContaExterna and alterarContaExterna take the same eleven parameters in the same
        /// order. A caller can switch between insert and update by changing only the method called.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirContaExterna(
                    string cgcCpf, 
                    string sequencia, 
                    string codBanco, 
                    string codAgencia, 
                    string nroConta, 
                    string cpfTit2, 
                    string sequenciaTit2, 
                    string nomeTit2, 
                    string tipoConta, 
                    string numCasasDigito, 
                    string indDesativada) {
            // Sends the eleven values in declaration order and blocks until the reply. A fault is
            // thrown as SoapException, and nothing is returned on success.
            this.Invoke("incluirContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta,
                        cpfTit2,
                        sequenciaTit2,
                        nomeTit2,
                        tipoConta,
                        numCasasDigito,
                        indDesativada});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void incluirContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta, string cpfTit2, string sequenciaTit2, string nomeTit2, string tipoConta, string numCasasDigito, string indDesativada) {
            this.incluirContaExternaAsync(cgcCpf, sequencia, codBanco, codAgencia, nroConta, cpfTit2, sequenciaTit2, nomeTit2, tipoConta, numCasasDigito, indDesativada, null);
        }
        
        /// <summary>
        /// Non-blocking insert of an external account. Errors surface in
        /// incluirContaExternaCompleted's Error instead of being thrown.
        /// </summary>
        public void incluirContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta, string cpfTit2, string sequenciaTit2, string nomeTit2, string tipoConta, string numCasasDigito, string indDesativada, object userState) {
            // Lazily creates and caches the completion callback for this operation.
            if ((this.incluirContaExternaOperationCompleted == null)) {
                this.incluirContaExternaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirContaExternaOperationCompleted);
            }
            // Must keep the same order as the blocking incluirContaExterna. cpfTit2, sequenciaTit2
            // and nomeTit2 follow nroConta and must not be moved.
            this.InvokeAsync("incluirContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta,
                        cpfTit2,
                        sequenciaTit2,
                        nomeTit2,
                        tipoConta,
                        numCasasDigito,
                        indDesativada}, this.incluirContaExternaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises incluirContaExternaCompleted on the captured context, or drops the result when no
        /// handler is attached.
        /// </summary>
        private void OnincluirContaExternaOperationCompleted(object arg) {
            if ((this.incluirContaExternaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Void operation, so only the status fields are forwarded.
                this.incluirContaExternaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same binding and the same eleven-parameter layout as incluirContaExterna, but it targets
        /// the update operation on the server.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void alterarContaExterna(
                    string cgcCpf, 
                    string sequencia, 
                    string codBanco, 
                    string codAgencia, 
                    string nroConta, 
                    string cpfTit2, 
                    string sequenciaTit2, 
                    string nomeTit2, 
                    string tipoConta, 
                    string numCasasDigito, 
                    string indDesativada) {
            // Blocking update. The array layout is identical to the insert call, so shared
            // building code must still choose the right operation name.
            this.Invoke("alterarContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta,
                        cpfTit2,
                        sequenciaTit2,
                        nomeTit2,
                        tipoConta,
                        numCasasDigito,
                        indDesativada});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void alterarContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta, string cpfTit2, string sequenciaTit2, string nomeTit2, string tipoConta, string numCasasDigito, string indDesativada) {
            this.alterarContaExternaAsync(cgcCpf, sequencia, codBanco, codAgencia, nroConta, cpfTit2, sequenciaTit2, nomeTit2, tipoConta, numCasasDigito, indDesativada, null);
        }
        
        /// <summary>
        /// Non-blocking update of an external account, reported through
        /// alterarContaExternaCompleted.
        /// </summary>
        public void alterarContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta, string cpfTit2, string sequenciaTit2, string nomeTit2, string tipoConta, string numCasasDigito, string indDesativada, object userState) {
            // The callback is built on the first async update and reused after that.
            if ((this.alterarContaExternaOperationCompleted == null)) {
                this.alterarContaExternaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnalterarContaExternaOperationCompleted);
            }
            // Position-mapped like the blocking alterarContaExterna; the order must match it
            // exactly.
            this.InvokeAsync("alterarContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta,
                        cpfTit2,
                        sequenciaTit2,
                        nomeTit2,
                        tipoConta,
                        numCasasDigito,
                        indDesativada}, this.alterarContaExternaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges completion to alterarContaExternaCompleted if a handler is attached.
        /// </summary>
        private void OnalterarContaExternaOperationCompleted(object arg) {
            if ((this.alterarContaExternaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only the status fields reach the handler, because no account data is returned.
                this.alterarContaExternaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The result is read from the getContaExternaReturn element. The five key parameters are
        /// the first five of the insert and update calls, in the same order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("getContaExternaReturn")]
        public TOContaExterna getContaExterna(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta) {
            // Five key values go out in order: cgcCpf, sequencia, codBanco, codAgencia, nroConta.
            object[] results = this.Invoke("getContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta});
            // Single return value at index 0, cast to TOContaExterna. A result of another type
            // throws InvalidCastException here.
            return ((TOContaExterna)(results[0]));
        }

        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void getContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta) {
            this.getContaExternaAsync(cgcCpf, sequencia, codBanco, codAgencia, nroConta, null);
        }

        /// <summary>
        /// Non-blocking lookup. The TOContaExterna is delivered through getContaExternaCompleted.
        /// </summary>
        public void getContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta, object userState) {
            // The callback is created on first use and cached in its own field, separate from the
            // list operation's field.
            if ((this.getContaExternaOperationCompleted == null)) {
                this.getContaExternaOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetContaExternaOperationCompleted);
            }
            // Same key order as the blocking getContaExterna.
            this.InvokeAsync("getContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta}, this.getContaExternaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises getContaExternaCompleted on the captured context when someone is subscribed.
        /// </summary>
        private void OngetContaExternaOperationCompleted(object arg) {
            if ((this.getContaExternaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results goes into the typed args so the handler can reach the returned account
                // object.
                this.getContaExternaCompleted(this, new getContaExternaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same five key parameters as getContaExterna, but the response is read as a list from
        /// listarContaExternaReturn.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("listarContaExternaReturn")]
        public TOListaContaExterna listarContaExterna(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta) {
            // The arguments are serialized in the same order as the single-account lookup.
            object[] results = this.Invoke("listarContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta});
            // Index 0 holds the only declared return value, cast to TOListaContaExterna.
            return ((TOListaContaExterna)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void listarContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta) {
            this.listarContaExternaAsync(cgcCpf, sequencia, codBanco, codAgencia, nroConta, null);
        }
        
        /// <summary>
        /// Non-blocking list query. The result arrives in listarContaExternaCompleted.
        /// </summary>
        public void listarContaExternaAsync(string cgcCpf, string sequencia, string codBanco, string codAgencia, string nroConta, object userState) {
            // The callback is created once and reused for every later async list call.
            if ((this.listarContaExternaOperationCompleted == null)) {
                this.listarContaExternaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarContaExternaOperationCompleted);
            }
            // Argument order matches the blocking listarContaExterna.
            this.InvokeAsync("listarContaExterna", new object[] {
                        cgcCpf,
                        sequencia,
                        codBanco,
                        codAgencia,
                        nroConta}, this.listarContaExternaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Hands the completed list call to listarContaExternaCompleted, or drops it when nothing
        /// is attached.
        /// </summary>
        private void OnlistarContaExternaOperationCompleted(object arg) {
            if ((this.listarContaExternaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is passed on so the handler can read the account list from the typed
                // args.
                this.listarContaExternaCompleted(this, new listarContaExternaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// The only operation here whose return value is a plain string, read from the
        /// consultaTarifaCobradaClienteReturn element.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("consultaTarifaCobradaClienteReturn")]
        public string consultaTarifaCobradaCliente(string cpfCnpj) {
            // A single value, cpfCnpj, forms the whole request body.
            object[] results = this.Invoke("consultaTarifaCobradaCliente", new object[] {
                        cpfCnpj});
            // The cast to string passes null through unchanged, so a null reply value reaches the
            // caller as null.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void consultaTarifaCobradaClienteAsync(string cpfCnpj) {
            this.consultaTarifaCobradaClienteAsync(cpfCnpj, null);
        }
        
        /// <summary>
        /// Non-blocking fee query. The string result is delivered through
        /// consultaTarifaCobradaClienteCompleted.
        /// </summary>
        public void consultaTarifaCobradaClienteAsync(string cpfCnpj, object userState) {
            // Lazily creates and caches this operation's callback.
            if ((this.consultaTarifaCobradaClienteOperationCompleted == null)) {
                this.consultaTarifaCobradaClienteOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconsultaTarifaCobradaClienteOperationCompleted);
            }
            // A one-element array, because the operation takes only cpfCnpj.
            this.InvokeAsync("consultaTarifaCobradaCliente", new object[] {
                        cpfCnpj}, this.consultaTarifaCobradaClienteOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises consultaTarifaCobradaClienteCompleted on the captured context when a handler
        /// exists.
        /// </summary>
        private void OnconsultaTarifaCobradaClienteOperationCompleted(object arg) {
            if ((this.consultaTarifaCobradaClienteCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is handed to the typed args, which is how the handler gets the returned
                // string.
                this.consultaTarifaCobradaClienteCompleted(this, new consultaTarifaCobradaClienteCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Ten address fields go out as separate strings. Number, complement and postal code are
        /// not combined or checked on the client.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void alterarEnderecoCorrespondencia(string cpfCnpj, string sequencia, string endereco, string numero, string bairro, string cidade, string uf, string cep, string nomeUsuario, string complemento) {
            // Blocking call that sends the values in declaration order, with complemento last even
            // though it follows nomeUsuario.
            this.Invoke("alterarEnderecoCorrespondencia", new object[] {
                        cpfCnpj,
                        sequencia,
                        endereco,
                        numero,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        nomeUsuario,
                        complemento});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void alterarEnderecoCorrespondenciaAsync(string cpfCnpj, string sequencia, string endereco, string numero, string bairro, string cidade, string uf, string cep, string nomeUsuario, string complemento) {
            this.alterarEnderecoCorrespondenciaAsync(cpfCnpj, sequencia, endereco, numero, bairro, cidade, uf, cep, nomeUsuario, complemento, null);
        }
        
        /// <summary>
        /// Non-blocking address update, reported through alterarEnderecoCorrespondenciaCompleted.
        /// </summary>
        public void alterarEnderecoCorrespondenciaAsync(string cpfCnpj, string sequencia, string endereco, string numero, string bairro, string cidade, string uf, string cep, string nomeUsuario, string complemento, object userState) {
            // The callback is built on the first async call and reused after that.
            if ((this.alterarEnderecoCorrespondenciaOperationCompleted == null)) {
                this.alterarEnderecoCorrespondenciaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnalterarEnderecoCorrespondenciaOperationCompleted);
            }
            // Must mirror the blocking order exactly, including complemento after nomeUsuario, or
            // the server would read the two values in swapped fields.
            this.InvokeAsync("alterarEnderecoCorrespondencia", new object[] {
                        cpfCnpj,
                        sequencia,
                        endereco,
                        numero,
                        bairro,
                        cidade,
                        uf,
                        cep,
                        nomeUsuario,
                        complemento}, this.alterarEnderecoCorrespondenciaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges completion to alterarEnderecoCorrespondenciaCompleted if a handler is attached.
        /// </summary>
        private void OnalterarEnderecoCorrespondenciaOperationCompleted(object arg) {
            if ((this.alterarEnderecoCorrespondenciaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // The operation returns nothing, so only Error, Cancelled and UserState are
                // forwarded.
                this.alterarEnderecoCorrespondenciaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Four phone fields and the user name are sent for the person identified by cpfCnpj and
        /// sequencia.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void alterarTelefoneEndereco(string cpfCnpj, string sequencia, string telefoneResidencial, string telefoneComercial, string telefoneCelular, string fax, string nomeUsuario) {
            // Blocks until the reply arrives. The returned array is ignored, and faults are
            // thrown.
            this.Invoke("alterarTelefoneEndereco", new object[] {
                        cpfCnpj,
                        sequencia,
                        telefoneResidencial,
                        telefoneComercial,
                        telefoneCelular,
                        fax,
                        nomeUsuario});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void alterarTelefoneEnderecoAsync(string cpfCnpj, string sequencia, string telefoneResidencial, string telefoneComercial, string telefoneCelular, string fax, string nomeUsuario) {
            this.alterarTelefoneEnderecoAsync(cpfCnpj, sequencia, telefoneResidencial, telefoneComercial, telefoneCelular, fax, nomeUsuario, null);
        }
        
        /// <summary>
        /// Non-blocking phone update. Failures appear only in alterarTelefoneEnderecoCompleted's
        /// Error.
        /// </summary>
        public void alterarTelefoneEnderecoAsync(string cpfCnpj, string sequencia, string telefoneResidencial, string telefoneComercial, string telefoneCelular, string fax, string nomeUsuario, object userState) {
            // The completion callback is created once per proxy instance.
            if ((this.alterarTelefoneEnderecoOperationCompleted == null)) {
                this.alterarTelefoneEnderecoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnalterarTelefoneEnderecoOperationCompleted);
            }
            // Seven values in the same order as the blocking alterarTelefoneEndereco.
            this.InvokeAsync("alterarTelefoneEndereco", new object[] {
                        cpfCnpj,
                        sequencia,
                        telefoneResidencial,
                        telefoneComercial,
                        telefoneCelular,
                        fax,
                        nomeUsuario}, this.alterarTelefoneEnderecoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises alterarTelefoneEnderecoCompleted on the captured context, or drops the outcome
        /// when no handler is attached.
        /// </summary>
        private void OnalterarTelefoneEnderecoOperationCompleted(object arg) {
            if ((this.alterarTelefoneEnderecoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only the status fields are forwarded, because the operation returns void.
                this.alterarTelefoneEnderecoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Both email and enderecoEletronico are sent as separate parameters. The client copies
        /// each into its own element without relating them.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void alterarEmailPessoa(string cpfCnpj, string sequencia, string email, string enderecoEletronico, string nomeUsuario) {
            // Blocking call; five values in declaration order.
            this.Invoke("alterarEmailPessoa", new object[] {
                        cpfCnpj,
                        sequencia,
                        email,
                        enderecoEletronico,
                        nomeUsuario});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void alterarEmailPessoaAsync(string cpfCnpj, string sequencia, string email, string enderecoEletronico, string nomeUsuario) {
            this.alterarEmailPessoaAsync(cpfCnpj, sequencia, email, enderecoEletronico, nomeUsuario, null);
        }
        
        /// <summary>
        /// Non-blocking email update, reported through alterarEmailPessoaCompleted.
        /// </summary>
        public void alterarEmailPessoaAsync(string cpfCnpj, string sequencia, string email, string enderecoEletronico, string nomeUsuario, object userState) {
            // Lazily creates and caches this operation's callback.
            if ((this.alterarEmailPessoaOperationCompleted == null)) {
                this.alterarEmailPessoaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnalterarEmailPessoaOperationCompleted);
            }
            // Same five-element order as the blocking alterarEmailPessoa.
            this.InvokeAsync("alterarEmailPessoa", new object[] {
                        cpfCnpj,
                        sequencia,
                        email,
                        enderecoEletronico,
                        nomeUsuario}, this.alterarEmailPessoaOperationCompleted, userState);
        }
        
        /// <summary>
        /// Bridges completion to alterarEmailPessoaCompleted when a handler is attached.
        /// </summary>
        private void OnalterarEmailPessoaOperationCompleted(object arg) {
            if ((this.alterarEmailPessoaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Void operation, so the handler receives only Error, Cancelled and UserState.
                this.alterarEmailPessoaCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Like incluirAlterarCCusto, one operation covers insert and update, and operacao selects
        /// the action on the server. nomeArquivo is passed as a name only; no file content is sent
        /// by this method.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://literal.autbank.com.br", ResponseNamespace="http://literal.autbank.com.br", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void incluirAlterarDocumentoEntregue(
                    string operacao, 
                    string cgcCpf, 
                    string sequencia, 
                    string codDocumento, 
                    string entregue, 
                    string observacoes, 
                    string dataFimValidade, 
                    string dataBase, 
                    string classificacao, 
                    string nomeUsuario, 
                    string nomeArquivo) {
            // Eleven values in declaration order. The call blocks, and faults are thrown as
            // SoapException.
            this.Invoke("incluirAlterarDocumentoEntregue", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codDocumento,
                        entregue,
                        observacoes,
                        dataFimValidade,
                        dataBase,
                        classificacao,
                        nomeUsuario,
                        nomeArquivo});
        }
        
        /// <summary>
        /// Forwards with a null userState.
        /// </summary>
        public void incluirAlterarDocumentoEntregueAsync(string operacao, string cgcCpf, string sequencia, string codDocumento, string entregue, string observacoes, string dataFimValidade, string dataBase, string classificacao, string nomeUsuario, string nomeArquivo) {
            this.incluirAlterarDocumentoEntregueAsync(operacao, cgcCpf, sequencia, codDocumento, entregue, observacoes, dataFimValidade, dataBase, classificacao, nomeUsuario, nomeArquivo, null);
        }
        
        /// <summary>
        /// Non-blocking document insert or update, reported through
        /// incluirAlterarDocumentoEntregueCompleted.
        /// </summary>
        public void incluirAlterarDocumentoEntregueAsync(string operacao, string cgcCpf, string sequencia, string codDocumento, string entregue, string observacoes, string dataFimValidade, string dataBase, string classificacao, string nomeUsuario, string nomeArquivo, object userState) {
            // The callback is created on first use and then reused.
            if ((this.incluirAlterarDocumentoEntregueOperationCompleted == null)) {
                this.incluirAlterarDocumentoEntregueOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarDocumentoEntregueOperationCompleted);
            }
            // The order must match the blocking incluirAlterarDocumentoEntregue, with operacao
            // first and nomeArquivo last.
            this.InvokeAsync("incluirAlterarDocumentoEntregue", new object[] {
                        operacao,
                        cgcCpf,
                        sequencia,
                        codDocumento,
                        entregue,
                        observacoes,
                        dataFimValidade,
                        dataBase,
                        classificacao,
                        nomeUsuario,
                        nomeArquivo}, this.incluirAlterarDocumentoEntregueOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises incluirAlterarDocumentoEntregueCompleted on the captured context. Only the status
        /// fields are forwarded, since no value is returned.
        /// </summary>
        private void OnincluirAlterarDocumentoEntregueOperationCompleted(object arg) {
            if ((this.incluirAlterarDocumentoEntregueCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarDocumentoEntregueCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
