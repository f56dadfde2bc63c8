/*
 * Runs the asynchronous side of a SOAP client. An XxxAsync method creates its SendOrPostCallback
 * once and hands InvokeAsync the operation name, the ordered argument array, that callback and a
 * caller state object. When the call ends, the matching OnXxxOperationCompleted method receives an
 * InvokeCompletedEventArgs and raises the Xxx Completed event. Operations with a return value pass
 * the results array into a typed event-args class, whose Result property first rethrows a failure
 * or rejects a cancelled call and then reads element 0; the other operations pass on only the
 * error, the cancellation flag and the state. The delegates fix each event's handler signature,
 * the attributed TO classes are the shapes XmlSerializer reads and writes in the service's XML
 * namespace, and IsLocalFileSystemWebService only classifies an address string.
 */
namespace EvraTix.wsAuthBank {
    
    // Pieces of the AutBank proxy that its other files refer to and that were missing: the
    // completed-event delegates and event-argument classes of the asynchronous calls, the callback
    // of incluirAlterarClienteProduto, IsLocalFileSystemWebService and the transfer types named by
    // the operations (with the members the program reads). Operations declared without a body get
    // the plain AsyncCompletedEventArgs; listarIndexador's result type is not known (object). The
    // userState overloads of listarRestricaoAsync and incluirAlterarContatoAsync, which their short
    // overloads call, complete their pieces.
    
    public partial class IB_ServicesLTService {
        
        /// <summary>
        /// Completion callback for incluirAlterarClienteProduto. InvokeAsync posts it through the
        /// AsyncOperation it created, so it runs on the SynchronizationContext that was current
        /// when the call started: the UI thread for a WinForms or WPF caller, a thread-pool thread
        /// when there was none. Every attached handler runs on that same thread.
        /// </summary>
        private void OnincluirAlterarClienteProdutoOperationCompleted(object arg) {
            // With no subscriber the completion is dropped without a trace. A failure reported by
            // the service is then never seen, because nothing else here reads invokeArgs.
            if ((this.incluirAlterarClienteProdutoCompleted != null)) {
                // The cast holds because InvokeAsync passes an InvokeCompletedEventArgs to the
                // callback it was given. Wiring this method to any other source would throw
                // InvalidCastException here.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // invokeArgs.Results is not forwarded, because the event uses the plain
                // AsyncCompletedEventArgs. A handler learns only whether the call failed
                // (e.Error), whether it was cancelled, and which userState it belonged to. It has
                // to check e.Error itself, since there is no Result property that would rethrow
                // the error.
                this.incluirAlterarClienteProdutoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Starts listarRestricao without blocking, and the reply arrives through
        /// listarRestricaoCompleted. userState comes back unchanged in the event args, so a caller
        /// with several calls in flight can tell them apart. The protocol base keys outstanding
        /// calls by this object and rejects a second call whose state is still outstanding with
        /// InvalidOperationException. A null state counts as one shared key, so only one call with
        /// a null state can be outstanding at a time.
        /// </summary>
        public void listarRestricaoAsync(string filtro, string valor, object userState) {
            // The callback delegate is built on first use and kept in the field, so later calls
            // reuse the same instance instead of allocating a new one each time.
            if ((this.listarRestricaoOperationCompleted == null)) {
                this.listarRestricaoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistarRestricaoOperationCompleted);
            }
            // InvokeAsync finds the operation by looking up a client method with this name in the
            // type's SOAP metadata, then serializes the array by position. The string must
            // therefore match that method's name, and the elements must follow its parameter
            // order: filtro first, valor second. A misspelled name fails only at run time, when
            // the call is made.
            this.InvokeAsync("listarRestricao", new object[] {
                        filtro,
                        valor}, this.listarRestricaoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Unlike the callback for incluirAlterarClienteProduto, this one passes invokeArgs.Results
        /// on, wrapped in listarRestricaoCompletedEventArgs, so the handler can read a
        /// TOListaRestricao through e.Result.
        /// </summary>
        private void OnlistarRestricaoOperationCompleted(object arg) {
            if ((this.listarRestricaoCompleted != null)) {
                // Same cast as in the other callbacks, and it depends on the same guarantee from
                // InvokeAsync about the argument type.
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Results is handed over even when the call failed or was cancelled. The
                // event-args class guards access to it, so the handler meets the failure when it
                // reads Result, not at this point.
                this.listarRestricaoCompleted(this, new listarRestricaoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes sixteen strings plus userState, in the order the service expects. Because all
        /// sixteen share one type, the compiler cannot catch two swapped arguments at a call site,
        /// for example telefone and fax.
        /// </summary>
        public void incluirAlterarContatoAsync(string operacao, string cgcCpf, string sequencia, string codContato, string nome, string telefone, string ramalTelefone, string fax, string ramalFax, string email, string departamento, string funcao, string observacao, string tipoContato, string cpfContato, string rgContato, object userState) {
            // Lazily creates and caches the callback, the same way listarRestricaoAsync does.
            if ((this.incluirAlterarContatoOperationCompleted == null)) {
                this.incluirAlterarContatoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnincluirAlterarContatoOperationCompleted);
            }
            // The array repeats the parameter list element by element, and SOAP serialization
            // pairs the elements with the operation's parameters by position. Dropping, adding or
            // reordering one element moves every later value into the wrong field of the request.
            this.InvokeAsync("incluirAlterarContato", new object[] {
                        operacao, cgcCpf, sequencia, codContato, nome, telefone, ramalTelefone, fax, ramalFax, email,
                        departamento, funcao, observacao, tipoContato, cpfContato, rgContato}, this.incluirAlterarContatoOperationCompleted, userState);
        }
        
        /// <summary>
        /// Same pattern as the other callbacks without a result: the error, the cancellation flag
        /// and the state reach incluirAlterarContatoCompleted, and nothing else does.
        /// </summary>
        private void OnincluirAlterarContatoOperationCompleted(object arg) {
            if ((this.incluirAlterarContatoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.incluirAlterarContatoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            // Only null and the exact empty string return false here. A blank or relative string
            // such as " " or "ws/servico" goes on to the Uri constructor, which throws
            // UriFormatException.
            if (((url == null) || (url == string.Empty))) {
                // Returning false instead of throwing lets a caller pass an address that has not
                // been set yet without checking it first.
                return false;
            }
            // System.Uri fills in the scheme's default port when the address has none: 80 for
            // http, 443 for https. For a scheme without a default port, Port is -1, which fails
            // the range test below.
            System.Uri wsUri = new System.Uri(url);
            // Both conditions must hold. 1024 is the first port above the well-known range 0 to
            // 1023, so localhost on 80 or 443 gives false while localhost on 8080 gives true.
            return ((wsUri.Port >= 1024) && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0));
        }
    }
    
    /// <summary>
    /// Each delegate fixes the signature of one Completed event: sender is the client instance that
    /// raised it, and e is the event args built in that operation's callback. A handler must match
    /// the delegate's event-args type. Switching an operation between typed and plain arguments
    /// therefore breaks every handler attached to it.
    /// </summary>
    public delegate void incluirClienteCompletedEventHandler(object sender, incluirClienteCompletedEventArgs e);
    public delegate void incluirCliente2CompletedEventHandler(object sender, incluirCliente2CompletedEventArgs e);
    public delegate void incluirCliente3CompletedEventHandler(object sender, incluirCliente3CompletedEventArgs e);
    public delegate void incluirCliente4CompletedEventHandler(object sender, incluirCliente4CompletedEventArgs e);
    public delegate void incluirCliente5CompletedEventHandler(object sender, incluirCliente5CompletedEventArgs e);
    public delegate void incluirProponenteWorkflowCompletedEventHandler(object sender, incluirProponenteWorkflowCompletedEventArgs e);
    public delegate void listarBancoAgenciaCompletedEventHandler(object sender, listarBancoAgenciaCompletedEventArgs e);
    public delegate void listarClienteCompletedEventHandler(object sender, listarClienteCompletedEventArgs e);
    public delegate void listarClientePessoaCompletedEventHandler(object sender, listarClientePessoaCompletedEventArgs e);
    public delegate void listarClientePessoa2CompletedEventHandler(object sender, listarClientePessoa2CompletedEventArgs e);
    public delegate void incluirCliente6CompletedEventHandler(object sender, incluirCliente6CompletedEventArgs e);
    public delegate void getBancoAgenciaCompletedEventHandler(object sender, getBancoAgenciaCompletedEventArgs e);
    public delegate void getVersaoServicesCompletedEventHandler(object sender, getVersaoServicesCompletedEventArgs e);
    /// <summary>
    /// Handlers of this type receive the plain AsyncCompletedEventArgs, so for alterarBancoAgencia
    /// they can only see whether the call failed or was cancelled, plus its userState.
    /// </summary>
    public delegate void alterarBancoAgenciaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void alterarGerenteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirBancoAgenciaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirGerenteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarBancoCompletedEventHandler(object sender, listarBancoCompletedEventArgs e);
    public delegate void listarGerenteCompletedEventHandler(object sender, listarGerenteCompletedEventArgs e);
    public delegate void incluirAlterarCCustoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void mudarGerenteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirContaExternaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void alterarContaExternaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void getContaExternaCompletedEventHandler(object sender, getContaExternaCompletedEventArgs e);
    public delegate void listarContaExternaCompletedEventHandler(object sender, listarContaExternaCompletedEventArgs e);
    public delegate void consultaTarifaCobradaClienteCompletedEventHandler(object sender, consultaTarifaCobradaClienteCompletedEventArgs e);
    public delegate void alterarEnderecoCorrespondenciaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void alterarTelefoneEnderecoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void alterarEmailPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarDocumentoEntregueCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarDocumentoEntregue2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void alterarContingenciaCIPCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// listarEstado's handler receives the plain AsyncCompletedEventArgs, which has no Result or
    /// Results member. A handler attached to it cannot read a returned list from e, and the same
    /// holds for every other list operation declared with this argument type.
    /// </summary>
    public delegate void listarEstadoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarMunicipioPorUfCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarCategoriaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarAtividadeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarColigadaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarCCustoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarPaisCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarProfissaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarFuncaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarNaturezaOcupacaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarCategoriaRespCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarSetorCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoInstituicaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarClassificacaoFirmaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoIdentificacaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarAtoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarAgenciaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoDocumentoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// listarIndexador's handler receives its value typed as object. The handler must cast e.Result
    /// to the type it expects, and a wrong cast fails at run time inside the handler, not when the
    /// event args are built.
    /// </summary>
    public delegate void listarIndexadorCompletedEventHandler(object sender, listarIndexadorCompletedEventArgs e);
    public delegate void listarParticipacaoCompletedEventHandler(object sender, listarParticipacaoCompletedEventArgs e);
    public delegate void incluirAlterarParticipacaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarDocumentoCompletedEventHandler(object sender, listarDocumentoCompletedEventArgs e);
    public delegate void incluirAlterarDocumentoCompletedEventHandler(object sender, incluirAlterarDocumentoCompletedEventArgs e);
    public delegate void listarRepresentanteCompletedEventHandler(object sender, listarRepresentanteCompletedEventArgs e);
    public delegate void incluirAlterarRepresentanteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarDocumentoResponsavelAtoCompletedEventHandler(object sender, listarDocumentoResponsavelAtoCompletedEventArgs e);
    public delegate void incluirAlterarDocumentoResponsavelAtoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarComposPoderesCompletedEventHandler(object sender, listarComposPoderesCompletedEventArgs e);
    public delegate void incluirAlterarComposPoderesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarDominioCompletedEventHandler(object sender, listarDominioCompletedEventArgs e);
    public delegate void listarRestricaoPessoaCompletedEventHandler(object sender, listarRestricaoPessoaCompletedEventArgs e);
    /// <summary>
    /// Handler type for the event that OnlistarRestricaoOperationCompleted raises. It receives
    /// listarRestricaoCompletedEventArgs, the only typed completion created in this partial class.
    /// </summary>
    public delegate void listarRestricaoCompletedEventHandler(object sender, listarRestricaoCompletedEventArgs e);
    public delegate void incluirAlterarRestricaoPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarRiscoPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoRiscoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarNivelRiscoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarRiscoPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarPontoAtendimentoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarIncorporacaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarIndiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarIncorporacaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void getDocumentoEntregueCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarMunicipioCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarOrigemNegocioCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoDocumentoEntregueCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarCapitalSocialCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarNaturezaEmpresaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirCliente7CompletedEventHandler(object sender, incluirCliente7CompletedEventArgs e);
    public delegate void listarPerfilPessoaCompletedEventHandler(object sender, listarPerfilPessoaCompletedEventArgs e);
    public delegate void incluirAlterarPerfilPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarDadoProfissionalCompletedEventHandler(object sender, listarDadoProfissionalCompletedEventArgs e);
    public delegate void incluirAlterarDadoProfissionalCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarContatoCompletedEventHandler(object sender, listarContatoCompletedEventArgs e);
    /// <summary>
    /// Handler type for the event that OnincluirAlterarContatoOperationCompleted raises with plain
    /// args.
    /// </summary>
    public delegate void incluirAlterarContatoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoPropositoClienteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarTipoPropositoClienteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarResidenciaFiscalCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarResidenciaFiscalCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarPatrimonioPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarPatrimonioPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarPatrimonioPessoaOrigemCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarPatrimonioPessoaOrigemCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoPerfilCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoPropositoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarFaixaPatrimonioCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarOrigemPatrimonioCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarClassificacaoGerencialCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarClassificacaoAdministrativaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarPrincipalClienteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarPrincipalClienteCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarCidadaniaCompletedEventHandler(object sender, listarCidadaniaCompletedEventArgs e);
    public delegate void incluirAlterarCidadaniaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarReferenciaCompletedEventHandler(object sender, listarReferenciaCompletedEventArgs e);
    public delegate void incluirAlterarReferenciaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarRendaPessoaCompletedEventHandler(object sender, listarRendaPessoaCompletedEventArgs e);
    public delegate void incluirAlterarRendaPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoRendaCompletedEventHandler(object sender, listarTipoRendaCompletedEventArgs e);
    public delegate void listarFaixaRendaCompletedEventHandler(object sender, listarFaixaRendaCompletedEventArgs e);
    public delegate void incluirAlterarContato2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarPropriedadeCompletedEventHandler(object sender, listarPropriedadeCompletedEventArgs e);
    public delegate void incluirAlterarParticipacao2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarTipoAdministradorParticipacaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoAdministradorParticipacaoCompletedEventHandler(object sender, listarTipoAdministradorParticipacaoCompletedEventArgs e);
    public delegate void listarTipoAdministradorCompletedEventHandler(object sender, listarTipoAdministradorCompletedEventArgs e);
    public delegate void listarPessoaPorTelefoneOuEmailCompletedEventHandler(object sender, listarPessoaPorTelefoneOuEmailCompletedEventArgs e);
    public delegate void consultaDiaUtilCompletedEventHandler(object sender, consultaDiaUtilCompletedEventArgs e);
    public delegate void listarTipoLogradouroCompletedEventHandler(object sender, listarTipoLogradouroCompletedEventArgs e);
    public delegate void listarLocalidadeCompletedEventHandler(object sender, listarLocalidadeCompletedEventArgs e);
    public delegate void listarLogradouroPorCepCompletedEventHandler(object sender, listarLogradouroPorCepCompletedEventArgs e);
    public delegate void listarLogradouroPorFiltroCompletedEventHandler(object sender, listarLogradouroPorFiltroCompletedEventArgs e);
    public delegate void listarQuestionarioSuitabilityCompletedEventHandler(object sender, listarQuestionarioSuitabilityCompletedEventArgs e);
    public delegate void listarPerfilPessoaSuitabilityCompletedEventHandler(object sender, listarPerfilPessoaSuitabilityCompletedEventArgs e);
    public delegate void calcularPerfilSuitabilityCompletedEventHandler(object sender, calcularPerfilSuitabilityCompletedEventArgs e);
    public delegate void listarTipoPerfilSuitabilityCompletedEventHandler(object sender, listarTipoPerfilSuitabilityCompletedEventArgs e);
    public delegate void incluirQuestionarioSuitabilityCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarBemCompletedEventHandler(object sender, listarBemCompletedEventArgs e);
    public delegate void incluirAlterarBemCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarClienteProdutoCompletedEventHandler(object sender, listarClienteProdutoCompletedEventArgs e);
    /// <summary>
    /// Handler type for incluirAlterarClienteProdutoCompleted, matching the plain args that
    /// OnincluirAlterarClienteProdutoOperationCompleted builds.
    /// </summary>
    public delegate void incluirAlterarClienteProdutoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarClienteTarifaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarClienteTarifaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarProdutoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTarifaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarStatusFatcaCRSCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarDominioDocumentoEntregueCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarFormaConstituicaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarFeriadoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarPracaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarIndiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarMunicipio2CompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarIdentificacaoPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarIdentificacaoPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarTipoRestricaoDadoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarRestricaoDadoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarRestricaoDadoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarGrauInstrucaoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarGrupoRiscoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarGrupoRiscoPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarSetorCnaeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarGrupoRiscoPessoaCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void listarFaturamentoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    public delegate void incluirAlterarFaturamentoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    /// <summary>
    /// Every delegate here takes an object sender and an args type that is or derives from
    /// AsyncCompletedEventArgs. Through parameter contravariance, one method with the signature
    /// (object, AsyncCompletedEventArgs) can therefore be attached to any of these events, typed or
    /// plain, for example to log failures and cancellations in one place.
    /// </summary>
    public delegate void incluirAlterarGrupoRiscoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    public partial class incluirClienteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the object array from InvokeCompletedEventArgs.Results as it was received. Only
        /// element 0, the operation's return value, is ever read.
        /// </summary>
        private object[] results;
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create these args.
        /// Handlers in other assemblies receive instances but cannot construct one themselves, for
        /// example to fake a completion.
        /// </summary>
        internal incluirClienteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// RaiseExceptionIfNecessary runs before the array is touched. On a failed call it throws
        /// TargetInvocationException with the service error as InnerException, and on a cancelled
        /// call it throws InvalidOperationException. Only a successful call reaches results[0],
        /// where a null gives a null string and any non-string value throws InvalidCastException.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class incluirCliente2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirCliente2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// incluirCliente and its numbered variants all return a string through Result. The string
        /// is passed on exactly as sent, with no parsing here, so interpreting it is up to the
        /// caller.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class incluirCliente3CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirCliente3CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class incluirCliente4CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirCliente4CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class incluirCliente5CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirCliente5CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class incluirProponenteWorkflowCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirProponenteWorkflowCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class listarBancoAgenciaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarBancoAgenciaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same layout as the string-result classes, except that element 0 is cast to
        /// TOListaBancoAgencia. The cast succeeds only if that element is a TOListaBancoAgencia or
        /// a subclass, or null.
        /// </summary>
        public TOListaBancoAgencia Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaBancoAgencia)(this.results[0])); } }
    }
    
    public partial class listarClienteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarClienteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaClienteIntegracaoFAT Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaClienteIntegracaoFAT)(this.results[0])); } }
    }
    
    public partial class listarClientePessoaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarClientePessoaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// listarCliente, listarClientePessoa and listarClientePessoa2 share
        /// TOListaClienteIntegracaoFAT as their result type, so one routine can process the Result
        /// of any of the three.
        /// </summary>
        public TOListaClienteIntegracaoFAT Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaClienteIntegracaoFAT)(this.results[0])); } }
    }
    
    public partial class listarClientePessoa2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarClientePessoa2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaClienteIntegracaoFAT Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaClienteIntegracaoFAT)(this.results[0])); } }
    }
    
    public partial class incluirCliente6CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirCliente6CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class getBancoAgenciaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal getBancoAgenciaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOBancoAgencia Result { get { this.RaiseExceptionIfNecessary(); return ((TOBancoAgencia)(this.results[0])); } }
    }
    
    public partial class getVersaoServicesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal getVersaoServicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// The version comes back as a plain string; nothing here parses or compares it.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class listarBancoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarBancoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaBanco Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaBanco)(this.results[0])); } }
    }
    
    public partial class listarGerenteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarGerenteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaGerente Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaGerente)(this.results[0])); } }
    }
    
    public partial class getContaExternaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal getContaExternaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOContaExterna Result { get { this.RaiseExceptionIfNecessary(); return ((TOContaExterna)(this.results[0])); } }
    }
    
    public partial class listarContaExternaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarContaExternaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaContaExterna Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaContaExterna)(this.results[0])); } }
    }
    
    public partial class consultaTarifaCobradaClienteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal consultaTarifaCobradaClienteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class listarRestricaoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarRestricaoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Element 0 here is the TOListaRestricao that OnlistarRestricaoOperationCompleted passes
        /// in. Reading Result after a failed call throws before this cast is reached.
        /// </summary>
        public TOListaRestricao Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaRestricao)(this.results[0])); } }
    }
    
    public partial class listarIndexadorCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarIndexadorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Result is typed object, so the cast checks nothing. A handler gets whatever instance
        /// element 0 holds, or null, and must test its type itself.
        /// </summary>
        public object Result { get { this.RaiseExceptionIfNecessary(); return ((object)(this.results[0])); } }
    }
    
    public partial class listarParticipacaoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarParticipacaoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaParticipacao Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaParticipacao)(this.results[0])); } }
    }
    
    public partial class listarDocumentoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarDocumentoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaDocumento Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaDocumento)(this.results[0])); } }
    }
    
    public partial class incluirAlterarDocumentoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirAlterarDocumentoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class listarRepresentanteCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarRepresentanteCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaRepresentante Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaRepresentante)(this.results[0])); } }
    }
    
    public partial class listarDocumentoResponsavelAtoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarDocumentoResponsavelAtoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaDocumentoResponsavelAto Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaDocumentoResponsavelAto)(this.results[0])); } }
    }
    
    public partial class listarComposPoderesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarComposPoderesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaComposPoderes Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaComposPoderes)(this.results[0])); } }
    }
    
    public partial class listarDominioCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarDominioCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaDominio Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaDominio)(this.results[0])); } }
    }
    
    public partial class listarRestricaoPessoaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarRestricaoPessoaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaRestricaoPessoa Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaRestricaoPessoa)(this.results[0])); } }
    }
    
    public partial class incluirCliente7CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal incluirCliente7CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class listarPerfilPessoaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarPerfilPessoaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaPerfilPessoa Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaPerfilPessoa)(this.results[0])); } }
    }
    
    public partial class listarDadoProfissionalCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarDadoProfissionalCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaDadoProfissional Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaDadoProfissional)(this.results[0])); } }
    }
    
    public partial class listarContatoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarContatoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaContato Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaContato)(this.results[0])); } }
    }
    
    public partial class listarCidadaniaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarCidadaniaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaCidadania Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaCidadania)(this.results[0])); } }
    }
    
    public partial class listarReferenciaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarReferenciaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaReferencia Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaReferencia)(this.results[0])); } }
    }
    
    public partial class listarRendaPessoaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarRendaPessoaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaRendaPessoa Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaRendaPessoa)(this.results[0])); } }
    }
    
    public partial class listarTipoRendaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarTipoRendaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaTipoRenda Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaTipoRenda)(this.results[0])); } }
    }
    
    public partial class listarFaixaRendaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarFaixaRendaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// listarFaixaRenda and listarTipoAdministrador both yield TOListaDominioCadastro, so code
        /// that reads either result can share one routine.
        /// </summary>
        public TOListaDominioCadastro Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaDominioCadastro)(this.results[0])); } }
    }
    
    public partial class listarPropriedadeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarPropriedadeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOPropriedadeFAT Result { get { this.RaiseExceptionIfNecessary(); return ((TOPropriedadeFAT)(this.results[0])); } }
    }
    
    public partial class listarTipoAdministradorParticipacaoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarTipoAdministradorParticipacaoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaTipoAdministradorParticipacao Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaTipoAdministradorParticipacao)(this.results[0])); } }
    }
    
    public partial class listarTipoAdministradorCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarTipoAdministradorCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Same result type as listarFaixaRenda, cast the same way.
        /// </summary>
        public TOListaDominioCadastro Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaDominioCadastro)(this.results[0])); } }
    }
    
    public partial class listarPessoaPorTelefoneOuEmailCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarPessoaPorTelefoneOuEmailCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// listarPessoaPorTelefoneOuEmail and listarTipoLogradouro both return TOListaRetorno. The
        /// type alone does not show which operation produced a value, so a handler shared between
        /// the two needs userState, or the event it came through, to tell them apart.
        /// </summary>
        public TOListaRetorno Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaRetorno)(this.results[0])); } }
    }
    
    public partial class consultaDiaUtilCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal consultaDiaUtilCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// consultaDiaUtil returns its answer as a string, not as a bool or a date. Any conversion
        /// happens in the caller.
        /// </summary>
        public string Result { get { this.RaiseExceptionIfNecessary(); return ((string)(this.results[0])); } }
    }
    
    public partial class listarTipoLogradouroCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarTipoLogradouroCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaRetorno Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaRetorno)(this.results[0])); } }
    }
    
    public partial class listarLocalidadeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarLocalidadeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaLocalidade Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaLocalidade)(this.results[0])); } }
    }
    
    public partial class listarLogradouroPorCepCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarLogradouroPorCepCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// listarLogradouroPorCep and listarLogradouroPorFiltro both return TOListaLogradouro, so a
        /// lookup by postal code and a lookup by filter can feed the same code.
        /// </summary>
        public TOListaLogradouro Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaLogradouro)(this.results[0])); } }
    }
    
    public partial class listarLogradouroPorFiltroCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarLogradouroPorFiltroCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaLogradouro Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaLogradouro)(this.results[0])); } }
    }
    
    public partial class listarQuestionarioSuitabilityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarQuestionarioSuitabilityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaQuestionarioSuitability Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaQuestionarioSuitability)(this.results[0])); } }
    }
    
    public partial class listarPerfilPessoaSuitabilityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarPerfilPessoaSuitabilityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// listarPerfilPessoaSuitability yields a single TOPessoaSuitability rather than one of the
        /// TOLista types.
        /// </summary>
        public TOPessoaSuitability Result { get { this.RaiseExceptionIfNecessary(); return ((TOPessoaSuitability)(this.results[0])); } }
    }
    
    public partial class calcularPerfilSuitabilityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal calcularPerfilSuitabilityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// calcularPerfilSuitability returns one TOPerfilSuitability, while
        /// listarTipoPerfilSuitability returns the list form, TOListaPerfilSuitability.
        /// </summary>
        public TOPerfilSuitability Result { get { this.RaiseExceptionIfNecessary(); return ((TOPerfilSuitability)(this.results[0])); } }
    }
    
    public partial class listarTipoPerfilSuitabilityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarTipoPerfilSuitabilityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaPerfilSuitability Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaPerfilSuitability)(this.results[0])); } }
    }
    
    public partial class listarBemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarBemCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        public TOListaBem Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaBem)(this.results[0])); } }
    }
    
    public partial class listarClienteProdutoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal listarClienteProdutoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { this.results = results; }
        /// <summary>
        /// Last typed args class. Like the others, it keeps the whole results array but exposes
        /// only element 0 through Result.
        /// </summary>
        public TOListaClienteProduto Result { get { this.RaiseExceptionIfNecessary(); return ((TOListaClienteProduto)(this.results[0])); } }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOBancoAgencia {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOContaExterna {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOIdentificacaoPessoaFAT {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaBanco {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaBancoAgencia {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaBem {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaCidadania {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaClienteProduto {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaContaExterna {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaContato {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaDadoProfissional {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaDocumento {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaDominioCadastro {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaGerente {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaLocalidade {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaLogradouro {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaParticipacao {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaPerfilPessoa {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaPerfilSuitability {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaQuestionarioSuitability {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaReferencia {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaRepresentante {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaRetorno {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaTipoAdministradorParticipacao {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TONomeCompletoFAT {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOPerfilSuitability {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOPessoaFAT {
        /// <summary>
        /// Every member is a string, so dates, codes and flags travel as text and are neither
        /// parsed nor checked here; callers must supply them in the form the service expects. Under
        /// the default XmlSerializer rules, each public property maps to an element of the same
        /// name, and a property left null is omitted from the output. The TO classes without
        /// properties keep none of a response's child elements, because XmlSerializer skips unknown
        /// elements while reading.
        /// </summary>
        public string codPais { get; set; }
        /// <summary>
        /// dataNascimento is a string rather than a DateTime, so no conversion happens on either
        /// side and any text, valid date or not, is sent as it stands.
        /// </summary>
        public string dataNascimento { get; set; }
        /// <summary>
        /// domiciliadoExterior is a string, not a bool, so whatever value the caller puts here is
        /// sent unchanged.
        /// </summary>
        public string domiciliadoExterior { get; set; }
        /// <summary>
        /// email has no format check here; an empty string is sent as an empty element, while null
        /// omits the element entirely.
        /// </summary>
        public string email { get; set; }
        public string estCivil { get; set; }
        public string mae { get; set; }
        public string nomeFantasia { get; set; }
        public string nomeProfissao { get; set; }
        public string pai { get; set; }
        /// <summary>
        /// sexo is free text with no enumeration behind it. The set of accepted values is decided
        /// by the service, not by this type.
        /// </summary>
        public string sexo { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOPessoaSuitability {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOPontoAtendimento {
    }
    
}
