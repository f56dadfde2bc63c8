/*
 * Upload body storing the constructor's bytesString64 argument unchanged as Bytes.
 */
using System.Text.Json.Serialization;

namespace ALROREN.Model.Integracao.Grafeno.Requests.Documentos
{
    public class UploadRequestGrafeno
    {
        public string Bytes { get; set; }

        public UploadRequestGrafeno(string bytesString64)
        {
            Bytes = bytesString64;
        }
    }
}
