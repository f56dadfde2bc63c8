/*
 * Uses public fields, not properties, for a label and two decimal totals.
 */
namespace ALROREN.Model.RelatorioMovimentacao
{
    public class TitulosWriteOffVM
    {
        public string Tipo;
        public decimal NrTitulosWO;
        public decimal VlpTitulosWO;
    }
}
