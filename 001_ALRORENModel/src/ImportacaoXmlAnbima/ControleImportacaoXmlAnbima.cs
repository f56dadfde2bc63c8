/*
 * Two shapes of an ANBIMA XML import record: the stored entity, which carries the uploaded file
 * bytes, and a list row without them that also gives both timestamps as dd/MM/yyyy HH:mm:ss text.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.ImportacaoXmlAnbima
{
    /// <summary>
    /// One ANBIMA XML import: the file sent, who sent it and how the import ended.
    /// </summary>
    public class ControleImportacaoXmlAnbima : BaseModel
    {
        public Guid Guid { get; set; }
        public string NomeArquivo { get; set; }
        public DateTime DataIniciado { get; set; }
        public DateTime? DataFinalizacao { get; set; }
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// JsonIgnore keeps the raw file bytes out of any JSON produced from this entity.
        /// </summary>
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }

    /// <summary>Row of the ANBIMA import list (without the file).</summary>
    public class ControleImportacaoXmlAnbimaVM
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public string NomeArquivo { get; set; }
        public DateTime DataIniciado { get; set; }
        /// <summary>
        /// In a .NET custom format, '/' and ':' are replaced by the current culture's date and time
        /// separators.
        /// </summary>
        public string DataIniciadoString { get => DataIniciado.ToString("dd/MM/yyyy HH:mm:ss"); }
        public DateTime? DataFinalizacao { get; set; }
        /// <summary>
        /// A missing end time gives an empty string rather than a formatted default date.
        /// </summary>
        public string DataFinalizacaoString { get => DataFinalizacao == null ? "" : DataFinalizacao.Value.ToString("dd/MM/yyyy HH:mm:ss"); }
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
    }
}
