/*
 * Carries the inputs of a reconciliation query as plain strings; with no JsonProperty attributes,
 * Newtonsoft uses the property names unchanged.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.Financiador
{
    public class ConciliacaoFinanciadorRequestCercDto
    {
        public string ParticipantDocument { get; set; }
        public string ReferenceDateList { get; set; }
        public string Wallet{ get; set; }
        public string Status { get; set; }
    }
}
