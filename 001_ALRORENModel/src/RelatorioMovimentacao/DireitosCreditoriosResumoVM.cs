using System;

namespace ALROREN.Model.RelatorioMovimentacao
{
    /// <summary>
    /// One summary line of receivables movement for a type.
    /// </summary>
    public class DireitosCreditoriosResumoVM
    {
        public string Tipo { get; set; }
        public string Ds { get; set; }
        /// <summary>
        /// Quantity is a decimal while NrRecebiveis is an int count, so the two are kept
        /// separately.
        /// </summary>
        public decimal Qtd { get; set; }
        
        public int NrRecebiveis { get; set; }
        /// <summary>
        /// Como valor de compra, deve ser usado o VL referente aso campos PERCENTUAL_AQUISICAO e VN;
        /// Como valor de venda, deve ser usado o VL referente aso campos PRECO_VENDA e QUANTIDADE;
        /// </summary>
        public decimal VlNominal { get; set; }
        public decimal PU { get; set; }
        public decimal Valor { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so when it is not set it holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DataLiqAgendada { get; set; }
        public String API { get; set; }
        /// <summary>
        /// CP: Compra
        /// NL: Negativo
        /// RC: Receita
        /// </summary>
        public string TipoMovimento { get; set; }
    }
}
