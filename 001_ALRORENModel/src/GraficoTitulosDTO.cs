/*
 * Three plain result shapes with no behaviour, built by code that reads rate and total figures and
 * per-title values with percentages.
 */
namespace ALROREN.Model
{
    public class TxRetornoDTO
    {
        public decimal ValorTitulo { get; set; }
        public decimal ValorCompra { get; set; }
        public decimal PDD { get; set; }
        public decimal TxMedia { get; set; }
    }

    public class TotalReceita 
    {
        public decimal Resultado { get; set; }
    }

    public class GraficoTitulosDTO
    {
        public string Titulo { get; set; }

        public decimal Valor { get; set; }

        public decimal Percentual { get; set; }
    }
}
