/*
 * Tracks runs of an Informe 3040 export for each carteira. ControleExportacaoInforme3040 is the
 * mapped record, and ControleExportacaoInforme3040VM repeats its fields and adds an explicit Id
 * key and NomeCarteira. Both keep start and end stamps, the user, status text, notes, an emission
 * type and the produced file bytes.
 */
using ALROREN.Model;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class ControleExportacaoInforme3040 : BaseModel
    {
        public int IdCarteira { get; set; }
        public Guid Guid { get; set; }
        public DateTime DataIniciado { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataIniciadoString { get => DataIniciado.ToString("dd/MM/yyyy HH:mm:ss"); }
        public DateTime? DataFinalizacao { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataFinalizacaoString { get => DataFinalizacao == null ? "" : DataFinalizacao.Value.ToString("dd/MM/yyyy HH:mm:ss"); }
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
        public int TpEmissao { get; set; }
        /// <summary>
        /// JsonIgnore keeps the file content out of serialized output, while the property itself
        /// stays mapped.
        /// </summary>
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }

    public class ControleExportacaoInforme3040VM
    {
        [Key]
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        [NotMapped]
        public string NomeCarteira { get; set; }
        public Guid Guid { get; set; }
        public DateTime DataIniciado { get; set; }
        /// <summary>
        /// Unlike the entity, this string has no JsonIgnore, so JSON output of the VM includes it.
        /// </summary>
        [NotMapped]
        public string DataIniciadoString { get => DataIniciado.ToString("dd/MM/yyyy HH:mm:ss"); }
        public DateTime? DataFinalizacao { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataFinalizacaoString { get => DataFinalizacao == null ? "" : DataFinalizacao.Value.ToString("dd/MM/yyyy HH:mm:ss"); }
        public string Usuario { get; set; }
        public string Status { get; set; }
        public string Observacao { get; set; }
        public int TpEmissao { get; set; }
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
}
