/*
 * Holds one record's fields as string properties added to whatever BaseConsulta declares. The
 * Display Orders run from 2 to 41 without gaps, and no property here uses Order 1. The labels
 * cover company and assignor identifiers, occurrence and due dates, title amounts, protest
 * confirmation, credit date, rejection reason and renegotiation sequence. Filler and reserved
 * fields are interleaved with these. The class holds the values as text and applies no conversion
 * or check.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RetornoRalrotroConsulta : BaseConsulta
    {
        [Display(Name = "Identificação do Registro", Order = 2)]
        public string IdRegistro { get; set; }
        [Display(Name = "Tipo de Inscrição Empresa", Order = 3)]
        public string TipoInscricaoEmpresa { get; set; }
        [Display(Name = "Número de Inscrição Empresa", Order = 4)]
        public string NumeroInscricaoEmpresa { get; set; }
        /// <summary>
        /// The property Zero is labelled "Zeros", while Zero2 is labelled "Zero". Name and label do
        /// not match one-to-one, so look fields up by property name rather than label.
        /// </summary>
        [Display(Name = "Zeros", Order = 5)]
        public string Zero { get; set; }
        [Display(Name = "Identificação da Empresa Cedente Banco", Order = 6)]
        public string IdentificacaoEmpresaCedenteBanco { get; set; }
        [Display(Name = "Número de Controle Participante", Order = 7)]
        public string NumeroControleParticipante { get; set; }
        [Display(Name = "Zero", Order = 8)]
        public string Zero2 { get; set; }
        [Display(Name = "Identificação Título Banco", Order = 9)]
        public string IdentificacaoTituloBanco { get; set; }
        /// <summary>
        /// UsoBanco and UsoBanco2 share the label "Uso Banco", and only their Orders, 10 and 11,
        /// tell them apart in a label-based listing.
        /// </summary>
        [Display(Name = "Uso Banco", Order = 10)]
        public string UsoBanco { get; set; }
        [Display(Name = "Uso Banco", Order = 11)]
        public string UsoBanco2 { get; set; }
        [Display(Name = "Indicador Rateio", Order = 12)]
        public string IndicadorRateio { get; set; }
        [Display(Name = "Carteira", Order = 13)]
        public string Carteira { get; set; }
        [Display(Name = "Identificação de Ocorrência", Order = 14)]
        public string IdentificacaoOcorrencia { get; set; }
        [Display(Name = "Data de Ocorrência", Order = 15)]
        public string DataOcorrencia { get; set; }
        [Display(Name = "Número do Documento", Order = 16)]
        public string NumeroDocumento { get; set; }
        [Display(Name = "Identificação do Título", Order = 17)]
        public string IdentificacaoTitulo { get; set; }
        [Display(Name = "Data de Vencimento", Order = 18)]
        public string DataVencimento { get; set; }
        /// <summary>
        /// Value, expenses, interest, present value, rebate, discount, amount paid and other
        /// credits are all strings. Nothing here parses them or fixes their decimal scale.
        /// </summary>
        [Display(Name = "Valor do Título", Order = 19)]
        public string ValorTitulo { get; set; }
        [Display(Name = "Banco Cobrador", Order = 20)]
        public string BancoCobrador { get; set; }
        [Display(Name = "Agência Cobradora", Order = 21)]
        public string AgenciaCobradora { get; set; }
        [Display(Name = "Espécie Título", Order = 22)]
        public string EspecieTitulo { get; set; }
        [Display(Name = "Despesas Cobrança", Order = 23)]
        public string DespesasCobranca { get; set; }
        [Display(Name = "Outras Despesas", Order = 24)]
        public string OutrasDespesas { get; set; }
        [Display(Name = "Juros Operação Atraso", Order = 25)]
        public string JurosOperacaoAtraso { get; set; }
        [Display(Name = "Valor Presente Parcela", Order = 26)]
        public string ValorPresenteParcela { get; set; }
        [Display(Name = "Abatimento Concedido", Order = 27)]
        public string AbatimentoConcedido { get; set; }
        [Display(Name = "Desconto Concedido", Order = 28)]
        public string DescontoConcedido { get; set; }
        [Display(Name = "Valor Pago", Order = 29)]
        public string ValorPago { get; set; }
        [Display(Name = "Juros Mora", Order = 30)]
        public string JurosMora { get; set; }
        [Display(Name = "Outros Créditos", Order = 31)]
        public string OutrosCreditos { get; set; }
        /// <summary>
        /// Brancos and Brancos2 are both labelled "Brancos", at Orders 32 and 37.
        /// </summary>
        [Display(Name = "Brancos", Order = 32)]
        public string Brancos { get; set; }
        [Display(Name = "Confirmação Protesto", Order = 33)]
        public string ConfirmacaoProtesto { get; set; }
        [Display(Name = "Data Crédito", Order = 34)]
        public string DataCredito { get; set; }
        [Display(Name = "Tipo Inscrição", Order = 35)]
        public string TipoInscricao { get; set; }
        [Display(Name = "Número Inscrição", Order = 36)]
        public string NumeroInscricao { get; set; }
        [Display(Name = "Brancos", Order = 37)]
        public string Brancos2 { get; set; }
        [Display(Name = "Motivo Rejeição", Order = 38)]
        public string MotivoRejeicao { get; set; }
        /// <summary>
        /// The renegotiation sequence and the sequential number are separate strings, and the class
        /// does not link them.
        /// </summary>
        [Display(Name = "Sequencial da Renegociação", Order = 39)]
        public string SequencialRenegociacao { get; set; }
        [Display(Name = "Descrição da Ocorrência", Order = 40)]
        public string DescricaoOcorrencia { get; set; }
        /// <summary>
        /// Order 41 ends the sequence, so a new trailing field takes Order 42.
        /// </summary>
        [Display(Name = "Número Sequencial", Order = 41)]
        public string NumeroSequencial { get; set; }
    }
}
