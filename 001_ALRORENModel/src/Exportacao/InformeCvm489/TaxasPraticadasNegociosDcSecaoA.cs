#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoA
    /// TAXA_NEGOC_DICRED_MES_AQUIS
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoA
    {
        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoATaxaAquisicaoCompra
        /// TAXA_NEGOC_DICRED_MES_AQUIS_DESC_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_AQUIS_DESC_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoATaxaAquisicaoCompra TaxasPraticadasNegociosDcSecaoATaxaAquisicaoCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoATaxaAquisicaoVenda
        /// TAXA_NEGOC_DICRED_MES_AQUIS_DESC_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_AQUIS_DESC_VENDA")]
        public TaxasPraticadasNegociosDcSecaoATaxaAquisicaoVenda TaxasPraticadasNegociosDcSecaoATaxaAquisicaoVenda { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoATaxaJurosCompra
        /// TAXA_NEGOC_DICRED_MES_AQUIS_JUROS_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_AQUIS_JUROS_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoATaxaJurosCompra TaxasPraticadasNegociosDcSecaoATaxaJurosCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoATaxaJurosVenda
        /// TAXA_NEGOC_DICRED_MES_AQUIS_JUROS_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_AQUIS_JUROS_VENDA")]
        public TaxasPraticadasNegociosDcSecaoATaxaJurosVenda TaxasPraticadasNegociosDcSecaoATaxaJurosVenda { get; set; }
    }
}
