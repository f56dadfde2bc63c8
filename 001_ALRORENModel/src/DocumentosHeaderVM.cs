/*
 * A flat view-model of an uploaded file, where Key makes Id the entity key and NotMapped gives the
 * formatted upload time and NomeCarteira no database column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Reflection.Emit;

namespace ALROREN.Model
{
    public class DocumentosHeaderVM
    {
        [Key]
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public string Layout { get; set; }
        public string NomeArquivo { get; set; }
        public DateTime DataUpload { get; set; }
        [NotMapped]
        public string DataUploadString
        {
            get
            {
                // This is the same 24-hour, culture-separated pattern that DocumentosHeader uses.
                return this.DataUpload.ToString("dd/MM/yyyy HH:mm:ss");
            }
        }
        public byte[] FileBytes { get; set; }
        public string Usuario { get; set; }
        [NotMapped]
        public string NomeCarteira { get; set; }
    }
}
