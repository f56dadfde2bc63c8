/*
 * Describes a JSON response. The root holds resources, resources holds a data list, and each item
 * carries an id, a type and an attributes object. Attributes hold counters, states, amounts as
 * text and any errors under resourceErrors.base. The mapping uses System.Text.Json
 * JsonPropertyName attributes, which Newtonsoft.Json does not read, so the exact names apply only
 * when System.Text.Json does the work.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas
{
    public class DuplicataAtivosResponseGrafeno
    {
        [JsonPropertyName("resources")]
        public DuplicataAtivosResponseGrafenoResources Resources { get; set; }
    }

    public class DuplicataAtivosResponseGrafenoResources
    {
        [JsonPropertyName("data")]
        public List<DuplicataAtivosResponseGrafenoData> Data { get; set; }
    }

    public class DuplicataAtivosResponseGrafenoData
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }
        [JsonPropertyName("type")]
        public string Type { get; set; }

        [JsonPropertyName("attributes")]
        public DuplicataAtivosResponseGrafenoAttributes Attributes { get; set; }
        
    }

    public class DuplicataAtivosResponseGrafenoAttributes
    {
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Kept as raw strings; nothing here parses a date.
        /// </summary>
        [JsonPropertyName("requestedAt")]
        public string RequestedAt { get; set; }

        [JsonPropertyName("updatedAt")]
        public string UpdatedAt { get; set; }

        /// <summary>
        /// The four counters are Int32 and stay 0 when their keys are missing, so a 0 does not
        /// distinguish an absent key from a real zero.
        /// </summary>
        [JsonPropertyName("totalSuccessfully")]
        public Int32 TotalSuccessfully { get; set; }

        [JsonPropertyName("totalFailed")]
        public Int32 TotalFailed { get; set; }
        [JsonPropertyName("totalRequested")]
        public Int32 TotalRequested { get; set; }

        [JsonPropertyName("totalReprocessed")]
        public Int32 TotalReprocessed { get; set; }

        [JsonPropertyName("batchType")]
        public string BatchType { get; set; }

        [JsonPropertyName("humanBatchType")]
        public string HumanBatchType { get; set; }
        [JsonPropertyName("state")]
        public string State { get; set; }
        [JsonPropertyName("humanState")]
        public string HumanState { get; set; }
        /// <summary>
        /// Amounts are kept as received text and must be parsed before any arithmetic.
        /// </summary>
        [JsonPropertyName("amountSuccessfully")]
        public string AmountSuccessfully { get; set; }
        [JsonPropertyName("amountFailed")]
        public string AmountFailed { get; set; }
        [JsonPropertyName("originator")]
        public string Originator { get; set; }
        [JsonPropertyName("action")]
        public string Action { get; set; }
        [JsonPropertyName("assetId")]
        public string AssetId { get; set; }
        [JsonPropertyName("assetType")]
        public string AssetType { get; set; }
        [JsonPropertyName("lineNumber")]
        public Int32 LineNumber { get; set; }
        [JsonPropertyName("nfeAccessKey")]
        public string NfeAccessKey { get; set; }
        [JsonPropertyName("assetNumber")]
        public string AssetNumber { get; set; }

        /// <summary>
        /// Null when absent, and its Base list may itself be null, so guard both levels before
        /// reading the messages.
        /// </summary>
        [JsonPropertyName("resourceErrors")]
        public DuplicataAtivosResponseGrafenoErros ResourceErrors { get; set; }
    }

    public class DuplicataAtivosResponseGrafenoErros
    {
        [JsonPropertyName("base")]
        public List<string> Base { get; set; }
    }
}
