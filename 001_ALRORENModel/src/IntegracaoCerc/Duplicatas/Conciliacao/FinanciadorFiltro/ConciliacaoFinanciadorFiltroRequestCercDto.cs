/*
 * Builds a reconciliation filter request: one participant document plus a list of wallets to
 * reconcile, each pairing a reference date string with wallet identifiers, using camelCase JSON
 * names.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.FinanciadorFiltro
{
    public class ConciliacaoFinanciadorFiltroRequestCercDto
    {
        [JsonProperty("participantDocument")]
        public string ParticipantDocument { get; set; }
        [JsonProperty("walletsToConciliate")]
        public List<ConciliacaoFinanciadorFiltroWalletsToConciliate> WalletsToConciliate { get; set; }
    }


    public class ConciliacaoFinanciadorFiltroWalletsToConciliate
    {
        [JsonProperty("referenceDate")]
        public string ReferenceDate { get; set; }
        /// <summary>
        /// A WalletList left null is written as null, not as an empty array, under default
        /// Newtonsoft settings.
        /// </summary>
        [JsonProperty("walletList")]
        public List<string> WalletList { get; set; }
    }
}
