/*
 * Describes an uploaded file with its metadata, upload time and raw bytes, and keeps both the
 * bytes and the formatted time out of JSON output.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class DocumentosHeader : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public string Layout { get; set; }
        public string NomeArquivo { get; set; }
        public DateTime DataUpload { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataUploadString
        {
            get
            {
                // HH gives a 24-hour clock, and the '/' and ':' in the pattern are replaced by the
                // current culture's date and time separators.
                return this.DataUpload.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
        public string Usuario { get; set; }
    }
}
