/*
 * Holds one report row with the same count, quantity and price members as
 * DireitosCreditoriosVencerVM. ValorNominal and ComprasData are replaced by
 * DepositoPorNaoPagamento and ValorPdd. All figures are set by the filler, with no calculation
 * here.
 */
namespace ALROREN.Model.RelatorioMovimentacao
{
    /// <summary>
    /// Boleto de Direitos Creditórios Vencidos Não Pagos
    /// </summary>
    public class DireitosCreditoriosVencidosNaoPagosVM
    {
        public string Tipo { get; set; }
        public int NumeroRecebiveis { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoMedio { get; set; }
        /// <summary>
        /// VP*uPDD
        /// </summary>
        public decimal ValorPresenteAtualizado { get; set; }
        public decimal DepositoPorNaoPagamento { get; set; }
        public decimal LiquidacaoData { get; set; }
        public decimal ValorPdd { get; set; }
        public decimal TotalRendimentoApuradoDia { get; set; }
    }
}
