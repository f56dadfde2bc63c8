/*
 * Carries one detail record of this return as auto-properties only, linked to a header through an
 * int id. Amounts are decimal, and the occurrence, due and settlement dates are all non-nullable.
 * Carteira is an int here, while the ids, the UsoBanco members and the sequence are strings.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail line of a Norrevia return file. It has no exclusion trail, unlike the settlement and
    /// remittance lines.
    /// </summary>
    public class ArquivoRetornoNorrevia : BaseModel
    {
        public System.Guid Guid { get; set; }
        public int IdHeaderRemessa { get; set; }
        /// <summary>
        /// An int record id, unlike the string id of some other detail classes.
        /// </summary>
        public int IdRegistro { get; set; }
        public string TipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        public string Zeros { get; set; }
        public string IdCedente { get; set; }
        public string ChaveIdTitulo { get; set; }
        public string IdTituloBancoCobrador { get; set; }
        public string UsoBanco { get; set; }
        public string UsoBanco2 { get; set; }
        public string IndicadorRateio { get; set; }
        /// <summary>
        /// An int, so leading zeros from the source text are lost once parsed into it.
        /// </summary>
        public int Carteira { get; set; }
        public string IdOcorrencia { get; set; }
        /// <summary>
        /// DataOcorrencia, DataVencimento and DataLiquidacao read DateTime.MinValue when never
        /// assigned.
        /// </summary>
        public System.DateTime DataOcorrencia { get; set; }
        public string NumeroDocumento { get; set; }
        public string UsoBanco3 { get; set; }
        public System.DateTime DataVencimento { get; set; }
        /// <summary>
        /// The amounts from here to OutrosCreditos are decimal and default to 0.
        /// </summary>
        public decimal ValorTitulo { get; set; }
        public string BancoCobrador { get; set; }
        public string AgenciaCobrador { get; set; }
        public string CodigoIdDocumento { get; set; }
        public decimal DespesaCobranca { get; set; }
        public decimal OutrasDespesas { get; set; }
        public decimal Juros { get; set; }
        public decimal ValorPresenteTitulo { get; set; }
        public decimal Abatimento { get; set; }
        public decimal Desconto { get; set; }
        public decimal ValorPago { get; set; }
        public decimal JurosPagos { get; set; }
        public decimal OutrosCreditos { get; set; }
        public string InstucaoProtestos { get; set; }
        public System.DateTime DataLiquidacao { get; set; }
        public string TipoInscricaoCedente { get; set; }
        public string NumeroInscricaoCedente { get; set; }
        public string MotivoRejeicao { get; set; }
        public string UsoBanco4 { get; set; }
        public string DescricaoOcorrencia { get; set; }
        /// <summary>
        /// The sequence is a string, so text ordering differs from numeric ordering when widths
        /// vary.
        /// </summary>
        public string NumeroSequencialRegistro { get; set; }
    }
}
