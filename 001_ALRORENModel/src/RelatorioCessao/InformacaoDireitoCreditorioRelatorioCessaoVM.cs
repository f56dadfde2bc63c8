/*
 * Describes one credit right in a report section; unlike
 * DadosDireitosCreditoriosRelatorioCessaoVM, its Emissao and Vencimento are already strings, so
 * they are formatted before being set.
 */
namespace ALROREN.Model.RelatorioCessao
{
    public class InformacaoDireitoCreditorioRelatorioCessaoVM
    {
        public string Identificacao { get; set; }
        public string Emissao { get; set; }
        public string Vencimento { get; set; }
        public decimal ValorAquisicao { get; set; }
        public decimal ValorFace { get; set; }
        public string InformacaoDevedor { get; set; }
    }
}
