/*
 * Flat grid row with no behaviour: integer ids Id, IdOrigem and IdCarteira, plus Origem,
 * OrigemCadastro and ValorBaixa kept as text.
 */
namespace ALROREN.Model.GeradorCnab
{
     public class GeradorCnabGridViewModel
    {
        public int Id { get; set; }
        public string Origem { get; set; }
        public string ValorBaixa { get; set; }
        public int IdOrigem { get; set; }
        public string OrigemCadastro { get; set; }
        public int IdCarteira { get; set; }
    }
}
