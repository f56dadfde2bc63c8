/*
 * Holds one queried record of 44 string properties on top of BaseConsulta, each with a
 * DisplayAttribute whose Order runs 1 to 44 without gaps. Unlike the other record classes here,
 * the labels repeat the property names verbatim, except Guid, which is labelled "Token". Every
 * value, including dates, amounts and identifiers, is stored as the text assigned; nothing here
 * converts, derives or validates it.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class BaixaSelverenConsulta : BaseConsulta
    {
        /// <summary>
        /// Id, the next eight properties through FeitoPor, ValorPago and IdHeader are declared
        /// string without ?, the only non-nullable ones in this class, whereas Id is string? in
        /// BaixaBancoBrasilConsulta and BaixaRecPadraoConsulta.
        /// </summary>
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        [Display(Name = "IdCarteira", Order = 2)]
        public string IdCarteira { get; set; }// Carteira.IdCarteira

        [Display(Name = "DataImportacao", Order = 3)]
        public string DataImportacao { get; set; }// Data em que o arquivo está sendo importado

        [Display(Name = "NmArquivo", Order = 4)]
        public string NmArquivo { get; set; }

        /// <summary>
        /// DataReferencia, DataEntrada and DataMovimento, like every date here, are plain text, so
        /// comparing two of them compares characters, not calendar dates.
        /// </summary>
        [Display(Name = "DataReferencia", Order = 5)]
        public string DataReferencia { get; set; }

        [Display(Name = "DataEntrada", Order = 6)]
        public string DataEntrada { get; set; }

        [Display(Name = "DataMovimento", Order = 7)]
        public string DataMovimento { get; set; }

        [Display(Name = "FeitoEm", Order = 8)]
        public string FeitoEm { get; set; }

        [Display(Name = "FeitoPor", Order = 9)]
        public string FeitoPor { get; set; }

        [Display(Name = "DataBaixa", Order = 10)]
        public string? DataBaixa { get; set; }

        [Display(Name = "DataLiquidacao", Order = 11)]
        public string? DataLiquidacao { get; set; }

        [Display(Name = "DataVencimento", Order = 12)]
        public string? DataVencimento { get; set; }

        [Display(Name = "CNPJOperacao", Order = 13)]
        public string? CNPJOperacao { get; set; }// CNPJ FUndo

        [Display(Name = "NmFundo", Order = 14)]
        public string? NmFundo { get; set; }

        [Display(Name = "NomeCedente", Order = 15)]
        public string? NomeCedente { get; set; }

        [Display(Name = "CodigoCedente", Order = 16)]
        public string? CodigoCedente { get; set; }

        [Display(Name = "NomeSacado", Order = 17)]
        public string? NomeSacado { get; set; }

        /// <summary>
        /// InsricaoSacado keeps this spelling in both the property and its label, so lookups by
        /// either must match it exactly.
        /// </summary>
        [Display(Name = "InsricaoSacado", Order = 18)]
        public string? InsricaoSacado { get; set; }

        [Display(Name = "CodigoContrato", Order = 19)]
        public string? CodigoContrato { get; set; }

        [Display(Name = "CodigoCCB", Order = 20)]
        public string? CodigoCCB { get; set; }

        [Display(Name = "SeuNumero", Order = 21)]
        public string? SeuNumero { get; set; }

        /// <summary>
        /// NrParcelaLiquidada is text as well, so ordering by it puts "10" before "9" unless the
        /// values are zero-padded.
        /// </summary>
        [Display(Name = "NrParcelaLiquidada", Order = 22)]
        public string? NrParcelaLiquidada { get; set; }

        [Display(Name = "ValorPresente", Order = 23)]
        public string? ValorPresente { get; set; }

        [Display(Name = "ValorPago", Order = 24)]
        public string ValorPago { get; set; }

        [Display(Name = "ValorFace", Order = 25)]
        public string? ValorFace { get; set; }

        [Display(Name = "ValorFaceCorrigido", Order = 26)]
        public string? ValorFaceCorrigido { get; set; }

        [Display(Name = "ValorAquisicao", Order = 27)]
        public string? ValorAquisicao { get; set; }

        [Display(Name = "ValorAbatimento", Order = 28)]
        public string? ValorAbatimento { get; set; }

        /// <summary>
        /// Diferenca is stored as given; nothing here computes it from ValorPago, ValorFace or the
        /// other amounts, so it can disagree with them.
        /// </summary>
        [Display(Name = "Diferenca", Order = 29)]
        public string? Diferenca { get; set; }

        [Display(Name = "TipoBaixa", Order = 30)]
        public string? TipoBaixa { get; set; }

        [Display(Name = "DetalheCompra", Order = 31)]
        public string? DetalheCompra { get; set; }

        [Display(Name = "CodigoProduto", Order = 32)]
        public string? CodigoProduto { get; set; }

        [Display(Name = "CodigoLoja", Order = 33)]
        public string? CodigoLoja { get; set; }

        [Display(Name = "CodigoSetorSacado", Order = 34)]
        public string? CodigoSetorSacado { get; set; }

        [Display(Name = "CodigoTipoFinanciamento", Order = 35)]
        public string? CodigoTipoFinanciamento { get; set; }

        [Display(Name = "NrNF", Order = 36)]
        public string? NrNF { get; set; }

        [Display(Name = "CodigoIndice", Order = 37)]
        public string? CodigoIndice { get; set; }

        [Display(Name = "CodigoBeneficio", Order = 38)]
        public string? CodigoBeneficio { get; set; }

        [Display(Name = "IdHeader", Order = 39)]
        public string IdHeader { get; set; } // O CNAB que esta sendo carregado

        /// <summary>
        /// Guid is a string, not System.Guid, so any text fits and its format is never checked; its
        /// label is "Token".
        /// </summary>
        [Display(Name = "Token", Order = 40)]
        public string? Guid { get; set; }

        /// <summary>
        /// These four exclusion properties mirror the last four of BaixaBancoBrasilConsulta and
        /// BaixaRecPadraoConsulta.
        /// </summary>
        [Display(Name = "DataExclusao", Order = 41)]
        public string? DataExclusao { get; set; }

        [Display(Name = "UsuarioExclusao", Order = 42)]
        public string? UsuarioExclusao { get; set; }

        [Display(Name = "JustificativaExclusao", Order = 43)]
        public string? JustificativaExclusao { get; set; }

        [Display(Name = "StatusExclusao", Order = 44)]
        public string? StatusExclusao { get; set; }
    }

}
