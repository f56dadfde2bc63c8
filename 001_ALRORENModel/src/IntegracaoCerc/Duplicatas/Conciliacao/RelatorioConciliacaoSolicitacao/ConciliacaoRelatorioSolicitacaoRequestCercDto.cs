/*
 * Filter and paging inputs for listing report requests, with no JsonProperty mappings. Page and
 * LinePerPage are ints that are 0 when unset, while the string filters stay null.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.RelatorioConciliacaoSolicitacao
{
    public class ConciliacaoRelatorioSolicitacaoRequestCercDto
    {
        public string OperationId { get; set; }

        public string ParticipantDocument { get; set; }

        public string Requester { get; set; }

        public string Status { get; set; }

        public string ExternalReference { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string TraceId { get; set; }
        public int Page { get; set; }

        public int LinePerPage { get; set; }

        public string Order { get; set; }

        public string Direction { get; set; }
    }
}
