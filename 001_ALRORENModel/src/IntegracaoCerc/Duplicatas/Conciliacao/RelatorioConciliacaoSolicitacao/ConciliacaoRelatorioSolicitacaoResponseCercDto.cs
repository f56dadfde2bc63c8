/*
 * Models one page of report-request results. Content holds the entries, while First, Last and
 * Empty tell where the page falls and whether it has items. Sort and Pageable describe the
 * ordering and paging. ConciliacaoRelatorioSort is used both at the root and inside Pageable, so
 * the same three flags appear in both places.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.RelatorioConciliacaoSolicitacao
{
    public class ConciliacaoRelatorioSolicitacaoResponseCercDto
    {
        /// <summary>
        /// Null if the response omits content; an empty JSON array gives an empty list instead.
        /// </summary>
        [JsonProperty("content")]
        public List<ConciliacaoRelatorioContent> Content { get; set; }

        [JsonProperty("sort")]
        public ConciliacaoRelatorioSort Sort { get; set; }

        [JsonProperty("first")]
        public bool First { get; set; }
        
        [JsonProperty("last")]
        public bool Last { get; set; }

        [JsonProperty("pageable")]
        public ConciliacaoRelatorioPageable Pageable { get; set; }
        
        [JsonProperty("empty")]
        public bool Empty { get; set; }
    }

    public class ConciliacaoRelatorioContent
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("participantDocument")]
        public string ParticipantDocument { get; set; }

        [JsonProperty("requester")]
        public string Requester { get; set; }

        [JsonProperty("externalReference")]
        public string ExternalReference { get; set; }

        [JsonProperty("operationId")]
        public string OperationId { get; set; }
        /// <summary>
        /// The status and both dates stay strings, so no date parsing or status check happens
        /// during deserialization.
        /// </summary>
        [JsonProperty("statusReport")]
        public string StatusReport { get; set; }
        [JsonProperty("completionDate")]
        public string CompletionDate { get; set; }
        [JsonProperty("requestDate")]
        public string RequestDate { get; set; }
    }

    public class ConciliacaoRelatorioSort
    {
        [JsonProperty("empty")]
        public bool Empty { get; set; }
        
        [JsonProperty("sorted")]
        public bool Sorted { get; set; }
        
        [JsonProperty("unsorted")]
        public bool Unsorted { get; set; }
    }

    public class ConciliacaoRelatorioPageable
    {
        [JsonProperty("sort")]
        public ConciliacaoRelatorioSort Sort { get; set; }
        
        [JsonProperty("paged")]
        public bool Paged { get; set; }
        
        [JsonProperty("unpaged")]
        public bool Unpaged { get; set; }
    }
}
