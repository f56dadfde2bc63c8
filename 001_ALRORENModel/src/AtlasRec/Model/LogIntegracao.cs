using System;

namespace AtlasRec.Model
{
    /// <summary>
    /// Row of the integrations query (named query ConsultaIntegracoes): one logged call to a
    /// certifier or registry for a file of the portfolio.
    /// </summary>
    public class LogIntegracao
    {
        public int Id { get; set; }
        public int IdHeader { get; set; }
        public string Layout { get; set; }
        public string Certificadora { get; set; }
        public string Metodo { get; set; }
        public DateTime Data { get; set; }
        public string Dados { get; set; }
        public string TermoCessao { get; set; }
        public int NrRemessa { get; set; }
    }
}
