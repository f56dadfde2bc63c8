/*
 * Carries one receivable detail as auto-properties only, linked to a header by an int id. Amounts
 * are decimal, while rates, codes, names and address parts are mostly strings. The issue, due and
 * birth dates are non-nullable. Eligibility status and reasons, an optional exclusion trail and
 * the raw line sit beside the parsed values, and this class keeps none of them consistent with the
 * others.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail line of the main Norrevia remittance layout, one receivable per record.
    /// </summary>
    public class ArquivoRemessaNorrevia : BaseModel
    {
        public System.Guid Guid { get; set; }
        /// <summary>
        /// An int that defaults to 0, so a detail that was never linked reads as header 0.
        /// </summary>
        public int IdHeaderRemessa { get; set; }
        public int IdRegistro { get; set; }
        public string CodigoCedente { get; set; }
        public string NumeroInscricaoCedente { get; set; }
        public string CodigoBanco { get; set; }
        public string Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public string ContaCorrente { get; set; }
        public string NomeCedente { get; set; }
        public string NumeroTituloBanco { get; set; }
        /// <summary>
        /// TaxaCessao is a string, while TaxaMultaBoleto further down is decimal, so the two need
        /// different handling in any calculation.
        /// </summary>
        public string TaxaCessao { get; set; }
        public string ChaveIdTitulo { get; set; }
        public string StatusAtivo { get; set; }
        public string Branco { get; set; }
        public string IdOcorrencia { get; set; }
        public string NumeroTItulo { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// The decimal amounts here and below default to 0, which is indistinguishable from a real
        /// zero.
        /// </summary>
        public decimal ValorPresenteTitulo { get; set; }
        public string CodigoBancoCompensacao { get; set; }
        public string CoobrigacaoCedente { get; set; }
        public string CodigoIdDocumento { get; set; }
        /// <summary>
        /// DataVencimento, DataEmissaoNF and DataNascimento are non-nullable and read
        /// DateTime.MinValue when no value is assigned.
        /// </summary>
        public DateTime DataEmissaoNF { get; set; }
        public string InstrutucaoProtesto { get; set; }
        public decimal TaxaMultaBoleto { get; set; }
        public string ImpressaoBoleto { get; set; }
        public string CobrancaBancaria { get; set; }
        public decimal ValorNominalSacado { get; set; }
        public decimal MoraAtraso { get; set; }
        public decimal ValorAbatimento { get; set; }
        public string CodigoInscricao { get; set; }
        public string NumeroInscricao { get; set; }
        public string NomeSacado { get; set; }
        public string Endereco { get; set; }
        public string Cep { get; set; }
        public string NomeCidade { get; set; }
        public string SiglaUF { get; set; }
        public string Cmc7 { get; set; }
        public string LastroDocFiscal { get; set; }
        public string BancoCobrador { get; set; }
        public string ContaCobranca { get; set; }
        public decimal ValorSeguro { get; set; }
        public decimal Desconto { get; set; }
        public string CnpjEmpresaConsignante { get; set; }
        public DateTime DataNascimento { get; set; }
        /// <summary>
        /// An int, so any leading zeros are not kept once the text is parsed into it.
        /// </summary>
        public int NumeroSequencialRegistro { get; set; }
        /// <summary>
        /// Eligibility status and reasons are free strings here; no value set is enforced by this
        /// class.
        /// </summary>
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// Null until an exclusion date is set; the three exclusion strings after it are set
        /// separately.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        public string LinhaArquivo { get; set; }
    }
}
