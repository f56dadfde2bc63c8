/*
 * Carries a file for submission: its content as a string and as bytes, plus its name, type,
 * layout, token and header id.
 */
namespace ALROREN.Model.Integracao
{
    public class QCertificaModel
    {
        public string Arquivo { get; set; }
        public string NomeArquivo { get; set; }
        public string Token { get; set; }
        public byte[] ArquivoCessao { get; set; }
        public string TipoArquivo { get; set; }
        public int IdHeader { get; set; }
        public string Layout { get; set; }
    }

}
