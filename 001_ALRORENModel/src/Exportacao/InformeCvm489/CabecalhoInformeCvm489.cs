/*
 * Defines the header block that XmlSerializer writes under CAB_INFORM: fund, class and
 * administrator identifiers plus PR_ and TP_DIAS_ terms. All values are preformatted strings
 * written in declaration order, and a null value is left out.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace ALROREN.Model.Exportacao.InformeCvm489
{
    public class CabecalhoInformeCvm489
    {
        [XmlElement(ElementName = "VERSAO")]
        public string Versao { get; set; }

        [XmlElement(ElementName = "DT_COMPT")]
        public string DataBase { get; set; }

        [XmlElement(ElementName = "CLASS_UNICA")]
        public string ClasseUnica { get; set; }

        /// <summary>
        /// Administrador and NomeFundo are marked XmlIgnore, so these names stay on the object but
        /// only the Cnpj properties reach the XML.
        /// </summary>
        [XmlIgnore]
        public string Administrador { get; set; }

        [XmlElement(ElementName = "NR_CNPJ_ADM")]
        public string CnpjAdministrador { get; set; }

        [XmlIgnore]
        public string NomeFundo { get; set; }

        [XmlElement(ElementName = "NR_CNPJ_FUNDO")]
        public string CnpjFundo { get; set; }

        [XmlElement(ElementName = "NM_CLASSE")]
        public string NomeClasse { get; set; }

        [XmlElement(ElementName = "NR_CNPJ_CLASSE")]
        public string CnpjClasse { get; set; }

        [XmlElement(ElementName = "TP_CONDOMINIO")]
        public string TipoCondominio { get; set; }

        [XmlElement(ElementName = "FDO_EXCL")]
        public string FundoExclusivo { get; set; }

        [XmlElement(ElementName = "COTST_VINCUL")]
        public string TodosCotistasVinculados { get; set; }

        /// <summary>
        /// Each PR_ value is followed by its matching TP_DIAS_ tag, first the RESGATE pair and then
        /// the CONVER pair, because that is the declaration order.
        /// </summary>
        [XmlElement(ElementName = "PR_ENTRE_RESGATE")]
        public string PrazoEntreResgate { get; set; }


        [XmlElement(ElementName = "TP_DIAS_RESGATE")]
        public string TipoDiasResgate { get; set; }

        [XmlElement(ElementName = "PR_ENTRE_CONVER")]
        public string PrazoPagamentoConverter { get; set; }


        [XmlElement(ElementName = "TP_DIAS_CONVER")]
        public string TipoDiasConverter { get; set; }
    }
}
