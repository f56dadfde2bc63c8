/*
 * Describes one row of a RemessaSelveren query result on top of BaseConsulta. A DisplayAttribute
 * on each property gives its Portuguese header (Name) and column position (Order). Counts are
 * typed as Int32, amounts as decimal and most dates as DateTime, so whatever fills this object
 * must supply already-converted values, and formatting is left to whoever displays them. Filler,
 * identifiers and text stay strings, and so do the closing exclusion fields, DataExclusao
 * included.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RemessaSelverenConsulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Int32 rather than string: leading zeros from the source are not kept, and a value never
        /// set reads as 0.
        /// </summary>
        [Display(Name = "Identificação do Registro", Order = 2)]
        public Int32 IdRegistro { get; set; }

        [Display(Name = "Tipo de Inscrição do Cedente", Order = 3)]
        public string TipoInscricaoCedente { get; set; }

        [Display(Name = "Nº de Inscrição do Cedente", Order = 4)]
        public string NrInscCedente { get; set; }

        [Display(Name = "Nº do Contrato", Order = 5)]
        public string NrContrato { get; set; }
        
        /// <summary>
        /// NrParcela and TotalParcelas are non-nullable Int32, so a missing value looks the same as
        /// 0. Installment 3 of 12 is NrParcela = 3 and TotalParcelas = 12; nothing here checks that
        /// the first is at most the second.
        /// </summary>
        [Display(Name = "Número da Parcela", Order = 6)]
        public Int32 NrParcela { get; set; }

        [Display(Name = "Total de Parcelas", Order = 7)]
        public Int32 TotalParcelas { get; set; }

        [Display(Name = "Brancos", Order = 8)]
        public string Branco1 { get; set; }

        [Display(Name = "Seu número", Order = 9)]
        public string SeuNumero { get; set; }

        [Display(Name = "Zeros", Order = 10)]
        public string Zeros1 { get; set; }

        [Display(Name = "Identificação do Título no Banco", Order = 11)]
        public string IdTituloBanco { get; set; }

        [Display(Name = "Dígito do Nosso Número", Order = 12)]
        public string DvNossoNumero { get; set; }

        /// <summary>
        /// decimal keeps amounts exact in base ten, so 1234.56 stays 1234.56 with no binary
        /// rounding. An amount never assigned reads as 0m.
        /// </summary>
        [Display(Name = "Valor pago", Order = 13)]
        public decimal ValorPago { get; set; }

        [Display(Name = "Data da Liquidação", Order = 14)]
        public DateTime DataLiquidacao { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a row with no date here holds DateTime.MinValue. A display will
        /// show that value as an ordinary date unless it is handled.
        /// </summary>
        [Display(Name = "Data de Óbito", Order = 15)]
        public DateTime DataObito { get; set; }

        [Display(Name = "Brancos", Order = 16)]
        public string Branco2 { get; set; }

        [Display(Name = "Código de Loja ", Order = 17)]
        public string CdLoja { get; set; }

        [Display(Name = "Código de Produto", Order = 18)]
        public string CdProduto { get; set; }

        [Display(Name = "Código de Tipo de Financiamento", Order = 19)]
        public string CdTipoFinanc { get; set; }

        [Display(Name = "Código de Setor de Sacado", Order = 20)]
        public string CdSetorSacado { get; set; }

        [Display(Name = "Identificação Ocorrência", Order = 21)]
        public string IdOcorrencia { get; set; }

        [Display(Name = "Data do Vencimento do Título", Order = 22)]
        public DateTime DataVencimento { get; set; }

        [Display(Name = "Valor do Título", Order = 23)]
        public decimal ValorTitulo { get; set; }

        [Display(Name = "Banco Encarregado da Cobrança", Order = 24)]
        public string BancoCobranca { get; set; }

        [Display(Name = "Agência Depositária", Order = 25)]
        public string AgDepositaria { get; set; }

        /// <summary>
        /// The renegotiation sequence is an Int32, so 0 is both its default and a possible real
        /// value.
        /// </summary>
        [Display(Name = "Sequencial de renegociação", Order = 26)]
        public Int32 SeqNegociacao { get; set; }
        
        [Display(Name = "Brancos", Order = 27)]
        public string Branco3 { get; set; }

        [Display(Name = "Espécie de Título", Order = 28)]
        public string EspecieTitulo { get; set; }

        [Display(Name = "Identificação", Order = 29)]
        public string Identificacao { get; set; }

        [Display(Name = "Data da emissão do Título", Order = 30)]
        public DateTime DataEmissao { get; set; }

        [Display(Name = "1ª instrução", Order = 31)]
        public string PrimeiraInstrucao { get; set; }

        [Display(Name = "2ª instrução", Order = 32)]
        public string SegundaInstrucao { get; set; }

        /// <summary>
        /// Per-day charge, discount and present-value amounts are all decimal. Each defaults to 0m
        /// when unset, and the class computes none of them from the others.
        /// </summary>
        [Display(Name = "Valor a ser cobrado por dia de Atraso", Order = 33)]
        public decimal ValorCobradoPorDia { get; set; }

        [Display(Name = "Data Limite de Desconto", Order = 34)]
        public DateTime DataLimiteDesconto { get; set; }

        [Display(Name = "Valor do Desconto", Order = 35)]
        public decimal ValorDesconto { get; set; }

        [Display(Name = "Valor Presente da Parcela", Order = 36)]
        public decimal ValorPresenteParcela { get; set; }

        [Display(Name = "Valor do Abatimento", Order = 37)]
        public decimal ValorAbatimento { get; set; }

        [Display(Name = "Índice", Order = 38)]
        public string Indice { get; set; }

        /// <summary>
        /// The index name is text while its correction is a decimal. The class never applies the
        /// correction to any amount.
        /// </summary>
        [Display(Name = "Correção do Índice", Order = 39)]
        public decimal CorrecaoIndice { get; set; }

        /// <summary>
        /// The drawee's registration type and number are strings, so the number keeps its leading
        /// zeros whatever its type.
        /// </summary>
        [Display(Name = "Identificação do tipo de Inscrição do Sacado", Order = 40)]
        public string TipoInstricaoSacado { get; set; }

        [Display(Name = "Nº Inscrição do Sacado", Order = 41)]
        public string NrInscSacado { get; set; }

        [Display(Name = "Nome do Sacado", Order = 42)]
        public string NmSacado { get; set; }

        [Display(Name = "Endereço Completo", Order = 43)]
        public string Endereco { get; set; }

        [Display(Name = "1ª Mensagem", Order = 44)]
        public string PrimeiraMensagem { get; set; }

        [Display(Name = "CEP", Order = 45)]
        public string CEP { get; set; }

        [Display(Name = "Data Nascimento do Sacado", Order = 46)]
        public DateTime DataNascimentoSacado { get; set; }

        /// <summary>
        /// Age is a string held separately from DataNascimentoSacado. Nothing computes it from the
        /// birth date, so the two values can disagree.
        /// </summary>
        [Display(Name = "Idade do Sacado", Order = 47)]
        public string IdadeSacado { get; set; }

        [Display(Name = "Tipo de Inscrição do Sacador Avalista", Order = 48)]
        public string TipoInscricaoAvalista { get; set; }

        [Display(Name = "Nº de Inscrição do Sacador Avalista", Order = 49)]
        public string NrInscAvalista { get; set; }

        [Display(Name = "Nome do Sacador Avalista", Order = 50)]
        public string NmAvalista { get; set; }

        /// <summary>
        /// The financed value is decimal like the other amounts, while the contract and asset types
        /// next to it stay free text.
        /// </summary>
        [Display(Name = "Valor Financiado", Order = 51)]
        public decimal ValorFinanciado { get; set; }

        [Display(Name = "Matrícula do sacado", Order = 52)]
        public string MatriculaSacado { get; set; }

        [Display(Name = "CNPJ do Ente Consignante", Order = 53)]
        public string CNPJEnte { get; set; }

        [Display(Name = "Tipo de Contrato", Order = 54)]
        public string TipoContrato { get; set; }

        [Display(Name = "Tipo de Ativo", Order = 55)]
        public string TipoAtivo { get; set; }

        /// <summary>
        /// The sequential record number is Int32, so its fixed-width zero padding is gone once it
        /// is stored here.
        /// </summary>
        [Display(Name = "Nº Seqüencial do Registro", Order = 56)]
        public Int32 NrSeqRegistro { get; set; }

        /// <summary>
        /// Named Guid but typed string and shown as "Token", so no GUID format is enforced.
        /// </summary>
        [Display(Name = "Token", Order = 57)]
        public string Guid { get; set; }

        /// <summary>
        /// Unlike the DateTime dates above, the exclusion date is a string, so an absent exclusion
        /// can be null rather than DateTime.MinValue.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 58)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 59)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 60)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 61)]
        public string StatusExclusao { get; set; }
    }
}
