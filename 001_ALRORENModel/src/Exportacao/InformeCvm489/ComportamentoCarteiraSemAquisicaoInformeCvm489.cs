/*
 * Serializes a portfolio-behaviour block in which every value is preformatted text, under element
 * names set by XmlElement attributes. The three groups A, B and C each pair one unsuffixed
 * property with ten numbered ones, giving 33 elements. XmlSerializer drops any member that is null
 * instead of writing an empty element.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// Its properties and element names match ComportamentoCarteiraComAquisicaoInformeCvm489 one
    /// for one. A change to an element name here leaves that class's output unchanged, so the two
    /// can drift apart if only one is edited.
    /// </summary>
    public class ComportamentoCarteiraSemAquisicaoInformeCvm489
    {
        /// <summary>
        /// The unsuffixed ComportamentoA is written as VL_SOM_PRAZO_VENC. A1 through A10 become
        /// VL_PRAZO_VENC_ followed by the suffixes 30, 31_60, 61_90 and onward up to 1080.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_PRAZO_VENC")]
        public string ComportamentoA { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_30")]
        public string ComportamentoA1 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_31_60")]
        public string ComportamentoA2 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_61_90")]
        public string ComportamentoA3 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_91_120")]
        public string ComportamentoA4 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_121_150")]
        public string ComportamentoA5 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_151_180")]
        public string ComportamentoA6 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_181_360")]
        public string ComportamentoA7 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_361_720")]
        public string ComportamentoA8 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_721_1080")]
        public string ComportamentoA9 { get; set; }
        [XmlElement(ElementName = "VL_PRAZO_VENC_1080")]
        public string ComportamentoA10 { get; set; }


        /// <summary>
        /// B follows A's numbering, so ComportamentoB7 and ComportamentoA7 both end in 181_360;
        /// only the INAD_VENC stem in the element name differs.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_INAD_VENC")]
        public string ComportamentoB { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_30")]
        public string ComportamentoB1 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_31_60")]
        public string ComportamentoB2 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_61_90")]
        public string ComportamentoB3 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_91_120")]
        public string ComportamentoB4 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_121_150")]
        public string ComportamentoB5 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_151_180")]
        public string ComportamentoB6 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_181_360")]
        public string ComportamentoB7 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_361_720")]
        public string ComportamentoB8 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_721_1080")]
        public string ComportamentoB9 { get; set; }
        [XmlElement(ElementName = "VL_INAD_VENC_1080")]
        public string ComportamentoB10 { get; set; }

        /// <summary>
        /// The C group writes VL_SOM_PAGO_ANTCP for the unsuffixed member and VL_PAGO_ANTCP_ plus
        /// the same ten suffixes for C1 to C10.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_PAGO_ANTCP")]
        public string ComportamentoC { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_30")]
        public string ComportamentoC1 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_31_60")]
        public string ComportamentoC2 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_61_90")]
        public string ComportamentoC3 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_91_120")]
        public string ComportamentoC4 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_121_150")]
        public string ComportamentoC5 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_151_180")]
        public string ComportamentoC6 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_181_360")]
        public string ComportamentoC7 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_361_720")]
        public string ComportamentoC8 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_721_1080")]
        public string ComportamentoC9 { get; set; }
        [XmlElement(ElementName = "VL_PAGO_ANTCP_1080")]
        public string ComportamentoC10 { get; set; }
    }
}
