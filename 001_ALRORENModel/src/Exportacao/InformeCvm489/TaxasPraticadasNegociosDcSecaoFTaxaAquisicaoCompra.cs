#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra
    /// TAXA_NEGOC_DICRED_MES_ATIV_RF_DESC_COMPRA
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra
    {
        /// <summary>
        /// Mínima
        /// TX_MIN
        /// </summary>
        [XmlElement(ElementName = "TX_MIN")]
        public string Minima { get; set; }

        /// <summary>
        /// Média
        /// TX_MEDIO
        /// </summary>
        [XmlElement(ElementName = "TX_MEDIO")]
        public string Media { get; set; }

        /// <summary>
        /// Máximo
        /// TX_MAXIMO
        /// </summary>
        [XmlElement(ElementName = "TX_MAXIMO")]
        public string Maximo { get; set; }
    }
}
