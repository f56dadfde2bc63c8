#nullable disable
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// PatrimonioLiquidoInformeCvm489
    /// </summary>
    public class PatrimonioLiquidoInformeCvm489
    {
        /// <summary>
        /// Campo Patrimonio Liquido está temporiamente sendo utilizando para o VL_SOM_PATRLIQ.
        /// </summary>
        [XmlElement(ElementName = "VL_SOM_PATRLIQ")]
        public string PatrimonioLiquido { get; set; }

        /// <summary>
        /// Campo PatrimonioLiquidoA está temporiamente sendo utilizando para o VL_PATRIM_LIQ.
        /// </summary>
        [XmlElement(ElementName = "VL_PATRIM_LIQ")]
        public string PatrimonioLiquidoA { get; set; }

        /// <summary>
        /// Campo PatrimonioLiquidoB está temporiamente sendo utilizando para o VL_PATRIM_LIQ_MEDIO.
        /// </summary>
        [XmlElement(ElementName = "VL_PATRIM_LIQ_MEDIO")]
        public string PatrimonioLiquidoB { get; set; }
    }
}
