/*
 * Describes the columns of a query grid for type S detail rows. There is one text property per
 * column, with header and position taken from Display Name and Order, and no parsing or formatting
 * of the stored values.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// One type S detail row of an Elvolix file as shown in a query grid (columns of
    /// ArquivoRemessaElvolixTipoS, all as text).
    /// </summary>
    public class RemessaElvolixTipoSConsulta : BaseConsulta
    {
        /// <summary>
        /// Order runs from 1 to 22 without gaps; a new column needs an Order that keeps that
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

        [Display(Name = "Identidade Seguimento", Order = 6)]
        public string IdentidadeSeguimento { get; set; }

        /// <summary>
        /// Reservado heads five columns (Orders 7, 10, 12, 13 and 14) and Valor Fixo two (8 and 9),
        /// so only the property name and Order tell them apart.
        /// </summary>
        [Display(Name = "Reservado", Order = 7)]
        public string Reservado { get; set; }

        [Display(Name = "Valor Fixo", Order = 8)]
        public string ValorFixo { get; set; }

        [Display(Name = "Valor Fixo", Order = 9)]
        public string ValorFixo2 { get; set; }

        [Display(Name = "Reservado", Order = 10)]
        public string Reservado2 { get; set; }

        [Display(Name = "Contrato Oriundo", Order = 11)]
        public string ContratoOriundo { get; set; }

        [Display(Name = "Reservado", Order = 12)]
        public string Reservado3 { get; set; }

        [Display(Name = "Reservado", Order = 13)]
        public string Reservado4 { get; set; }

        [Display(Name = "Reservado", Order = 14)]
        public string Reservado5 { get; set; }

        [Display(Name = "Código Grupo Órgão Sistema", Order = 15)]
        public string CodigoGrupoOrgaoSistema { get; set; }

        [Display(Name = "Taxa Juros Mensal", Order = 16)]
        public string TaxaJurosMensal { get; set; }

        /// <summary>
        /// The closing six columns hold the eligibility status and reasons and the exclusion date,
        /// user, justification and status, all as text like the rest.
        /// </summary>
        [Display(Name = "Status Elegibilidade", Order = 17)]
        public string StatusElegibilidade { get; set; }

        [Display(Name = "Motivos Elegibilidade", Order = 18)]
        public string MotivosElegibilidade { get; set; }

        [Display(Name = "Data Exclusão", Order = 19)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 20)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 21)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 22)]
        public string StatusExclusao { get; set; }
    }
}
