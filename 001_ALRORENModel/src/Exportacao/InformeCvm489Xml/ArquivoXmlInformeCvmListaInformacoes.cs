namespace ALROREN.Model.Exportacao.InformeCvm489Xml
{
    using System.Xml.Serialization;

    using ALROREN.Model.Exportacao.InformeCvm489;

    /// <summary>
    /// Classe ArquivoXmlInformeCvmListaInformacoes.
    /// </summary>
    public class ArquivoXmlInformeCvmListaInformacoes
    {
        /// <summary>
        /// Gets or sets o aplicacoes informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "APLIC_ATIVO")]
        public AplicacoesInformeCvm489 AplicacoesInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o carteira segmento informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "CART_SEGMT")]
        public CarteiraSegmentoInformeCvm489 CarteiraSegmentoInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o passivo informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "PASSIV")]
        public PassivoInformeCvm489 PassivoInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o patrimonio liquido informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "PATRLIQ")]
        public PatrimonioLiquidoInformeCvm489 PatrimonioLiquidoInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o comportamento carteira com aquisicao informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "COMPMT_DICRED_AQUIS")]
        public ComportamentoCarteiraComAquisicaoInformeCvm489 ComportamentoCarteiraComAquisicaoInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o comportamento carteira sem aquisicao informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "COMPMT_DICRED_SEM_AQUIS")]
        public ComportamentoCarteiraSemAquisicaoInformeCvm489 ComportamentoCarteiraSemAquisicaoInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o negocio dc realizados mes informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "NEGOC_DICRED_MES")]
        public NegocioDcRealizadosMesInformeCvm489 NegocioDcRealizadosMesInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o informacoes sacados informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "INFORM")]
        public InformacoesSacadosInformeCvm489 InformacoesSacadosInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o taxas praticadas negocios dc informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "TAXA_NEGOC_DICRED_MES")]
        public TaxasPraticadasNegociosDcInformeCvm489 TaxasPraticadasNegociosDcInformeCvm489 { get; set; }

        /// <summary>
        /// Gets or sets o outras informacoes informe cvm489.
        /// </summary>
        [XmlElement(ElementName = "OUTRAS_INFORM")]
        public OutrasInformacoesInformeCvm489 OutrasInformacoesInformeCvm489 { get; set; }
    }
}
