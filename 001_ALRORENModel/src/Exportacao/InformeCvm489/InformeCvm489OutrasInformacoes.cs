/*
 * Maps the "other information" block onto nested XML elements for XmlSerializer. Every leaf value
 * is a string, so callers must format numbers and percentages before assigning them. The root
 * class holds one property per section. Most sections split their rows into a senior list and a
 * subordinate list, and subordinate rows carry an extra TIPO element ahead of SERIE. List
 * properties marked with XmlElement are written as repeated sibling elements with no wrapper, and
 * any property left null is left out of the output. No type here checks or computes anything: each
 * value appears in the XML exactly as the string assigned to it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// Has no XmlRoot attribute, so the name of its own element comes from whatever property or
    /// serializer call wraps it. No XmlElement sets Order, so the child elements come out in the
    /// order the serializer reflects these properties, which in practice is the order they are
    /// declared here. Reordering the properties can therefore change the element sequence.
    /// </summary>
    public class OutrasInformacoesInformeCvm489
    {
        /// <summary>
        /// Leaving a section property null drops that whole element. An instance with every
        /// property null serializes as an empty element.
        /// </summary>
        [XmlElement(ElementName = "NUM_COTISTAS")]
        public OutrasInformacoesNumeroCotistas OutrasInformacoesNumeroCotistas { get; set; }

        [XmlElement(ElementName = "NUM_COTISTAS_DESC")]
        public OutrasInformacoesNumeroCotistasDescricao OutrasInformacoesNumeroCotistasDescricao { get; set; }

        [XmlElement(ElementName = "DESC_SERIE_CLASSE")]
        public OutrasInformacoesDescricaoClasse OutrasInformacoesDescricaoClasse { get; set; }

        [XmlElement(ElementName = "RENT_MES")]
        public OutrasInformacoesRentabilidadeApurada OutrasInformacoesRentabilidadeApurada { get; set; }

        /// <summary>
        /// Groups four movement sections under one element: captures, redemptions, requested
        /// redemptions and amortizations. Each section has its own senior and subordinate lists.
        /// </summary>
        [XmlElement(ElementName = "CAPTA_RESGA_AMORTI")]
        public OutrasInformacoesCaptacaoResgastesAmortizacoesRoot OutrasInformacoesCaptacaoResgastesAmortizacoesRoot { get; set; }

        [XmlElement(ElementName = "LIQUIDEZ")]
        public OutrasInformacoesLiquidez OutrasInformacoesLiquidez { get; set; }

        [XmlElement(ElementName = "DESEMP")]
        public OutrasInformacoesDesempenhoEsperado OutrasInformacoesDesempenhoEsperado { get; set; }

        [XmlElement(ElementName = "GARANTIA")]
        public OutrasInformacoesGarantias OutrasInformacoesGarantias { get; set; }

        /// <summary>
        /// The section type is named after the central bank, but the element name is
        /// RES_INF_PRST_SCR. Its two children are single objects, not lists.
        /// </summary>
        [XmlElement(ElementName = "RES_INF_PRST_SCR")]
        public InformacoesPrestadasBancoCentral InformacoesPrestadasBancoCentral { get; set; }

        /// <summary>
        /// Declared after RES_INF_PRST_SCR, so REG_TRIB_CED is written last in this block.
        /// </summary>
        [XmlElement(ElementName = "REG_TRIB_CED")]
        public RegistroTributado RegistroTributado { get; set; }

    }
    /// <summary>
    /// Holds the holder counts. Each count is a preformatted string, so the serializer never checks
    /// that the subtotals add up to QT_TOTAL_COTISTAS.
    /// </summary>
    public class OutrasInformacoesNumeroCotistas
    {
        /// <summary>
        /// Carries whatever string the caller supplies. No boolean or enum is enforced here.
        /// </summary>
        [XmlElement(ElementName = "EXISTE_ESTRU_SUBORD")]
        public string ExisteEstruturaSub { get; set; }
        [XmlElement(ElementName = "QT_TOTAL_COTISTAS")]
        public string QuantidadeTotalCotistas { get; set; }
        [XmlElement(ElementName = "QT_TOTAL_COTISTAS_SENIOR")]
        public string QuantidadeTotalCotistasSenior { get; set; }
        [XmlElement(ElementName = "QT_TOTAL_COTISTAS_SUBORD")]
        public string QuantidadeTotalCotistasSubordinada { get; set; }

        /// <summary>
        /// Written as one CLASSE_SENIOR element per list item, directly inside NUM_COTISTAS. For
        /// example, a list with series "1" and "2" yields two sibling CLASSE_SENIOR elements. An
        /// empty or null list yields none.
        /// </summary>
        [XmlElement(ElementName = "CLASSE_SENIOR")]
        public List<OutrasInformacoesNumeroCotistasClasseSenior> OutrasInformacoesNumeroCotistasClasseSenior { get; set; }
        /// <summary>
        /// Unlike the senior side, this is a single object, so at most one CLASSE_SUBORD element is
        /// produced however many subordinate series exist.
        /// </summary>
        [XmlElement(ElementName = "CLASSE_SUBORD")]
        public OutrasInformacoesNumeroCotistasClasseSubordinadas OutrasInformacoesNumeroCotistasClasseSubordinadas { get; set; }
    }

    /// <summary>
    /// One row per senior series: SERIE, then ID_SUBCLASSE, then QT_COTISTAS.
    /// </summary>
    public class OutrasInformacoesNumeroCotistasClasseSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        /// <summary>
        /// The property is called IdSerie, but the element written is ID_SUBCLASSE. Search for the
        /// element name, not the property, when matching against the layout.
        /// </summary>
        [XmlElement(ElementName = "ID_SUBCLASSE")]
        public string IdSerie { get; set; }
        [XmlElement(ElementName = "QT_COTISTAS")]
        public string QtdCotistas { get; set; }
    }

    /// <summary>
    /// Same fields as the senior row, plus a leading TIPO element that tells subordinate rows
    /// apart.
    /// </summary>
    public class OutrasInformacoesNumeroCotistasClasseSubordinadas
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "ID_SUBCLASSE")]
        public string IdSerie { get; set; }
        [XmlElement(ElementName = "QT_COTISTAS")]
        public string QtdCotistas { get; set; }
    }

    /// <summary>
    /// Breaks the holders down by investor category, with one fixed set of categories for the
    /// senior class and one for the subordinate class.
    /// </summary>
    public class OutrasInformacoesNumeroCotistasDescricao
    {
        [XmlElement(ElementName = "CLS_SENIOR")]
        public OutrasInformacoesNumeroCotistasDescricaoClasseSenior OutrasInformacoesNumeroCotistasDescricaoClasseSenior { get; set; }

        [XmlElement(ElementName = "CLS_SUBORDINADA")]
        public OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada { get; set; }
    }

    /// <summary>
    /// Sixteen category counts, each its own element. The subordinate type below declares the same
    /// sixteen element names in the same order, so a change to one type usually needs the same
    /// change in the other.
    /// </summary>
    public class OutrasInformacoesNumeroCotistasDescricaoClasseSenior
    {
        [XmlElement(ElementName = "QNT_PSS_FSC")]
        public string QuantidadePessoaFisica { get; set; }
        [XmlElement(ElementName = "QNT_PSS_JRD")]
        public string QuantidadePessoaJuridica { get; set; }
        [XmlElement(ElementName = "BNC_CMR")]
        public string QuantidadeBancoComercial { get; set; }
        [XmlElement(ElementName = "CRT_DTR")]
        public string QuantidadeCorretora { get; set; }
        [XmlElement(ElementName = "OTR_PSS_JRD")]
        public string QuantidadeOutrasPessoasJuridicas { get; set; }
        [XmlElement(ElementName = "INV_RSD")]
        public string QuantidadeInvestidores { get; set; }
        [XmlElement(ElementName = "ENT_ABR_PRD_CMP")]
        public string QuantidadePessoaOutrasEntidadeAberta { get; set; }
        [XmlElement(ElementName = "ENT_FCH_PRD")]
        public string QuantidadeEntidadeFechada { get; set; }
        [XmlElement(ElementName = "RGM_PRP_PRD_SRV_PBL")]
        public string QuantidadeRegimeProprio { get; set; }
        [XmlElement(ElementName = "SCD_SGR_RSG")]
        public string QuantidadeSociedadeSeguradora { get; set; }
        [XmlElement(ElementName = "SCD_CPT_ARD_MER")]
        public string QuantidadeSociedadeCapitalizacao { get; set; }
        [XmlElement(ElementName = "FND_INV_CTS")]
        public string QuantidadeFundosInvestimentoCotas { get; set; }
        [XmlElement(ElementName = "FND_INV_IMB")]
        public string QuantidadeFundosInvestimentoImobiliario { get; set; }
        [XmlElement(ElementName = "OTR_FND_INV")]
        public string QuantidadeOutrosFundosInvestimentos { get; set; }
        [XmlElement(ElementName = "CLB_INV")]
        public string QuantidadeClubesInvestimento { get; set; }
        [XmlElement(ElementName = "CAMOTR")]
        public string QuantidadeOutros { get; set; }
    }
    /// <summary>
    /// Mirrors the senior breakdown element for element. Only the enclosing CLS_SUBORDINADA element
    /// distinguishes it in the output.
    /// </summary>
    public class OutrasInformacoesNumeroCotistasDescricaoClasseSubordinada
    {
        [XmlElement(ElementName = "QNT_PSS_FSC")]
        public string QuantidadePessoaFisica { get; set; }
        [XmlElement(ElementName = "QNT_PSS_JRD")]
        public string QuantidadePessoaJuridica { get; set; }
        [XmlElement(ElementName = "BNC_CMR")]
        public string QuantidadeBancoComercial { get; set; }
        [XmlElement(ElementName = "CRT_DTR")]
        public string QuantidadeCorretora { get; set; }
        [XmlElement(ElementName = "OTR_PSS_JRD")]
        public string QuantidadeOutrasPessoasJuridicas { get; set; }
        [XmlElement(ElementName = "INV_RSD")]
        public string QuantidadeInvestidores { get; set; }
        [XmlElement(ElementName = "ENT_ABR_PRD_CMP")]
        public string QuantidadePessoaOutrasEntidadeAberta { get; set; }
        [XmlElement(ElementName = "ENT_FCH_PRD")]
        public string QuantidadeEntidadeFechada { get; set; }
        [XmlElement(ElementName = "RGM_PRP_PRD_SRV_PBL")]
        public string QuantidadeRegimeProprio { get; set; }
        [XmlElement(ElementName = "SCD_SGR_RSG")]
        public string QuantidadeSociedadeSeguradora { get; set; }
        [XmlElement(ElementName = "SCD_CPT_ARD_MER")]
        public string QuantidadeSociedadeCapitalizacao { get; set; }
        [XmlElement(ElementName = "FND_INV_CTS")]
        public string QuantidadeFundosInvestimentoCotas { get; set; }
        [XmlElement(ElementName = "FND_INV_IMB")]
        public string QuantidadeFundosInvestimentoImobiliario { get; set; }
        [XmlElement(ElementName = "OTR_FND_INV")]
        public string QuantidadeOutrosFundosInvestimentos { get; set; }
        [XmlElement(ElementName = "CLB_INV")]
        public string QuantidadeClubesInvestimento { get; set; }
        [XmlElement(ElementName = "CAMOTR")]
        public string QuantidadeOutros { get; set; }
    }

    /// <summary>
    /// Unlike NUM_COTISTAS, both sides here are lists. Any number of senior and subordinate rows
    /// can appear, with all senior rows written before all subordinate rows.
    /// </summary>
    public class OutrasInformacoesDescricaoClasse
    {
        /// <summary>
        /// Each item becomes a DESC_SERIE_CLASSE_SENIOR element holding SERIE, QT_COTAS and
        /// VL_COTAS.
        /// </summary>
        [XmlElement(ElementName = "DESC_SERIE_CLASSE_SENIOR")]
        public List<OutrasInformacoesDescricaoClasseSenior> OutrasInformacoesDescricaoClasseSenior { get; set; }

        [XmlElement(ElementName = "DESC_SERIE_CLASSE_SUBORD")]
        public List<OutrasInformacoesDescricaoClasseSubordinadas> OutrasInformacoesDescricaoClasseSubordinadas { get; set; }
    }

    /// <summary>
    /// Quantity and value are separate preformatted strings. Nothing derives one from the other.
    /// </summary>
    public class OutrasInformacoesDescricaoClasseSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        /// <summary>
        /// Maps to QT_COTAS. The property names Quantidade and Valor recur across many types here,
        /// but the element each one maps to varies, so check the attribute.
        /// </summary>
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_COTAS")]
        public string Valor { get; set; }
    }

    public class OutrasInformacoesDescricaoClasseSubordinadas
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_COTAS")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Rows of the return computed for the period, keyed by series, with subordinate rows also
    /// keyed by TIPO.
    /// </summary>
    public class OutrasInformacoesRentabilidadeApurada
    {
        [XmlElement(ElementName = "RENT_CLASSE_SENIOR")]
        public List<OutrasInformacoesRentabilidadeApuradaSenior> OutrasInformacoesRentabilidadeApuradaSenior { get; set; }

        [XmlElement(ElementName = "RENT_CLASSE_SUBORD")]
        public List<OutrasInformacoesRentabilidadeApuradaSubordinada> OutrasInformacoesRentabilidadeApuradaSubordinada { get; set; }
    }

    public class OutrasInformacoesRentabilidadeApuradaSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        /// <summary>
        /// Written as PR_APURADA. Any percent formatting or decimal separator must already be in
        /// the string.
        /// </summary>
        [XmlElement(ElementName = "PR_APURADA")]
        public string PrApurada { get; set; }
    }

    public class OutrasInformacoesRentabilidadeApuradaSubordinada
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "PR_APURADA")]
        public string PrApurada { get; set; }
    }

    /// <summary>
    /// Each of the four children is optional. Leaving one null omits that section, while its
    /// siblings are still written.
    /// </summary>
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesRoot
    {
        [XmlElement(ElementName = "CAPT_MES")]
        public OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMes OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMes { get; set; }

        [XmlElement(ElementName = "RESG_MES")]
        public OutrasInformacoesCaptacaoResgastesAmortizacoesResgMes OutrasInformacoesCaptacaoResgastesAmortizacoesResgMes { get; set; }

        /// <summary>
        /// Requested redemptions use the same senior/subordinate layout as the other three
        /// sections, but their value element is VL_PAGO instead of VL_TOTAL.
        /// </summary>
        [XmlElement(ElementName = "RESG_SOLIC")]
        public OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitados OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitados { get; set; }

        [XmlElement(ElementName = "AMORT")]
        public OutrasInformacoesCaptacaoResgastesAmortizacoesAmort OutrasInformacoesCaptacaoResgastesAmortizacoesAmort { get; set; }
    }
    /// <summary>
    /// Captures for the month. Senior and subordinate rows both emit VL_TOTAL before QT_COTAS,
    /// following property declaration order.
    /// </summary>
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMes
    {
        [XmlElement(ElementName = "CLASSE_SENIOR")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMesSenior> OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMesSenior { get; set; }

        [XmlElement(ElementName = "CLASSE_SUBORD")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMesSubordinada> OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMesSubordinada { get; set; }
    }

    public class OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMesSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "VL_TOTAL")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
    }
    /// <summary>
    /// The subordinate capture row places TIPO first, then SERIE, VL_TOTAL and QT_COTAS.
    /// </summary>
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesCaptMesSubordinada
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "VL_TOTAL")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
    }

    public class OutrasInformacoesCaptacaoResgastesAmortizacoesResgMes
    {
        [XmlElement(ElementName = "CLASSE_SENIOR")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesResgMesSenior> OutrasInformacoesCaptacaoResgastesAmortizacoesResgMesSenior { get; set; }

        [XmlElement(ElementName = "CLASSE_SUBORD")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesResgMesSubordinada> OutrasInformacoesCaptacaoResgastesAmortizacoesResgMesSubordinada { get; set; }
    }
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesResgMesSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "VL_TOTAL")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
    }
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesResgMesSubordinada
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "VL_TOTAL")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
    }

    /// <summary>
    /// Requested redemptions reuse CLASSE_SENIOR and CLASSE_SUBORD as element names. Those names
    /// repeat across sections, and only the parent element separates them.
    /// </summary>
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitados
    {
        [XmlElement(ElementName = "CLASSE_SENIOR")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitadosSenior> OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitadosSenior { get; set; }

        [XmlElement(ElementName = "CLASSE_SUBORD")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitadosSubordinada> OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitadosSubordinada { get; set; }
    }

    public class OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitadosSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        /// <summary>
        /// The property Valor is written as VL_PAGO here, whereas in the monthly redemption rows
        /// the same property name maps to VL_TOTAL.
        /// </summary>
        [XmlElement(ElementName = "VL_PAGO")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
    }
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesResgSolicitadosSubordinada
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "VL_PAGO")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "QT_COTAS")]
        public string Quantidade { get; set; }
    }

    /// <summary>
    /// Amortization rows carry two money values per series rather than a value and a quantity.
    /// </summary>
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesAmort
    {
        [XmlElement(ElementName = "CLASSE_SENIOR")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesAmortSenior> OutrasInformacoesCaptacaoResgastesAmortizacoesAmortSenior { get; set; }

        [XmlElement(ElementName = "CLASSE_SUBORD")]
        public List<OutrasInformacoesCaptacaoResgastesAmortizacoesAmortSubordinada> OutrasInformacoesCaptacaoResgastesAmortizacoesAmortSubordinada { get; set; }
    }

    public class OutrasInformacoesCaptacaoResgastesAmortizacoesAmortSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        /// <summary>
        /// In amortization rows, Valor maps to VL_COTA and a separate ValorTotal maps to VL_TOTAL.
        /// Assigning the total to Valor would place it under the wrong element.
        /// </summary>
        [XmlElement(ElementName = "VL_COTA")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "VL_TOTAL")]
        public string ValorTotal { get; set; }
    }
    public class OutrasInformacoesCaptacaoResgastesAmortizacoesAmortSubordinada
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "VL_COTA")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "VL_TOTAL")]
        public string ValorTotal { get; set; }
    }

    /// <summary>
    /// Seven liquidity buckets, each a separate element. The first has no day suffix, and the rest
    /// run through 30, 60, 90, 180, 360 and over 360.
    /// </summary>
    public class OutrasInformacoesLiquidez
    {
        /// <summary>
        /// AtivosImediatos is the property behind the unsuffixed VL_ATIV_LIQDEZ element.
        /// </summary>
        [XmlElement(ElementName = "VL_ATIV_LIQDEZ")]
        public string AtivosImediatos { get; set; }
        [XmlElement(ElementName = "VL_ATIV_LIQDEZ_30")]
        public string Ativos30Dias { get; set; }
        [XmlElement(ElementName = "VL_ATIV_LIQDEZ_60")]
        public string Ativos60Dias { get; set; }
        [XmlElement(ElementName = "VL_ATIV_LIQDEZ_90")]
        public string Ativos90Dias { get; set; }
        [XmlElement(ElementName = "VL_ATIV_LIQDEZ_180")]
        public string Ativos180Dias { get; set; }
        [XmlElement(ElementName = "VL_ATIV_LIQDEZ_360")]
        public string Ativos360Dias { get; set; }
        [XmlElement(ElementName = "VL_ATIV_LIQDEZ_MAIS_360")]
        public string AtivosAcima360Dias { get; set; }
    }
    /// <summary>
    /// Expected and actual performance per series. Both are plain strings, so no comparison between
    /// them happens here.
    /// </summary>
    public class OutrasInformacoesDesempenhoEsperado
    {
        [XmlElement(ElementName = "CLASSE_SENIOR")]
        public List<OutrasInformacoesDesempenhoEsperadoSenior> OutrasInformacoesDesempenhoEsperadoSenior { get; set; }

        [XmlElement(ElementName = "CLASSE_SUBORD")]
        public List<OutrasInformacoesDesempenhoEsperadoSubordinada> OutrasInformacoesDesempenhoEsperadoSubordinada { get; set; }
    }

    public class OutrasInformacoesDesempenhoEsperadoSenior
    {
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "DESEMP_ESP")]
        public string DesempenhoEsperado { get; set; }
        [XmlElement(ElementName = "DESEMP_REAL")]
        public string DesempenhoReal { get; set; }
    }

    public class OutrasInformacoesDesempenhoEsperadoSubordinada
    {
        [XmlElement(ElementName = "TIPO")]
        public string Tipo { get; set; }
        [XmlElement(ElementName = "SERIE")]
        public string Serie { get; set; }
        [XmlElement(ElementName = "DESEMP_ESP")]
        public string DesempenhoEsperado { get; set; }
        [XmlElement(ElementName = "DESEMP_REAL")]
        public string DesempenhoReal { get; set; }
    }

    /// <summary>
    /// A flat pair of a value and a percentage. Neither is derived from the other in this type.
    /// </summary>
    public class OutrasInformacoesGarantias
    {
        [XmlElement(ElementName = "VLR_GNT_VNC_DRT_CRD")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "PRC_DRT_CRED_GNT_VNC")]
        public string Percentual { get; set; }
    }

    /// <summary>
    /// Holds a single element, VL_TOTAL, under REG_TRIB_CED.
    /// </summary>
    public class RegistroTributado
    {
        [XmlElement(ElementName = "VL_TOTAL")]
        public string Valor { get; set; }
    }

    /// <summary>
    /// Both children are single objects. A null child omits its element while the other is still
    /// written.
    /// </summary>
    public class InformacoesPrestadasBancoCentral
    {
        [XmlElement(ElementName = "VLR_TOTAL_DIR_CRD_DEVD")]
        public VlTotalDirCred_RiscoDevedores VlTotalDirCred_RiscoDevedores_ { get; set; }

        [XmlElement(ElementName = "VLR_TOTAL_DIR_CRD_OP")]
        public VlTotalDirCred_RiscoOperacoes VlTotalDirCred_RiscoOperacoes_ { get; set; }
    }
    /// <summary>
    /// Nine string properties, each written under an element of the same name, in declaration order
    /// from VL_AA to VL_H.
    /// </summary>
    public class VlTotalDirCred_RiscoDevedores
    {
        [XmlElement(ElementName = "VL_AA")]
        public string VL_AA { get; set; }
        [XmlElement(ElementName = "VL_A")]
        public string VL_A { get; set; }
        [XmlElement(ElementName = "VL_B")]
        public string VL_B { get; set; }
        [XmlElement(ElementName = "VL_C")]
        public string VL_C { get; set; }
        [XmlElement(ElementName = "VL_D")]
        public string VL_D { get; set; }
        [XmlElement(ElementName = "VL_E")]
        public string VL_E { get; set; }
        [XmlElement(ElementName = "VL_F")]
        public string VL_F { get; set; }
        [XmlElement(ElementName = "VL_G")]
        public string VL_G { get; set; }
        [XmlElement(ElementName = "VL_H")]
        public string VL_H { get; set; }
    }

}
