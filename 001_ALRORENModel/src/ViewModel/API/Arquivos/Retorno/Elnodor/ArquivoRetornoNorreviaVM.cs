/*
 * Holds the header and detail shapes of Elnodor return files as get/set property bags with no
 * logic. The header carries the processing, operation and settlement dates and the assignor's bank
 * account. Each detail carries one receivable's occurrence code, dates, charges and paid amounts.
 * Unlike the assignment shapes, neither class has approval, eligibility or exclusion fields.
 */
namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno.Elnodor
{
    using System;
    using System.ComponentModel.DataAnnotations;


    /// <summary>
    /// Header record of a Elnodor return file; every field is kept as the raw text of its slot, so
    /// dates and codes are not parsed or validated here.
    /// </summary>
    public class ArquivoHeaderRetornoNorreviaVM
    {
        public Guid Guid { get; set; }
        public Int32 IdRegistro { get; set; }
        public Int32 IdArquivoRemessa { get; set; }
        public String LiteralRemessa { get; set; }
        public String CodigoServico { get; set; }
        public String LiteralServico { get; set; }
        /// <summary>
        /// IdCarteira is a String here, while the assignment headers in these files hold it as an
        /// Int32, so matching the two needs a conversion.
        /// </summary>
        public String IdCarteira { get; set; }
        public String NomeCedente { get; set; }
        public String NumeroBanco { get; set; }
        public String NomeBanco { get; set; }
        public String DataProcessamento { get; set; }
        public String Zeros { get; set; }
        public String NumeroAvisoBancario { get; set; }
        public String NumeroSequencialOperacao { get; set; }
        public String Versao { get; set; }
        public String Branco { get; set; }
        public String BancoCedente { get; set; }
        public String AgenciaCedente { get; set; }
        public String ContaCorrente { get; set; }
        public String DigitoConta { get; set; }
        public String DataOperacao { get; set; }
        public String DataLiquidacao { get; set; }
        /// <summary>
        /// NumeroSequencialRegistro is an Int32 in this header but a String in the detail record
        /// below.
        /// </summary>
        public Int32 NumeroSequencialRegistro { get; set; }
        public String NomeArquivo { get; set; }
    }

    /// <summary>
    /// Detail record of a Elnodor return file; one instance per returned receivable, tied to its
    /// header through IdHeaderRemessa.
    /// </summary>
    public class ArquivoRetornoNorreviaVM
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// IdHeaderRemessa is an Int32 and reads 0 until set, so an unlinked detail shows 0 rather
        /// than null.
        /// </summary>
        public Int32 IdHeaderRemessa { get; set; }
        public Int32 IdRegistro { get; set; }
        public String TipoInscricaoEmpresa { get; set; }
        public String NumeroInscricaoEmpresa { get; set; }
        public String Zeros { get; set; }
        public String IdCedente { get; set; }
        public String ChaveIdTitulo { get; set; }
        public String IdTituloBancoCobrador { get; set; }
        public String UsoBanco { get; set; }
        public String UsoBanco2 { get; set; }
        public String IndicadorRateio { get; set; }
        /// <summary>
        /// Carteira is an Int32 on the detail, while the header's IdCarteira is a String.
        /// </summary>
        public Int32 Carteira { get; set; }
        public String IdOcorrencia { get; set; }
        public String DataOcorrencia { get; set; }
        public String NumeroDocumento { get; set; }
        public String UsoBanco3 { get; set; }
        public String DataVencimento { get; set; }
        public String ValorTitulo { get; set; }
        public String BancoCobrador { get; set; }
        public String AgenciaCobrador { get; set; }
        public String CodigoIdDocumento { get; set; }
        public String DespesaCobranca { get; set; }
        public String OutrasDespesas { get; set; }
        public String Juros { get; set; }
        public String ValorPresenteTitulo { get; set; }
        public String Abatimento { get; set; }
        public String Desconto { get; set; }
        /// <summary>
        /// ValorPago, JurosPagos, DespesaCobranca and the other amounts are strings, so comparing a
        /// payment with ValorTitulo needs both values parsed first.
        /// </summary>
        public String ValorPago { get; set; }
        public String JurosPagos { get; set; }
        public String OutrosCreditos { get; set; }
        public String InstucaoProtestos { get; set; }
        public String DataLiquidacao { get; set; }
        public String TipoInscricaoCedente { get; set; }
        public String NumeroInscricaoCedente { get; set; }
        /// <summary>
        /// MotivoRejeicao and DescricaoOcorrencia are free strings beside the IdOcorrencia code,
        /// and nothing here maps a code to its description.
        /// </summary>
        public String MotivoRejeicao { get; set; }
        public String UsoBanco4 { get; set; }
        public String DescricaoOcorrencia { get; set; }
        public String NumeroSequencialRegistro { get; set; }
    }
}
