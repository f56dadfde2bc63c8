namespace EvraTix.wsAuthBank {
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOPropriedadeFAT {
        
        private string arquivoMolicarAnoFabricacaoField;
        
        private string chkClienteDuplicadoField;
        
        private string chkIndPermiteBCObrigatorioField;
        
        private string clienteFeitoConferidoField;
        
        private string codOutrosSistemasField;
        
        private string codSetorClienteObrigatorioField;
        
        private string codSistemaField;
        
        private string contaExtDeptoField;
        
        private string contasAutomaticasField;
        
        private string contatoDeptoField;
        
        private string controleHomeBankField;
        
        private string correspondenciaAssociadoField;
        
        private string correspondenciaAvalistaField;
        
        private string correspondenciaFirmasField;
        
        private string correspondenciaObrigatoriaField;
        
        private string correspondenciaProspectoField;
        
        private string dataInicioInstitObrigatoriaField;
        
        private string dataProcessamentoField;
        
        private string dataProxProcessaField;
        
        private string dataUltProcessaField;
        
        private string dataUltimaGeracaoCCSField;
        
        private int diaConsultaField;
        
        private int diasCadastroField;
        
        private int diasRenovacaoField;
        
        private string digitalizacaoGedField;
        
        private int digitoAgenciaField;
        
        private int digitoClienteField;
        
        private int digitoGerenteField;
        
        private string diretorioArquivosField;
        
        private string diretorioBcpField;
        
        private string diretorioDestinoField;
        
        private string documentoWebServiceField;
        
        private string enderecoObrigatorioField;
        
        private string enviarEmailVisitaField;
        
        private string faseSistemaField;
        
        private string feitoConferidoField;
        
        private string ganhoObrigatorioClienteField;
        
        private string gruposRiscoPessoasDuplicadaField;
        
        private string indAlteraImportacaoField;
        
        private string indAutoDataRegularizacaoField;
        
        private string indAutoImportacaoField;
        
        private string indCodCCustoExternoField;
        
        private string indContingenciaCipField;
        
        private string indEquipamentoField;
        
        private string indFaturamentoField;
        
        private string indFuncionarioInvisivelField;
        
        private string indImportaMarcaCadastradaField;
        
        private string indNumAgenciaField;
        
        private string indNumClienteField;
        
        private string indNumGerenteField;
        
        private string indPermiteBcDefaultField;
        
        private string indPrecoEquipamentoField;
        
        private string indSinacorField;
        
        private string indVenctoCcsField;
        
        private string indiceFeitoConferidoField;
        
        private string instituicaoField;
        
        private string nomePessoaWebServiceField;
        
        private string numAgenciaField;
        
        private string numCCustoField;
        
        private string numClienteField;
        
        private int numCtrlLif_CSSField;
        
        private string numGerenteField;
        
        private int numIntervaloCartaField;
        
        private string numIsentoField;
        
        private string numeroAreaField;
        
        private string numeroEnderecoHabilitadoField;
        
        private string participanteCadastroCompletoField;
        
        private int permanenciaField;
        
        private string permiteClienteBloqueadoField;
        
        private string pesquisaPessoaSuspeitaField;
        
        private string pessoaDuplicadaField;
        
        private string poderesConjuntoCgcCpfField;
        
        private string porteAutomaticoPJField;
        
        private int prazoSuitabilityField;
        
        private System.Nullable<decimal> salarioMinimoField;
        
        private string siglaInstituicaoField;
        
        private string tabelaVeiculoField;
        
        private int tamanhoComplementoEnderecoField;
        
        private string urlGEDField;
        
        private System.Nullable<decimal> valorMaxContingenciaCipField;
        
        private string visitaSomenteClientesDoGerenteField;
        
        private string webServiceAutenticacaoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string arquivoMolicarAnoFabricacao {
            get {
                return this.arquivoMolicarAnoFabricacaoField;
            }
            set {
                this.arquivoMolicarAnoFabricacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string chkClienteDuplicado {
            get {
                return this.chkClienteDuplicadoField;
            }
            set {
                this.chkClienteDuplicadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string chkIndPermiteBCObrigatorio {
            get {
                return this.chkIndPermiteBCObrigatorioField;
            }
            set {
                this.chkIndPermiteBCObrigatorioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string clienteFeitoConferido {
            get {
                return this.clienteFeitoConferidoField;
            }
            set {
                this.clienteFeitoConferidoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codOutrosSistemas {
            get {
                return this.codOutrosSistemasField;
            }
            set {
                this.codOutrosSistemasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codSetorClienteObrigatorio {
            get {
                return this.codSetorClienteObrigatorioField;
            }
            set {
                this.codSetorClienteObrigatorioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codSistema {
            get {
                return this.codSistemaField;
            }
            set {
                this.codSistemaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string contaExtDepto {
            get {
                return this.contaExtDeptoField;
            }
            set {
                this.contaExtDeptoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string contasAutomaticas {
            get {
                return this.contasAutomaticasField;
            }
            set {
                this.contasAutomaticasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string contatoDepto {
            get {
                return this.contatoDeptoField;
            }
            set {
                this.contatoDeptoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string controleHomeBank {
            get {
                return this.controleHomeBankField;
            }
            set {
                this.controleHomeBankField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string correspondenciaAssociado {
            get {
                return this.correspondenciaAssociadoField;
            }
            set {
                this.correspondenciaAssociadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string correspondenciaAvalista {
            get {
                return this.correspondenciaAvalistaField;
            }
            set {
                this.correspondenciaAvalistaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string correspondenciaFirmas {
            get {
                return this.correspondenciaFirmasField;
            }
            set {
                this.correspondenciaFirmasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string correspondenciaObrigatoria {
            get {
                return this.correspondenciaObrigatoriaField;
            }
            set {
                this.correspondenciaObrigatoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string correspondenciaProspecto {
            get {
                return this.correspondenciaProspectoField;
            }
            set {
                this.correspondenciaProspectoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataInicioInstitObrigatoria {
            get {
                return this.dataInicioInstitObrigatoriaField;
            }
            set {
                this.dataInicioInstitObrigatoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataProcessamento {
            get {
                return this.dataProcessamentoField;
            }
            set {
                this.dataProcessamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataProxProcessa {
            get {
                return this.dataProxProcessaField;
            }
            set {
                this.dataProxProcessaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataUltProcessa {
            get {
                return this.dataUltProcessaField;
            }
            set {
                this.dataUltProcessaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataUltimaGeracaoCCS {
            get {
                return this.dataUltimaGeracaoCCSField;
            }
            set {
                this.dataUltimaGeracaoCCSField = value;
            }
        }
        
        public int diaConsulta {
            get {
                return this.diaConsultaField;
            }
            set {
                this.diaConsultaField = value;
            }
        }
        
        public int diasCadastro {
            get {
                return this.diasCadastroField;
            }
            set {
                this.diasCadastroField = value;
            }
        }
        
        public int diasRenovacao {
            get {
                return this.diasRenovacaoField;
            }
            set {
                this.diasRenovacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string digitalizacaoGed {
            get {
                return this.digitalizacaoGedField;
            }
            set {
                this.digitalizacaoGedField = value;
            }
        }
        
        public int digitoAgencia {
            get {
                return this.digitoAgenciaField;
            }
            set {
                this.digitoAgenciaField = value;
            }
        }
        
        public int digitoCliente {
            get {
                return this.digitoClienteField;
            }
            set {
                this.digitoClienteField = value;
            }
        }
        
        public int digitoGerente {
            get {
                return this.digitoGerenteField;
            }
            set {
                this.digitoGerenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string diretorioArquivos {
            get {
                return this.diretorioArquivosField;
            }
            set {
                this.diretorioArquivosField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string diretorioBcp {
            get {
                return this.diretorioBcpField;
            }
            set {
                this.diretorioBcpField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string diretorioDestino {
            get {
                return this.diretorioDestinoField;
            }
            set {
                this.diretorioDestinoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string documentoWebService {
            get {
                return this.documentoWebServiceField;
            }
            set {
                this.documentoWebServiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string enderecoObrigatorio {
            get {
                return this.enderecoObrigatorioField;
            }
            set {
                this.enderecoObrigatorioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string enviarEmailVisita {
            get {
                return this.enviarEmailVisitaField;
            }
            set {
                this.enviarEmailVisitaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string faseSistema {
            get {
                return this.faseSistemaField;
            }
            set {
                this.faseSistemaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string feitoConferido {
            get {
                return this.feitoConferidoField;
            }
            set {
                this.feitoConferidoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ganhoObrigatorioCliente {
            get {
                return this.ganhoObrigatorioClienteField;
            }
            set {
                this.ganhoObrigatorioClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string gruposRiscoPessoasDuplicada {
            get {
                return this.gruposRiscoPessoasDuplicadaField;
            }
            set {
                this.gruposRiscoPessoasDuplicadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indAlteraImportacao {
            get {
                return this.indAlteraImportacaoField;
            }
            set {
                this.indAlteraImportacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indAutoDataRegularizacao {
            get {
                return this.indAutoDataRegularizacaoField;
            }
            set {
                this.indAutoDataRegularizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indAutoImportacao {
            get {
                return this.indAutoImportacaoField;
            }
            set {
                this.indAutoImportacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indCodCCustoExterno {
            get {
                return this.indCodCCustoExternoField;
            }
            set {
                this.indCodCCustoExternoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indContingenciaCip {
            get {
                return this.indContingenciaCipField;
            }
            set {
                this.indContingenciaCipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indEquipamento {
            get {
                return this.indEquipamentoField;
            }
            set {
                this.indEquipamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indFaturamento {
            get {
                return this.indFaturamentoField;
            }
            set {
                this.indFaturamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indFuncionarioInvisivel {
            get {
                return this.indFuncionarioInvisivelField;
            }
            set {
                this.indFuncionarioInvisivelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indImportaMarcaCadastrada {
            get {
                return this.indImportaMarcaCadastradaField;
            }
            set {
                this.indImportaMarcaCadastradaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indNumAgencia {
            get {
                return this.indNumAgenciaField;
            }
            set {
                this.indNumAgenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indNumCliente {
            get {
                return this.indNumClienteField;
            }
            set {
                this.indNumClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indNumGerente {
            get {
                return this.indNumGerenteField;
            }
            set {
                this.indNumGerenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indPermiteBcDefault {
            get {
                return this.indPermiteBcDefaultField;
            }
            set {
                this.indPermiteBcDefaultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indPrecoEquipamento {
            get {
                return this.indPrecoEquipamentoField;
            }
            set {
                this.indPrecoEquipamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indSinacor {
            get {
                return this.indSinacorField;
            }
            set {
                this.indSinacorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indVenctoCcs {
            get {
                return this.indVenctoCcsField;
            }
            set {
                this.indVenctoCcsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indiceFeitoConferido {
            get {
                return this.indiceFeitoConferidoField;
            }
            set {
                this.indiceFeitoConferidoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string instituicao {
            get {
                return this.instituicaoField;
            }
            set {
                this.instituicaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomePessoaWebService {
            get {
                return this.nomePessoaWebServiceField;
            }
            set {
                this.nomePessoaWebServiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numAgencia {
            get {
                return this.numAgenciaField;
            }
            set {
                this.numAgenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numCCusto {
            get {
                return this.numCCustoField;
            }
            set {
                this.numCCustoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numCliente {
            get {
                return this.numClienteField;
            }
            set {
                this.numClienteField = value;
            }
        }
        
        public int numCtrlLif_CSS {
            get {
                return this.numCtrlLif_CSSField;
            }
            set {
                this.numCtrlLif_CSSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numGerente {
            get {
                return this.numGerenteField;
            }
            set {
                this.numGerenteField = value;
            }
        }
        
        public int numIntervaloCarta {
            get {
                return this.numIntervaloCartaField;
            }
            set {
                this.numIntervaloCartaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numIsento {
            get {
                return this.numIsentoField;
            }
            set {
                this.numIsentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numeroArea {
            get {
                return this.numeroAreaField;
            }
            set {
                this.numeroAreaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numeroEnderecoHabilitado {
            get {
                return this.numeroEnderecoHabilitadoField;
            }
            set {
                this.numeroEnderecoHabilitadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string participanteCadastroCompleto {
            get {
                return this.participanteCadastroCompletoField;
            }
            set {
                this.participanteCadastroCompletoField = value;
            }
        }
        
        public int permanencia {
            get {
                return this.permanenciaField;
            }
            set {
                this.permanenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string permiteClienteBloqueado {
            get {
                return this.permiteClienteBloqueadoField;
            }
            set {
                this.permiteClienteBloqueadoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pesquisaPessoaSuspeita {
            get {
                return this.pesquisaPessoaSuspeitaField;
            }
            set {
                this.pesquisaPessoaSuspeitaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pessoaDuplicada {
            get {
                return this.pessoaDuplicadaField;
            }
            set {
                this.pessoaDuplicadaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string poderesConjuntoCgcCpf {
            get {
                return this.poderesConjuntoCgcCpfField;
            }
            set {
                this.poderesConjuntoCgcCpfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string porteAutomaticoPJ {
            get {
                return this.porteAutomaticoPJField;
            }
            set {
                this.porteAutomaticoPJField = value;
            }
        }
        
        public int prazoSuitability {
            get {
                return this.prazoSuitabilityField;
            }
            set {
                this.prazoSuitabilityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> salarioMinimo {
            get {
                return this.salarioMinimoField;
            }
            set {
                this.salarioMinimoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string siglaInstituicao {
            get {
                return this.siglaInstituicaoField;
            }
            set {
                this.siglaInstituicaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tabelaVeiculo {
            get {
                return this.tabelaVeiculoField;
            }
            set {
                this.tabelaVeiculoField = value;
            }
        }
        
        public int tamanhoComplementoEndereco {
            get {
                return this.tamanhoComplementoEnderecoField;
            }
            set {
                this.tamanhoComplementoEnderecoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string urlGED {
            get {
                return this.urlGEDField;
            }
            set {
                this.urlGEDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> valorMaxContingenciaCip {
            get {
                return this.valorMaxContingenciaCipField;
            }
            set {
                this.valorMaxContingenciaCipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string visitaSomenteClientesDoGerente {
            get {
                return this.visitaSomenteClientesDoGerenteField;
            }
            set {
                this.visitaSomenteClientesDoGerenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string webServiceAutenticacao {
            get {
                return this.webServiceAutenticacaoField;
            }
            set {
                this.webServiceAutenticacaoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOTipoRenda {
        
        private string classBndesField;
        
        private string codRendaField;
        
        private string descricaoField;
        
        private string detalhamentoField;
        
        private string periodicidadeField;
        
        private string tipoPessoaField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string classBndes {
            get {
                return this.classBndesField;
            }
            set {
                this.classBndesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codRenda {
            get {
                return this.codRendaField;
            }
            set {
                this.codRendaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string detalhamento {
            get {
                return this.detalhamentoField;
            }
            set {
                this.detalhamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string periodicidade {
            get {
                return this.periodicidadeField;
            }
            set {
                this.periodicidadeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoPessoa {
            get {
                return this.tipoPessoaField;
            }
            set {
                this.tipoPessoaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaTipoRenda {
        
        private int qtdTipoRendaField;
        
        private TOTipoRenda[] tipoRendaField;
        
        public int qtdTipoRenda {
            get {
                return this.qtdTipoRendaField;
            }
            set {
                this.qtdTipoRendaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TOTipoRenda[] tipoRenda {
            get {
                return this.tipoRendaField;
            }
            set {
                this.tipoRendaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TORendaPessoa {
        
        private string cgcCpfField;
        
        private string codFaixaRendaField;
        
        private string codRendaField;
        
        private string dataField;
        
        private string observacoesField;
        
        private string sequenciaField;
        
        private string tipoRendaField;
        
        private System.Nullable<decimal> valorField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cgcCpf {
            get {
                return this.cgcCpfField;
            }
            set {
                this.cgcCpfField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codFaixaRenda {
            get {
                return this.codFaixaRendaField;
            }
            set {
                this.codFaixaRendaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codRenda {
            get {
                return this.codRendaField;
            }
            set {
                this.codRendaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string observacoes {
            get {
                return this.observacoesField;
            }
            set {
                this.observacoesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sequencia {
            get {
                return this.sequenciaField;
            }
            set {
                this.sequenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoRenda {
            get {
                return this.tipoRendaField;
            }
            set {
                this.tipoRendaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaRendaPessoa {
        
        private int qtdRendaPessoaField;
        
        private TORendaPessoa[] rendaPessoaField;
        
        public int qtdRendaPessoa {
            get {
                return this.qtdRendaPessoaField;
            }
            set {
                this.qtdRendaPessoaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TORendaPessoa[] rendaPessoa {
            get {
                return this.rendaPessoaField;
            }
            set {
                this.rendaPessoaField = value;
            }
        }
    }
}
