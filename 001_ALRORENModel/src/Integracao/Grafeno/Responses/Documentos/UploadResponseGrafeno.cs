/*
 * Upload reply; CriarDocumento copies its Id into the FileItem Id.
 */
using System;
using System.Text.Json.Serialization;

namespace ALROREN.Model.Integracao.Grafeno.Responses.Documentos
{
    public class UploadResponseGrafeno
    {
        public string Id { get; set; }
        public Int32 Size { get; set; }
        public string Digest { get; set; }
    }
}
