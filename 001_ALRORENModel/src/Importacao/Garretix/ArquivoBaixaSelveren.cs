/*
 * Holds one imported Selveren settlement row. It is declared in the Garretix namespace, next to
 * its header class ArquivoHeaderBaixaSelveren. Unlike the Evrilin, Garretix and PadraoRec
 * settlement rows, it has no eligibility fields. It records only exclusion state, and IdHeader
 * links it to its header.
 */
using System;

namespace ALROREN.Model.Importacao.Garretix
{
    /// <summary>
    /// One settlement row of a Selveren file. It carries its own file name and the audit fields FeitoEm
    /// and FeitoPor.
    /// </summary>
    public class ArquivoBaixaSelveren : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        /// <summary>
        /// NmArquivo repeats the file name on each row, while the header stores it as NomeArquivo.
        /// </summary>
        public string NmArquivo { get; set; }

        /// <summary>
        /// All eight non-nullable DateTime fields of the row, from DataReferencia to
        /// DataImportacao, read DateTime.MinValue when unset.
        /// </summary>
        public DateTime DataReferencia { get; set; } 
        public DateTime DataEntrada { get; set; }
        public DateTime DataMovimento { get; set; }
        public DateTime FeitoEm { get; set; }
        public string FeitoPor { get; set; }
        public DateTime DataBaixa { get; set; }
        public DateTime DataLiquidacao { get; set; }
        public DateTime DataVencimento { get; set; }
        public string CNPJOperacao { get; set; }
        public string NmFundo { get; set; }
        public string NomeCedente { get; set; }
        public string CodigoCedente { get; set; }
        public string NomeSacado { get; set; }
        public string InsricaoSacado { get; set; }
        public string CodigoContrato { get; set; }
        public string CodigoCCB { get; set; }
        public string SeuNumero { get; set; }
        /// <summary>
        /// NrParcelaLiquidada is an int, so an unset value reads 0.
        /// </summary>
        public int NrParcelaLiquidada { get; set; }
        public decimal ValorPresente { get; set; }
        public decimal ValorPago { get; set; }
        public decimal ValorFace { get; set; }
        public decimal ValorFaceCorrigido { get; set; }
        public decimal ValorAquisicao { get; set; }
        public decimal ValorAbatimento { get; set; }
        /// <summary>
        /// Diferenca is stored as given and is not computed from ValorPago, ValorFace or the other
        /// amounts in this class.
        /// </summary>
        public decimal Diferenca { get; set; }
        /// <summary>
        /// TipoBaixa here is free text, unlike the nullable int code that ArquivoPadraoRecBaixa
        /// turns into a label.
        /// </summary>
        public string TipoBaixa { get; set; }
        public string DetalheCompra { get; set; }
        public string CodigoProduto { get; set; }
        public string CodigoLoja { get; set; }
        public string CodigoSetorSacado { get; set; }
        public string CodigoTipoFinanciamento { get; set; }
        public string NrNF { get; set; }
        public string CodigoIndice { get; set; }
        public string CodigoBeneficio { get; set; }

        public int IdHeader { get; set; }
        /// <summary>
        /// DataExclusao is the only nullable date of the row, so null marks a row with no exclusion
        /// date.
        /// </summary>
        public Nullable<DateTime> DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        #endregion
    }


}
