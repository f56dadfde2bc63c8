/*
 * Envelope for a status query. Code, Success and Errors describe the call itself. Model holds the
 * Result, TransactionId and Status strings, and it is null when absent from the JSON.
 */
using System.Collections.Generic;

namespace ALROREN.Model.API.Integracao.Id.Response.Operacao
{
    public class ConsultaStatusOperacaoApiResponseIdDto
    {
        public int Code { get; set; }
        public bool Success { get; set; }

        public List<string> Errors { get; set; }
        public ConsultaStatusOperacaoResponseIdDto Model { get; set; }
    }

    public class ConsultaStatusOperacaoResponseIdDto
    {
        public string Result { get; set; }
        public string TransactionId { get; set; }
        public string Status { get; set; }
    }
}
