/*
 * View model that mirrors the CVM export control record. It adds an Id marked as Key and a
 * portfolio name with no column, and exposes the base date as date-only text.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class ControleExportacaoInformeCvmVM
    {
        [Key]
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// NomeCarteira is NotMapped but has no JsonIgnore, so it is still serialized even though
        /// it has no column.
        /// </summary>
        [NotMapped]
        public string NomeCarteira { get; set; }
        public Guid Guid { get; set; }
        public DateTime DataBase { get; set; }
        /// <summary>
        /// Date-only pattern dd/MM/yyyy, unlike the two timestamp strings below, which add
        /// HH:mm:ss.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataBaseString => DataBase.ToString("dd/MM/yyyy");
        public DateTime DataIniciado { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataIniciadoString => DataIniciado.ToString("dd/MM/yyyy HH:mm:ss");
        public DateTime? DataFinalizacao { get; set; }
        /// <summary>
        /// Empty while DataFinalizacao has no value, so an unfinished record shows a blank finish
        /// time.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataFinalizacaoString => !DataFinalizacao.HasValue ? "" : DataFinalizacao.Value.ToString("dd/MM/yyyy HH:mm:ss");
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
}
