#nullable disable

using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// TaxasPraticadasNegociosDcSecaoE
    /// TAXA_NEGOC_DICRED_MES_CDB
    /// </summary>
    public class TaxasPraticadasNegociosDcSecaoE
    {
        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoETaxaAquisicaoCompra
        /// TAXA_NEGOC_DICRED_MES_CDB_DESC_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_CDB_DESC_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoETaxaAquisicaoCompra TaxasPraticadasNegociosDcSecaoETaxaAquisicaoCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoETaxaAquisicaoVenda
        /// TAXA_NEGOC_DICRED_MES_CDB_DESC_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_CDB_DESC_VENDA")]
        public TaxasPraticadasNegociosDcSecaoETaxaAquisicaoVenda TaxasPraticadasNegociosDcSecaoETaxaAquisicaoVenda { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoETaxaJurosCompra
        /// TAXA_NEGOC_DICRED_MES_CDB_JUROS_COMPRA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_CDB_JUROS_COMPRA")]
        public TaxasPraticadasNegociosDcSecaoETaxaJurosCompra TaxasPraticadasNegociosDcSecaoETaxaJurosCompra { get; set; }

        /// <summary>
        /// TaxasPraticadasNegociosDcSecaoETaxaJurosVenda
        /// TAXA_NEGOC_DICRED_MES_CDB_JUROS_VENDA
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES_CDB_JUROS_VENDA")]
        public TaxasPraticadasNegociosDcSecaoETaxaJurosVenda TaxasPraticadasNegociosDcSecaoETaxaJurosVenda { get; set; }
    }
}
