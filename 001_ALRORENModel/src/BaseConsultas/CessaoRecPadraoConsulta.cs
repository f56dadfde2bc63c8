/*
 * Holds one queried record of 38 string properties on top of BaseConsulta, labelled and positioned
 * through DisplayAttribute. There is no Id property, and Order starts at 2 and skips 26, which
 * leaves the relative order intact because DisplayAttribute Order only ranks properties. Values
 * stay as the text assigned, with no conversion or validation, and unlike the three Baixa classes
 * it has no exclusion properties.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class CessaoRecPadraoConsulta : BaseConsulta
    {
        [Display(Name = "Id Carteira", Order = 2)]
        public string? IdCarteira { get; set; }// Carteira.IdCarteira

        [Display(Name = "Data Importação", Order = 3)]
        public string DataImportacao { get; set; }// Data em que o arquivo está sendo importado
       
        [Display(Name = "CNPJ Carteira", Order = 4)]
        public string CnpjCarteira { get; set; }

        [Display(Name = "Nome Carteira", Order = 5)]
        public string NomeCarteira { get; set; }

        /// <summary>
        /// CpfCnpjOriginador and NomeOriginador have no counterpart in BaixaRecPadraoConsulta, and
        /// both are declared non-nullable.
        /// </summary>
        [Display(Name = "CPF/CNPJ Originador", Order = 6)]
        public string CpfCnpjOriginador { get; set; }

        [Display(Name = "Nome Originador", Order = 7)]
        public string NomeOriginador { get; set; }
       
        [Display(Name = "CPF/CNPJ Cedente", Order = 8)]
        public string? CpfCnpjCedente { get; set; }
        
        [Display(Name = "Nome Cedente", Order = 9)]
        public string? NomeCedente { get; set; }  

        /// <summary>
        /// Besides that pair, DataImportacao, CnpjCarteira, NomeCarteira, CpfCnpjSacado,
        /// NomeSacado, NumeroDocumento, Endereco, DataPagamento, ValorNominal, ValorAquisicao and
        /// DiasUteis are the non-nullable properties; all others accept null.
        /// </summary>
        [Display(Name = "CPF/CNPJ Sacado", Order = 10)]
        public string CpfCnpjSacado { get; set; }
       
        [Display(Name = "Nome Sacado", Order = 11)]
        public string NomeSacado{ get; set; }
        
        [Display(Name = "Número Documento", Order = 12)]
        public string NumeroDocumento { get; set; }

        [Display(Name = "Seu Número", Order = 13)]
        public string? SeuNumero { get; set; }

        [Display(Name = "Modalidade Operação", Order = 14)]
        public string? ModalidadeOperacao { get; set; }

        [Display(Name = "Endereço", Order = 15)]
        public string Endereco { get; set; }

        [Display(Name = "CEP", Order = 16)]
        public string? Cep { get; set; }

        [Display(Name = "Tipo Título", Order = 17)]
        public string? TipoTitulo { get; set; }

        [Display(Name = "Coobrigação", Order = 18)]
        public string? Coobrigacao { get; set; }

        [Display(Name = "Data Emissão Título", Order = 19)]
        public string? DataEmissaoTitulo{ get; set; }

        [Display(Name = "Data Aquisição Título", Order = 20)]
        public string? DataAquisicaoTitulo { get; set; }

        [Display(Name = "Data Vencimento", Order = 21)]
        public string? DataVencimento { get; set; }
        
        [Display(Name = "Data Pagamento", Order = 22)]
        public string DataPagamento { get; set; }

        /// <summary>
        /// ValorNominal and ValorAquisicao are text, so any discount or yield derived from them
        /// must convert both first; nothing here relates them.
        /// </summary>
        [Display(Name = "Valor Nominal", Order = 23)]
        public string ValorNominal { get; set; }
        
        [Display(Name = "Valor Aquisição", Order = 24)]
        public string ValorAquisicao { get; set; }
        
        /// <summary>
        /// DiasUteis is text too; Order jumps from 25 here to 27 on the next property, with no
        /// property at 26.
        /// </summary>
        [Display(Name = "Dias Úteis", Order = 25)]
        public string DiasUteis { get; set; }

        /// <summary>
        /// TaxaPre is the property behind the "Taxa AA" label, so binding by name must use TaxaPre.
        /// </summary>
        [Display(Name = "Taxa AA", Order = 27)]
        public string? TaxaPre { get; set; }

        /// <summary>
        /// TaxaPre, TaxaPeriodo and TaxaDia are stored independently; nothing here keeps them
        /// consistent with one another or with DiasUteis.
        /// </summary>
        [Display(Name = "Taxa Período", Order = 28)]
        public string? TaxaPeriodo { get; set; }

        [Display(Name = "Taxa Dia", Order = 29)]
        public string? TaxaDia { get; set; }

        [Display(Name = "Índice Pos", Order = 30)]
        public string? IndicePos { get; set; }

        [Display(Name = "% Índice", Order = 31)]
        public string? PcIndice { get; set; }

        [Display(Name = "Tipo Operação", Order = 32)]
        public string? TipoOperacao { get; set; }

        [Display(Name = "Títulos Substituidos", Order = 33)]
        public string? TitulosSubstituidos { get; set; }

        [Display(Name = "Lastro", Order = 34)]
        public string? Lastro { get; set; }

        [Display(Name = "Informação Complementar", Order = 35)]
        public string? InfoComplementar { get; set; }

        [Display(Name = "Status Elegibilidade", Order = 36)]
        public string? StatusElegibilidade { get; set; }

        [Display(Name = "Motivos Elegibilidade", Order = 37)]
        public string? MotivosElegibilidade { get; set; }

        /// <summary>
        /// Guid is a plain string labelled "Token", as in BaixaSelverenConsulta, so its format is
        /// never checked.
        /// </summary>
        [Display(Name = "Token", Order = 38)]
        public string? Guid { get; set; }

        [Display(Name = "Retorno Registradora", Order = 39)]
        public string? RetornoRegistradora { get; set; }

        [Display(Name = "Retorno Registradora Parcela", Order = 40)]
        public string? RetornoRegistradoraParcela { get; set; }

    }

}
