/*
 * Records of integration files with signature data, in four shapes. ArquivoIntegracaoAssinatura
 * carries the most fields, including the signed P7S and PDF bytes, DataOperacao, DataGravacao,
 * Cedente and TermoCessao. The other three keep only a subset, and
 * ArquivoIntegracaoAdministradoraAssinatura has no Certificadora. Each offers
 * DataIntegracaoString, a read-only text form of DataIntegracao for display.
 */
namespace ALROREN.Model.Integracao
{
    public class ArquivoIntegracaoAssinatura
    {
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public string TipoArquivo { get; set; }
        public System.DateTime? DataIntegracao { get; set; }
        public System.DateTime? DataOperacao { get; set; }
        public string StatusIntegracao { get; set; }
        public string Certificadora { get; set; }
        public string UsuarioIntegracao { get; set; }
        public string Cedente { get; set; }
        public string TermoCessao { get; set; }
        public string DescricaoIntegracao { get; set; }
        /// <summary>
        /// Whole file contents held in memory as byte arrays.
        /// </summary>
        public byte[] ArquivoP7S { get; set; }
        public byte[] ArquivoPDF { get; set; }
        /// <summary>
        /// Empty string when DataIntegracao is null; otherwise day/month/year with 24-hour time.
        /// The '/' and ':' in the pattern take the current culture's separators.
        /// </summary>
        public string DataIntegracaoString => DataIntegracao != null ? ((System.DateTime)DataIntegracao).ToString("dd/MM/yyyy HH:mm:ss") : "";
        /// <summary>
        /// Non-nullable, so an unset value reads DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime DataGravacao { get; set; }
    }

    /// <summary>
    /// Drops DataOperacao, Cedente, TermoCessao, the file bytes and DataGravacao from the fuller
    /// record.
    /// </summary>
    public class ArquivoIntegracaoRegistradoraAssinatura
    {
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public string TipoArquivo { get; set; }
        public System.DateTime? DataIntegracao { get; set; }
        public string StatusIntegracao { get; set; }
        public string Certificadora { get; set; }
        public string UsuarioIntegracao { get; set; }
        public string DescricaoIntegracao { get; set; }
        public string DataIntegracaoString => DataIntegracao != null ? ((System.DateTime)DataIntegracao).ToString("dd/MM/yyyy HH:mm:ss") : "";
    }

    public class ArquivoIntegracaoRecContraparteAssinatura
    {
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public string TipoArquivo { get; set; }
        public System.DateTime? DataIntegracao { get; set; }
        public string StatusIntegracao { get; set; }
        public string Certificadora { get; set; }
        public string UsuarioIntegracao { get; set; }
        public string DescricaoIntegracao { get; set; }
        public string DataIntegracaoString => DataIntegracao != null ? ((System.DateTime)DataIntegracao).ToString("dd/MM/yyyy HH:mm:ss") : "";
    }

    /// <summary>
    /// Same shape as the two classes above, minus Certificadora.
    /// </summary>
    public class ArquivoIntegracaoAdministradoraAssinatura
    {
        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public string TipoArquivo { get; set; }
        public System.DateTime? DataIntegracao { get; set; }
        public string StatusIntegracao { get; set; }
        public string UsuarioIntegracao { get; set; }
        public string DescricaoIntegracao { get; set; }
        public string DataIntegracaoString => DataIntegracao != null ? ((System.DateTime)DataIntegracao).ToString("dd/MM/yyyy HH:mm:ss") : "";
    }
}
