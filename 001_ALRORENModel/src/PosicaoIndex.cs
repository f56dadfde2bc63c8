/*
 * Holds summary figures as amount and percentage pairs. QuadroResumoModel covers a single entry,
 * and QuadroResumoInicial covers DireitosCreditorios, its Vencer part, VencidosNaoPagos and Pdd.
 */
namespace ALROREN.Model
{
    public class QuadroResumoModel
    {
        public decimal Valor { get; set; }
        public decimal Perc { get; set; }

        public QuadroResumoModel()
        { }
    }

    public class QuadroResumoInicial
    {
        public decimal ValorDireitosCreditorios { get; set; }
        public decimal PercDireitosCreditorios { get; set; }
        public decimal ValorDireitosCreditoriosVencer { get; set; }
        public decimal PercDireitosCreditoriosVencer { get; set; }
        public decimal ValorVencidosNaoPagos { get; set; }
        public decimal PercVencidosNaoPagos { get; set; }
        public decimal ValorPdd { get; set; }
        public decimal PercPdd { get; set; }
        /// <summary>
        /// ValorPatrimonio is the only amount without a matching percentage; nothing here computes
        /// the percentages.
        /// </summary>
        public decimal ValorPatrimonio { get; set; }
        public QuadroResumoInicial() { }
    }
}
