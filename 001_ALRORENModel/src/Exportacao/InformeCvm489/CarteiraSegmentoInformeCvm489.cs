/*
 * Describes the segment breakdown of the portfolio as nested string properties for XmlSerializer.
 * The parent CarteiraSegmentoInformeCvm489 mixes flat amounts with five section objects, and each
 * section class starts with a VL_SOM_ total tag followed by its detail tags. Nothing here computes
 * or checks those totals: every value is text set by the caller and written verbatim. A null
 * property, whether a string or a whole section, is left out of the XML, and elements appear in
 * the order the properties are declared.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// Flat amounts and sections interleave in the output: VL_SOM_CART_SEGMT, VL_IND and
    /// VL_MERC_IMOBIL come first, then SEGMT_COMERC. The letters A to K in the property names
    /// follow the output sequence.
    /// </summary>
    public class CarteiraSegmentoInformeCvm489
    {
        [XmlElement(ElementName = "VL_SOM_CART_SEGMT")]
        public string CarteiraSegmento { get; set; }

        [XmlElement(ElementName = "VL_IND")]
        public string CarteiraSegmentoA { get; set; }

        [XmlElement(ElementName = "VL_MERC_IMOBIL")]
        public string CarteiraSegmentoB { get; set; }

        /// <summary>
        /// Leaving this section null omits SEGMT_COMERC together with its four child tags, while
        /// setting it with every string null writes an empty SEGMT_COMERC element.
        /// </summary>
        [XmlElement(ElementName = "SEGMT_COMERC")]
        public CarteiraSegmentoSecaoC CarteiraSegmentoSecaoC { get; set; }

        [XmlElement(ElementName = "SEGMT_SERV")]
        public CarteiraSegmentoSecaoD CarteiraSegmentoSecaoD { get; set; }

        [XmlElement(ElementName = "VL_AGRONEG")]
        public string CarteiraSegmentoE { get; set; }

        [XmlElement(ElementName = "SEGMT_FINANC")]
        public CarteiraSegmentoSecaoF CarteiraSegmentoSecaoF { get; set; }

        [XmlElement(ElementName = "VL_CART_CRED")]
        public string CarteiraSegmentoG { get; set; }

        [XmlElement(ElementName = "SEGMT_FACT")]
        public CarteiraSegmentoSecaoH CarteiraSegmentoSecaoH { get; set; }

        [XmlElement(ElementName = "SEGMT_SETOR_PUBLIC")]
        public CarteiraSegmentoSecaoI CarteiraSegmentoSecaoI { get; set; }

        [XmlElement(ElementName = "VL_ACAO_JUDIC")]
        public string CarteiraSegmentoJ { get; set; }

        [XmlElement(ElementName = "VL_PROPRD_MARCA_PATENT")]
        public string CarteiraSegmentoK { get; set; }
    }

    /// <summary>
    /// Each section class has the same shape: the unsuffixed property holds the total tag and the
    /// numbered ones hold the detail tags. For example, CarteiraSegmentoC maps to
    /// VL_SOM_SEGMT_COMERC and C1 to C3 map to the rest.
    /// </summary>
    public class CarteiraSegmentoSecaoC
    {
        [XmlElement(ElementName = "VL_SOM_SEGMT_COMERC")]
        public string CarteiraSegmentoC { get; set; }

        [XmlElement(ElementName = "VL_COMERC")]
        public string CarteiraSegmentoC1 { get; set; }

        [XmlElement(ElementName = "VL_COMERC_VARJ")]
        public string CarteiraSegmentoC2 { get; set; }

        [XmlElement(ElementName = "VL_ARREND_MERCNT")]
        public string CarteiraSegmentoC3 { get; set; }
    }

    public class CarteiraSegmentoSecaoD
    {
        [XmlElement(ElementName = "VL_SOM_SEGMT_SERV")]
        public string CarteiraSegmentoD { get; set; }

        [XmlElement(ElementName = "VL_SERV")]
        public string CarteiraSegmentoD1 { get; set; }

        [XmlElement(ElementName = "VL_SERV_PUBLIC")]
        public string CarteiraSegmentoD2 { get; set; }

        [XmlElement(ElementName = "VL_SERV_EDUC")]
        public string CarteiraSegmentoD3 { get; set; }

        [XmlElement(ElementName = "VL_SERV_ENTRETEN")]
        public string CarteiraSegmentoD4 { get; set; }
    }

    /// <summary>
    /// This is the largest section, with a total and eight detail tags. The total is not derived
    /// from F1 to F8 here, so keeping them consistent is up to the caller.
    /// </summary>
    public class CarteiraSegmentoSecaoF
    {
        [XmlElement(ElementName = "VL_SOM_SEGMT_FINANC")]
        public string CarteiraSegmentoF { get; set; }

        [XmlElement(ElementName = "VL_FINANC_CRED_PESSOA")]
        public string CarteiraSegmentoF1 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_CRED_PESSOA_CONSIG")]
        public string CarteiraSegmentoF2 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_CRED_CORPOR")]
        public string CarteiraSegmentoF3 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_MMARKET")]
        public string CarteiraSegmentoF4 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_VEICL")]
        public string CarteiraSegmentoF5 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_IMOBIL_EMPSRL")]
        public string CarteiraSegmentoF6 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_IMOBIL_RESID")]
        public string CarteiraSegmentoF7 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_OUTRO")]
        public string CarteiraSegmentoF8 { get; set; }
    }

    /// <summary>
    /// A section with two detail tags, written under SEGMT_FACT.
    /// </summary>
    public class CarteiraSegmentoSecaoH
    {
        [XmlElement(ElementName = "VL_SOM_SEGMT_FACT")]
        public string CarteiraSegmentoH { get; set; }

        [XmlElement(ElementName = "VL_FACT_PESSOA")]
        public string CarteiraSegmentoH1 { get; set; }

        [XmlElement(ElementName = "VL_FACT_CORPOR")]
        public string CarteiraSegmentoH2 { get; set; }
    }

    /// <summary>
    /// A section with four detail tags, written under SEGMT_SETOR_PUBLIC.
    /// </summary>
    public class CarteiraSegmentoSecaoI
    {
        [XmlElement(ElementName = "VL_SOM_SEGMT_SETOR_PUBLIC")]
        public string CarteiraSegmentoI { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_PRECAT")]
        public string CarteiraSegmentoI1 { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_CRED_TRIBUT")]
        public string CarteiraSegmentoI2 { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_ROYA")]
        public string CarteiraSegmentoI3 { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_OUTRO")]
        public string CarteiraSegmentoI4 { get; set; }
    }
}
