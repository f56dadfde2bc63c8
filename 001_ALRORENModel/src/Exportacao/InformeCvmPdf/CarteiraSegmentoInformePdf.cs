/*
 * Builds an XML-serializable, single-level copy of a CarteiraSegmentoInformeCvm489 object, passing
 * each value through NumberUtils.ConverterStringValorReal. The converting constructor reads seven
 * values directly from the source object and the other twenty-six from its five section objects,
 * CarteiraSegmentoSecaoC, D, F, H and I. The source's nested shape therefore collapses into one
 * flat list of properties that keep their letter suffixes. The XmlElement attributes decide the
 * element names XmlSerializer writes. No value is summed, compared or checked here; each one is
 * converted on its own.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    /// <summary>
    /// Holds 33 string properties: 31 carry an explicit XmlElement name, and CarteiraSegmentoE and
    /// CarteiraSegmentoG carry none. To add a value, declare the property and also assign it in the
    /// converting constructor, or it stays null after conversion.
    /// </summary>
    public class CarteiraSegmentoInformePdf
    {

        /// <summary>
        /// XmlSerializer writes this property under the element name given here instead of the
        /// property name. A null string is left out of the output, so any property the constructor
        /// leaves null produces no element at all.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_CART_SEGMT")]
        public string CarteiraSegmento { get; set; }

        [XmlElement(ElementName = "VL_IND")]
        public string CarteiraSegmentoA { get; set; }

        [XmlElement(ElementName = "VL_MERC_IMOBIL")]
        public string CarteiraSegmentoB { get; set; }

        [XmlElement(ElementName = "VL_SOM_SEGMT_COMERC")]
        public string CarteiraSegmentoC { get; set; }

        [XmlElement(ElementName = "VL_COMERC")]
        public string CarteiraSegmentoC1 { get; set; }

        [XmlElement(ElementName = "VL_COMERC_VARJ")]
        public string CarteiraSegmentoC2 { get; set; }

        [XmlElement(ElementName = "VL_ARREND_MERCNT")]
        public string CarteiraSegmentoC3 { get; set; }

        [XmlElement(ElementName = "VL_SOM_SEGMT_SERV")]
        public string CarteiraSegmentoD { get; set; }

        [XmlElement(ElementName = "VL_SERV")]
        public string CarteiraSegmentoD1 { get; set; }

        [XmlElement(ElementName = "VL_SERV_PUBLIC")]
        public string CarteiraSegmentoD2 { get; set; }

        [XmlElement(ElementName = "VL_SERV_EDUC")]
        public string CarteiraSegmentoD3 { get; set; }

        [XmlElement(ElementName = "VL_SERV_ENTRETEN")]
        public string CarteiraSegmentoD4 { get; set; }

        /// <summary>
        /// This public property has no XmlElement attribute, yet XmlSerializer still serializes it,
        /// under the element name CarteiraSegmentoE taken from the property itself.
        /// </summary>
        public string CarteiraSegmentoE { get; set; }

        [XmlElement(ElementName = "VL_SOM_SEGMT_FINANC")]
        public string CarteiraSegmentoF { get; set; }

        [XmlElement(ElementName = "VL_FINANC_CRED_PESSOA")]
        public string CarteiraSegmentoF1 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_CRED_PESSOA_CONSIG")]
        public string CarteiraSegmentoF2 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_CRED_CORPOR")]
        public string CarteiraSegmentoF3 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_MMARKET")]
        public string CarteiraSegmentoF4 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_VEICL")]
        public string CarteiraSegmentoF5 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_IMOBIL_EMPSRL")]
        public string CarteiraSegmentoF6 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_IMOBIL_RESID")]
        public string CarteiraSegmentoF7 { get; set; }

        [XmlElement(ElementName = "VL_FINANC_OUTRO")]
        public string CarteiraSegmentoF8 { get; set; }

        /// <summary>
        /// Like CarteiraSegmentoE, this property has no explicit element name, so it is written as
        /// CarteiraSegmentoG.
        /// </summary>
        public string CarteiraSegmentoG { get; set; }

        [XmlElement(ElementName = "VL_SOM_SEGMT_FACT")]
        public string CarteiraSegmentoH { get; set; }

        [XmlElement(ElementName = "VL_FACT_PESSOA")]
        public string CarteiraSegmentoH1 { get; set; }

        [XmlElement(ElementName = "VL_FACT_CORPOR")]
        public string CarteiraSegmentoH2 { get; set; }

        [XmlElement(ElementName = "VL_SOM_SEGMT_SETOR_PUBLIC")]
        public string CarteiraSegmentoI { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_PRECAT")]
        public string CarteiraSegmentoI1 { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_CRED_TRIBUT")]
        public string CarteiraSegmentoI2 { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_ROYA")]
        public string CarteiraSegmentoI3 { get; set; }

        [XmlElement(ElementName = "VL_SETOR_PUBLIC_OUTRO")]
        public string CarteiraSegmentoI4 { get; set; }

        /// <summary>
        /// CarteiraSegmentoJ and CarteiraSegmentoK have no numbered sub-items. The constructor
        /// reads both straight from the source object rather than from a section object.
        /// </summary>
        [XmlElement(ElementName = "VL_ACAO_JUDIC")]
        public string CarteiraSegmentoJ { get; set; }

        [XmlElement(ElementName = "VL_PROPRD_MARCA_PATENT")]
        public string CarteiraSegmentoK { get; set; }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances when reading
        /// XML. This one leaves every property null.
        /// </summary>
        public CarteiraSegmentoInformePdf() { }

        /// <summary>
        /// Copies all 33 values from segmento, converting each one through
        /// NumberUtils.ConverterStringValorReal. The assignments are independent of each other, so
        /// their order does not matter. segmento and each of its five section objects must be
        /// non-null, because every section is dereferenced without a check and a null one throws
        /// NullReferenceException.
        /// </summary>
        public CarteiraSegmentoInformePdf(ALROREN.Model.Exportacao.InformeCvm489.CarteiraSegmentoInformeCvm489 segmento)
        {
            // The first values come from segmento itself: CarteiraSegmento, A and B.
            this.CarteiraSegmento = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmento);
            this.CarteiraSegmentoA = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoA);
            this.CarteiraSegmentoB = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoB);
            // From here the values are read through segmento.CarteiraSegmentoSecaoC. For example,
            // segmento.CarteiraSegmentoSecaoC.CarteiraSegmentoC2 becomes this.CarteiraSegmentoC2
            // and is serialized as VL_COMERC_VARJ.
            this.CarteiraSegmentoC = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoC.CarteiraSegmentoC);
            this.CarteiraSegmentoC1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoC.CarteiraSegmentoC1);
            this.CarteiraSegmentoC2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoC.CarteiraSegmentoC2);
            this.CarteiraSegmentoC3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoC.CarteiraSegmentoC3);
            // Section D supplies five values, the unsuffixed D and D1 through D4, which land in
            // the flat properties with the same names.
            this.CarteiraSegmentoD = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoD.CarteiraSegmentoD);
            this.CarteiraSegmentoD1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoD.CarteiraSegmentoD1);
            this.CarteiraSegmentoD2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoD.CarteiraSegmentoD2);
            this.CarteiraSegmentoD3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoD.CarteiraSegmentoD3);
            this.CarteiraSegmentoD4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoD.CarteiraSegmentoD4);
            // CarteiraSegmentoE sits between sections D and F, but it is read from segmento
            // directly, not from a section object.
            this.CarteiraSegmentoE = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoE);
            // Section F supplies nine values, F itself and F1 through F8. For example, the
            // section's CarteiraSegmentoF3 is serialized as VL_FINANC_CRED_CORPOR.
            this.CarteiraSegmentoF = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF);
            this.CarteiraSegmentoF1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF1);
            this.CarteiraSegmentoF2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF2);
            this.CarteiraSegmentoF3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF3);
            this.CarteiraSegmentoF4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF4);
            this.CarteiraSegmentoF5 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF5);
            this.CarteiraSegmentoF6 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF6);
            this.CarteiraSegmentoF7 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF7);
            this.CarteiraSegmentoF8 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoF.CarteiraSegmentoF8);
            // CarteiraSegmentoG is, like E, read from segmento directly.
            this.CarteiraSegmentoG = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoG);
            this.CarteiraSegmentoH = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoH.CarteiraSegmentoH);
            this.CarteiraSegmentoH1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoH.CarteiraSegmentoH1);
            this.CarteiraSegmentoH2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoH.CarteiraSegmentoH2);
            this.CarteiraSegmentoI = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoI.CarteiraSegmentoI);
            this.CarteiraSegmentoI1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoI.CarteiraSegmentoI1);
            this.CarteiraSegmentoI2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoI.CarteiraSegmentoI2);
            this.CarteiraSegmentoI3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoI.CarteiraSegmentoI3);
            this.CarteiraSegmentoI4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoSecaoI.CarteiraSegmentoI4);
            this.CarteiraSegmentoJ = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoJ);
            this.CarteiraSegmentoK = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(segmento.CarteiraSegmentoK);
        }

    }
}
