/*
 * Holds one detail record of this import as auto-properties only, so turning raw text into these
 * types is up to the code that fills it. Most members are strings, among them the record id,
 * SaldoRemanescente and every Filler. Exactly four amounts are decimal, and the due date is the
 * only non-nullable DateTime. The closing members keep an optional exclusion trail.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail line of a Norrevia settlement file, linked to its header through IdHeaderRemessa.
    /// </summary>
    public class ArquivoBaixaNorrevia : BaseModel
    {
        /// <summary>
        /// A value type, so it is never null, whether or not any code assigns it.
        /// </summary>
        public Guid Guid { get; set; }
        public int IdHeaderRemessa { get; set; }
        /// <summary>
        /// IdRegistro is a string here while IdHeaderRemessa is an int, so only the header link
        /// compares as a number.
        /// </summary>
        public string IdRegistro { get; set; }
        public string CodigoCpfCnpjFavorecido { get; set; }
        public string CpfCnpjFavorecido { get; set; }
        public string CodigoBanco { get; set; }
        public string AgenciaReembolso { get; set; }
        public string DigitoVerificadorAgencia { get; set; }
        public string ContaCorrenteReembolso { get; set; }
        public string NomeCedenteReembolso { get; set; }
        public string NumeroTituloBanco { get; set; }
        public string Filler { get; set; }
        public string ChavaIdTitulo { get; set; }
        public string StatusAtivo { get; set; }
        public string CodigoCarteira { get; set; }
        public string IdOcorrencia { get; set; }
        public string NumeroTituloNfAtribuidaCedente { get; set; }
        /// <summary>
        /// Non-nullable, so a record built without this date carries DateTime.MinValue.
        /// </summary>
        public DateTime DataVencimentoTitulo { get; set; }
        /// <summary>
        /// Decimal defaults to 0, so an amount left unset cannot be told from a zero amount.
        /// </summary>
        public decimal ValorEfetivoOperacao { get; set; }
        public string CodigoBancoCamaraCompensacao { get; set; }
        public string PagamentoParcial { get; set; }
        public string Filler2 { get; set; }
        public string CodigoIdDocumento { get; set; }
        public string InstritucaoCobranca { get; set; }
        public string Cessionario { get; set; }
        public string Filler3 { get; set; }
        public string Filler4 { get; set; }
        public string IdDeposito { get; set; }
        public decimal ValorNominal { get; set; }
        public decimal Juros { get; set; }
        public decimal ValorAbatimento { get; set; }
        public string CodigoInscricao { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string IdDepositoComplementar1 { get; set; }
        public string IdDepositoComplementar2 { get; set; }
        public string IdDepositoComplementar3 { get; set; }
        public string IdDepositoComplementar4 { get; set; }
        public string MovimentoEstornado { get; set; }
        public string MovimentoEstornadoParcial { get; set; }
        public string Filler5 { get; set; }
        /// <summary>
        /// Kept as string, unlike the four decimal amounts, so any arithmetic on it needs a
        /// conversion by the caller.
        /// </summary>
        public string SaldoRemanescente { get; set; }
        public string DescricaoTarifaReembolso { get; set; }
        public string Filler6 { get; set; }
        public string NumeroSequencial { get; set; }
        /// <summary>
        /// Null means no exclusion date has been set; the user, justification and status strings
        /// beside it are separate and can be null on their own.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
