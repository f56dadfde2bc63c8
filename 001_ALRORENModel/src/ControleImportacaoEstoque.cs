/*
 * Tracks one stock import run for a portfolio: process name, user, status, notes, start time and
 * optional finish time.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class ControleImportacaoEstoque : BaseModel
    {
        public int IdCarteira { get; set; }
        public Guid Guid { get; set; }
        public DateTime DataIniciado { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataIniciadoString => DataIniciado.ToString("dd/MM/yyyy HH:mm:ss");
        public DateTime? DataFinalizacao { get; set; }
        /// <summary>
        /// Empty when no finish time is set; otherwise dd/MM/yyyy HH:mm:ss.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataFinalizacaoString => !DataFinalizacao.HasValue ? "" : DataFinalizacao.Value.ToString("dd/MM/yyyy HH:mm:ss");
        public string Processo { get; set; }
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// Here FileBytes is NotMapped as well as JsonIgnore, so the file content is held only in
        /// memory, unlike the export control record, where it is mapped.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
}
