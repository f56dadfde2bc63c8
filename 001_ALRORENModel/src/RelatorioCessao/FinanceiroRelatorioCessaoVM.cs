/*
 * Defines two plain row shapes for a cession report's financial section: value lines with face
 * value, discount and paid amount, and a settlement bank line with the amount to pay.
 */
using ALROREN.Model.TermoCessao;

namespace ALROREN.Model.RelatorioCessao
{
    public class FinanceiroRelatorioCessaoVM
    {
        /// <summary>
        /// Ordem is a plain int, and nothing in this type sorts by it.
        /// </summary>
        public int Ordem { get; set; }
        public string Descricao { get; set; }
        public decimal ValorFace { get; set; }
        public decimal Desconto { get; set; }
        public decimal ValorPago { get; set; }
    }

    public class FinanceiroDadosBancariosRelatorioCessaoVM
    {
        public string DadosLiquidacaoBanco { get; set; }
        public string DadosLiquidacaoConta { get; set; }
        public string DadosLiquidacaoAG { get; set; }
        public decimal ValorPagar { get; set; }
    }
}
