/*
 * Tracks one import run: who ran it, when it started and finished, its status and note, and the
 * file name, layout and file type it handled. Two formatted date properties exist only for
 * display.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Importacao
{
    public class ControleImportacao : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        /// <summary>
        /// NotMapped keeps this text out of the database mapping, and JsonIgnore keeps it out of
        /// Newtonsoft.Json output. Only the raw DateTime is stored or serialized.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataImportacaoString { get => DataImportacao.ToString("dd/MM/yyyy HH:mm:ss"); }
        public DateTime? DataFinalizacao { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataFinalizacaoString { get => DataFinalizacao == null ? "" : DataFinalizacao.Value.ToString("dd/MM/yyyy HH:mm:ss"); }
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
        public string NomeArquivo { get; set; }
        public string TipoLayout { get; set; }
        public string TipoArquivo { get; set; }
    }
}
