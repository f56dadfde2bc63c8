using Newtonsoft.Json;

namespace ALROREN.Model.API.Integracao.Grafeno.Requests.Conciliacao
{
    /// <summary>Closes a conciliation with the count and total of the titles conciliated.</summary>
    public class FinalizacaoConciliacaoRequestGrafeno
    {
        [JsonProperty("conciliation_resources_count")]
        public int ConciliationResourcesCount { get; set; }

        [JsonProperty("conciliation_resources_total")]
        public decimal ConciliationResourcesTotal { get; set; }
    }
}
