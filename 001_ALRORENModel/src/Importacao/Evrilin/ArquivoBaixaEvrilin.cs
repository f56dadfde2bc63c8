/*
 * Holds one imported Evrilin settlement row as plain properties with no behaviour of its own. The
 * parsed values sit next to the eligibility and exclusion state, so both are stored on the same
 * row and no separate table is needed for them.
 */
using System;

namespace ALROREN.Model.Importacao.Evrilin
{
    /// <summary>
    /// One settlement row of a Evrilin file, tied to its header through IdHeader.
    /// </summary>
    public class ArquivoBaixaEvrilin : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// DataExclusao is nullable, so a row with no exclusion date stores null rather than
        /// DateTime.MinValue.
        /// </summary>
        public Nullable<System.DateTime> DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }

        public string NumeroDocumento { get; set; }
        /// <summary>
        /// DataVencimento and DataAquisicao are non-nullable, so an unset value reads
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        public decimal ValorParcela { get; set; }
        public decimal QuantiaPaga { get; set; }
        /// <summary>
        /// CancelamentoParcial, PagamentoReembolso and SCDFee are held as strings, not as flags or
        /// decimals.
        /// </summary>
        public string CancelamentoParcial { get; set; }
        public Nullable<System.DateTime> DataReportado { get; set; }
        public string PagamentoReembolso { get; set; }
        public string SCDFee { get; set; }
        /// <summary>
        /// Iof is the only nullable amount here; ValorParcela, QuantiaPaga, TotalBaixado and
        /// ValorAquisicaoEstoque read 0 when unset.
        /// </summary>
        public Nullable<decimal> Iof { get; set; }
        public decimal TotalBaixado { get; set; }
        public decimal ValorAquisicaoEstoque { get; set; }
        public DateTime DataAquisicao { get; set; }
        #endregion
    }

}
