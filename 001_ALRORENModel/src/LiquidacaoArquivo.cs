/*
 * Entity for one settlement entry read from a file: header, origin, portfolio, recording and
 * settlement dates, assignor and amount.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("LiquidacaoArquivo")]
    public class LiquidacaoArquivo : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public string Origem { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataGravacao { get; set; }
        [Required(ErrorMessage = "O campo 'Data Liquidação' é obrigatório")]
        public DateTime DataLiquidacao { get; set; }
        public string Cedente { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataLiquidacaoString => DataLiquidacao.ToString("dd/MM/yyyy");
        [Required(ErrorMessage = "O campo 'Valor' é obrigatório")]
        public decimal Valor { get; set; }
        /// <summary>
        /// N2 uses the current culture and gives two decimals with group separators, so 1234.5
        /// becomes 1,234.50 or 1.234,50.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string ValorString => Valor.ToString("N2");
        /// <summary>
        /// LayoutArquivo and Saldo exist only in memory; Saldo is the one member that
        /// LiquidacaoArquivoTemp lacks.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string LayoutArquivo { get; set; }
        [NotMapped]
        [JsonIgnore]
        public decimal Saldo { get; set; }
    }
}
