/*
 * Two plain carriers: an overdue amount per range, kept as text, and one point of the evolution
 * chart, with labels and decimal totals for rights, overdue, PDD and equity.
 */
namespace ALROREN.Portal.Models
{
    public class VencidosNaoPagos
    {
        public string Faixa { get; set; }
        public string Valor { get; set; }
    }

    public class DadosGraficosEvolucao
    {
        public string DescricaoDireitos { get; set; }
        public string DescricaoVencidos { get; set; }
        public string DescricaoPDD { get; set; }

        public decimal ValorDireitos { get; set; }
        public decimal ValorVencidos { get; set; }
        public decimal ValorPDD { get; set; }
        public decimal Patrimonio { get; set; }

    }
}
