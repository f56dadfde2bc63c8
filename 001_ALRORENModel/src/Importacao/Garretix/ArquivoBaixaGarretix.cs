/*
 * Holds one imported Garretix settlement row with its payment amounts, eligibility result and
 * exclusion state.
 */
using System;

namespace ALROREN.Model.Importacao.Garretix
{
    /// <summary>
    /// One settlement row of an imported Garretix file. Each row is tied to its file through IdHeader.
    /// </summary>
    public class ArquivoBaixaGarretix : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        /// <summary>
        /// IdRegistro is a string, separate from Guid and from the int IdHeader.
        /// </summary>
        public string IdRegistro { get; set; }
        public string CCB { get; set; }
        /// <summary>
        /// Parcela is an int here, while ArquivoRemessaGarretix declares a decimal Parcela and
        /// keeps an int in Parcela2.
        /// </summary>
        public int Parcela { get; set; }
        public DateTime DataPagamento { get; set; }
        /// <summary>
        /// Valor, Principal, Juros, MultaMora and Desconto are separate decimals; nothing in this
        /// class checks that they add up.
        /// </summary>
        public decimal Valor { get; set; }
        public decimal Principal { get; set; }
        public decimal Juros { get; set; }
        public decimal MultaMora { get; set; }
        public decimal Desconto { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public int IdHeader { get; set; }
        /// <summary>
        /// DataExclusao is nullable; DataPagamento and DataImportacao read DateTime.MinValue when
        /// unset.
        /// </summary>
        public Nullable<System.DateTime> DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        #endregion
    }
}
