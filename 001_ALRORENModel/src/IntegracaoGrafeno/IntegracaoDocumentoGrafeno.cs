/*
 * Persisted record of a sent document, mapped through nameof to a table named
 * IntegracaoDocumentoGrafeno. It holds the file bytes alongside upload and document ids, a layout
 * name, a Status and the including user.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.IntegracaoGrafeno
{
    [Table(nameof(IntegracaoDocumentoGrafeno))]
    public class IntegracaoDocumentoGrafeno : BaseModel
    {
        public Guid Guid { get; set; }
        public string LayoutArquivo { get; set; } = null!;
        public int IdHeaderArquivo { get; set; }
        public string IdUploadEnviado { get; set; } = null!;
        public string IdDocumentoEnviado { get; set; } = null!;
        public string Status { get; set; } = null!;
        /// <summary>
        /// JsonIgnore makes Newtonsoft.Json skip the raw bytes, so serialized copies of this record
        /// carry metadata only, and the file content has to be read from the object itself.
        /// </summary>
        [JsonIgnore]
        public byte[] FileBytes { get; set; } = null!;
        public string NomeArquivo { get; set; } = null!;
        public string Usuario { get; set; } = null!;
        public DateTime DataInclusao { get; set; }
    }
}
