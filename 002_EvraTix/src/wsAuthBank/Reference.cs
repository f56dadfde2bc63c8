#pragma warning disable 1591

namespace EvraTix.wsAuthBank {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaPontoAtendimento {
        
        private TOPontoAtendimento[] pontoAtendimentoField;
        
        private int qtdPontoAtendimentoField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TOPontoAtendimento[] pontoAtendimento {
            get {
                return this.pontoAtendimentoField;
            }
            set {
                this.pontoAtendimentoField = value;
            }
        }
        
        public int qtdPontoAtendimento {
            get {
                return this.qtdPontoAtendimentoField;
            }
            set {
                this.qtdPontoAtendimentoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TONivelRisco {
        
        private string dataAtualizacaoField;
        
        private string nivelField;
        
        private string nomeUsuarioField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nivel {
            get {
                return this.nivelField;
            }
            set {
                this.nivelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaNivelRisco {
        
        private TONivelRisco[] nivelRiscoField;
        
        private int qtdNivelRiscoField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TONivelRisco[] nivelRisco {
            get {
                return this.nivelRiscoField;
            }
            set {
                this.nivelRiscoField = value;
            }
        }
        
        public int qtdNivelRisco {
            get {
                return this.qtdNivelRiscoField;
            }
            set {
                this.qtdNivelRiscoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOTipoRisco {
        
        private string dataAtualizacaoField;
        
        private string nomeUsuarioField;
        
        private string tipoRiscoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoRisco {
            get {
                return this.tipoRiscoField;
            }
            set {
                this.tipoRiscoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaTipoRisco {
        
        private int qtdTipoRiscoField;
        
        private TOTipoRisco[] tipoRiscoField;
        
        public int qtdTipoRisco {
            get {
                return this.qtdTipoRiscoField;
            }
            set {
                this.qtdTipoRiscoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TOTipoRisco[] tipoRisco {
            get {
                return this.tipoRiscoField;
            }
            set {
                this.tipoRiscoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TORiscoPessoa {
        
        private string cgcCpfField;
        
        private string dataAtualizacaoField;
        
        private string dataAvaliacaoField;
        
        private string dataFimField;
        
        private string historicoField;
        
        private string nivelField;
        
        private string nomeField;
        
        private string nomeUsuarioField;
        
        private string tipoRiscoField;
        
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
        public string dataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAvaliacao {
            get {
                return this.dataAvaliacaoField;
            }
            set {
                this.dataAvaliacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataFim {
            get {
                return this.dataFimField;
            }
            set {
                this.dataFimField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string historico {
            get {
                return this.historicoField;
            }
            set {
                this.historicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nivel {
            get {
                return this.nivelField;
            }
            set {
                this.nivelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoRisco {
            get {
                return this.tipoRiscoField;
            }
            set {
                this.tipoRiscoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaRiscoPessoa {
        
        private int qtdRiscoPessoaField;
        
        private TORiscoPessoa[] riscoPessoaField;
        
        public int qtdRiscoPessoa {
            get {
                return this.qtdRiscoPessoaField;
            }
            set {
                this.qtdRiscoPessoaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TORiscoPessoa[] riscoPessoa {
            get {
                return this.riscoPessoaField;
            }
            set {
                this.riscoPessoaField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TORestricao {
        
        private string codRestricaoField;
        
        private string grauPEPField;
        
        private string nomeField;
        
        private string tipoRestricaoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codRestricao {
            get {
                return this.codRestricaoField;
            }
            set {
                this.codRestricaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string grauPEP {
            get {
                return this.grauPEPField;
            }
            set {
                this.grauPEPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoRestricao {
            get {
                return this.tipoRestricaoField;
            }
            set {
                this.tipoRestricaoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaRestricao {
        
        private int qtdRestricaoField;
        
        private TORestricao[] restricaoField;
        
        public int qtdRestricao {
            get {
                return this.qtdRestricaoField;
            }
            set {
                this.qtdRestricaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TORestricao[] restricao {
            get {
                return this.restricaoField;
            }
            set {
                this.restricaoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TORestricaoPessoa {
        
        private string cgcCpfField;
        
        private string cgcCpfTitField;
        
        private string codCargoField;
        
        private string codOrgaoField;
        
        private string codRestricaoField;
        
        private string codRestricaoPessoaField;
        
        private string dataAtualizacaoField;
        
        private string dataCancelamentoField;
        
        private string dataOcorrenciaField;
        
        private string dataRegistroField;
        
        private string dataRegularizacaoField;
        
        private string dataTerminoField;
        
        private string fonteInformacaoField;
        
        private string nomeRestricaoField;
        
        private string nomeUsuarioField;
        
        private string numDocumentoField;
        
        private string observacoesField;
        
        private string sequenciaField;
        
        private string tipoRestricaoField;
        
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
        public string cgcCpfTit {
            get {
                return this.cgcCpfTitField;
            }
            set {
                this.cgcCpfTitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCargo {
            get {
                return this.codCargoField;
            }
            set {
                this.codCargoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codOrgao {
            get {
                return this.codOrgaoField;
            }
            set {
                this.codOrgaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codRestricao {
            get {
                return this.codRestricaoField;
            }
            set {
                this.codRestricaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codRestricaoPessoa {
            get {
                return this.codRestricaoPessoaField;
            }
            set {
                this.codRestricaoPessoaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataCancelamento {
            get {
                return this.dataCancelamentoField;
            }
            set {
                this.dataCancelamentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataOcorrencia {
            get {
                return this.dataOcorrenciaField;
            }
            set {
                this.dataOcorrenciaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataRegistro {
            get {
                return this.dataRegistroField;
            }
            set {
                this.dataRegistroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataRegularizacao {
            get {
                return this.dataRegularizacaoField;
            }
            set {
                this.dataRegularizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataTermino {
            get {
                return this.dataTerminoField;
            }
            set {
                this.dataTerminoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fonteInformacao {
            get {
                return this.fonteInformacaoField;
            }
            set {
                this.fonteInformacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeRestricao {
            get {
                return this.nomeRestricaoField;
            }
            set {
                this.nomeRestricaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numDocumento {
            get {
                return this.numDocumentoField;
            }
            set {
                this.numDocumentoField = value;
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
        public string tipoRestricao {
            get {
                return this.tipoRestricaoField;
            }
            set {
                this.tipoRestricaoField = value;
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaRestricaoPessoa {
        
        private int qtdRestricaoPessoaField;
        
        private TORestricaoPessoa[] restricaoPessoaField;
        
        public int qtdRestricaoPessoa {
            get {
                return this.qtdRestricaoPessoaField;
            }
            set {
                this.qtdRestricaoPessoaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TORestricaoPessoa[] restricaoPessoa {
            get {
                return this.restricaoPessoaField;
            }
            set {
                this.restricaoPessoaField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TODominioFAT {
        
        private string codDominioField;
        
        private string descricaoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codDominio {
            get {
                return this.codDominioField;
            }
            set {
                this.codDominioField = value;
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
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaDominio {
        
        private TODominioFAT[] dominioField;
        
        private int qtdDominioField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TODominioFAT[] dominio {
            get {
                return this.dominioField;
            }
            set {
                this.dominioField = value;
            }
        }
        
        public int qtdDominio {
            get {
                return this.qtdDominioField;
            }
            set {
                this.qtdDominioField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOComposPoderes {
        
        private string codAtoField;
        
        private string codCategoriaField;
        
        private string codClienteField;
        
        private string cpfResponsavelField;
        
        private string numDocumentoField;
        
        private int qtdCategoriaField;
        
        private string sequenciaResponsavelField;
        
        private string tipoPoderField;
        
        private System.Nullable<decimal> valorField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codAto {
            get {
                return this.codAtoField;
            }
            set {
                this.codAtoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCategoria {
            get {
                return this.codCategoriaField;
            }
            set {
                this.codCategoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCliente {
            get {
                return this.codClienteField;
            }
            set {
                this.codClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cpfResponsavel {
            get {
                return this.cpfResponsavelField;
            }
            set {
                this.cpfResponsavelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numDocumento {
            get {
                return this.numDocumentoField;
            }
            set {
                this.numDocumentoField = value;
            }
        }
        
        public int qtdCategoria {
            get {
                return this.qtdCategoriaField;
            }
            set {
                this.qtdCategoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sequenciaResponsavel {
            get {
                return this.sequenciaResponsavelField;
            }
            set {
                this.sequenciaResponsavelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoPoder {
            get {
                return this.tipoPoderField;
            }
            set {
                this.tipoPoderField = value;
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaComposPoderes {
        
        private TOComposPoderes[] composPoderesField;
        
        private int qtdComposPoderesField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TOComposPoderes[] composPoderes {
            get {
                return this.composPoderesField;
            }
            set {
                this.composPoderesField = value;
            }
        }
        
        public int qtdComposPoderes {
            get {
                return this.qtdComposPoderesField;
            }
            set {
                this.qtdComposPoderesField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TODocumentoResponsavelAto {
        
        private string codAtoField;
        
        private string codCategoriaField;
        
        private string codClienteField;
        
        private string codFuncaoField;
        
        private string codIndiceField;
        
        private string cpfResponsavelField;
        
        private string dataAtivacaoField;
        
        private string dataAtualizacaoField;
        
        private string dataDesativacaoField;
        
        private string descricaoDocumentoField;
        
        private string indValorIndeterminadoField;
        
        private int movimentaCCField;
        
        private int movimentaCC5Field;
        
        private int movimentaCPField;
        
        private int movimentaCtaInvestField;
        
        private int movimentaOutrosField;
        
        private int movimentaPoupancaField;
        
        private string nomeClienteField;
        
        private string nomeResponsavelField;
        
        private string nomeUsuarioField;
        
        private string numDocumentoField;
        
        private string observacoesField;
        
        private string sequenciaResponsavelField;
        
        private string tipoPoderField;
        
        private System.Nullable<decimal> valorField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codAto {
            get {
                return this.codAtoField;
            }
            set {
                this.codAtoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCategoria {
            get {
                return this.codCategoriaField;
            }
            set {
                this.codCategoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCliente {
            get {
                return this.codClienteField;
            }
            set {
                this.codClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codFuncao {
            get {
                return this.codFuncaoField;
            }
            set {
                this.codFuncaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codIndice {
            get {
                return this.codIndiceField;
            }
            set {
                this.codIndiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cpfResponsavel {
            get {
                return this.cpfResponsavelField;
            }
            set {
                this.cpfResponsavelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtivacao {
            get {
                return this.dataAtivacaoField;
            }
            set {
                this.dataAtivacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataAtualizacao {
            get {
                return this.dataAtualizacaoField;
            }
            set {
                this.dataAtualizacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataDesativacao {
            get {
                return this.dataDesativacaoField;
            }
            set {
                this.dataDesativacaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string descricaoDocumento {
            get {
                return this.descricaoDocumentoField;
            }
            set {
                this.descricaoDocumentoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string indValorIndeterminado {
            get {
                return this.indValorIndeterminadoField;
            }
            set {
                this.indValorIndeterminadoField = value;
            }
        }
        
        public int movimentaCC {
            get {
                return this.movimentaCCField;
            }
            set {
                this.movimentaCCField = value;
            }
        }
        
        public int movimentaCC5 {
            get {
                return this.movimentaCC5Field;
            }
            set {
                this.movimentaCC5Field = value;
            }
        }
        
        public int movimentaCP {
            get {
                return this.movimentaCPField;
            }
            set {
                this.movimentaCPField = value;
            }
        }
        
        public int movimentaCtaInvest {
            get {
                return this.movimentaCtaInvestField;
            }
            set {
                this.movimentaCtaInvestField = value;
            }
        }
        
        public int movimentaOutros {
            get {
                return this.movimentaOutrosField;
            }
            set {
                this.movimentaOutrosField = value;
            }
        }
        
        public int movimentaPoupanca {
            get {
                return this.movimentaPoupancaField;
            }
            set {
                this.movimentaPoupancaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeCliente {
            get {
                return this.nomeClienteField;
            }
            set {
                this.nomeClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeResponsavel {
            get {
                return this.nomeResponsavelField;
            }
            set {
                this.nomeResponsavelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeUsuario {
            get {
                return this.nomeUsuarioField;
            }
            set {
                this.nomeUsuarioField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string numDocumento {
            get {
                return this.numDocumentoField;
            }
            set {
                this.numDocumentoField = value;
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
        public string sequenciaResponsavel {
            get {
                return this.sequenciaResponsavelField;
            }
            set {
                this.sequenciaResponsavelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tipoPoder {
            get {
                return this.tipoPoderField;
            }
            set {
                this.tipoPoderField = value;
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TOListaDocumentoResponsavelAto {
        
        private TODocumentoResponsavelAto[] documentoResponsavelAtoField;
        
        private int qtdDocumentoResponsavelAtoField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("item", IsNullable=false)]
        public TODocumentoResponsavelAto[] documentoResponsavelAto {
            get {
                return this.documentoResponsavelAtoField;
            }
            set {
                this.documentoResponsavelAtoField = value;
            }
        }
        
        public int qtdDocumentoResponsavelAto {
            get {
                return this.qtdDocumentoResponsavelAtoField;
            }
            set {
                this.qtdDocumentoResponsavelAtoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://literal.autbank.com.br")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class TORepresentante {
        
        private string codCategoriaField;
        
        private string codClienteField;
        
        private string codFuncaoField;
        
        private string cpfRepresentanteField;
        
        private string dataInclusaoField;
        
        private string dataMandatoField;
        
        private string dataVigenciaDeField;
        
        private string nomeClienteField;
        
        private string nomeRepresentanteField;
        
        private int nroRepresentanteField;
        
        private string sequenciaRepresentanteField;
        
        private string usuarioInclusaoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCategoria {
            get {
                return this.codCategoriaField;
            }
            set {
                this.codCategoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codCliente {
            get {
                return this.codClienteField;
            }
            set {
                this.codClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string codFuncao {
            get {
                return this.codFuncaoField;
            }
            set {
                this.codFuncaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string cpfRepresentante {
            get {
                return this.cpfRepresentanteField;
            }
            set {
                this.cpfRepresentanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataInclusao {
            get {
                return this.dataInclusaoField;
            }
            set {
                this.dataInclusaoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataMandato {
            get {
                return this.dataMandatoField;
            }
            set {
                this.dataMandatoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataVigenciaDe {
            get {
                return this.dataVigenciaDeField;
            }
            set {
                this.dataVigenciaDeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeCliente {
            get {
                return this.nomeClienteField;
            }
            set {
                this.nomeClienteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nomeRepresentante {
            get {
                return this.nomeRepresentanteField;
            }
            set {
                this.nomeRepresentanteField = value;
            }
        }
        
        public int nroRepresentante {
            get {
                return this.nroRepresentanteField;
            }
            set {
                this.nroRepresentanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sequenciaRepresentante {
            get {
                return this.sequenciaRepresentanteField;
            }
            set {
                this.sequenciaRepresentanteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string usuarioInclusao {
            get {
                return this.usuarioInclusaoField;
            }
            set {
                this.usuarioInclusaoField = value;
            }
        }
    }
}

#pragma warning restore 1591
