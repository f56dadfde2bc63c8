/*
 * Plain holder of five string settings with no annotations or logic; each stays null until
 * assigned.
 */
namespace ALROREN.Model
{
    public class ConfigModel
    {
        public string ValorPAS { get; set; }
        public string ValorBSMapping { get; set; }
        public string ArquivoTXTCotista { get; set; }
        public string ExportacaoPosicaoMovimento { get; set; }
        public string ExportacaoCadastroBradesco { get; set; }        
    }
}
