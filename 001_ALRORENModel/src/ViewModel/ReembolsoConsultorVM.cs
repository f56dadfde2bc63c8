/*
 * Holds one record with a decimal amount and two dates, plus read-only strings that format them
 * for display; the formatted values are recomputed on every read.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class ReembolsoConsultorVM
    {
        public int Id { get; set; }
        public Guid Guid { get; set; }
        public int IdHeaderArquivo { get; set; }
        public string TipoArquivo { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// Separate string copy of the amount; nothing here keeps it in step with Valor or
        /// ValorString.
        /// </summary>
        public string ValorTela { get; set; }
        public string ValorString => Valor.ToString("N2");
        public string Justificativa { get; set; }
        public string UsuarioCadastro { get; set; }
        public string NomeArquivo { get; set; }
        public DateTime DataInclusao { get; set; }
        public string DataInclusaoString => DataInclusao.ToString("dd/MM/yyyy");
        public int IdCarteira { get; set; }
        public DateTime DataReembolso { get; set; }
        /// <summary>
        /// Formats DataReembolso, not DataInclusao; both use day-first dd/MM/yyyy.
        /// </summary>
        public string DataTela => DataReembolso.ToString("dd/MM/yyyy");
    }
}
