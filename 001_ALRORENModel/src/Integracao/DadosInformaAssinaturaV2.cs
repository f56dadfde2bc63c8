/*
 * Holds the parameters that XmlSerializer writes as a <Parametros> document for reporting a
 * signature, plus the integer return code of that call.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Integracao
{
    [XmlRoot(IsNullable = true, ElementName = "Parametros")]
    public class DadosInformaAssinaturaV2
    {

        public string VersaoXml { get; set; }

        public string Token { get; set; }

        public int TipoOperacao { get; set; }

        public int TipoEnvio { get; set; }

        public string CpfCnpjParte { get; set; }

        public string TipoAssinante { get; set; }

        public string NumeroRemessa { get; set; }

        public string ChaveRegistro { get; set; }

        public string NroDocumento { get; set; }

        /// <summary>
        /// DataAssinatura is kept as a string, so the caller decides the date format written into
        /// the XML.
        /// </summary>
        public string DataAssinatura { get; set; }
    }

    public class RetornoInformaAssinatura
    {
        public int CodigoRetorno { get; set; }
        /// <summary>
        /// This parameterless constructor, which serializers that need one can use, starts the code
        /// at 0.
        /// </summary>
        public RetornoInformaAssinatura()
        {
            CodigoRetorno = 0;
        }
        public RetornoInformaAssinatura(int cod) {
            CodigoRetorno = cod;
        }
    }
}
