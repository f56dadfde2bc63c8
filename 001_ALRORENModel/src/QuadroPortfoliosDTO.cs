/*
 * Carries one carteira's total and percentage at a date. DataFormatada gives that date as
 * dd/MM/yyyy, with the slash replaced by the current culture's date separator.
 */
using System;

namespace ALROREN.Model
{
    public class QuadroPortfoliosDTO
    {
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public string Nome { get; set; }
        public decimal TotalCarteira { get; set; }
        public decimal PcTotal { get; set; }
        public DateTime Data { get; set; }
        public string DataFormatada { get => Data.ToString("dd/MM/yyyy"); }

        public QuadroPortfoliosDTO()
        { }
    }
}
