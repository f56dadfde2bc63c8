/*
 * Holds one Selveren settlement row in three parts: import bookkeeping first (Guid, IdCarteira,
 * DataImportacao, NmArquivo), then the layout fields, then the four exclusion-control strings.
 * Unlike the other detail row types here, it has its own NmArquivo property, which the Selveren
 * header parallels with NomeArquivo.
 */
using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Selveren
{
    /// <summary>
    /// One settlement row of the Selveren layout. Monetary values are strings, so sums or comparisons
    /// need parsing first.
    /// </summary>
    public class ArquivoBaixaSelverenVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }        
        public string DataImportacao { get; set; }
        public string NmArquivo { get; set; }
        //Informações arquivo
        public string DataReferencia { get; set; }
        public string DataEntrada { get; set; }
        public string DataMovimento { get; set; }
        public string FeitoEm { get; set; }
        public string FeitoPor { get; set; }
        public string DataBaixa { get; set; }
        public string DataLiquidacao { get; set; }
        public string DataVencimento { get; set; }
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
        /// NrParcelaLiquidada is the only int among the layout fields. It reads 0 when not set,
        /// which cannot be told apart from an explicit 0.
        /// </summary>
        public int NrParcelaLiquidada { get; set; }
        public string ValorPresente { get; set; }
        public string ValorPago { get; set; }
        public string ValorFace { get; set; }
        public string ValorFaceCorrigido { get; set; }
        public string ValorAquisicao { get; set; }
        public string ValorAbatimento { get; set; }
        public string Diferenca { get; set; }
        public string TipoBaixa { get; set; }
        public string DetalheCompra { get; set; }
        public string CodigoProduto { get; set; }
        public string CodigoLoja { get; set; }
        public string CodigoSetorSacado { get; set; }
        public string CodigoTipoFinanciamento { get; set; }
        public string NrNF { get; set; }
        public string CodigoIndice { get; set; }
        public string CodigoBeneficio { get; set; }
        //Controle exclusão
        public string DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
