/*
 * Records position export runs for each carteira and base date. ControleExportacaoPosicao is the
 * mapped entity, and ControleExportacaoPosicaoVM carries the same fields plus its own Id key. Each
 * exposes formatted copies of its dates that are neither stored nor serialized, and keeps the file
 * bytes out of JSON.
 */
using ALROREN.Model;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class ControleExportacaoPosicaoVM
    {
        /// <summary>
        /// The VM does not derive from BaseModel, so it declares its own Id and marks it as the
        /// key.
        /// </summary>
        [Key]
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public Guid Guid { get; set; }
        public DateTime DataBase { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataBaseString { get => DataBase.ToString("dd/MM/yyyy"); }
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
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
    public class ControleExportacaoPosicao : BaseModel
    {
        public int IdCarteira { get; set; }
        public Guid Guid { get; set; }
        public DateTime DataBase { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataBaseString { get => DataBase.ToString("dd/MM/yyyy"); }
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
        /// <summary>
        /// The raw export file is kept on the entity but excluded from JSON.
        /// </summary>
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
}
