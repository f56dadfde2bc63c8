/*
 * Every property, including the dates and amounts, is a string, so this row carries text as given
 * rather than parsed values; nothing is computed here.
 */
namespace ALROREN.Model.ViewModel
{
    public class RegistroRejeitadosVM
    {
        public string Cedente { get; set; }
        public string Sacado { get; set; }
        public string NumeroDocumento { get; set; }
        public string TipoTitulo { get; set; }
        public string DataEmissao { get; set; }
        public string DataVencimento { get; set; }
        public string ValorNominal { get; set; }
        public string ValorAquisicao { get; set; }
        public string Motivos { get; set; }
    }
}
