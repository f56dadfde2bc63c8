/*
 * Carries one report row as plain settable properties. NumeroRecebiveis is the only int, every
 * other figure is a decimal, and Tipo is a free string label. Nothing is computed here, so the
 * code that fills the row supplies every value.
 */
namespace ALROREN.Model.RelatorioMovimentacao
{
    /// <summary>
    /// Boleto de Direitos Creditórios a Vencer com Pagamento em Dia
    /// </summary>
    public class DireitosCreditoriosVencerVM
    {
        public string Tipo { get; set; }
        public int NumeroRecebiveis { get; set; }
        public decimal Quantidade { get; set; }
        public decimal PrecoMedio { get; set; }
        public decimal ValorPresenteAtualizado { get; set; }
        public decimal ValorNominal { get; set; }
        public decimal ComprasData { get; set; }
        public decimal LiquidacaoData { get; set; }

        public decimal RetiradaNaoPagamento { get; set; }
        public decimal TotalRendimentoApuradoDia { get; set; }
    }
}
