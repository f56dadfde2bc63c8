using Newtonsoft.Json;
using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Expense charged on a settled title (IdDadosRecCalculado) or on a manual inclusion
    /// (IdInclusaoManual), with an optional receipt file.
    /// </summary>
    public class DespesaDadosRecCalculadoBaixados : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdDadosRecCalculado { get; set; }
        public int? IdInclusaoManual { get; set; }
        public DateTime Data { get; set; }
        public string Tipo { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }
        public string NomeArquivo { get; set; }
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }

    /// <summary>Document uploaded for a settled title (IdDadosRecCalculado).</summary>
    public class DocumentoDadosRecCalculadoBaixados : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdDadosRecCalculado { get; set; }
        public string NomeArquivo { get; set; }
        public string Descricao { get; set; }
        public DateTime DataUpload { get; set; }
        public string Usuario { get; set; }
        [JsonIgnore]
        public byte[] FileBytes { get; set; }
    }
}
