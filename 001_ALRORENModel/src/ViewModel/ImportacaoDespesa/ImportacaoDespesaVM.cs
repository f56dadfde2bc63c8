/*
 * Holds one row with a date and a decimal amount, plus read-only display strings derived from
 * them.
 */
using System;

namespace ALROREN.Model.ViewModel.ImportacaoDespesa
{
    public class ImportacaoDespesaVM
    {
        public int IdDespesa { get; set; }
        public int IdCarteira { get; set; }

        public string Documento { get; set; }
        public DateTime DataDespesa { get; set; }
        /// <summary>
        /// Recomputed on each read; day-first with zero padding, and '/' in a custom format is
        /// replaced by the current culture's date separator.
        /// </summary>
        public string DataDespesaFormatada => DataDespesa.ToString("dd/MM/yyyy");

        public string TipoDespesa { get; set; }
        public string DescricaoDespesa { get; set; }
        public decimal ValorDespesa { get; set; }
        /// <summary>
        /// N2 follows the current culture: 1234.5 shows as 1,234.50 in invariant culture and
        /// 1.234,50 under pt-BR.
        /// </summary>
        public string ValorDespesaFormatada => ValorDespesa.ToString("N2");
    }
}
