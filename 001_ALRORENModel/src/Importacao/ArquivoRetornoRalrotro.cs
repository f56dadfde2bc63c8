/*
 * Plain storage for one detail record. Amounts are decimal, the three dates are non-nullable
 * DateTime, and every code, document number and inscription number is a string. No member derives
 * or checks a value.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail record of a Ralrotro return file. IdHeaderRemessa links it to its header; fields
    /// follow the file layout, including filler fields kept as strings.
    /// </summary>
    public class ArquivoRetornoRalrotro : BaseModel
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// IdHeaderRemessa and IdCarteira are plain ints with no navigation property, so joins are
        /// done by value.
        /// </summary>
        public int IdHeaderRemessa { get; set; }
        public int IdRegistro { get; set; }
        public int IdCarteira { get; set; }
        public string TipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        public string Zero { get; set; }
        public string IdentificacaoEmpresaCedenteBanco { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string Zero2 { get; set; }
        public string IdentificacaoTituloBanco { get; set; }
        public string UsoBanco { get; set; }
        public string UsoBanco2 { get; set; }
        public string IndicadorRateio { get; set; }
        public string Carteira { get; set; }
        public string IdentificacaoOcorrencia { get; set; }
        /// <summary>
        /// DataOcorrencia, DataVencimento and DataCredito are non-nullable and read
        /// DateTime.MinValue if never set.
        /// </summary>
        public DateTime DataOcorrencia { get; set; }
        public string NumeroDocumento { get; set; }
        public string IdentificacaoTitulo { get; set; }
        public DateTime DataVencimento { get; set; }
        /// <summary>
        /// ValorTitulo and ValorPago are independent decimals. Nothing here computes a balance,
        /// interest or total from them.
        /// </summary>
        public decimal ValorTitulo { get; set; }
        public string BancoCobrador { get; set; }
        public string AgenciaCobradora { get; set; }
        public string EspecieTitulo { get; set; }
        public decimal DespesasCobranca { get; set; }
        public decimal OutrasDespesas { get; set; }
        public decimal JurosOperacaoAtraso { get; set; }
        public decimal ValorPresenteParcela { get; set; }
        public decimal AbatimentoConcedido { get; set; }
        public decimal DescontoConcedido { get; set; }
        public decimal ValorPago { get; set; }
        public decimal JurosMora { get; set; }
        public decimal OutrosCreditos { get; set; }
        public string Brancos { get; set; }
        public string ConfirmacaoProtesto { get; set; }
        public DateTime DataCredito { get; set; }
        public string TipoInscricao { get; set; }
        public string NumeroInscricao { get; set; }
        public string Brancos2 { get; set; }
        /// <summary>
        /// MotivoRejeicao is a single string, so several rejection reasons, if present, stay packed
        /// in one value.
        /// </summary>
        public string MotivoRejeicao { get; set; }
        public string SequencialRenegociacao { get; set; }
        /// <summary>
        /// The description is stored next to the IdentificacaoOcorrencia code; no mapping between
        /// the two exists in this class.
        /// </summary>
        public string DescricaoOcorrencia { get; set; }
        public string NumeroSequencial { get; set; }
    }
}
