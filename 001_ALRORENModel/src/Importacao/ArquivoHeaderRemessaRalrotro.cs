/*
 * The only logic here is three read-only properties that format nullable integration dates as
 * strings; every other member is a settable property. Each approval role repeats a status, user
 * and date pattern, and each integration target repeats a date, user, status and description
 * pattern. The groups differ in detail: the custodian has no justification, the counterparty has
 * no id, and only the registry and the generic group carry a consultant id. A field added to one
 * group is therefore not present in the others.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header record of a Ralrotro remittance file. Besides the layout fields it carries approval
    /// state for manager, administrator, consultant and custodian, plus separate integration status
    /// for the registry, counterparty and administrator.
    /// </summary>
    public class ArquivoHeaderRemessaRalrotro : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdRegistro { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// IdArquivoRemessa is a plain integer key stored by value, with no navigation property.
        /// </summary>
        public int IdArquivoRemessa { get; set; }
        public string LiteralRemessa { get; set; }
        public string CodigoServico { get; set; }
        public string LiteralServico { get; set; }
        public string CodigoOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string NumeroBanco { get; set; }
        public string NomeBanco { get; set; }
        /// <summary>
        /// Non-nullable, so a header without a recording date holds DateTime.MinValue.
        /// </summary>
        public DateTime DataGravacaoArquivo { get; set; }
        public string Branco { get; set; }
        public string IdentificacaoSistema { get; set; }
        /// <summary>
        /// Kept as text, so these positions keep whatever characters the file had, including
        /// leading zeros.
        /// </summary>
        public string NumeroSequencialArquivo { get; set; }
        public string Branco2 { get; set; }
        public string NumeroSequencialRegistro { get; set; }
        /// <summary>
        /// Approval statuses are free strings rather than an enum, so the allowed values come only
        /// from the code that writes them.
        /// </summary>
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public DateTime? DataGestor { get; set; }
        public string JustificativaGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public DateTime? DataAdministrador { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string StatusAprovacaoConsultor { get; set; }
        public string UsuarioConsultor { get; set; }
        public DateTime? DataConsultor { get; set; }
        public string JustificativaConsultor { get; set; }
        public string NomeArquivo { get; set; }
        /// <summary>
        /// DataLiquidacao and the Liquidado flag below are set independently, and this class does
        /// not keep them consistent.
        /// </summary>
        public DateTime? DataLiquidacao { get; set; }
        /// <summary>
        /// Generic integration group, with ConsultorId as a nullable link stored by value.
        /// </summary>
        public DateTime? DataIntegracao { get; set; }
        public string UsuarioIntegracao { get; set; }
        public string StatusIntegracao { get; set; }
        public int? ConsultorId { get; set; }
        public DateTime? DataIntegracaoRegistradora { get; set; }
        /// <summary>
        /// Formats the date as two-digit day and month, four-digit year, then 24-hour time. Returns
        /// an empty string when the date is null. The '/' and ':' in a .NET custom format are the
        /// current culture's separators, so output can vary by culture. Unlike the formatted dates
        /// in ControleImportacao, it carries no NotMapped or JsonIgnore attribute.
        /// </summary>
        public string DataIntegracaoRegistradoraString { get => DataIntegracaoRegistradora.HasValue ? DataIntegracaoRegistradora.Value.ToString("dd/MM/yyyy HH:mm:ss") : ""; }
        public string UsuarioIntegracaoRegistradora { get; set; }
        public string StatusIntegracaoRegistradora { get; set; }
        public string DescricaoIntegracaoRegistradora { get; set; }
        public string IdIntegracaoRegistradora { get; set; }
        public int? ConsultorRegistradoraId { get; set; }
        public DateTime? DataIntegracaoRecContraparte { get; set; }
        /// <summary>
        /// Same format and empty-string rule as DataIntegracaoRegistradoraString, applied to the
        /// counterparty integration date.
        /// </summary>
        public string DataIntegracaoRecContraparteString { get => DataIntegracaoRecContraparte.HasValue ? DataIntegracaoRecContraparte.Value.ToString("dd/MM/yyyy HH:mm:ss") : ""; }
        public string UsuarioIntegracaoRecContraparte { get; set; }
        public string StatusIntegracaoRecContraparte { get; set; }
        public string DescricaoIntegracaoRecContraparte { get; set; }
        public string IdIntegracaoAdministradora { get; set; }
        public DateTime? DataIntegracaoAdministradora { get; set; }
        /// <summary>
        /// Same format and empty-string rule again, applied to the administrator integration date.
        /// </summary>
        public string DataIntegracaoAdministradoraString { get => DataIntegracaoAdministradora.HasValue ? DataIntegracaoAdministradora.Value.ToString("dd/MM/yyyy HH:mm:ss") : ""; }
        public string UsuarioIntegracaoAdministradora { get; set; }
        public string StatusIntegracaoAdministradora { get; set; }
        public string DescricaoIntegracaoAdministradora { get; set; }
        public bool Liquidado { get; set; }
        /// <summary>
        /// LinhaArquivo and Trailer hold raw file text as strings, apart from the parsed fields
        /// above.
        /// </summary>
        public string LinhaArquivo { get; set; }
        public string Trailer { get; set; }
        public string DescricaoIntegracao { get; set; }
        /// <summary>
        /// The custodian group sits at the end and has status, user and date but no justification
        /// field.
        /// </summary>
        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        public DateTime? DataCustodiante { get; set; }
    }
}
