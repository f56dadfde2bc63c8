/*
 * Describes the columns of a query grid for type R detail rows, one text property per column, with
 * header and position taken from Display Name and Order. The money and rate columns, ValorAf and
 * TaxaJurosMensal, are text too, so no number formatting is applied here.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// One type R detail row of an Elvolix file as shown in a query grid (columns of
    /// ArquivoRemessaElvolixTipoR, all as text).
    /// </summary>
    public class RemessaElvolixTipoRConsulta : BaseConsulta
    {
        /// <summary>
        /// Order runs from 1 to 26 without gaps; a new column needs an Order that keeps that
        /// sequence.
        /// </summary>
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        [Display(Name = "Banco", Order = 2)]
        public string Banco { get; set; }

        [Display(Name = "Lote", Order = 3)]
        public string Lote { get; set; }

        [Display(Name = "Tipo Registro", Order = 4)]
        public string TipoRegistro { get; set; }

        [Display(Name = "Sequencial Detalhe", Order = 5)]
        public string SequencialDetalhe { get; set; }

        [Display(Name = "Identificação Segmento", Order = 6)]
        public string IdentificacaoSeguimento { get; set; }

        [Display(Name = "Reservado", Order = 7)]
        public string Reservado { get; set; }

        /// <summary>
        /// Valor Fixo heads eight columns (Orders 8, 9, 10, 11, 13, 15, 17 and 18) and Reservado
        /// heads two, so the property name and Order are what tell them apart.
        /// </summary>
        [Display(Name = "Valor Fixo", Order = 8)]
        public string ValorFixo { get; set; }

        [Display(Name = "Valor Fixo", Order = 9)]
        public string ValorFixo2 { get; set; }

        [Display(Name = "Valor Fixo", Order = 10)]
        public string ValorFixo3 { get; set; }

        [Display(Name = "Valor Fixo", Order = 11)]
        public string ValorFixo4 { get; set; }

        [Display(Name = "Código Matrícula Cliente", Order = 12)]
        public string CodigoMatriculaCliente { get; set; }

        [Display(Name = "Valor Fixo", Order = 13)]
        public string ValorFixo5 { get; set; }

        [Display(Name = "Valor Af", Order = 14)]
        public string ValorAf { get; set; }

        [Display(Name = "Valor Fixo", Order = 15)]
        public string ValorFixo6 { get; set; }

        [Display(Name = "Taxa Juros Mensal", Order = 16)]
        public string TaxaJurosMensal { get; set; }

        [Display(Name = "Valor Fixo", Order = 17)]
        public string ValorFixo7 { get; set; }

        [Display(Name = "Valor Fixo", Order = 18)]
        public string ValorFixo8 { get; set; }

        [Display(Name = "Número Parcela", Order = 19)]
        public string NumeroParcela { get; set; }

        [Display(Name = "Reservado", Order = 20)]
        public string Reservado2 { get; set; }

        /// <summary>
        /// The closing six columns carry the eligibility status and reasons and the exclusion date,
        /// user, justification and status, all as text.
        /// </summary>
        [Display(Name = "Status Elegibilidade", Order = 21)]
        public string StatusElegibilidade { get; set; }

        [Display(Name = "Motivos Elegibilidade", Order = 22)]
        public string MotivosElegibilidade { get; set; }

        [Display(Name = "Data Exclusão", Order = 23)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 24)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 25)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 26)]
        public string StatusExclusao { get; set; }
    }
}
