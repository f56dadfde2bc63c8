/*
 * Holds one row of a return record for a query screen, labelled and ordered through
 * DisplayAttribute like the other query classes. Unlike them, it types its dates as DateTime and
 * its amounts as decimal. An unassigned DateTime reads as DateTime.MinValue and an unassigned
 * decimal as 0. So an empty field looks the same as a real zero amount or minimum date. The
 * exclusion fields at the end stay strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// Derives from BaseConsulta and adds only auto-properties. The System import is there for the
    /// DateTime properties.
    /// </summary>
    public class BaixaRETRalrotroConsulta : BaseConsulta
    {

        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        /// <summary>
        /// Order jumps from 1 to 3 and no property here uses 2. Sorting by Order keeps the same
        /// sequence despite the gap.
        /// </summary>
        [Display(Name = "Tipo Pessoa Empresa", Order = 3)]
        public string TipoInscricaoEmpresa { get; set; }

        [Display(Name = "CPF CNPJ", Order = 4)]
        public string NumeroInscricaoEmpresa { get; set; }

        [Display(Name = "Zeros", Order = 5)]
        public string Zero { get; set; }

        [Display(Name = "Identificação Empresa Cedente", Order = 6)]
        public string IdentificacaoEmpresaCedenteBanco { get; set; }

        [Display(Name = "Nr Controle Participante", Order = 7)]
        public string NumeroControleParticipante { get; set; }

        /// <summary>
        /// This property shares Order 7 with NumeroControleParticipante. Which of the two comes
        /// first depends on how the consumer breaks ties. The "Zeros" label also appears on Zero
        /// above.
        /// </summary>
        [Display(Name = "Zeros", Order = 7)]
        public string Zero2 { get; set; }

        [Display(Name = "Identificação Título Banco", Order = 8)]
        public string IdentificacaoTituloBanco { get; set; }

        [Display(Name = "Uso do Banco", Order = 9)]
        public string UsoBanco { get; set; }

        [Display(Name = "Uso do Banco 2", Order = 10)]
        public string UsoBanco2 { get; set; }

        [Display(Name = "Indicador Rateio", Order = 11)]
        public string IndicadorRateio { get; set; }

        [Display(Name = "Carteira", Order = 12)]
        public string Carteira { get; set; }

        [Display(Name = "Identificação da Ocorrência", Order = 13)]
        public string IdentificacaoOcorrencia { get; set; }

        /// <summary>
        /// This DateTime is not nullable. A row with no occurrence date still returns
        /// DateTime.MinValue, not null.
        /// </summary>
        [Display(Name = "Data Ocorrência", Order = 14)]
        public DateTime DataOcorrencia { get; set; }

        [Display(Name = "Número Documento", Order = 15)]
        public string NumeroDocumento { get; set; }

        [Display(Name = "Identificação Título", Order = 16)]
        public string IdentificacaoTitulo { get; set; }

        [Display(Name = "Data Vencimento", Order = 17)]
        public DateTime DataVencimento { get; set; }

        /// <summary>
        /// As a decimal, the value is exact base-10 arithmetic. For example, 0.1 + 0.2 gives
        /// exactly 0.3, which double would not.
        /// </summary>
        [Display(Name = "Valor Título", Order = 18)]
        public decimal ValorTitulo { get; set; }

        [Display(Name = "Banco Cobrador", Order = 19)]
        public string BancoCobrador { get; set; }

        [Display(Name = "Agencia Cobradora", Order = 20)]
        public string AgenciaCobradora { get; set; }

        [Display(Name = "Especie Título", Order = 21)]
        public string EspecieTitulo { get; set; }

        [Display(Name = "Despesas Cobrança", Order = 22)]
        public decimal DespesasCobranca { get; set; }

        [Display(Name = "Outras Despesas", Order = 23)]
        public decimal OutrasDespesas { get; set; }

        [Display(Name = "Juros Operação Atraso", Order = 24)]
        public decimal JurosOperacaoAtraso { get; set; }

        [Display(Name = "Valor Presente Parcela", Order = 25)]
        public decimal ValorPresenteParcela { get; set; }

        [Display(Name = "Abatimento Concedido", Order = 26)]
        public decimal AbatimentoConcedido { get; set; }

        [Display(Name = "Desconto Concedido", Order = 27)]
        public decimal DescontoConcedido { get; set; }

        /// <summary>
        /// A decimal like the other amounts. Summing ValorPago across rows needs no conversion,
        /// unlike the string amounts in the other query classes.
        /// </summary>
        [Display(Name = "Valor Pago", Order = 28)]
        public decimal ValorPago { get; set; }

        [Display(Name = "Juros Mora", Order = 29)]
        public decimal JurosMora { get; set; }

        [Display(Name = "Outros Créditos", Order = 30)]
        public decimal OutrosCreditos { get; set; }

        [Display(Name = "Brancos", Order = 31)]
        public string Brancos { get; set; }

        [Display(Name = "Confirmação Protesto", Order = 32)]
        public string ConfirmacaoProtesto { get; set; }

        /// <summary>
        /// DataCredito follows the same rule as DataOcorrencia and DataVencimento: it is never null
        /// and defaults to DateTime.MinValue.
        /// </summary>
        [Display(Name = "Data Crédito", Order = 33)]
        public DateTime DataCredito { get; set; }

        [Display(Name = "Tipo Inscrição", Order = 34)]
        public string TipoInscricao { get; set; }

        [Display(Name = "Número Inscrição", Order = 35)]
        public string NumeroInscricao { get; set; }

        [Display(Name = "Brancos 2", Order = 36)]
        public string Brancos2 { get; set; }

        [Display(Name = "Motivo Rejeição", Order = 37)]
        public string MotivoRejeicao { get; set; }

        [Display(Name = "Sequencial Renegociação", Order = 38)]
        public string SequencialRenegociacao { get; set; }

        [Display(Name = "Descrição Ocorrência", Order = 39)]
        public string DescricaoOcorrencia { get; set; }

        [Display(Name = "Numero Sequencial", Order = 40)]
        public string NumeroSequencial { get; set; }

        /// <summary>
        /// Unlike DataOcorrencia, DataVencimento and DataCredito, this date is a string. It can be
        /// null or empty where those three cannot.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 41)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 42)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 43)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 44)]
        public string StatusExclusao { get; set; }

    }
}
