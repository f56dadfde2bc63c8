/*
 * Summary of a file header with every amount held as preformatted text. ValorRecompras starts as
 * 0,00, so an unset buyback total still displays a value.
 */
namespace ALROREN.Model
{
    public class HeaderArquivoResumido
    {
        public string DataGravaString { get; set; }
        public string TipoArquivoDescricao { get; set; }
        public string ValorTotalNominal { get; set; }
        public string ValorTotalPago { get; set; }
        public string ValorReembolso { get; set; }
        public string ValorTotal { get; set; }
        public string ValorRecompras { get; set; } = "0,00";
    }
}
