/*
 * Maps a three-element block of a count, a total value and a total book value to XML, each held as
 * a preformatted string.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    public class NegocioDcRealizadosSecaoRecompras
    {
        [XmlElement(ElementName = "QT_DICRED_ALIEN")]
        public string Quantidade { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN")]
        public string ValorTotal { get; set; }
        [XmlElement(ElementName = "VL_DICRED_ALIEN_CONTAB")]
        public string ValorContabilTotal { get; set; }
    }
}
