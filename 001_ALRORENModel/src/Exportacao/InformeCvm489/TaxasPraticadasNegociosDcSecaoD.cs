#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoD
    /// TAXA_NEGOC_DICRED_MES_TITPUB_FED
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoD
    {
        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoCompra
        /// TAXA_NEGOC_DICRED_MES_TITPUB_FED_DESC_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_TITPUB_FED_DESC_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoCompra TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoVenda
        /// TAXA_NEGOC_DICRED_MES_TITPUB_FED_DESC_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_TITPUB_FED_DESC_VENDA")]
        public TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoVenda TaxasPraticadasNegociosDcSecaoDTaxaAquisicaoVenda { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoDTaxaJurosCompra
        /// TAXA_NEGOC_DICRED_MES_TITPUB_FED_JUROS_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_TITPUB_FED_JUROS_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoDTaxaJurosCompra TaxasPraticadasNegociosDcSecaoDTaxaJurosCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoDTaxaJurosVenda
        /// TAXA_NEGOC_DICRED_MES_TITPUB_FED_JUROS_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_TITPUB_FED_JUROS_VENDA")]
        public TaxasPraticadasNegociosDcSecaoDTaxaJurosVenda TaxasPraticadasNegociosDcSecaoDTaxaJurosVenda { get; set; }
    }
}
