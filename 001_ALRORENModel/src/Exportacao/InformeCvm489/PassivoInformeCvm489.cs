/*
 * Maps the liabilities block for XmlSerializer: a VL_SOM_PASSIV total, then the PASSIV_VALORES and
 * PASSIV_POSICOES sections, each opening with its own total tag before its details. All values are
 * preformatted strings written as given, and a null section drops its whole element.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    public class PassivoInformeCvm489
    {
        [XmlElement(ElementName = "VL_SOM_PASSIV")]
        public string Passivo { get; set; }

        [XmlElement(ElementName = "PASSIV_VALORES")]
        public PassivoSecaoA PassivoSecaoA { get; set; }

        [XmlElement(ElementName = "PASSIV_POSICOES")]
        public PassivoSecaoB PassivoSecaoB { get; set; }
    }

    public class PassivoSecaoA
    {
        [XmlElement(ElementName = "VL_SOM_PASSIV_VALORES")]
        public string PassivoA { get; set; }

        [XmlElement(ElementName = "VL_PGTO_CURPRZ")]
        public string PassivoA1 { get; set; }

        [XmlElement(ElementName = "VL_PGTO_LPRAZO")]
        public string PassivoA2 { get; set; }
    }

    /// <summary>
    /// Writes four detail tags, B1 to B4, under PASSIV_POSICOES, after the section total PassivoB.
    /// </summary>
    public class PassivoSecaoB
    {
        [XmlElement(ElementName = "VL_SOM_PASSIV_POSICOES")]
        public string PassivoB { get; set; }

        [XmlElement(ElementName = "VL_POS_MANT_VEND")]
        public string PassivoB1 { get; set; }

        [XmlElement(ElementName = "VL_POS_MANT_LANC")]
        public string PassivoB2 { get; set; }

        [XmlElement(ElementName = "VL_POS_MANT_AJT_FUT")]
        public string PassivoB3 { get; set; }

        [XmlElement(ElementName = "VL_POS_MANT_SWAP_PAGAR")]
        public string PassivoB4 { get; set; }
    }
}
