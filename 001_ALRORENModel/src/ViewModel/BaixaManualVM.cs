/*
 * Carries the fields of one manual baixa. Every field except IdCarteira is a string, so amounts
 * and dates arrive already formatted and are neither parsed nor checked here.
 */
namespace ALROREN.Model.ViewModel
{
    public class BaixaManualVM
    {
        public string DataBaixa { get; set; }

        public string Valor { get; set; }

        public string Usuario { get; set; }

        public string Quitacao { get; set; }

        public string SeuNumero { get; set; }

        public string Boleto { get; set; }

        public int IdCarteira { get; set; }

        public string CpfCnpjSacado { get; set; }
    }
}
