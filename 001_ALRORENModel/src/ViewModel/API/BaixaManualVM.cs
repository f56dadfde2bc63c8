/*
 * Plain data holder; every property except IdCarteira is a string, so the date and amount text
 * stays unparsed and unvalidated here.
 */
namespace ALROREN.Model.ViewModel.API
{
    public class BaixaManualVM
    {
        public string DataBaixa { get; set; }
        public string Valor { get; set; }
        public string Usuario { get; set; }
        public string Quitacao { get; set; }
        public string Boleto { get; set; }
        public int IdCarteira { get; set; }
        public string CpfCnpjSacado { get; set; }
    }
}
