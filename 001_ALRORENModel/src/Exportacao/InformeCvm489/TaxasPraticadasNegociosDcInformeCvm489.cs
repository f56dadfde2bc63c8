#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcInformeCvm489
    /// </summary>
    public class TaxasPraticadasNegociosDcInformeCvm489
    {
        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_AQUIS")]
        public TaxasPraticadasNegociosDcSecaoA TaxasPraticadasNegociosDcSecaoA { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoB
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_SEM_AQUIS")]
        public TaxasPraticadasNegociosDcSecaoB TaxasPraticadasNegociosDcSecaoB { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoC
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_VALOR_MOBILI")]
        public TaxasPraticadasNegociosDcSecaoC TaxasPraticadasNegociosDcSecaoC { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoD
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_TITPUB_FED")]
        public TaxasPraticadasNegociosDcSecaoD TaxasPraticadasNegociosDcSecaoD { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoE
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_CDB")]
        public TaxasPraticadasNegociosDcSecaoE TaxasPraticadasNegociosDcSecaoE { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoF
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_ATIV_RF")]
        public TaxasPraticadasNegociosDcSecaoF TaxasPraticadasNegociosDcSecaoF { get; set; }
    }
}
