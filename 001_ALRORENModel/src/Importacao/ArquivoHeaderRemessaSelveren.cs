/*
 * Holds the Selveren header as plain properties. DtGravacao and DtCessao are required dates, and
 * the per-role approval groups follow the layout fields. The Newtonsoft.Json and
 * DataAnnotations.Schema imports are not used by any attribute on this class.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header record of a Selveren remittance file, with the same four-role approval fields as the
    /// Ralrotro header but no integration tracking.
    /// </summary>
    public class ArquivoHeaderRemessaSelveren : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public int IdRegistro { get; set; }
        public int IdArquivoRemessa { get; set; }
        public string LiteralRemessa { get; set; }
        public string CdServico { get; set; }
        public string LiteralServico { get; set; }
        public string CdCliente { get; set; }
        public string NmCedente { get; set; }
        public string NrBcoComp { get; set; }
        public string NmBanco { get; set; }
        /// <summary>
        /// DtGravacao and DtCessao are non-nullable, so a header whose dates were never set holds
        /// DateTime.MinValue in both.
        /// </summary>
        public DateTime DtGravacao { get; set; }
        public string Branco1 { get; set; }
        /// <summary>
        /// Unlike the Ralrotro header, system id and sequence numbers are ints here, so non-numeric
        /// text in those positions cannot be stored.
        /// </summary>
        public int IdSistema { get; set; }
        /// <summary>
        /// Typing these as int drops any leading zeros from the file text. Reproducing the original
        /// text needs padding back to the field width.
        /// </summary>
        public int NrSeqArquivo { get; set; }
        public DateTime DtCessao { get; set; }
        public string Coobrigacao { get; set; }
        public string NatOperacao { get; set; }
        public string Segmento { get; set; }
        public string TipoCalculo { get; set; }
        public string Branco2 { get; set; }
        /// <summary>
        /// NrSeqRegistro is an int, matching NrSeqArquivo.
        /// </summary>
        public int NrSeqRegistro { get; set; }
        /// <summary>
        /// Approval statuses are free strings. Manager, administrator and consultant each have a
        /// justification, while the custodian group below has none.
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
        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        public DateTime? DataCustodiante { get; set; }
        public string NomeArquivo { get; set; }
        /// <summary>
        /// The only nullable date outside the approval groups, so a header can exist without a
        /// settlement date.
        /// </summary>
        public DateTime? DataLiquidacao { get; set; }
    }
}
