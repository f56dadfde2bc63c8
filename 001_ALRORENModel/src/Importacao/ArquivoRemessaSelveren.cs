/*
 * Stores every field of one installment line as a settable property, with no validation or derived
 * values. Amounts are decimal and dates are non-nullable DateTime. Codes, document numbers and
 * filler are strings. Eligibility results and exclusion details sit at the end, after the layout
 * fields.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail record of a Selveren remittance file, one per installment; IdHeaderRemessa links it to
    /// ArquivoHeaderRemessaSelveren.
    /// </summary>
    public class ArquivoRemessaSelveren : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdHeaderRemessa { get; set; }
        public int IdCarteira { get; set; }
        public int IdRegistro { get; set; }
        public string TipoInscricaoCedente { get; set; }
        public string NrInscCedente { get; set; }
        public string NrContrato { get; set; }
        /// <summary>
        /// NrParcela and TotalParcelas are separate ints. This class does not check that the
        /// installment number falls within the total.
        /// </summary>
        public int NrParcela { get; set; }
        public int TotalParcelas { get; set; }
        public string Branco1 { get; set; }
        public string SeuNumero { get; set; }
        public string Zeros1 { get; set; }
        public string IdTituloBanco { get; set; }
        public string DvNossoNumero { get; set; }
        /// <summary>
        /// Every decimal amount defaults to 0 when unset, so a missing value looks the same as a
        /// zero in the file.
        /// </summary>
        public decimal ValorPago { get; set; }
        public DateTime DataLiquidacao { get; set; }
        /// <summary>
        /// Non-nullable like the other dates here, so an absent date is stored as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime DataObito { get; set; }
        public string Branco2 { get; set; }
        public string CdLoja { get; set; }
        public string CdProduto { get; set; }
        public string CdTipoFinanc { get; set; }
        public string CdSetorSacado { get; set; }
        public string IdOcorrencia { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal ValorTitulo { get; set; }
        public string BancoCobranca { get; set; }
        public string AgDepositaria { get; set; }
        /// <summary>
        /// SeqNegociacao is parsed to int, so any leading zeros from the file are lost.
        /// </summary>
        public int SeqNegociacao { get; set; }
        public string Branco3 { get; set; }
        public string EspecieTitulo { get; set; }
        public string Identificacao { get; set; }
        public DateTime DataEmissao { get; set; }
        public string PrimeiraInstrucao { get; set; }
        public string SegundaInstrucao { get; set; }
        public decimal ValorCobradoPorDia { get; set; }
        public DateTime DataLimiteDesconto { get; set; }
        public decimal ValorDesconto { get; set; }
        /// <summary>
        /// ValorPresenteParcela is stored as read; no code here derives it from ValorTitulo,
        /// discounts or CorrecaoIndice.
        /// </summary>
        public decimal ValorPresenteParcela { get; set; }
        public decimal ValorAbatimento { get; set; }
        public string Indice { get; set; }
        public decimal CorrecaoIndice { get; set; }
        public string TipoInstricaoSacado { get; set; }
        public string NrInscSacado { get; set; }
        public string NmSacado { get; set; }
        public string Endereco { get; set; }
        public string PrimeiraMensagem { get; set; }
        public string CEP { get; set; }
        public DateTime DataNascimentoSacado { get; set; }
        /// <summary>
        /// IdadeSacado is a string held apart from DataNascimentoSacado, and nothing here derives
        /// one from the other.
        /// </summary>
        public string IdadeSacado { get; set; }
        public string TipoInscricaoAvalista { get; set; }
        public string NrInscAvalista { get; set; }
        public string NmAvalista { get; set; }
        public decimal ValorFinanciado { get; set; }
        public string MatriculaSacado { get; set; }
        public string CNPJEnte { get; set; }
        public string TipoContrato { get; set; }
        public string TipoAtivo { get; set; }
        public string Branco4 { get; set; }
        /// <summary>
        /// NrSeqRegistro is an int, so leading zeros from the file are not kept.
        /// </summary>
        public int NrSeqRegistro { get; set; }
        /// <summary>
        /// Eligibility status and reasons are stored on the record itself, with all reasons in a
        /// single string.
        /// </summary>
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// Nullable, so it stays empty while no exclusion is recorded. It is recorded together with
        /// the user, justification and status that follow.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
