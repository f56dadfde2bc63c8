#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda
    /// TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_DESC_VENDA
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda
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
