/*
 * Reads two list answers with Newtonsoft. The first lists conciliations by id and type, with a
 * state in their attributes. The second lists the titles of one conciliation with asset id,
 * number, due date and value. Both nest their fields under data[].attributes, so a reader must
 * check Data and Attributes for null before using them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ALROREN.Model.API.Integracao.Grafeno.Responses.Conciliacao
{
    /// <summary>Conciliations of a date, the newest first; State "finished" when done.</summary>
    public class ConciliacaoResponseGrafeno
    {
        [JsonProperty("data")]
        public List<ConciliacaoResponseGrafenoData> Data { get; set; }
    }

    public class ConciliacaoResponseGrafenoData
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public ConciliacaoResponseGrafenoAttributes Attributes { get; set; }
    }

    public class ConciliacaoResponseGrafenoAttributes
    {
        /// <summary>
        /// Plain text, so any state the service sends is kept as it came, with no check against a
        /// fixed list.
        /// </summary>
        [JsonProperty("state")]
        public string State { get; set; }
    }

    /// <summary>Titles of one conciliation as the registry holds them.</summary>
    public class ConciliacaoDetalhesResponseGrafeno
    {
        [JsonProperty("data")]
        public List<ConciliacaoDetalhesResponseGrafenoData> Data { get; set; }
    }

    public class ConciliacaoDetalhesResponseGrafenoData
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public ConciliacaoDetalhesResponseGrafenoAttributes Attributes { get; set; }
    }

    public class ConciliacaoDetalhesResponseGrafenoAttributes
    {
        [JsonProperty("asset_id")]
        public string AssetId { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        /// <summary>
        /// Kept as text, so no date parsing happens on read and the caller chooses how to interpret
        /// the format.
        /// </summary>
        [JsonProperty("due_date")]
        public string DueDate { get; set; }

        /// <summary>
        /// If the answer omits value, it stays at 0, the decimal default.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }
    }
}
