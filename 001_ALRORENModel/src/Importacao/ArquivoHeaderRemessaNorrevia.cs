/*
 * Carries a remittance header as auto-properties only, followed by an approval trail for four
 * roles. Each role has a status string, a user string and a nullable date. The manager,
 * administrator and consultant groups also carry a justification string, while the custodian group
 * has no such member. Since nothing links these groups, code that reads the approvals must check
 * each role's members one at a time. The header also keeps the raw line and a trailer string next
 * to the parsed fields.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header of a Norrevia remittance file. It also carries a separate approval trail for the
    /// manager, administrator, consultant and custodian roles.
    /// </summary>
    public class ArquivoHeaderRemessaNorrevia : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdRegistro { get; set; }
        public int IdArquivoRemessa { get; set; }
        public string IdArquivoRemessaExtenso { get; set; }
        /// <summary>
        /// An int defaulting to 0, while NumeroBanco and the account members below are strings.
        /// </summary>
        public int IdCarteira { get; set; }
        public string IdentificacaoServico { get; set; }
        public string IdentificacaoTipoCobranca { get; set; }
        public string Branco { get; set; }
        public int Identificacao { get; set; }
        public string NumeroConvenio { get; set; }
        public string IndicadorCalculo { get; set; }
        public string NomeCliente { get; set; }
        public string NumeroBanco { get; set; }
        public string NomeBanco { get; set; }
        /// <summary>
        /// Non-nullable, so it reads DateTime.MinValue when never assigned.
        /// </summary>
        public DateTime DataGravacao { get; set; }
        public string Literal { get; set; }
        public string Versao { get; set; }
        public string CnpjOriginador { get; set; }
        public string Cnpj { get; set; }
        public string Banco { get; set; }
        public string Agencia { get; set; }
        public string ContaCorrente { get; set; }
        public string NumeroTermo { get; set; }
        public string CampoVerificador { get; set; }
        public string TermoCessao1 { get; set; }
        public string TermoCessao2 { get; set; }
        public int NumeroSequencialArquivo { get; set; }
        /// <summary>
        /// The status strings have no fixed set of values in this class; the meaning of each value
        /// rests with the code that sets and reads them.
        /// </summary>
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        /// <summary>
        /// Null until the manager step records a date; the consultant and other roles follow the
        /// same pattern.
        /// </summary>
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
        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        public DateTime? DataCustodiante { get; set; }
        public string NomeArquivo { get; set; }
        /// <summary>
        /// Nullable, unlike DataGravacao, so a header can exist before any settlement date is
        /// known.
        /// </summary>
        public DateTime? DataLiquidacao { get; set; }
        /// <summary>
        /// Holds a raw line as text next to the parsed members; this class does not keep the two
        /// consistent.
        /// </summary>
        public string LinhaArquivo { get; set; }
        public string Trailer { get; set; }
    }
}
