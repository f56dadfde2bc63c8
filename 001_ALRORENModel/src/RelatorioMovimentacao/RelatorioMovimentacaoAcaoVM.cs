/*
 * Pairs a Tipo label with a Valor already formatted as text.
 */
namespace ALROREN.Model.RelatorioMovimentacao
{
    public class RelatorioMovimentacaoAcaoVM
    {
        public string Tipo { get; set; }
        public string Valor { get; set; }
    }
}
