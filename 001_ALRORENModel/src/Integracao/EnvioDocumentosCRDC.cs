/*
 * Document payload with a type and signed P7S and PDF files carried as strings under camelCase
 * JSON names.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.Integracao
{
    public class EnvioDocumentosCRDC
    {
        [JsonProperty("tipoDocumento")]
        public string TipoDocumento { get; set; }

        [JsonProperty("arquivoAssinadoP7S")]
        public string ArquivoAssinadoP7S { get; set; }

        [JsonProperty("arquivoAssinadoPDF")]
        public string ArquivoAssinadoPDF { get; set; }
    }
}
