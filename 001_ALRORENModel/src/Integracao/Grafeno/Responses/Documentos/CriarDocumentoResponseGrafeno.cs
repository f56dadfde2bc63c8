/*
 * Document-creation reply. Each entry in Results gives uploadId, documentId and attachments.
 * Attachments, RectifiedParticipants items and EnvelopeFiles are typed object, so System.Text.Json
 * leaves them as JsonElement values.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace ALROREN.Model.Integracao.Grafeno.Responses.Documentos
{
    public class Result
    {
        [JsonPropertyName("uploadId")]
        public string UploadId { get; set; }

        [JsonPropertyName("documentId")]
        public string DocumentId { get; set; }

        [JsonPropertyName("attachments")]
        public object Attachments { get; set; }
    }

    public class CriarDocumentoResponseGrafeno
    {
        [JsonPropertyName("results")]
        public List<Result> Results { get; set; }

        [JsonPropertyName("rectifiedParticipants")]
        public List<object> RectifiedParticipants { get; set; }

        [JsonPropertyName("envelopeFiles")]
        public object EnvelopeFiles { get; set; }
    }
}
