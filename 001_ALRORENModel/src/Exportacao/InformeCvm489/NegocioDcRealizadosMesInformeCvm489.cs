/*
 * Describes the month's credit-right dealings as one XML block. A container holds twelve section
 * properties, each typed with its own small class and renamed by XmlElement. Most section classes
 * carry Quantidade and a value as strings, and the alienation-type ones add an accounting value.
 * Because each section is a separate object, a caller can fill some sections and leave others
 * null; XmlSerializer skips the null ones.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// XmlSerializer writes the sections as child elements in the order the properties are declared
    /// here.
    /// </summary>
    public class NegocioDcRealizadosMesInformeCvm489
    {
        /// <summary>
        /// The first six sections, AQUISICOES through NEGOC_DICRED_MES_INAD, use types whose
        /// members are all written as QT_DICRED_AQUIS and VL_DICRED_AQUIS. In the output they
        /// differ only by the enclosing element name.
        /// </summary>
        [XmlElement(ElementName = "AQUISICOES")]
        public NegocioDcRealizadosSecaoAquisicao NegocioDcRealizadosSecaoAquisicao { get; set; }
        [XmlElement(ElementName = "NEGOC_DICRED_MES_AQUIS")]
        public NegocioDcRealizadosSecaoComAquisicao NegocioDcRealizadosSecaoComAquisicao { get; set; }
        [XmlElement(ElementName = "NEGOC_DICRED_MES_SEM_AQUIS")]
        public NegocioDcRealizadosSecaoSemAquisicao NegocioDcRealizadosSecaoSemAquisicao { get; set; }
        [XmlElement(ElementName = "NEGOC_DICRED_MES_VENC_ADIMPL")]
        public NegocioDcRealizadosSecaoVencerAdimplentes NegocioDcRealizadosSecaoVencerAdimplentes { get; set; }
        [XmlElement(ElementName = "NEGOC_DICRED_MES_VENC_INAD")]
        public NegocioDcRealizadosSecaoVencerInadimplentes NegocioDcRealizadosSecaoVencerInadimplentes { get; set; }
        [XmlElement(ElementName = "NEGOC_DICRED_MES_INAD")]
        public NegocioDcRealizadosSecaoInadimplentes NegocioDcRealizadosSecaoInadimplentes { get; set; }
        /// <summary>
        /// From here the sections carry DICRED_MES_ALIEN names; the four shown below this container
        /// share the three-member alienation shape.
        /// </summary>
        [XmlElement(ElementName = "DICRED_MES_ALIEN")]
        public NegocioDcRealizadosSecaoAlienacoes NegocioDcRealizadosSecaoAlienacoes { get; set; }
        [XmlElement(ElementName = "DICRED_MES_ALIEN_CEDENT")]
        public NegocioDcRealizadosSecaoAlienacoesParaCedente NegocioDcRealizadosSecaoAlienacoesParaCedente { get; set; }
        [XmlElement(ElementName = "DICRED_MES_ALIEN_PREST")]
        public NegocioDcRealizadosSecaoAlienacoesParaPrestadores NegocioDcRealizadosSecaoAlienacoesParaPrestadores { get; set; }
        [XmlElement(ElementName = "DICRED_MES_ALIEN_TERCR")]
        public NegocioDcRealizadosSecaoAlienacoesParaTerceiros NegocioDcRealizadosSecaoAlienacoesParaTerceiros { get; set; }
        [XmlElement(ElementName = "DICRED_MES_ALIEN_SUBST")]
        public NegocioDcRealizadosSecaoSubstituicoes NegocioDcRealizadosSecaoSubstituicoes { get; set; }
        [XmlElement(ElementName = "DICRED_MES_ALIEN_RECOMP")]
        public NegocioDcRealizadosSecaoRecompras NegocioDcRealizadosSecaoRecompras { get; set; }

    }

    /// <summary>
    /// In this two-member section Quantidade becomes QT_DICRED_AQUIS and Valor becomes
    /// VL_DICRED_AQUIS, both written as given text. The five classes that follow repeat this shape
    /// unchanged.
    /// </summary>
    public class NegocioDcRealizadosSecaoAquisicao
    {
        [XmlElement(ElementName = "QT_DICRED_AQUIS")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_AQUIS")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Same members and element names as NegocioDcRealizadosSecaoAquisicao, but a separate type:
    /// renaming an element here affects only the NEGOC_DICRED_MES_AQUIS section.
    /// </summary>
    public class NegocioDcRealizadosSecaoComAquisicao
    {
        [XmlElement(ElementName = "QT_DICRED_AQUIS")]
        public string Quantidade { get; set; }
        
        [XmlElement(ElementName = "VL_DICRED_AQUIS")]
        public string Valor { get; set; }
    }

    public class NegocioDcRealizadosSecaoSemAquisicao
    {
        [XmlElement(ElementName = "QT_DICRED_AQUIS")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_AQUIS")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Used only for NEGOC_DICRED_MES_VENC_ADIMPL, with the same QT/VL acquisition element names.
    /// </summary>
    public class NegocioDcRealizadosSecaoVencerAdimplentes
    {
        [XmlElement(ElementName = "QT_DICRED_AQUIS")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_AQUIS")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Used only for NEGOC_DICRED_MES_VENC_INAD, with the same element names as the other
    /// two-member sections.
    /// </summary>
    public class NegocioDcRealizadosSecaoVencerInadimplentes
    {
        [XmlElement(ElementName = "QT_DICRED_AQUIS")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_AQUIS")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Used only for NEGOC_DICRED_MES_INAD.
    /// </summary>
    public class NegocioDcRealizadosSecaoInadimplentes
    {
        [XmlElement(ElementName = "QT_DICRED_AQUIS")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_AQUIS")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// In this three-member alienation section ValorTotal maps to VL_DICRED_ALIEN and
    /// ValorContabilTotal maps to VL_DICRED_ALIEN_CONTAB. The three classes after it repeat this
    /// shape exactly.
    /// </summary>
    public class NegocioDcRealizadosSecaoAlienacoes
    {
        [XmlElement(ElementName = "QT_DICRED_ALIEN")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN")]
        public string ValorTotal { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN_CONTAB")]
        public string ValorContabilTotal { get; set; }
    }

    /// <summary>
    /// Filled for DICRED_MES_ALIEN_CEDENT with the same three element names.
    /// </summary>
    public class NegocioDcRealizadosSecaoAlienacoesParaCedente
    {
        [XmlElement(ElementName = "QT_DICRED_ALIEN")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN")]
        public string ValorTotal { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN_CONTAB")]
        public string ValorContabilTotal { get; set; }
    }

    /// <summary>
    /// Filled for DICRED_MES_ALIEN_PREST.
    /// </summary>
    public class NegocioDcRealizadosSecaoAlienacoesParaPrestadores
    {
        [XmlElement(ElementName = "QT_DICRED_ALIEN")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN")]
        public string ValorTotal { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN_CONTAB")]
        public string ValorContabilTotal { get; set; }
    }

    /// <summary>
    /// Filled for DICRED_MES_ALIEN_TERCR.
    /// </summary>
    public class NegocioDcRealizadosSecaoAlienacoesParaTerceiros
    {
        [XmlElement(ElementName = "QT_DICRED_ALIEN")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN")]
        public string ValorTotal { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN_CONTAB")]
        public string ValorContabilTotal { get; set; }
    }

}
