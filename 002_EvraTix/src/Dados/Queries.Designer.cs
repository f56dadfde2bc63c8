namespace EvraTix.Dados {
    /// <summary>
    ///   Uma classe de recurso de tipo de alta segurança, para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para acrescentar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class queries {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal queries() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por esta classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("EvraTix.Dados.queries", typeof(queries).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   buscas de recursos usando esta classe de recurso de tipo de alta segurança.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AjustaIntegracoes {
            get {
                return ResourceManager.GetString("AjustaIntegracoes", resourceCulture);
            }
        }
        
        internal static string ApuraLPBaixas {
            get {
                return ResourceManager.GetString("ApuraLPBaixas", resourceCulture);
            }
        }
        
        internal static string ArquivoRetornoCRDC {
            get {
                return ResourceManager.GetString("ArquivoRetornoCRDC", resourceCulture);
            }
        }
        
        internal static string AtivosCarteiraPas {
            get {
                return ResourceManager.GetString("AtivosCarteiraPas", resourceCulture);
            }
        }
        
        internal static string AtualizaBaseCPFCNPJ {
            get {
                return ResourceManager.GetString("AtualizaBaseCPFCNPJ", resourceCulture);
            }
        }
        
        internal static string AtualizaPosicaoAtualAtivosPAS {
            get {
                return ResourceManager.GetString("AtualizaPosicaoAtualAtivosPAS", resourceCulture);
            }
        }
        
        internal static string AtualizarConsultaControleExportacaoInforme3040 {
            get {
                return ResourceManager.GetString("AtualizarConsultaControleExportacaoInforme3040", resourceCulture);
            }
        }
        
        internal static string AtualizarConsultaControleExportacaoInformeCvm {
            get {
                return ResourceManager.GetString("AtualizarConsultaControleExportacaoInformeCvm", resourceCulture);
            }
        }
        
        internal static string AtualizarConsultaControleExportacaoPosicao {
            get {
                return ResourceManager.GetString("AtualizarConsultaControleExportacaoPosicao", resourceCulture);
            }
        }
        
        internal static string AtualizarConsultaControleImportacaoEstoque {
            get {
                return ResourceManager.GetString("AtualizarConsultaControleImportacaoEstoque", resourceCulture);
            }
        }
        
        internal static string AtualizarConsultaControleImportacaoXmlAnbima {
            get {
                return ResourceManager.GetString("AtualizarConsultaControleImportacaoXmlAnbima", resourceCulture);
            }
        }
        
        internal static string AtualizarDataPosicaoCarteira {
            get {
                return ResourceManager.GetString("AtualizarDataPosicaoCarteira", resourceCulture);
            }
        }
        
        internal static string AtualizarHeaderRetornoAssinatura2000 {
            get {
                return ResourceManager.GetString("AtualizarHeaderRetornoAssinatura2000", resourceCulture);
            }
        }
        
        internal static string AtualizarHeaderRetornoAssinatura444 {
            get {
                return ResourceManager.GetString("AtualizarHeaderRetornoAssinatura444", resourceCulture);
            }
        }
        
        internal static string AtualizarHeaderRetornoAssinatura500 {
            get {
                return ResourceManager.GetString("AtualizarHeaderRetornoAssinatura500", resourceCulture);
            }
        }
        
        internal static string AtualizarPessoa {
            get {
                return ResourceManager.GetString("AtualizarPessoa", resourceCulture);
            }
        }
        
        internal static string AtualizarStatusCRDC {
            get {
                return ResourceManager.GetString("AtualizarStatusCRDC", resourceCulture);
            }
        }
        
        internal static string AtualizarStatusElegibilidade {
            get {
                return ResourceManager.GetString("AtualizarStatusElegibilidade", resourceCulture);
            }
        }
        
        internal static string AtualizarStatusIntegracao {
            get {
                return ResourceManager.GetString("AtualizarStatusIntegracao", resourceCulture);
            }
        }
        
        internal static string BuscarDadosCarteiraLegado {
            get {
                return ResourceManager.GetString("BuscarDadosCarteiraLegado", resourceCulture);
            }
        }
        
        internal static string BuscarDadosCarteiraRiscoResumido {
            get {
                return ResourceManager.GetString("BuscarDadosCarteiraRiscoResumido", resourceCulture);
            }
        }

        internal static string BuscarDocumentosEntradaCNAB900
        {
            get
            {
                return ResourceManager.GetString("BuscarDocumentosEntradaCNAB900", resourceCulture);
            }
        }

        internal static string BuscarEntradaSaidaSubstituicaoPendente
        {
            get
            {
                return ResourceManager.GetString("BuscarEntradaSaidaSubstituicaoPendente", resourceCulture);
            }
        }
        
        internal static string CadastrarEmail {
            get {
                return ResourceManager.GetString("CadastrarEmail", resourceCulture);
            }
        }
        
        internal static string CadastrarEndereco {
            get {
                return ResourceManager.GetString("CadastrarEndereco", resourceCulture);
            }
        }
        
        internal static string CadastrarPessoa {
            get {
                return ResourceManager.GetString("CadastrarPessoa", resourceCulture);
            }
        }
        
        internal static string CadastrarTelefone {
            get {
                return ResourceManager.GetString("CadastrarTelefone", resourceCulture);
            }
        }
        
        internal static string CargaCvmPAS {
            get {
                return ResourceManager.GetString("CargaCvmPAS", resourceCulture);
            }
        }
        
        internal static string CargaCvmREC {
            get {
                return ResourceManager.GetString("CargaCvmREC", resourceCulture);
            }
        }
        
        internal static string ChecarDuplicidadeArquivoDia {
            get {
                return ResourceManager.GetString("ChecarDuplicidadeArquivoDia", resourceCulture);
            }
        }
        
        internal static string Cliente {
            get {
                return ResourceManager.GetString("Cliente", resourceCulture);
            }
        }
        
        internal static string ClienteComplemento {
            get {
                return ResourceManager.GetString("ClienteComplemento", resourceCulture);
            }
        }
        
        internal static string Consulta3044 {
            get {
                return ResourceManager.GetString("Consulta3044", resourceCulture);
            }
        }
        
        internal static string ConsultaAdministradorPAS {
            get {
                return ResourceManager.GetString("ConsultaAdministradorPAS", resourceCulture);
            }
        }
        
        internal static string ConsultaAtivosBaixadosEnviarRegistradora {
            get {
                return ResourceManager.GetString("ConsultaAtivosBaixadosEnviarRegistradora", resourceCulture);
            }
        }
        
        internal static string ConsultaAtivosComVinculoRegistradora {
            get {
                return ResourceManager.GetString("ConsultaAtivosComVinculoRegistradora", resourceCulture);
            }
        }
        
        internal static string ConsultaCaracteristicasDocumentosBaixados {
            get {
                return ResourceManager.GetString("ConsultaCaracteristicasDocumentosBaixados", resourceCulture);
            }
        }
        
        internal static string ConsultaCarteiraPorCnpj {
            get {
                return ResourceManager.GetString("ConsultaCarteiraPorCnpj", resourceCulture);
            }
        }
        
        internal static string ConsultaCarteirasPorId {
            get {
                return ResourceManager.GetString("ConsultaCarteirasPorId", resourceCulture);
            }
        }
        
        internal static string ConsultaCedente {
            get {
                return ResourceManager.GetString("ConsultaCedente", resourceCulture);
            }
        }
        
        internal static string ConsultaCedenteLista {
            get {
                return ResourceManager.GetString("ConsultaCedenteLista", resourceCulture);
            }
        }
        
        internal static string ConsultaCedentePorGrupo {
            get {
                return ResourceManager.GetString("ConsultaCedentePorGrupo", resourceCulture);
            }
        }
        
        internal static string ConsultaCedentePorGrupoLista {
            get {
                return ResourceManager.GetString("ConsultaCedentePorGrupoLista", resourceCulture);
            }
        }
        
        internal static string ConsultaClasseCotaCarteira {
            get {
                return ResourceManager.GetString("ConsultaClasseCotaCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoCedente {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoCedente", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoCedenteTodos {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoCedenteTodos", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoInadimplenciaCedente {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoInadimplenciaCedente", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoInadimplenciaSacado {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoInadimplenciaSacado", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoLiquidezCedente {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoLiquidezCedente", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoLiquidezSacado {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoLiquidezSacado", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoPDDCedente {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoPDDCedente", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoPDDSacado {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoPDDSacado", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoSacado {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoSacado", resourceCulture);
            }
        }
        
        internal static string ConsultaConcentracaoSacadoTodos {
            get {
                return ResourceManager.GetString("ConsultaConcentracaoSacadoTodos", resourceCulture);
            }
        }
        
        internal static string ConsultaConciliacaoRecContraparte {
            get {
                return ResourceManager.GetString("ConsultaConciliacaoRecContraparte", resourceCulture);
            }
        }
        
        internal static string ConsultaConciliacaoResumoPAS {
            get {
                return ResourceManager.GetString("ConsultaConciliacaoResumoPAS", resourceCulture);
            }
        }
        
        internal static string ConsultaContaCorrentePAS {
            get {
                return ResourceManager.GetString("ConsultaContaCorrentePAS", resourceCulture);
            }
        }
        
        internal static string ConsultaControleExportacaoInforme3040PorGuid {
            get {
                return ResourceManager.GetString("ConsultaControleExportacaoInforme3040PorGuid", resourceCulture);
            }
        }
        
        internal static string ConsultaControleExportacaoInformeCvmPorGuid {
            get {
                return ResourceManager.GetString("ConsultaControleExportacaoInformeCvmPorGuid", resourceCulture);
            }
        }
        
        internal static string ConsultaControleExportacaoPosicaoPorGuid {
            get {
                return ResourceManager.GetString("ConsultaControleExportacaoPosicaoPorGuid", resourceCulture);
            }
        }
        
        internal static string ConsultaControleImportacaoXmlAnbimaPorGuid {
            get {
                return ResourceManager.GetString("ConsultaControleImportacaoXmlAnbimaPorGuid", resourceCulture);
            }
        }
        
        internal static string ConsultaCotacaoDolarEuro {
            get {
                return ResourceManager.GetString("ConsultaCotacaoDolarEuro", resourceCulture);
            }
        }
        
        internal static string ConsultaCotacaoIndice {
            get {
                return ResourceManager.GetString("ConsultaCotacaoIndice", resourceCulture);
            }
        }
        
        internal static string ConsultaCotacaoIndiceREC {
            get {
                return ResourceManager.GetString("ConsultaCotacaoIndiceREC", resourceCulture);
            }
        }
        
        internal static string ConsultaCpfCnpjCedentesMovPorDataCarteira {
            get {
                return ResourceManager.GetString("ConsultaCpfCnpjCedentesMovPorDataCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaCpfCnpjCedentesPorDataCarteira {
            get {
                return ResourceManager.GetString("ConsultaCpfCnpjCedentesPorDataCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaCpfCnpjSacadosMovPorDataCarteira {
            get {
                return ResourceManager.GetString("ConsultaCpfCnpjSacadosMovPorDataCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaCpfCnpjSacadosPorDataCarteira {
            get {
                return ResourceManager.GetString("ConsultaCpfCnpjSacadosPorDataCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaCreditorio {
            get {
                return ResourceManager.GetString("ConsultaCreditorio", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosConciliacao {
            get {
                return ResourceManager.GetString("ConsultaDadosConciliacao", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosConciliacaoPorTitulos {
            get {
                return ResourceManager.GetString("ConsultaDadosConciliacaoPorTitulos", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosConciliacaoGARRETIX {
            get {
                return ResourceManager.GetString("ConsultaDadosConciliacaoGARRETIX", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosConciliacaoGARRETIXPorTitulos {
            get {
                return ResourceManager.GetString("ConsultaDadosConciliacaoGARRETIXPorTitulos", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosConciliacaoRegistradora {
            get {
                return ResourceManager.GetString("ConsultaDadosConciliacaoRegistradora", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosConciliacaoSimples {
            get {
                return ResourceManager.GetString("ConsultaDadosConciliacaoSimples", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosDocumentosBaixados {
            get {
                return ResourceManager.GetString("ConsultaDadosDocumentosBaixados", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosImportacaoDespesa {
            get {
                return ResourceManager.GetString("ConsultaDadosImportacaoDespesa", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosPdd {
            get {
                return ResourceManager.GetString("ConsultaDadosPdd", resourceCulture);
            }
        }
        
        internal static string ConsultaDadosPddLista {
            get {
                return ResourceManager.GetString("ConsultaDadosPddLista", resourceCulture);
            }
        }
        
        internal static string ConsultaDemaisAtivosPas {
            get {
                return ResourceManager.GetString("ConsultaDemaisAtivosPas", resourceCulture);
            }
        }
        
        internal static string ConsultaDemaisAtivosPasFiltro {
            get {
                return ResourceManager.GetString("ConsultaDemaisAtivosPasFiltro", resourceCulture);
            }
        }
        
        internal static string ConsultaDemaisAtivosPasOperacoes {
            get {
                return ResourceManager.GetString("ConsultaDemaisAtivosPasOperacoes", resourceCulture);
            }
        }
        
        internal static string ConsultaDemaisAtivosPasOperacoesPorId {
            get {
                return ResourceManager.GetString("ConsultaDemaisAtivosPasOperacoesPorId", resourceCulture);
            }
        }
        
        internal static string ConsultaDeParaAtivoPAS {
            get {
                return ResourceManager.GetString("ConsultaDeParaAtivoPAS", resourceCulture);
            }
        }
        
        internal static string ConsultaDiasNaoUteisSAT {
            get {
                return ResourceManager.GetString("ConsultaDiasNaoUteisSAT", resourceCulture);
            }
        }
        
        internal static string ConsultaDireitosCreditorios {
            get {
                return ResourceManager.GetString("ConsultaDireitosCreditorios", resourceCulture);
            }
        }
        
        internal static string ConsultaDireitosCreditoriosPorLista {
            get {
                return ResourceManager.GetString("ConsultaDireitosCreditoriosPorLista", resourceCulture);
            }
        }
        
        internal static string ConsultaExisteDocumento {
            get {
                return ResourceManager.GetString("ConsultaExisteDocumento", resourceCulture);
            }
        }
        
        internal static string ConsultaGestorPAS {
            get {
                return ResourceManager.GetString("ConsultaGestorPAS", resourceCulture);
            }
        }
        
        internal static string ConsultaInadimplenciaSacado {
            get {
                return ResourceManager.GetString("ConsultaInadimplenciaSacado", resourceCulture);
            }
        }
        
        internal static string ConsultaInformacoesCnab500 {
            get {
                return ResourceManager.GetString("ConsultaInformacoesCnab500", resourceCulture);
            }
        }
        
        internal static string ConsultaInformacoesCnab900 {
            get {
                return ResourceManager.GetString("ConsultaInformacoesCnab900", resourceCulture);
            }
        }
        
        internal static string ConsultaInformacoesElnodor {
            get {
                return ResourceManager.GetString("ConsultaInformacoesElnodor", resourceCulture);
            }
        }
        
        internal static string ConsultaInformacoesRalrotro {
            get {
                return ResourceManager.GetString("ConsultaInformacoesRalrotro", resourceCulture);
            }
        }
        
        internal static string ConsultaInformacoesPadraoRec {
            get {
                return ResourceManager.GetString("ConsultaInformacoesPadraoRec", resourceCulture);
            }
        }
        
        internal static string ConsultaIntegracoes {
            get {
                return ResourceManager.GetString("ConsultaIntegracoes", resourceCulture);
            }
        }
        
        internal static string ConsultaLayoutProcessamento {
            get {
                return ResourceManager.GetString("ConsultaLayoutProcessamento", resourceCulture);
            }
        }
        
        internal static string ConsultaLiquidezFuturo {
            get {
                return ResourceManager.GetString("ConsultaLiquidezFuturo", resourceCulture);
            }
        }
        
        internal static string ConsultaLiquidezFuturoLista {
            get {
                return ResourceManager.GetString("ConsultaLiquidezFuturoLista", resourceCulture);
            }
        }
        
        internal static string ConsultaMaioresPortfolios {
            get {
                return ResourceManager.GetString("ConsultaMaioresPortfolios", resourceCulture);
            }
        }
        
        internal static string ConsultaMaioresPortfoliosGeral {
            get {
                return ResourceManager.GetString("ConsultaMaioresPortfoliosGeral", resourceCulture);
            }
        }
        
        internal static string ConsultaMenusFixadosPorUsuarioId {
            get {
                return ResourceManager.GetString("ConsultaMenusFixadosPorUsuarioId", resourceCulture);
            }
        }
        
        internal static string ConsultaMovimentosDocumentosBaixados {
            get {
                return ResourceManager.GetString("ConsultaMovimentosDocumentosBaixados", resourceCulture);
            }
        }
        
        internal static string ConsultaMovimentosInclusaoManual {
            get {
                return ResourceManager.GetString("ConsultaMovimentosInclusaoManual", resourceCulture);
            }
        }
        
        internal static string ConsultaOperacoesIntegracao {
            get {
                return ResourceManager.GetString("ConsultaOperacoesIntegracao", resourceCulture);
            }
        }
        
        internal static string ConsultaPDD {
            get {
                return ResourceManager.GetString("ConsultaPDD", resourceCulture);
            }
        }
        
        internal static string ConsultaPDDPorFaixa {
            get {
                return ResourceManager.GetString("ConsultaPDDPorFaixa", resourceCulture);
            }
        }
        
        internal static string ConsultaPosicaoAProcessarRecompra {
            get {
                return ResourceManager.GetString("ConsultaPosicaoAProcessarRecompra", resourceCulture);
            }
        }
        
        internal static string ConsultaPosicaoAtualAtivosPAS {
            get {
                return ResourceManager.GetString("ConsultaPosicaoAtualAtivosPAS", resourceCulture);
            }
        }
        
        internal static string ConsultaPosicaoBaixaGeracaoCnab {
            get {
                return ResourceManager.GetString("ConsultaPosicaoBaixaGeracaoCnab", resourceCulture);
            }
        }
        
        internal static string ConsultaPosicaoBaixaGeracaoCnabLote {
            get {
                return ResourceManager.GetString("ConsultaPosicaoBaixaGeracaoCnabLote", resourceCulture);
            }
        }
        
        internal static string ConsultarDataPosicaoAnterior {
            get {
                return ResourceManager.GetString("ConsultarDataPosicaoAnterior", resourceCulture);
            }
        }
        
        internal static string ConsultaReceita {
            get {
                return ResourceManager.GetString("ConsultaReceita", resourceCulture);
            }
        }
        
        internal static string ConsultarLoginLog {
            get {
                return ResourceManager.GetString("ConsultarLoginLog", resourceCulture);
            }
        }
        
        internal static string ConsultaSacado {
            get {
                return ResourceManager.GetString("ConsultaSacado", resourceCulture);
            }
        }
        
        internal static string ConsultaSacadoComCoobrigacao {
            get {
                return ResourceManager.GetString("ConsultaSacadoComCoobrigacao", resourceCulture);
            }
        }
        
        internal static string ConsultaSacadoLista {
            get {
                return ResourceManager.GetString("ConsultaSacadoLista", resourceCulture);
            }
        }
        
        internal static string ConsultaSacadoListaComCoobrigacao {
            get {
                return ResourceManager.GetString("ConsultaSacadoListaComCoobrigacao", resourceCulture);
            }
        }
        
        internal static string ConsultaSacadosVencidos {
            get {
                return ResourceManager.GetString("ConsultaSacadosVencidos", resourceCulture);
            }
        }
        
        internal static string ConsultaTitulosBaseNrDocumento {
            get {
                return ResourceManager.GetString("ConsultaTitulosBaseNrDocumento", resourceCulture);
            }
        }
        
        internal static string ConsultaTitulosBaseSubstituicao {
            get {
                return ResourceManager.GetString("ConsultaTitulosBaseSubstituicao", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosCedentes {
            get {
                return ResourceManager.GetString("ConsultaTodosCedentes", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosCedentesPorIdCarteira {
            get {
                return ResourceManager.GetString("ConsultaTodosCedentesPorIdCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosCedentesPorNome {
            get {
                return ResourceManager.GetString("ConsultaTodosCedentesPorNome", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosNumeroDocumentos {
            get {
                return ResourceManager.GetString("ConsultaTodosNumeroDocumentos", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosNumeroDocumentosIdCarteira {
            get {
                return ResourceManager.GetString("ConsultaTodosNumeroDocumentosIdCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosNumeroDocumentosPorNome {
            get {
                return ResourceManager.GetString("ConsultaTodosNumeroDocumentosPorNome", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosNumeroDocumentosPorNomeData {
            get {
                return ResourceManager.GetString("ConsultaTodosNumeroDocumentosPorNomeData", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosSacados {
            get {
                return ResourceManager.GetString("ConsultaTodosSacados", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosSacadosPorIdCarteira {
            get {
                return ResourceManager.GetString("ConsultaTodosSacadosPorIdCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosSacadosPorNome {
            get {
                return ResourceManager.GetString("ConsultaTodosSacadosPorNome", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosSeuNumero {
            get {
                return ResourceManager.GetString("ConsultaTodosSeuNumero", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosTipoBaixa {
            get {
                return ResourceManager.GetString("ConsultaTodosTipoBaixa", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosTipoTitulos {
            get {
                return ResourceManager.GetString("ConsultaTodosTipoTitulos", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosTipoTitulosPorIdCarteira {
            get {
                return ResourceManager.GetString("ConsultaTodosTipoTitulosPorIdCarteira", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosTipoTitulosPorIdCarteiraData {
            get {
                return ResourceManager.GetString("ConsultaTodosTipoTitulosPorIdCarteiraData", resourceCulture);
            }
        }
        
        internal static string ConsultaTodosTipoTitulosPorNome {
            get {
                return ResourceManager.GetString("ConsultaTodosTipoTitulosPorNome", resourceCulture);
            }
        }
        
        internal static string ConsultaTotalValorCedente {
            get {
                return ResourceManager.GetString("ConsultaTotalValorCedente", resourceCulture);
            }
        }
        
        internal static string ConsultaTotalValorCedenteRemessaCnab500 {
            get {
                return ResourceManager.GetString("ConsultaTotalValorCedenteRemessaCnab500", resourceCulture);
            }
        }
        
        internal static string ConsultaTotalValorCedenteRemessaElnodor {
            get {
                return ResourceManager.GetString("ConsultaTotalValorCedenteRemessaElnodor", resourceCulture);
            }
        }
        
        internal static string ConsultaTotalValorCedenteRemessaRalrotro {
            get {
                return ResourceManager.GetString("ConsultaTotalValorCedenteRemessaRalrotro", resourceCulture);
            }
        }
        
        internal static string ConsultaTotalValorCedenteRemessaPadraoRec {
            get {
                return ResourceManager.GetString("ConsultaTotalValorCedenteRemessaPadraoRec", resourceCulture);
            }
        }
        
        internal static string ConsultaTotalValorCedenteRemessaSelveren {
            get {
                return ResourceManager.GetString("ConsultaTotalValorCedenteRemessaSelveren", resourceCulture);
            }
        }
        
        internal static string ConsultaUltimoDiaProcessamentoMes {
            get {
                return ResourceManager.GetString("ConsultaUltimoDiaProcessamentoMes", resourceCulture);
            }
        }
        
        internal static string ConsultaUsuarioPAS {
            get {
                return ResourceManager.GetString("ConsultaUsuarioPAS", resourceCulture);
            }
        }
        
        internal static string ConsultaValorPresentePorTitulo {
            get {
                return ResourceManager.GetString("ConsultaValorPresentePorTitulo", resourceCulture);
            }
        }
        
        internal static string ConsultaVencidos {
            get {
                return ResourceManager.GetString("ConsultaVencidos", resourceCulture);
            }
        }
        
        internal static string ConsultaVencidosNaoPagos {
            get {
                return ResourceManager.GetString("ConsultaVencidosNaoPagos", resourceCulture);
            }
        }
        
        internal static string ConsultaVencidosNaoPagosLista {
            get {
                return ResourceManager.GetString("ConsultaVencidosNaoPagosLista", resourceCulture);
            }
        }
        
        internal static string ContaExterna {
            get {
                return ResourceManager.GetString("ContaExterna", resourceCulture);
            }
        }
        
        internal static string CopiarDadosPosicaoAprocessar {
            get {
                return ResourceManager.GetString("CopiarDadosPosicaoAprocessar", resourceCulture);
            }
        }
        
        internal static string Cotista {
            get {
                return ResourceManager.GetString("Cotista", resourceCulture);
            }
        }
        
        internal static string CotistaCoTitular {
            get {
                return ResourceManager.GetString("CotistaCoTitular", resourceCulture);
            }
        }
        
        internal static string CriarAtualizarChaveConfig {
            get {
                return ResourceManager.GetString("CriarAtualizarChaveConfig", resourceCulture);
            }
        }
        
        internal static string DashBoard {
            get {
                return ResourceManager.GetString("DashBoard", resourceCulture);
            }
        }
        
        internal static string DireitosCreditoriosVencer {
            get {
                return ResourceManager.GetString("DireitosCreditoriosVencer", resourceCulture);
            }
        }
        
        internal static string DireitosCreditoriosVencidosNaoPagos {
            get {
                return ResourceManager.GetString("DireitosCreditoriosVencidosNaoPagos", resourceCulture);
            }
        }
        
        internal static string Endereco {
            get {
                return ResourceManager.GetString("Endereco", resourceCulture);
            }
        }
        
        internal static string EqualizacaoTituloPos {
            get {
                return ResourceManager.GetString("EqualizacaoTituloPos", resourceCulture);
            }
        }
        
        internal static string EvolucaoInadimplencia {
            get {
                return ResourceManager.GetString("EvolucaoInadimplencia", resourceCulture);
            }
        }
        
        internal static string EvolucaoInadimplenciaLista {
            get {
                return ResourceManager.GetString("EvolucaoInadimplenciaLista", resourceCulture);
            }
        }
        
        internal static string EvolucaoPDD {
            get {
                return ResourceManager.GetString("EvolucaoPDD", resourceCulture);
            }
        }
        
        internal static string EvolucaoPDDLista {
            get {
                return ResourceManager.GetString("EvolucaoPDDLista", resourceCulture);
            }
        }
        
        internal static string ExcluirImportacaoEstoque {
            get {
                return ResourceManager.GetString("ExcluirImportacaoEstoque", resourceCulture);
            }
        }
        
        internal static string GravarConcentracaoVencimentos {
            get {
                return ResourceManager.GetString("GravarConcentracaoVencimentos", resourceCulture);
            }
        }
        
        internal static string GravarRiscoCredito {
            get {
                return ResourceManager.GetString("GravarRiscoCredito", resourceCulture);
            }
        }
        
        internal static string GravarRiscoDevedoresPrincipais {
            get {
                return ResourceManager.GetString("GravarRiscoDevedoresPrincipais", resourceCulture);
            }
        }
        
        internal static string GravarRiscoGanhoPerda {
            get {
                return ResourceManager.GetString("GravarRiscoGanhoPerda", resourceCulture);
            }
        }
        
        internal static string GravarRiscoIndicadoresLiquidez {
            get {
                return ResourceManager.GetString("GravarRiscoIndicadoresLiquidez", resourceCulture);
            }
        }
        
        internal static string GravarRiscoPrazoMedio {
            get {
                return ResourceManager.GetString("GravarRiscoPrazoMedio", resourceCulture);
            }
        }
        
        internal static string GravarRiscoSubordinacao {
            get {
                return ResourceManager.GetString("GravarRiscoSubordinacao", resourceCulture);
            }
        }
        
        internal static string GravarRiscoTaxaRetorno {
            get {
                return ResourceManager.GetString("GravarRiscoTaxaRetorno", resourceCulture);
            }
        }
        
        internal static string ImportarCotista {
            get {
                return ResourceManager.GetString("ImportarCotista", resourceCulture);
            }
        }
        
        internal static string ImportarCotistaCC {
            get {
                return ResourceManager.GetString("ImportarCotistaCC", resourceCulture);
            }
        }
        
        internal static string InsertIndiceCotacao {
            get {
                return ResourceManager.GetString("InsertIndiceCotacao", resourceCulture);
            }
        }
        
        internal static string InsertLogInfoSAT {
            get {
                return ResourceManager.GetString("InsertLogInfoSAT", resourceCulture);
            }
        }
        
        internal static string InsertLoginLog {
            get {
                return ResourceManager.GetString("InsertLoginLog", resourceCulture);
            }
        }
        
        internal static string IntegracaoECD {
            get {
                return ResourceManager.GetString("IntegracaoECD", resourceCulture);
            }
        }
        
        internal static string LimpaDadosBaixados {
            get {
                return ResourceManager.GetString("LimpaDadosBaixados", resourceCulture);
            }
        }
        
        internal static string LimpaIntegracoes {
            get {
                return ResourceManager.GetString("LimpaIntegracoes", resourceCulture);
            }
        }
        
        internal static string ListarCarteirasCombo {
            get {
                return ResourceManager.GetString("ListarCarteirasCombo", resourceCulture);
            }
        }
        
        internal static string ListarCarteirasComboPorGuid {
            get {
                return ResourceManager.GetString("ListarCarteirasComboPorGuid", resourceCulture);
            }
        }
        
        internal static string ListarCarteirasComboPorId {
            get {
                return ResourceManager.GetString("ListarCarteirasComboPorId", resourceCulture);
            }
        }
        
        internal static string ListarCarteirasSemPDD {
            get {
                return ResourceManager.GetString("ListarCarteirasSemPDD", resourceCulture);
            }
        }
        
        internal static string ListarFaixaPDD {
            get {
                return ResourceManager.GetString("ListarFaixaPDD", resourceCulture);
            }
        }
        
        internal static string ListarLogAtivo {
            get {
                return ResourceManager.GetString("ListarLogAtivo", resourceCulture);
            }
        }
        
        internal static string ListarLogCarteira {
            get {
                return ResourceManager.GetString("ListarLogCarteira", resourceCulture);
            }
        }
        
        internal static string ListarPorCarteiraDataNrDocumento {
            get {
                return ResourceManager.GetString("ListarPorCarteiraDataNrDocumento", resourceCulture);
            }
        }
        
        internal static string ListarUltimaPosicaoMovimentacaoNrDoc {
            get {
                return ResourceManager.GetString("ListarUltimaPosicaoMovimentacaoNrDoc", resourceCulture);
            }
        }
        
        internal static string MovimentacaoCotista {
            get {
                return ResourceManager.GetString("MovimentacaoCotista", resourceCulture);
            }
        }
        
        internal static string Movimentos3040 {
            get {
                return ResourceManager.GetString("Movimentos3040", resourceCulture);
            }
        }
        
        internal static string MovimentosCompra {
            get {
                return ResourceManager.GetString("MovimentosCompra", resourceCulture);
            }
        }
        
        internal static string Posicao {
            get {
                return ResourceManager.GetString("Posicao", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculada {
            get {
                return ResourceManager.GetString("PosicaoCalculada", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculada3040 {
            get {
                return ResourceManager.GetString("PosicaoCalculada3040", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaBaixados {
            get {
                return ResourceManager.GetString("PosicaoCalculadaBaixados", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaBaixadosPorCarteiras {
            get {
                return ResourceManager.GetString("PosicaoCalculadaBaixadosPorCarteiras", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaContar {
            get {
                return ResourceManager.GetString("PosicaoCalculadaContar", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaContarBaixadas {
            get {
                return ResourceManager.GetString("PosicaoCalculadaContarBaixadas", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaContarBaixadasPorCarteiras {
            get {
                return ResourceManager.GetString("PosicaoCalculadaContarBaixadasPorCarteiras", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaContarPorCarteiras {
            get {
                return ResourceManager.GetString("PosicaoCalculadaContarPorCarteiras", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaDiaria {
            get {
                return ResourceManager.GetString("PosicaoCalculadaDiaria", resourceCulture);
            }
        }
        
        internal static string PosicaoCalculadaPorId {
            get {
                return ResourceManager.GetString("PosicaoCalculadaPorId", resourceCulture);
            }
        }
        
        internal static string PosicaoCarteiraDia {
            get {
                return ResourceManager.GetString("PosicaoCarteiraDia", resourceCulture);
            }
        }
        
        internal static string PosicaoCarteiraProcessamento {
            get {
                return ResourceManager.GetString("PosicaoCarteiraProcessamento", resourceCulture);
            }
        }
        
        internal static string PosicaoConsolidada3040 {
            get {
                return ResourceManager.GetString("PosicaoConsolidada3040", resourceCulture);
            }
        }
        
        internal static string PosicaoCotista {
            get {
                return ResourceManager.GetString("PosicaoCotista", resourceCulture);
            }
        }
        
        internal static string PosicaoListaCarteiraDia {
            get {
                return ResourceManager.GetString("PosicaoListaCarteiraDia", resourceCulture);
            }
        }
        
        internal static string PosicaoRFDemaisAtivosPAS {
            get {
                return ResourceManager.GetString("PosicaoRFDemaisAtivosPAS", resourceCulture);
            }
        }
        
        internal static string ProcessaAlteracoes {
            get {
                return ResourceManager.GetString("ProcessaAlteracoes", resourceCulture);
            }
        }
        
        internal static string ProcessaAlteracoesUrbano {
            get {
                return ResourceManager.GetString("ProcessaAlteracoesUrbano", resourceCulture);
            }
        }
        
        internal static string ProcessaLiq {
            get {
                return ResourceManager.GetString("ProcessaLiq", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqBB {
            get {
                return ResourceManager.GetString("ProcessaLiqBB", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqCNAB444Planner {
            get {
                return ResourceManager.GetString("ProcessaLiqCNAB444Planner", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqCnab900 {
            get {
                return ResourceManager.GetString("ProcessaLiqCnab900", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqElnodor {
            get {
                return ResourceManager.GetString("ProcessaLiqElnodor", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotro {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotro", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotro500 {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotro500", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotro500FRAM {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotro500FRAM", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroBaixados {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroBaixados", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroFramCapital {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroFramCapital", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroKPW {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroKPW", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroKPWe {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroKPWe", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroNrDocSeuNumero {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroNrDocSeuNumero", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroSomacred {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroSomacred", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroUrbano {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroUrbano", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqRalrotroSELVEREN {
            get {
                return ResourceManager.GetString("ProcessaLiqRalrotroSELVEREN", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqItau {
            get {
                return ResourceManager.GetString("ProcessaLiqItau", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqItau240 {
            get {
                return ResourceManager.GetString("ProcessaLiqItau240", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqItau240SeuNumero {
            get {
                return ResourceManager.GetString("ProcessaLiqItau240SeuNumero", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqItauEvrilin {
            get {
                return ResourceManager.GetString("ProcessaLiqItauEvrilin", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqManual {
            get {
                return ResourceManager.GetString("ProcessaLiqManual", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqGARRETIX {
            get {
                return ResourceManager.GetString("ProcessaLiqGARRETIX", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqREC {
            get {
                return ResourceManager.GetString("ProcessaLiqREC", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqSantander240NrDocCobranca {
            get {
                return ResourceManager.GetString("ProcessaLiqSantander240NrDocCobranca", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqSantander240TitEmpresa {
            get {
                return ResourceManager.GetString("ProcessaLiqSantander240TitEmpresa", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqSantander240TitEmpresaV2 {
            get {
                return ResourceManager.GetString("ProcessaLiqSantander240TitEmpresaV2", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqEvrilin {
            get {
                return ResourceManager.GetString("ProcessaLiqEvrilin", resourceCulture);
            }
        }
        
        internal static string ProcessaLiqSelveren {
            get {
                return ResourceManager.GetString("ProcessaLiqSelveren", resourceCulture);
            }
        }
        
        internal static string ProcessaPDD {
            get {
                return ResourceManager.GetString("ProcessaPDD", resourceCulture);
            }
        }
        
        internal static string ProcessaPDDVLNominal {
            get {
                return ResourceManager.GetString("ProcessaPDDVLNominal", resourceCulture);
            }
        }
        
        internal static string ProcessaPos {
            get {
                return ResourceManager.GetString("ProcessaPos", resourceCulture);
            }
        }
        
        internal static string ProcessaPosAcumulado {
            get {
                return ResourceManager.GetString("ProcessaPosAcumulado", resourceCulture);
            }
        }
        
        internal static string ProcessaRemCnab900 {
            get {
                return ResourceManager.GetString("ProcessaRemCnab900", resourceCulture);
            }
        }
        
        internal static string ProcessaRemElnodor {
            get {
                return ResourceManager.GetString("ProcessaRemElnodor", resourceCulture);
            }
        }
        
        internal static string ProcessaRemRalrotro {
            get {
                return ResourceManager.GetString("ProcessaRemRalrotro", resourceCulture);
            }
        }
        
        internal static string ProcessaRemRalrotro500 {
            get {
                return ResourceManager.GetString("ProcessaRemRalrotro500", resourceCulture);
            }
        }
        
        internal static string ProcessaRemRalrotroRJI {
            get {
                return ResourceManager.GetString("ProcessaRemRalrotroRJI", resourceCulture);
            }
        }
        
        internal static string ProcessaRemRalrotroSOMACRED {
            get {
                return ResourceManager.GetString("ProcessaRemRalrotroSOMACRED", resourceCulture);
            }
        }
        
        internal static string ProcessaRemRalrotroUrbano {
            get {
                return ResourceManager.GetString("ProcessaRemRalrotroUrbano", resourceCulture);
            }
        }
        
        internal static string ProcessaRemManual {
            get {
                return ResourceManager.GetString("ProcessaRemManual", resourceCulture);
            }
        }
        
        internal static string ProcessaRemREC {
            get {
                return ResourceManager.GetString("ProcessaRemREC", resourceCulture);
            }
        }
        
        internal static string ProcessaRemEvrilin {
            get {
                return ResourceManager.GetString("ProcessaRemEvrilin", resourceCulture);
            }
        }
        
        internal static string ProcessaRemSelveren {
            get {
                return ResourceManager.GetString("ProcessaRemSelveren", resourceCulture);
            }
        }
        
        internal static string ProcessarWriteOffIn {
            get {
                return ResourceManager.GetString("ProcessarWriteOffIn", resourceCulture);
            }
        }
        
        internal static string ProcessarWriteOffOut {
            get {
                return ResourceManager.GetString("ProcessarWriteOffOut", resourceCulture);
            }
        }
        
        internal static string ProcessaStatusRecebivel {
            get {
                return ResourceManager.GetString("ProcessaStatusRecebivel", resourceCulture);
            }
        }
        
        internal static string RelatorioLiquidacaoFutura {
            get {
                return ResourceManager.GetString("RelatorioLiquidacaoFutura", resourceCulture);
            }
        }
        
        internal static string Repactuacao {
            get {
                return ResourceManager.GetString("Repactuacao", resourceCulture);
            }
        }
        
        internal static string ResumoIntegracao {
            get {
                return ResourceManager.GetString("ResumoIntegracao", resourceCulture);
            }
        }
        
        internal static string SetContaCorrentePAS {
            get {
                return ResourceManager.GetString("SetContaCorrentePAS", resourceCulture);
            }
        }
        
        internal static string SetContaCorrentePASVenda {
            get {
                return ResourceManager.GetString("SetContaCorrentePASVenda", resourceCulture);
            }
        }
        
        internal static string TaxaMediaDevedoresDuvidosos {
            get {
                return ResourceManager.GetString("TaxaMediaDevedoresDuvidosos", resourceCulture);
            }
        }
        
        internal static string TaxaMediaInadimplencia {
            get {
                return ResourceManager.GetString("TaxaMediaInadimplencia", resourceCulture);
            }
        }
        
        internal static string TaxaRetorno {
            get {
                return ResourceManager.GetString("TaxaRetorno", resourceCulture);
            }
        }
        
        internal static string VerificaTitulosRejeitados {
            get {
                return ResourceManager.GetString("VerificaTitulosRejeitados", resourceCulture);
            }
        }
        
        internal static string VoltarDadosPosicaoAprocessar {
            get {
                return ResourceManager.GetString("VoltarDadosPosicaoAprocessar", resourceCulture);
            }
        }
    }
}
