/*
 * Tracks one CVM report export run for a portfolio and base date: start and optional finish times,
 * user, status, notes and the produced file.
 */
using System;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class ControleExportacaoInformeCvm : BaseModel
    {
        public int IdCarteira { get; set; }
        public Guid Guid { get; set; }
        public DateTime DataBase { get; set; }
        public DateTime DataIniciado { get; set; }
        /// <summary>
        /// Fixed pattern dd/MM/yyyy HH:mm:ss, where HH is the 24-hour clock, so 2 pm shows as 14.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataIniciadoString => DataIniciado.ToString("dd/MM/yyyy HH:mm:ss");
        public DateTime? DataFinalizacao { get; set; }
        /// <summary>
        /// Gives an empty string while no finish time is set, otherwise the same pattern as
        /// DataIniciadoString.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataFinalizacaoString => !DataFinalizacao.HasValue ? "" : DataFinalizacao.Value.ToString("dd/MM/yyyy HH:mm:ss");
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
        /// <summary>
        /// FileBytes is JsonIgnore but not NotMapped, so it stays a mapped column and is only left
        /// out of JSON.
        /// </summary>
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
}
