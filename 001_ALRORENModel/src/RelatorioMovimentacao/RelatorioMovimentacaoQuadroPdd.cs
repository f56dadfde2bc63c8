/*
 * Pairs a Faixa label with its Valor, both held as strings.
 */
namespace ALROREN.Model.RelatorioMovimentacao
{
    public class RelatorioMovimentacaoQuadroPdd
    {
        public string Faixa { get; set; }
        public string Valor { get; set; }
    }
}
