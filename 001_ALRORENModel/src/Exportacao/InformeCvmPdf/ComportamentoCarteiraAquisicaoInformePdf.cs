/*
 * Copies the 33 string values of either ComportamentoCarteiraComAquisicaoInformeCvm489 or
 * ComportamentoCarteiraSemAquisicaoInformeCvm489 into one XML-serializable shape, passing each
 * value through NumberUtils.ConverterStringValorReal. The two converting constructors have
 * identical bodies and differ only in parameter type, so both sources produce the same set of
 * elements. The values form three groups, A, B and C, each made of an unsuffixed property plus ten
 * numbered ones, and every property's XmlElement attribute fixes its element name. Nothing is
 * summed or cross-checked: each property is converted on its own, so the values within a group
 * need not agree.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    /// <summary>
    /// All 33 properties carry an XmlElement name, so XmlSerializer never falls back to a property
    /// name here. A new value needs its property and an assignment in both converting constructors.
    /// If either constructor lacks the assignment, objects built from that source type leave the
    /// value null, and XmlSerializer then omits its element.
    /// </summary>
    public class ComportamentoCarteiraAquisicaoInformePdf
    {
        /// <summary>
        /// Group A starts here: ComportamentoA plus A1 through A10, whose element names share the
        /// VL_PRAZO_VENC prefix. ComportamentoA takes the VL_SOM prefix instead. The suffix digits
        /// in the element names are fixed strings and are not computed from anything in this class.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_PRAZO_VENC")]
        public string ComportamentoA { get; set; }

        /// <summary>
        /// Each numbered property maps to exactly one element name. For example, ComportamentoA1 is
        /// written as VL_PRAZO_VENC_30, and ComportamentoA2 as VL_PRAZO_VENC_31_60.
        /// </summary>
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

        /// <summary>
        /// A10 is the last numbered member of group A. Its element name carries a single number,
        /// unlike the two-number suffixes of A2 through A9.
        /// </summary>
        [XmlElement(ElementName = "VL_PRAZO_VENC_1080")]
        public string ComportamentoA10 { get; set; }

        /// <summary>
        /// Group B has the same layout as group A, one VL_SOM element plus ten numbered ones, but
        /// under the VL_INAD_VENC prefix. Its suffixes repeat group A's, so ComportamentoB4 is
        /// written as VL_INAD_VENC_91_120.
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
        /// Group C follows the same eleven-property layout under the VL_PAGO_ANTCP prefix, ending
        /// with ComportamentoC10 as VL_PAGO_ANTCP_1080.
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

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while reading
        /// XML. This one leaves all 33 properties null.
        /// </summary>
        public ComportamentoCarteiraAquisicaoInformePdf() { }

        /// <summary>
        /// Builds the object from the Com source type by converting each of its 33 values through
        /// NumberUtils.ConverterStringValorReal and storing the result in the property with the
        /// same name. comportamentoCarteira must be non-null, because its first member access would
        /// throw NullReferenceException. Each assignment is independent, so the order of the lines
        /// does not affect the result.
        /// </summary>
        public ComportamentoCarteiraAquisicaoInformePdf(ALROREN.Model.Exportacao.InformeCvm489.ComportamentoCarteiraComAquisicaoInformeCvm489 comportamentoCarteira)
        {
            // Group A is copied first. For example, comportamentoCarteira.ComportamentoA3 becomes
            // this.ComportamentoA3, which is written as VL_PRAZO_VENC_61_90.
            this.ComportamentoA = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA);
            this.ComportamentoA1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA1);
            this.ComportamentoA2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA2);
            this.ComportamentoA3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA3);
            this.ComportamentoA4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA4);
            this.ComportamentoA5 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA5);
            this.ComportamentoA6 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA6);
            this.ComportamentoA7 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA7);
            this.ComportamentoA8 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA8);
            this.ComportamentoA9 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA9);
            this.ComportamentoA10 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA10);
            // Group B is copied next, property for property, through the same conversion.
            this.ComportamentoB = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB);
            this.ComportamentoB1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB1);
            this.ComportamentoB2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB2);
            this.ComportamentoB3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB3);
            this.ComportamentoB4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB4);
            this.ComportamentoB5 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB5);
            this.ComportamentoB6 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB6);
            this.ComportamentoB7 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB7);
            this.ComportamentoB8 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB8);
            this.ComportamentoB9 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB9);
            this.ComportamentoB10 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB10);
            // Group C finishes the copy, so after this line all 33 properties hold converted
            // values.
            this.ComportamentoC = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC);
            this.ComportamentoC1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC1);
            this.ComportamentoC2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC2);
            this.ComportamentoC3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC3);
            this.ComportamentoC4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC4);
            this.ComportamentoC5 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC5);
            this.ComportamentoC6 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC6);
            this.ComportamentoC7 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC7);
            this.ComportamentoC8 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC8);
            this.ComportamentoC9 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC9);
            this.ComportamentoC10 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC10);
        }

        /// <summary>
        /// Builds the object from the Sem source type with a body identical to the Com constructor,
        /// reading the same 33 member names from a different parameter type. A change to one
        /// constructor has to be repeated here, or objects built from the two source types will
        /// disagree. comportamentoCarteira must be non-null here too.
        /// </summary>
        public ComportamentoCarteiraAquisicaoInformePdf(ALROREN.Model.Exportacao.InformeCvm489.ComportamentoCarteiraSemAquisicaoInformeCvm489 comportamentoCarteira)
        {
            // Group A is copied here just as in the other constructor. For example,
            // comportamentoCarteira.ComportamentoA10 becomes this.ComportamentoA10, which is
            // written as VL_PRAZO_VENC_1080.
            this.ComportamentoA = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA);
            this.ComportamentoA1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA1);
            this.ComportamentoA2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA2);
            this.ComportamentoA3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA3);
            this.ComportamentoA4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA4);
            this.ComportamentoA5 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA5);
            this.ComportamentoA6 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA6);
            this.ComportamentoA7 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA7);
            this.ComportamentoA8 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA8);
            this.ComportamentoA9 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA9);
            this.ComportamentoA10 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoA10);
            // Group B follows, with the same property-to-property mapping as before.
            this.ComportamentoB = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB);
            this.ComportamentoB1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB1);
            this.ComportamentoB2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB2);
            this.ComportamentoB3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB3);
            this.ComportamentoB4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB4);
            this.ComportamentoB5 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB5);
            this.ComportamentoB6 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB6);
            this.ComportamentoB7 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB7);
            this.ComportamentoB8 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB8);
            this.ComportamentoB9 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB9);
            this.ComportamentoB10 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoB10);
            // Group C closes the copy. For example, ComportamentoC5 is serialized as
            // VL_PAGO_ANTCP_121_150.
            this.ComportamentoC = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC);
            this.ComportamentoC1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC1);
            this.ComportamentoC2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC2);
            this.ComportamentoC3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC3);
            this.ComportamentoC4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC4);
            this.ComportamentoC5 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC5);
            this.ComportamentoC6 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC6);
            this.ComportamentoC7 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC7);
            this.ComportamentoC8 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC8);
            this.ComportamentoC9 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC9);
            this.ComportamentoC10 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(comportamentoCarteira.ComportamentoC10);
        }

    }

}
