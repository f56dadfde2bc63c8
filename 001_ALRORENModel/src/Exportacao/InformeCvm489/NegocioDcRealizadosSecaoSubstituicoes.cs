/*
 * Uses the same three element names, in the same order, as the Recompras block, carrying a
 * preformatted count, total value and book value.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    public class NegocioDcRealizadosSecaoSubstituicoes
    {
        [XmlElement(ElementName = "QT_DICRED_ALIEN")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN")]
        public string ValorTotal { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN_CONTAB")]
        public string ValorContabilTotal { get; set; }
    }
}
