/*
 * Defines the document root: XmlSerializer writes a DOC_ARQ element that contains CAB_INFORM for
 * the header followed by LISTA_INFORM, and leaves out either one when it is null.
 */
using ALROREN.Model.Exportacao.InformeCvm489;
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489Xml
{
    [XmlRoot(ElementName = "DOC_ARQ")]
    public class ArquivoXmlInformeCvmRoot
    {
        [XmlElement(ElementName = "CAB_INFORM")]
        public CabecalhoInformeCvm489 CabecalhoInformeCvm489 { get; set; }

        [XmlElement(ElementName = "LISTA_INFORM")]
        public ArquivoXmlInformeCvmListaInformacoes ArquivoXmlInformeCvmListaInformacoes { get; set; }
    }
}
