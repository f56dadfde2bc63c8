/*
 * Entity for one manual write-off row in the BaixaManual table: date, amount, user, settlement
 * flag, and the slip, portfolio and debtor it concerns.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("BaixaManual")]
    public class BaixaManual : BaseModel
    {
        public DateTime DataBaixa { get; set; }
        public decimal Valor { get; set; }
        public string Usuario { get; set; }
        public bool Quitacao { get; set; }
        public string Boleto { get; set; }
        public string SeuNumero { get; set; }
        public int IdCarteira { get; set; }
        public string CpfCnpjSacado { get; set; }
        /// <summary>
        /// Existe is kept in memory only, with no column and no JSON output.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public bool Existe { get; set; }
    }
}
