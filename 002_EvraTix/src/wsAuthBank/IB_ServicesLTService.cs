namespace EvraTix.wsAuthBank {
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3062.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IB_ServicesLTSoapBinding", Namespace="http://literal.autbank.com.br")]
    public partial class IB_ServicesLTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback incluirClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirCliente2OperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirCliente3OperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirCliente4OperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirCliente5OperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirProponenteWorkflowOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarBancoAgenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClientePessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClientePessoa2OperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirCliente6OperationCompleted;
        
        private System.Threading.SendOrPostCallback getBancoAgenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback getVersaoServicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback alterarBancoAgenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback alterarGerenteOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirBancoAgenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirGerenteOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarBancoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarGerenteOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarCCustoOperationCompleted;
        
        private System.Threading.SendOrPostCallback mudarGerenteOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirContaExternaOperationCompleted;
        
        private System.Threading.SendOrPostCallback alterarContaExternaOperationCompleted;
        
        private System.Threading.SendOrPostCallback getContaExternaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarContaExternaOperationCompleted;
        
        private System.Threading.SendOrPostCallback consultaTarifaCobradaClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback alterarEnderecoCorrespondenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback alterarTelefoneEnderecoOperationCompleted;
        
        private System.Threading.SendOrPostCallback alterarEmailPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarDocumentoEntregueOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarDocumentoEntregue2OperationCompleted;
        
        private System.Threading.SendOrPostCallback alterarContingenciaCIPOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarEstadoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarMunicipioPorUfOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarCategoriaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarAtividadeOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarColigadaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarCCustoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPaisOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarProfissaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarFuncaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarNaturezaOcupacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarCategoriaRespOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarSetorOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoInstituicaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClassificacaoFirmaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoIdentificacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarAtoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarAgenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoDocumentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarIndexadorOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarParticipacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarParticipacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarDocumentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarDocumentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarRepresentanteOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarRepresentanteOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarDocumentoResponsavelAtoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarDocumentoResponsavelAtoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarComposPoderesOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarComposPoderesOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarDominioOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarRestricaoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarRestricaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarRestricaoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarRiscoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoRiscoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarNivelRiscoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarRiscoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPontoAtendimentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarIncorporacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarIndiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarIncorporacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDocumentoEntregueOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarMunicipioOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarOrigemNegocioOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoDocumentoEntregueOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarCapitalSocialOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarNaturezaEmpresaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirCliente7OperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPerfilPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarPerfilPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarDadoProfissionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarDadoProfissionalOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarContatoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarContatoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoPropositoClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarTipoPropositoClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarResidenciaFiscalOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarResidenciaFiscalOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPatrimonioPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarPatrimonioPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPatrimonioPessoaOrigemOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarPatrimonioPessoaOrigemOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoPerfilOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoPropositoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarFaixaPatrimonioOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarOrigemPatrimonioOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClassificacaoGerencialOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClassificacaoAdministrativaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPrincipalClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarPrincipalClienteOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarCidadaniaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarCidadaniaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarReferenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarReferenciaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarRendaPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarRendaPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoRendaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarFaixaRendaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarContato2OperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPropriedadeOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarParticipacao2OperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarTipoAdministradorParticipacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoAdministradorParticipacaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoAdministradorOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPessoaPorTelefoneOuEmailOperationCompleted;
        
        private System.Threading.SendOrPostCallback consultaDiaUtilOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoLogradouroOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarLocalidadeOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarLogradouroPorCepOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarLogradouroPorFiltroOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarQuestionarioSuitabilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPerfilPessoaSuitabilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback calcularPerfilSuitabilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoPerfilSuitabilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirQuestionarioSuitabilityOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarBemOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarBemOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClienteProdutoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarClienteProdutoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarClienteTarifaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarClienteTarifaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarProdutoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTarifaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarStatusFatcaCRSOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarDominioDocumentoEntregueOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarFormaConstituicaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarFeriadoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarPracaOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarIndiceOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarMunicipio2OperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarIdentificacaoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarIdentificacaoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarTipoRestricaoDadoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarRestricaoDadoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarRestricaoDadoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarGrauInstrucaoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarGrupoRiscoOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarGrupoRiscoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarSetorCnaeOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarGrupoRiscoPessoaOperationCompleted;
        
        private System.Threading.SendOrPostCallback listarFaturamentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarFaturamentoOperationCompleted;
        
        private System.Threading.SendOrPostCallback incluirAlterarGrupoRiscoOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public IB_ServicesLTService() {
            this.Url = EvraTix.Properties.Settings.Default.CA_Negocio_wsAuthBank_IB_ServicesLTService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if (((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && ((this.useDefaultCredentialsSetExplicitly == false) 
                            && (this.IsLocalFileSystemWebService(value) == false)))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event incluirClienteCompletedEventHandler incluirClienteCompleted;
        
        /// <remarks/>
        public event incluirCliente2CompletedEventHandler incluirCliente2Completed;
        
        /// <remarks/>
        public event incluirCliente3CompletedEventHandler incluirCliente3Completed;
        
        /// <remarks/>
        public event incluirCliente4CompletedEventHandler incluirCliente4Completed;
        
        /// <remarks/>
        public event incluirCliente5CompletedEventHandler incluirCliente5Completed;
        
        /// <remarks/>
        public event incluirProponenteWorkflowCompletedEventHandler incluirProponenteWorkflowCompleted;
        
        /// <remarks/>
        public event listarBancoAgenciaCompletedEventHandler listarBancoAgenciaCompleted;
        
        /// <remarks/>
        public event listarClienteCompletedEventHandler listarClienteCompleted;
        
        /// <remarks/>
        public event listarClientePessoaCompletedEventHandler listarClientePessoaCompleted;
        
        /// <remarks/>
        public event listarClientePessoa2CompletedEventHandler listarClientePessoa2Completed;
        
        /// <remarks/>
        public event incluirCliente6CompletedEventHandler incluirCliente6Completed;
        
        /// <remarks/>
        public event getBancoAgenciaCompletedEventHandler getBancoAgenciaCompleted;
        
        /// <remarks/>
        public event getVersaoServicesCompletedEventHandler getVersaoServicesCompleted;
        
        /// <remarks/>
        public event alterarBancoAgenciaCompletedEventHandler alterarBancoAgenciaCompleted;
        
        /// <remarks/>
        public event alterarGerenteCompletedEventHandler alterarGerenteCompleted;
        
        /// <remarks/>
        public event incluirBancoAgenciaCompletedEventHandler incluirBancoAgenciaCompleted;
        
        /// <remarks/>
        public event incluirGerenteCompletedEventHandler incluirGerenteCompleted;
        
        /// <remarks/>
        public event listarBancoCompletedEventHandler listarBancoCompleted;
        
        /// <remarks/>
        public event listarGerenteCompletedEventHandler listarGerenteCompleted;
        
        /// <remarks/>
        public event incluirAlterarCCustoCompletedEventHandler incluirAlterarCCustoCompleted;
        
        /// <remarks/>
        public event mudarGerenteCompletedEventHandler mudarGerenteCompleted;
        
        /// <remarks/>
        public event incluirContaExternaCompletedEventHandler incluirContaExternaCompleted;
        
        /// <remarks/>
        public event alterarContaExternaCompletedEventHandler alterarContaExternaCompleted;
        
        /// <remarks/>
        public event getContaExternaCompletedEventHandler getContaExternaCompleted;
        
        /// <remarks/>
        public event listarContaExternaCompletedEventHandler listarContaExternaCompleted;
        
        /// <remarks/>
        public event consultaTarifaCobradaClienteCompletedEventHandler consultaTarifaCobradaClienteCompleted;
        
        /// <remarks/>
        public event alterarEnderecoCorrespondenciaCompletedEventHandler alterarEnderecoCorrespondenciaCompleted;
        
        /// <remarks/>
        public event alterarTelefoneEnderecoCompletedEventHandler alterarTelefoneEnderecoCompleted;
        
        /// <remarks/>
        public event alterarEmailPessoaCompletedEventHandler alterarEmailPessoaCompleted;
        
        /// <remarks/>
        public event incluirAlterarDocumentoEntregueCompletedEventHandler incluirAlterarDocumentoEntregueCompleted;
        
        /// <remarks/>
        public event incluirAlterarDocumentoEntregue2CompletedEventHandler incluirAlterarDocumentoEntregue2Completed;
        
        /// <remarks/>
        public event alterarContingenciaCIPCompletedEventHandler alterarContingenciaCIPCompleted;
        
        /// <remarks/>
        public event listarEstadoCompletedEventHandler listarEstadoCompleted;
        
        /// <remarks/>
        public event listarMunicipioPorUfCompletedEventHandler listarMunicipioPorUfCompleted;
        
        /// <remarks/>
        public event listarCategoriaCompletedEventHandler listarCategoriaCompleted;
        
        /// <remarks/>
        public event listarAtividadeCompletedEventHandler listarAtividadeCompleted;
        
        /// <remarks/>
        public event listarColigadaCompletedEventHandler listarColigadaCompleted;
        
        /// <remarks/>
        public event listarCCustoCompletedEventHandler listarCCustoCompleted;
        
        /// <remarks/>
        public event listarPaisCompletedEventHandler listarPaisCompleted;
        
        /// <remarks/>
        public event listarProfissaoCompletedEventHandler listarProfissaoCompleted;
        
        /// <remarks/>
        public event listarFuncaoCompletedEventHandler listarFuncaoCompleted;
        
        /// <remarks/>
        public event listarNaturezaOcupacaoCompletedEventHandler listarNaturezaOcupacaoCompleted;
        
        /// <remarks/>
        public event listarCategoriaRespCompletedEventHandler listarCategoriaRespCompleted;
        
        /// <remarks/>
        public event listarSetorCompletedEventHandler listarSetorCompleted;
        
        /// <remarks/>
        public event listarTipoInstituicaoCompletedEventHandler listarTipoInstituicaoCompleted;
        
        /// <remarks/>
        public event listarClassificacaoFirmaCompletedEventHandler listarClassificacaoFirmaCompleted;
        
        /// <remarks/>
        public event listarTipoIdentificacaoCompletedEventHandler listarTipoIdentificacaoCompleted;
        
        /// <remarks/>
        public event listarAtoCompletedEventHandler listarAtoCompleted;
        
        /// <remarks/>
        public event listarAgenciaCompletedEventHandler listarAgenciaCompleted;
        
        /// <remarks/>
        public event listarTipoDocumentoCompletedEventHandler listarTipoDocumentoCompleted;
        
        /// <remarks/>
        public event listarIndexadorCompletedEventHandler listarIndexadorCompleted;
        
        /// <remarks/>
        public event listarParticipacaoCompletedEventHandler listarParticipacaoCompleted;
        
        /// <remarks/>
        public event incluirAlterarParticipacaoCompletedEventHandler incluirAlterarParticipacaoCompleted;
        
        /// <remarks/>
        public event listarDocumentoCompletedEventHandler listarDocumentoCompleted;
        
        /// <remarks/>
        public event incluirAlterarDocumentoCompletedEventHandler incluirAlterarDocumentoCompleted;
        
        /// <remarks/>
        public event listarRepresentanteCompletedEventHandler listarRepresentanteCompleted;
        
        /// <remarks/>
        public event incluirAlterarRepresentanteCompletedEventHandler incluirAlterarRepresentanteCompleted;
        
        /// <remarks/>
        public event listarDocumentoResponsavelAtoCompletedEventHandler listarDocumentoResponsavelAtoCompleted;
        
        /// <remarks/>
        public event incluirAlterarDocumentoResponsavelAtoCompletedEventHandler incluirAlterarDocumentoResponsavelAtoCompleted;
        
        /// <remarks/>
        public event listarComposPoderesCompletedEventHandler listarComposPoderesCompleted;
        
        /// <remarks/>
        public event incluirAlterarComposPoderesCompletedEventHandler incluirAlterarComposPoderesCompleted;
        
        /// <remarks/>
        public event listarDominioCompletedEventHandler listarDominioCompleted;
        
        /// <remarks/>
        public event listarRestricaoPessoaCompletedEventHandler listarRestricaoPessoaCompleted;
        
        /// <remarks/>
        public event listarRestricaoCompletedEventHandler listarRestricaoCompleted;
        
        /// <remarks/>
        public event incluirAlterarRestricaoPessoaCompletedEventHandler incluirAlterarRestricaoPessoaCompleted;
        
        /// <remarks/>
        public event listarRiscoPessoaCompletedEventHandler listarRiscoPessoaCompleted;
        
        /// <remarks/>
        public event listarTipoRiscoCompletedEventHandler listarTipoRiscoCompleted;
        
        /// <remarks/>
        public event listarNivelRiscoCompletedEventHandler listarNivelRiscoCompleted;
        
        /// <remarks/>
        public event incluirAlterarRiscoPessoaCompletedEventHandler incluirAlterarRiscoPessoaCompleted;
        
        /// <remarks/>
        public event listarPontoAtendimentoCompletedEventHandler listarPontoAtendimentoCompleted;
        
        /// <remarks/>
        public event listarIncorporacaoCompletedEventHandler listarIncorporacaoCompleted;
        
        /// <remarks/>
        public event listarIndiceCompletedEventHandler listarIndiceCompleted;
        
        /// <remarks/>
        public event incluirAlterarIncorporacaoCompletedEventHandler incluirAlterarIncorporacaoCompleted;
        
        /// <remarks/>
        public event getDocumentoEntregueCompletedEventHandler getDocumentoEntregueCompleted;
        
        /// <remarks/>
        public event listarMunicipioCompletedEventHandler listarMunicipioCompleted;
        
        /// <remarks/>
        public event listarOrigemNegocioCompletedEventHandler listarOrigemNegocioCompleted;
        
        /// <remarks/>
        public event listarTipoDocumentoEntregueCompletedEventHandler listarTipoDocumentoEntregueCompleted;
        
        /// <remarks/>
        public event listarCapitalSocialCompletedEventHandler listarCapitalSocialCompleted;
        
        /// <remarks/>
        public event listarNaturezaEmpresaCompletedEventHandler listarNaturezaEmpresaCompleted;
        
        /// <remarks/>
        public event incluirCliente7CompletedEventHandler incluirCliente7Completed;
        
        /// <remarks/>
        public event listarPerfilPessoaCompletedEventHandler listarPerfilPessoaCompleted;
        
        /// <remarks/>
        public event incluirAlterarPerfilPessoaCompletedEventHandler incluirAlterarPerfilPessoaCompleted;
        
        /// <remarks/>
        public event listarDadoProfissionalCompletedEventHandler listarDadoProfissionalCompleted;
        
        /// <remarks/>
        public event incluirAlterarDadoProfissionalCompletedEventHandler incluirAlterarDadoProfissionalCompleted;
        
        /// <remarks/>
        public event listarContatoCompletedEventHandler listarContatoCompleted;
        
        /// <remarks/>
        public event incluirAlterarContatoCompletedEventHandler incluirAlterarContatoCompleted;
        
        /// <remarks/>
        public event listarTipoPropositoClienteCompletedEventHandler listarTipoPropositoClienteCompleted;
        
        /// <remarks/>
        public event incluirAlterarTipoPropositoClienteCompletedEventHandler incluirAlterarTipoPropositoClienteCompleted;
        
        /// <remarks/>
        public event listarResidenciaFiscalCompletedEventHandler listarResidenciaFiscalCompleted;
        
        /// <remarks/>
        public event incluirAlterarResidenciaFiscalCompletedEventHandler incluirAlterarResidenciaFiscalCompleted;
        
        /// <remarks/>
        public event listarPatrimonioPessoaCompletedEventHandler listarPatrimonioPessoaCompleted;
        
        /// <remarks/>
        public event incluirAlterarPatrimonioPessoaCompletedEventHandler incluirAlterarPatrimonioPessoaCompleted;
        
        /// <remarks/>
        public event listarPatrimonioPessoaOrigemCompletedEventHandler listarPatrimonioPessoaOrigemCompleted;
        
        /// <remarks/>
        public event incluirAlterarPatrimonioPessoaOrigemCompletedEventHandler incluirAlterarPatrimonioPessoaOrigemCompleted;
        
        /// <remarks/>
        public event listarTipoPerfilCompletedEventHandler listarTipoPerfilCompleted;
        
        /// <remarks/>
        public event listarTipoPropositoCompletedEventHandler listarTipoPropositoCompleted;
        
        /// <remarks/>
        public event listarFaixaPatrimonioCompletedEventHandler listarFaixaPatrimonioCompleted;
        
        /// <remarks/>
        public event listarOrigemPatrimonioCompletedEventHandler listarOrigemPatrimonioCompleted;
        
        /// <remarks/>
        public event listarClassificacaoGerencialCompletedEventHandler listarClassificacaoGerencialCompleted;
        
        /// <remarks/>
        public event listarClassificacaoAdministrativaCompletedEventHandler listarClassificacaoAdministrativaCompleted;
        
        /// <remarks/>
        public event listarPrincipalClienteCompletedEventHandler listarPrincipalClienteCompleted;
        
        /// <remarks/>
        public event incluirAlterarPrincipalClienteCompletedEventHandler incluirAlterarPrincipalClienteCompleted;
        
        /// <remarks/>
        public event listarCidadaniaCompletedEventHandler listarCidadaniaCompleted;
        
        /// <remarks/>
        public event incluirAlterarCidadaniaCompletedEventHandler incluirAlterarCidadaniaCompleted;
        
        /// <remarks/>
        public event listarReferenciaCompletedEventHandler listarReferenciaCompleted;
        
        /// <remarks/>
        public event incluirAlterarReferenciaCompletedEventHandler incluirAlterarReferenciaCompleted;
        
        /// <remarks/>
        public event listarRendaPessoaCompletedEventHandler listarRendaPessoaCompleted;
        
        /// <remarks/>
        public event incluirAlterarRendaPessoaCompletedEventHandler incluirAlterarRendaPessoaCompleted;
        
        /// <remarks/>
        public event listarTipoRendaCompletedEventHandler listarTipoRendaCompleted;
        
        /// <remarks/>
        public event listarFaixaRendaCompletedEventHandler listarFaixaRendaCompleted;
        
        /// <remarks/>
        public event incluirAlterarContato2CompletedEventHandler incluirAlterarContato2Completed;
        
        /// <remarks/>
        public event listarPropriedadeCompletedEventHandler listarPropriedadeCompleted;
        
        /// <remarks/>
        public event incluirAlterarParticipacao2CompletedEventHandler incluirAlterarParticipacao2Completed;
        
        /// <remarks/>
        public event incluirAlterarTipoAdministradorParticipacaoCompletedEventHandler incluirAlterarTipoAdministradorParticipacaoCompleted;
        
        /// <remarks/>
        public event listarTipoAdministradorParticipacaoCompletedEventHandler listarTipoAdministradorParticipacaoCompleted;
        
        /// <remarks/>
        public event listarTipoAdministradorCompletedEventHandler listarTipoAdministradorCompleted;
        
        /// <remarks/>
        public event listarPessoaPorTelefoneOuEmailCompletedEventHandler listarPessoaPorTelefoneOuEmailCompleted;
        
        /// <remarks/>
        public event consultaDiaUtilCompletedEventHandler consultaDiaUtilCompleted;
        
        /// <remarks/>
        public event listarTipoLogradouroCompletedEventHandler listarTipoLogradouroCompleted;
        
        /// <remarks/>
        public event listarLocalidadeCompletedEventHandler listarLocalidadeCompleted;
        
        /// <remarks/>
        public event listarLogradouroPorCepCompletedEventHandler listarLogradouroPorCepCompleted;
        
        /// <remarks/>
        public event listarLogradouroPorFiltroCompletedEventHandler listarLogradouroPorFiltroCompleted;
        
        /// <remarks/>
        public event listarQuestionarioSuitabilityCompletedEventHandler listarQuestionarioSuitabilityCompleted;
        
        /// <remarks/>
        public event listarPerfilPessoaSuitabilityCompletedEventHandler listarPerfilPessoaSuitabilityCompleted;
        
        /// <remarks/>
        public event calcularPerfilSuitabilityCompletedEventHandler calcularPerfilSuitabilityCompleted;
        
        /// <remarks/>
        public event listarTipoPerfilSuitabilityCompletedEventHandler listarTipoPerfilSuitabilityCompleted;
        
        /// <remarks/>
        public event incluirQuestionarioSuitabilityCompletedEventHandler incluirQuestionarioSuitabilityCompleted;
        
        /// <remarks/>
        public event listarBemCompletedEventHandler listarBemCompleted;
        
        /// <remarks/>
        public event incluirAlterarBemCompletedEventHandler incluirAlterarBemCompleted;
        
        /// <remarks/>
        public event listarClienteProdutoCompletedEventHandler listarClienteProdutoCompleted;
        
        /// <remarks/>
        public event incluirAlterarClienteProdutoCompletedEventHandler incluirAlterarClienteProdutoCompleted;
        
        /// <remarks/>
        public event listarClienteTarifaCompletedEventHandler listarClienteTarifaCompleted;
        
        /// <remarks/>
        public event incluirAlterarClienteTarifaCompletedEventHandler incluirAlterarClienteTarifaCompleted;
        
        /// <remarks/>
        public event listarProdutoCompletedEventHandler listarProdutoCompleted;
        
        /// <remarks/>
        public event listarTarifaCompletedEventHandler listarTarifaCompleted;
        
        /// <remarks/>
        public event listarStatusFatcaCRSCompletedEventHandler listarStatusFatcaCRSCompleted;
        
        /// <remarks/>
        public event listarDominioDocumentoEntregueCompletedEventHandler listarDominioDocumentoEntregueCompleted;
        
        /// <remarks/>
        public event listarFormaConstituicaoCompletedEventHandler listarFormaConstituicaoCompleted;
        
        /// <remarks/>
        public event listarFeriadoCompletedEventHandler listarFeriadoCompleted;
        
        /// <remarks/>
        public event listarPracaCompletedEventHandler listarPracaCompleted;
        
        /// <remarks/>
        public event incluirAlterarIndiceCompletedEventHandler incluirAlterarIndiceCompleted;
        
        /// <remarks/>
        public event listarMunicipio2CompletedEventHandler listarMunicipio2Completed;
        
        /// <remarks/>
        public event incluirAlterarIdentificacaoPessoaCompletedEventHandler incluirAlterarIdentificacaoPessoaCompleted;
        
        /// <remarks/>
        public event listarIdentificacaoPessoaCompletedEventHandler listarIdentificacaoPessoaCompleted;
        
        /// <remarks/>
        public event listarTipoRestricaoDadoCompletedEventHandler listarTipoRestricaoDadoCompleted;
        
        /// <remarks/>
        public event listarRestricaoDadoCompletedEventHandler listarRestricaoDadoCompleted;
        
        /// <remarks/>
        public event incluirAlterarRestricaoDadoCompletedEventHandler incluirAlterarRestricaoDadoCompleted;
        
        /// <remarks/>
        public event listarGrauInstrucaoCompletedEventHandler listarGrauInstrucaoCompleted;
        
        /// <remarks/>
        public event listarGrupoRiscoCompletedEventHandler listarGrupoRiscoCompleted;
        
        /// <remarks/>
        public event listarGrupoRiscoPessoaCompletedEventHandler listarGrupoRiscoPessoaCompleted;
        
        /// <remarks/>
        public event listarSetorCnaeCompletedEventHandler listarSetorCnaeCompleted;
        
        /// <remarks/>
        public event incluirAlterarGrupoRiscoPessoaCompletedEventHandler incluirAlterarGrupoRiscoPessoaCompleted;
        
        /// <remarks/>
        public event listarFaturamentoCompletedEventHandler listarFaturamentoCompleted;
        
        /// <remarks/>
        public event incluirAlterarFaturamentoCompletedEventHandler incluirAlterarFaturamentoCompleted;
        
        /// <remarks/>
        public event incluirAlterarGrupoRiscoCompletedEventHandler incluirAlterarGrupoRiscoCompleted;
    }
}
