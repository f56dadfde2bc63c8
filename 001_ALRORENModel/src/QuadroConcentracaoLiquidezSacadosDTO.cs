/*
 * Report row for debtor liquidity concentration: id, name, CNPJ, title type, five range buckets
 * named by their bounds, total value, percentage share and a type label.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class QuadroConcentracaoLiquidezSacadosDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        public decimal Faixa_0_15 { get; set; }
        public decimal Faixa_16_30 { get; set; }
        public decimal Faixa_31_60 { get; set; }
        public decimal Faixa_61_720 { get; set; }
        public decimal Faixa_720_0 { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string Tipo { get; set; }
    }
}
