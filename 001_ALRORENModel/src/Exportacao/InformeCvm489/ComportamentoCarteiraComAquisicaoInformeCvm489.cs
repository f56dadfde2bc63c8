/*
 * Maps one portfolio-behaviour block to XML through System.Xml.Serialization. Each string property
 * becomes a child element named by its XmlElement attribute, not by the property name.
 * XmlSerializer writes the text as given, so any number formatting must already be done by whoever
 * fills the object. The 33 properties form three groups of eleven (A, B and C), each with one
 * unsuffixed property and ten numbered ones.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// Its 33 element names are the same as in ComportamentoCarteiraSemAquisicaoInformeCvm489, so
    /// both produce XML of identical shape; only the type holding the block tells them apart.
    /// </summary>
    public class ComportamentoCarteiraComAquisicaoInformeCvm489
    {
        /// <summary>
        /// In group A the unsuffixed property maps to VL_SOM_PRAZO_VENC, and A1 to A10 map to
        /// VL_PRAZO_VENC_ with suffixes from 30 and 31_60 up to 1080. XmlSerializer omits a
        /// property left null, so a bucket must be set to some text if its element has to appear.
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
        /// Group B repeats the eleven-slot pattern under VL_SOM_INAD_VENC and VL_INAD_VENC_. The
        /// digit after B matches the digit after A for the same suffix, so B3 and A3 both carry
        /// 61_90.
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
        /// Group C uses VL_SOM_PAGO_ANTCP and VL_PAGO_ANTCP_. C9 ends at 721_1080 and C10 takes the
        /// 1080 suffix, as A10 and B10 do.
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
