/*
 * Holds the same persisted fields as LiquidacaoArquivo, without the in-memory Saldo, but is mapped
 * to its own staging table. Its text members are computed on read and kept out of both the table
 * and JSON.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// Tabela que recebe os eventos do arquivo de Liquidação para Consolidação
    /// </summary>
    [Table("LiquidacaoArquivoTemp")]
    public class LiquidacaoArquivoTemp : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public string Origem { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataGravacao { get; set; }
        [Required(ErrorMessage = "O campo 'Data Liquidação' é obrigatório")]
        public DateTime DataLiquidacao { get; set; }
        public string Cedente { get; set; }
        /// <summary>
        /// Date-only text in dd/MM/yyyy, computed on each read.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataLiquidacaoString => DataLiquidacao.ToString("dd/MM/yyyy");
        [Required(ErrorMessage = "O campo 'Valor' é obrigatório")]
        public decimal Valor { get; set; }
        /// <summary>
        /// Current-culture N2 text, so a zero amount shows as 0.00 or 0,00 depending on the
        /// culture.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string ValorString => Valor.ToString("N2");
        [NotMapped]
        [JsonIgnore]
        public string LayoutArquivo { get; set; }
    }
}
