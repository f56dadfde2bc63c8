#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoB
    /// TAXA_NEGOC_DICRED_MES_SEM_AQUIS
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoB
    {
        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoCompra
        /// TAXA_NEGOC_DICRED_MES_SEM_AQUIS_DESC_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_SEM_AQUIS_DESC_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoCompra TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoVenda
        /// TAXA_NEGOC_DICRED_MES_SEM_AQUIS_DESC_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_SEM_AQUIS_DESC_VENDA")]
        public TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoVenda TaxasPraticadasNegociosDcSecaoBTaxaAquisicaoVenda { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoBTaxaJurosCompra
        /// TAXA_NEGOC_DICRED_MES_SEM_AQUIS_JUROS_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_SEM_AQUIS_JUROS_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoBTaxaJurosCompra TaxasPraticadasNegociosDcSecaoBTaxaJurosCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoBTaxaJurosVenda
        /// TAXA_NEGOC_DICRED_MES_SEM_AQUIS_JUROS_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_SEM_AQUIS_JUROS_VENDA")]
        public TaxasPraticadasNegociosDcSecaoBTaxaJurosVenda TaxasPraticadasNegociosDcSecaoBTaxaJurosVenda { get; set; }
    }
}
