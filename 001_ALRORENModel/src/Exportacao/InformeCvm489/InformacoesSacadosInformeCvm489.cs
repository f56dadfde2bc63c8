/*
 * Builds a nested list block: the outer class holds one LISTA_DEV_SACADOS element, and that
 * element holds repeated DEV_SACADOS entries plus two summary strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    public class InformacoesSacadosInformeCvm489
    {
        [XmlElement(ElementName = "LISTA_DEV_SACADOS")]
        public ListaInformacoesSacados ListaInformacoesSacados { get; set; }
    }

    public class ListaInformacoesSacados
    {
        /// <summary>
        /// XmlElement on a List makes XmlSerializer write each item as its own DEV_SACADOS element
        /// directly inside the parent, with no wrapper; a null or empty list writes no entries.
        /// </summary>
        [XmlElement(ElementName = "DEV_SACADOS")]
        public List<DescricaoListaInformacoesSacados> ListaDescricaoListaInformacoesSacados { get; set; }
        [XmlElement(ElementName = "VL_SOM_LISTA_DEV_SACADOS")]
        public string ValorTotal { get; set; }
        [XmlElement(ElementName = "PR_SOM_LISTA_DEV_SACADOS")]
        public string QuantidadeTotal { get; set; }
    }


    public class DescricaoListaInformacoesSacados
    {
        /// <summary>
        /// Every entry reuses the same _1-suffixed element names, whatever its position in the
        /// list.
        /// </summary>
        [XmlElement(ElementName = "NR_PF_PJ_SACADO_DEVED_1")]
        public string Cnpj { get; set; }
        [XmlElement(ElementName = "VL_SACADO_DEVED_1")]
        public string Valor { get; set; }
        [XmlElement(ElementName = "PR_SACADO_DEVED_1")]
        public string Quantidade { get; set; }
    }
}
