/*
 * Identifies a received signature request by its id, date text and fund CNPJ.
 */
using System.Xml.Serialization;

namespace ALROREN.Model.Integracao
{
    public class RecebimentoAssinaturaModel
    {
        public string IdRequisicao { get; set; }
        public string DataRequisicao { get; set; }
        public string CnpjFundo { get; set; }
    }
}
