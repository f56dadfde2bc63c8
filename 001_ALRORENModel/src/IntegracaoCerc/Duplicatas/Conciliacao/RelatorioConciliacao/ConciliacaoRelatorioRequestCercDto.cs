/*
 * Request body for a reconciliation report, written with camelCase keys. Wallets and reference
 * dates go out as JSON arrays of strings, and under default settings a list left null is written
 * as JSON null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.RelatorioConciliacao
{
    public class ConciliacaoRelatorioRequestCercDto
    {
        [JsonProperty("participantDocument")]
        public string ParticipantDocument { get; set; }

        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }

        [JsonProperty("walletList")]
        public List<string> WalletList{ get; set; }
        
        [JsonProperty("referenceDateList")]
        public List<string> ReferenceDateList { get; set; }
    }
}
