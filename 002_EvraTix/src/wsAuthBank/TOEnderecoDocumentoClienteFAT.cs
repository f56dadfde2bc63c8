namespace EvraTix.wsAuthBank {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOEnderecoFAT {
        
        private string dDDField;
        
        private string dDDCelularField;
        
        private string dDIField;
        
        private string dDICelularField;
        
        private string bairroField;
        
        private string caixaPostalField;
        
        private string celularField;
        
        private string cepField;
        
        private string cepCaixaPostalField;
        
        private string cidadeField;
        
        private string cnpjCpfField;
        
        private string codEnderecoField;
        
        private string codPaisField;
        
        private string complementoField;
        
        private string correspondenciaField;
        
        private string dataAtualizacaoField;
        
        private string enderecoField;
        
        private string enderecoSemNumeroField;
        
        private string faxField;
        
        private string indInformeRenField;
        
        private string nomeUsuarioField;
        
        private string numeroField;
        
        private string ramalField;
        
        private string sequenciaField;
        
        private string telefoneField;
        
        private string telefoneSemDDDField;
        
        private string telexField;
        
        private string tipoEnderecoField;
        
        private string tipoResidenciaField;
        
        private string ufField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDD {
            get {
                return this.dDDField;
            }
            set {
                this.dDDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDDCelular {
            get {
                return this.dDDCelularField;
            }
            set {
                this.dDDCelularField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDI {
            get {
                return this.dDIField;
            }
            set {
                this.dDIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDICelular {
            get {
                return this.dDICelularField;
            }
            set {
                this.dDICelularField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string caixaPostal {
            get {
                return this.caixaPostalField;
            }
            set {
                this.caixaPostalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string celular {
            get {
                return this.celularField;
            }
            set {
                this.celularField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cep {
            get {
                return this.cepField;
            }
            set {
                this.cepField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cepCaixaPostal {
            get {
                return this.cepCaixaPostalField;
            }
            set {
                this.cepCaixaPostalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cnpjCpf {
            get {
                return this.cnpjCpfField;
            }
            set {
                this.cnpjCpfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codEndereco {
            get {
                return this.codEnderecoField;
            }
            set {
                this.codEnderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codPais {
            get {
                return this.codPaisField;
            }
            set {
                this.codPaisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string complemento {
            get {
                return this.complementoField;
            }
            set {
                this.complementoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string correspondencia {
            get {
                return this.correspondenciaField;
            }
            set {
                this.correspondenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string enderecoSemNumero {
            get {
                return this.enderecoSemNumeroField;
            }
            set {
                this.enderecoSemNumeroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indInformeRen {
            get {
                return this.indInformeRenField;
            }
            set {
                this.indInformeRenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numero {
            get {
                return this.numeroField;
            }
            set {
                this.numeroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ramal {
            get {
                return this.ramalField;
            }
            set {
                this.ramalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sequencia {
            get {
                return this.sequenciaField;
            }
            set {
                this.sequenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string telefone {
            get {
                return this.telefoneField;
            }
            set {
                this.telefoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string telefoneSemDDD {
            get {
                return this.telefoneSemDDDField;
            }
            set {
                this.telefoneSemDDDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string telex {
            get {
                return this.telexField;
            }
            set {
                this.telexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoEndereco {
            get {
                return this.tipoEnderecoField;
            }
            set {
                this.tipoEnderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoResidencia {
            get {
                return this.tipoResidenciaField;
            }
            set {
                this.tipoResidenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string uf {
            get {
                return this.ufField;
            }
            set {
                this.ufField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TODocumentoEntregueFAT {
        
        private string cgcCpfField;
        
        private string classificacaoField;
        
        private string codDocumentoField;
        
        private byte[] conteudoArquivoField;
        
        private string dataBaseField;
        
        private string dataFimValidadeField;
        
        private string descricaoField;
        
        private string entregueField;
        
        private string nomeArquivoField;
        
        private string nomeUsuarioField;
        
        private string observacoesField;
        
        private string sequenciaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cgcCpf {
            get {
                return this.cgcCpfField;
            }
            set {
                this.cgcCpfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string classificacao {
            get {
                return this.classificacaoField;
            }
            set {
                this.classificacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codDocumento {
            get {
                return this.codDocumentoField;
            }
            set {
                this.codDocumentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", IsNullable=true)]
        public byte[] conteudoArquivo {
            get {
                return this.conteudoArquivoField;
            }
            set {
                this.conteudoArquivoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataBase {
            get {
                return this.dataBaseField;
            }
            set {
                this.dataBaseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataFimValidade {
            get {
                return this.dataFimValidadeField;
            }
            set {
                this.dataFimValidadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string entregue {
            get {
                return this.entregueField;
            }
            set {
                this.entregueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeArquivo {
            get {
                return this.nomeArquivoField;
            }
            set {
                this.nomeArquivoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string observacoes {
            get {
                return this.observacoesField;
            }
            set {
                this.observacoesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sequencia {
            get {
                return this.sequenciaField;
            }
            set {
                this.sequenciaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOClienteApresDesFAT {
        
        private string anoClienteDesdeField;
        
        private string clienteHomeBankField;
        
        private string cnpjCpfField;
        
        private string codAgenciaField;
        
        private string codAtividadeField;
        
        private string codCCustoField;
        
        private string codCategoriaField;
        
        private string codClassifAdministrativaField;
        
        private string codClassifGerencialField;
        
        private string codClienteField;
        
        private string codColigadaField;
        
        private string codFirmaField;
        
        private string codGerenteField;
        
        private string codGerenteAntField;
        
        private string codGlobalField;
        
        private string dataAtualizacaoField;
        
        private string dataAtualizacaoGerenteField;
        
        private string dataCadastroField;
        
        private string dataDesativacaoField;
        
        private string dataDocumentoField;
        
        private string dataRenovacaoField;
        
        private string dataVencimentoField;
        
        private string indFactoringField;
        
        private string indInvestInstitField;
        
        private string indIsentoIofField;
        
        private string indTributaCpmfField;
        
        private string mesClienteDesdeField;
        
        private string nomeField;
        
        private string nomeAtividadeField;
        
        private string nomeCategoriaCliField;
        
        private string nomeUsuarioField;
        
        private string numDocumentoField;
        
        private string obsClienteDesdeField;
        
        private string orgaoExpedidorField;
        
        private string origemCadastroField;
        
        private string regimeTributacaoField;
        
        private string sequenciaField;
        
        private string statusField;
        
        private string tipoDocumentoField;
        
        private string tipoPessoaField;
        
        private string tipoTributacaoField;
        
        private string ufOrgaoExpedidorField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string anoClienteDesde {
            get {
                return this.anoClienteDesdeField;
            }
            set {
                this.anoClienteDesdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string clienteHomeBank {
            get {
                return this.clienteHomeBankField;
            }
            set {
                this.clienteHomeBankField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cnpjCpf {
            get {
                return this.cnpjCpfField;
            }
            set {
                this.cnpjCpfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codAgencia {
            get {
                return this.codAgenciaField;
            }
            set {
                this.codAgenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codAtividade {
            get {
                return this.codAtividadeField;
            }
            set {
                this.codAtividadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCCusto {
            get {
                return this.codCCustoField;
            }
            set {
                this.codCCustoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCategoria {
            get {
                return this.codCategoriaField;
            }
            set {
                this.codCategoriaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codClassifAdministrativa {
            get {
                return this.codClassifAdministrativaField;
            }
            set {
                this.codClassifAdministrativaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codClassifGerencial {
            get {
                return this.codClassifGerencialField;
            }
            set {
                this.codClassifGerencialField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCliente {
            get {
                return this.codClienteField;
            }
            set {
                this.codClienteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codColigada {
            get {
                return this.codColigadaField;
            }
            set {
                this.codColigadaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codFirma {
            get {
                return this.codFirmaField;
            }
            set {
                this.codFirmaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codGerente {
            get {
                return this.codGerenteField;
            }
            set {
                this.codGerenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codGerenteAnt {
            get {
                return this.codGerenteAntField;
            }
            set {
                this.codGerenteAntField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codGlobal {
            get {
                return this.codGlobalField;
            }
            set {
                this.codGlobalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtualizacaoGerente {
            get {
                return this.dataAtualizacaoGerenteField;
            }
            set {
                this.dataAtualizacaoGerenteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataCadastro {
            get {
                return this.dataCadastroField;
            }
            set {
                this.dataCadastroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataDesativacao {
            get {
                return this.dataDesativacaoField;
            }
            set {
                this.dataDesativacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataDocumento {
            get {
                return this.dataDocumentoField;
            }
            set {
                this.dataDocumentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataRenovacao {
            get {
                return this.dataRenovacaoField;
            }
            set {
                this.dataRenovacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataVencimento {
            get {
                return this.dataVencimentoField;
            }
            set {
                this.dataVencimentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indFactoring {
            get {
                return this.indFactoringField;
            }
            set {
                this.indFactoringField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indInvestInstit {
            get {
                return this.indInvestInstitField;
            }
            set {
                this.indInvestInstitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indIsentoIof {
            get {
                return this.indIsentoIofField;
            }
            set {
                this.indIsentoIofField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indTributaCpmf {
            get {
                return this.indTributaCpmfField;
            }
            set {
                this.indTributaCpmfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string mesClienteDesde {
            get {
                return this.mesClienteDesdeField;
            }
            set {
                this.mesClienteDesdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeAtividade {
            get {
                return this.nomeAtividadeField;
            }
            set {
                this.nomeAtividadeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeCategoriaCli {
            get {
                return this.nomeCategoriaCliField;
            }
            set {
                this.nomeCategoriaCliField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numDocumento {
            get {
                return this.numDocumentoField;
            }
            set {
                this.numDocumentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string obsClienteDesde {
            get {
                return this.obsClienteDesdeField;
            }
            set {
                this.obsClienteDesdeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string orgaoExpedidor {
            get {
                return this.orgaoExpedidorField;
            }
            set {
                this.orgaoExpedidorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string origemCadastro {
            get {
                return this.origemCadastroField;
            }
            set {
                this.origemCadastroField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string regimeTributacao {
            get {
                return this.regimeTributacaoField;
            }
            set {
                this.regimeTributacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sequencia {
            get {
                return this.sequenciaField;
            }
            set {
                this.sequenciaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoDocumento {
            get {
                return this.tipoDocumentoField;
            }
            set {
                this.tipoDocumentoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoPessoa {
            get {
                return this.tipoPessoaField;
            }
            set {
                this.tipoPessoaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoTributacao {
            get {
                return this.tipoTributacaoField;
            }
            set {
                this.tipoTributacaoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ufOrgaoExpedidor {
            get {
                return this.ufOrgaoExpedidorField;
            }
            set {
                this.ufOrgaoExpedidorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOClienteIntegracaoFAT {
        
        private TOClienteApresDesFAT clienteField;
        
        private TODocumentoEntregueFAT[] documentoEntregueField;
        
        private TOEnderecoFAT[] enderecoField;
        
        private TOIdentificacaoPessoaFAT[] identificacaoPessoaField;
        
        private TONomeCompletoFAT nomeCompletoField;
        
        private TOPessoaFAT pessoaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TOClienteApresDesFAT cliente {
            get {
                return this.clienteField;
            }
            set {
                this.clienteField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TODocumentoEntregueFAT[] documentoEntregue {
            get {
                return this.documentoEntregueField;
            }
            set {
                this.documentoEntregueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TOEnderecoFAT[] endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TOIdentificacaoPessoaFAT[] identificacaoPessoa {
            get {
                return this.identificacaoPessoaField;
            }
            set {
                this.identificacaoPessoaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TONomeCompletoFAT nomeCompleto {
            get {
                return this.nomeCompletoField;
            }
            set {
                this.nomeCompletoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public TOPessoaFAT pessoa {
            get {
                return this.pessoaField;
            }
            set {
                this.pessoaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    public partial class TOListaClienteIntegracaoFAT {
        
        private TOClienteIntegracaoFAT[] clienteField;
        
        private int qtdClienteField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TOClienteIntegracaoFAT[] cliente {
            get {
                return this.clienteField;
            }
            set {
                this.clienteField = value;
            }
        }
        
        /// <remarks/>
        public int qtdCliente {
            get {
                return this.qtdClienteField;
            }
            set {
                this.qtdClienteField = value;
            }
        }
    }
}
