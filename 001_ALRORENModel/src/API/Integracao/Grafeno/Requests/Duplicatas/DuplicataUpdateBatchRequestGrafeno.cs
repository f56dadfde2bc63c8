/*
 * Writes a batch of changes to registered assets as JSON through Newtonsoft property names. The
 * outer object names the participant by id and document number. Each item of Data names one asset,
 * its type, the action to take and a debt balance.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ALROREN.Model.API.Integracao.Grafeno.Requests.Duplicatas
{
    /// <summary>Batch of changes to registered trade bills (finalize or edit the debt balance).</summary>
    public class DuplicataUpdateBatchRequestGrafeno
    {
        [JsonProperty("participant_id")]
        public string ParticipantId { get; set; }

        [JsonProperty("participant_document_number")]
        public string ParticipantDocumentNumber { get; set; }

        [JsonProperty("data")]
        public List<DuplicataUpdateDataGrafeno> Data { get; set; }
    }

    public class DuplicataUpdateDataGrafeno
    {
        [JsonProperty("asset_id")]
        public string AssetId { get; set; }

        [JsonProperty("asset_type")]
        public string AssetType { get; set; }

        [JsonProperty("action")]
        public string Action { get; set; }

        /// <summary>
        /// Held as text, so the balance goes out exactly as the caller formatted it, inside JSON
        /// quotes.
        /// </summary>
        [JsonProperty("debt_balance")]
        public string DebtBalance { get; set; }
    }
}
