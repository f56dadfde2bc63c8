/*
 * Pairs a Cedente string with a CriarDocumentoResponseGrafeno, keeping each response tied to its
 * Cedente.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace ALROREN.Model.Integracao.Grafeno.Responses.Documentos
{
    public class CriarDocumentoCedentesResponse
    {

        public string Cedente { get; set; }
        public CriarDocumentoResponseGrafeno CriarDocumentoResponseGrafeno { get; set; }
    }
}
