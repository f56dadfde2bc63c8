#nullable disable
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    /// <summary>
    /// VL_TOTAL_DIRCRED_RISCO_OPERACOES
    /// </summary>
    public class VlTotalDirCred_RiscoOperacoes
    {
        /// <summary>
        /// Valor total de 0 até 14 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_AA")]
        public string VL_AA { get; set; }

        /// <summary>
        /// Valor total de 15 até 30 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_A")]
        public string VL_A { get; set; }

        /// <summary>
        /// Valor total de 31 até 60 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_B")]
        public string VL_B { get; set; }

        /// <summary>
        /// Valor total de 61 até 90 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_C")]
        public string VL_C { get; set; }

        /// <summary>
        /// Valor total de 91 até 180 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_D")]
        public string VL_D { get; set; }

        /// <summary>
        /// Valor total de 181 até 360 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_E")]
        public string VL_E { get; set; }

        /// <summary>
        /// Valor total de 361 até 720 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_F")]
        public string VL_F { get; set; }

        /// <summary>
        /// Valor total maior que 720 dias
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_G")]
        public string VL_G { get; set; }

        /// <summary>
        /// Valor total dos que inadimplentes
        /// Campo não está sendo temporiamente utilizado pelo Atlas
        /// </summary>
        [XmlElement(ElementName = "VL_H")]
        public string VL_H { get; set; }
    }
}
