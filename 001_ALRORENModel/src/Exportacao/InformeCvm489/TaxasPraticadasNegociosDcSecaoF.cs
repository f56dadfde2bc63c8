#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoF
    /// TAXA_NEGOC_DICRED_MES_ATIV_RF
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoF
    {
        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra
        /// TAXA_NEGOC_DICRED_MES_ATIV_RF_DESC_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_ATIV_RF_DESC_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoVenda
        /// TAXA_NEGOC_DICRED_MES_ATIV_RF_DESC_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_ATIV_RF_DESC_VENDA")]
        public TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoVenda TaxasPraticadasNegociosDcSecaoFTaxaAquisicaoVenda { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoFTaxaJurosCompra
        /// TAXA_NEGOC_DICRED_MES_ATIV_RF_JUROS_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_ATIV_RF_JUROS_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoFTaxaJurosCompra TaxasPraticadasNegociosDcSecaoFTaxaJurosCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoFTaxaJurosVenda
        /// TAXA_NEGOC_DICRED_MES_ATIV_RF_JUROS_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_ATIV_RF_JUROS_VENDA")]
        public TaxasPraticadasNegociosDcSecaoFTaxaJurosVenda TaxasPraticadasNegociosDcSecaoFTaxaJurosVenda { get; set; }
    }
}
