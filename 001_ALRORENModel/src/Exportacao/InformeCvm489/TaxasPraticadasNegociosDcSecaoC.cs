#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoC
    /// TAXA_NEGOC_DICRED_MES_VALOR_MOBILI
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoC
    {
        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoCompra
        /// TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_DESC_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_DESC_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoCompra TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda
        /// TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_DESC_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_DESC_VENDA")]
        public TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda TaxasPraticadasNegociosDcSecaoCTaxaAquisicaoVenda { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoCTaxaJurosCompra
        /// TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_JUROS_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_JUROS_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoCTaxaJurosCompra TaxasPraticadasNegociosDcSecaoCTaxaJurosCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoCTaxaJurosVenda
        /// TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_JUROS_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_VALOR_MOBILI_JUROS_VENDA")]
        public TaxasPraticadasNegociosDcSecaoCTaxaJurosVenda TaxasPraticadasNegociosDcSecaoCTaxaJurosVenda { get; set; }
    }
}
