/*
 * Logs a processing request for a portfolio: the date range the user asked for, the actual
 * processing start and finish times, a status and an optional active flag. Each date has a
 * read-only text form that is neither mapped nor serialized.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("LogProcessamento")]
    public class LogProcessamento : BaseModel
    {
        public Guid Guid { get; set; }
        public string Usuario { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// Data pedido pelo usuário
        /// </summary>
        public DateTime DataInicio { get; set; }
        /// <summary>
        /// The requested dates show as date-only text, while the processing times below keep hours,
        /// minutes and seconds.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataInicioString => DataInicio.ToString("dd/MM/yyyy");
        /// <summary>
        /// Data pedido pelo usuário
        /// </summary>
        public DateTime DataFim { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataFimString => DataFim.ToString("dd/MM/yyyy");
        
        /// <summary>
        /// Data utilizada para o processamento
        /// </summary>
        public DateTime? DataInicioProcessamento { get; set; }
        /// <summary>
        /// Empty string while no processing start time is set.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataInicioProcessamentoString => !DataInicioProcessamento.HasValue ? "" : DataInicioProcessamento.Value.ToString("dd/MM/yyyy HH:mm:ss");
        public DateTime? DataFimProcessamento { get; set; }
        /// <summary>
        /// Empty string while no processing finish time is set, so a run still in progress shows a
        /// blank finish time.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataFimProcessamentoString => !DataFimProcessamento.HasValue ? "" : DataFimProcessamento.Value.ToString("dd/MM/yyyy HH:mm:ss");
        public string Status { get; set; }
        /// <summary>
        /// Ativo is a nullable int, so a missing value is kept apart from 0.
        /// </summary>
        public int? Ativo { get; set; }
    }
}
