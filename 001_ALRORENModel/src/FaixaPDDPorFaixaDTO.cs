/*
 * Summarises one PDD range: its bounds, risk, percentage and the amounts split into overdue and
 * not yet due.
 */
namespace ALROREN.Model
{
    public class FaixaPDDPorFaixaDTO
    {
        public int Faixa { get; set; }
        public string DescricaoFaixa { get; set; }
        public decimal ValorNaoVencidos { get; set; }
        public decimal ValorVencidos { get; set; }
        /// <summary>
        /// Has no setter and is recomputed on every read; ValorVencidos 100 and ValorNaoVencidos 50
        /// give 150.
        /// </summary>
        public decimal Total { get => ValorVencidos + ValorNaoVencidos; }
        public decimal Perc { get; set; }
        public string Risco { get; set; }
        public int De { get; set; }
        public int Ate { get; set; }
        public int IdCarteira { get; set; }
        public int EfeitoVagaoFaixa { get; set; }

        public FaixaPDDPorFaixaDTO()
        { }
    }
}
