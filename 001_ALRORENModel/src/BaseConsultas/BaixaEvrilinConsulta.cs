/*
 * Describes one settlement row of an Evrilin file as flat string properties, each tagged with a
 * DataAnnotations Display label and Order, with no logic of its own. Its first seven columns, Id
 * through Número Documento at Orders 1 to 7, match RemessaEvrilinConsulta by name, label and
 * Order. Its last six columns, at Orders 30 to 35, also match that class. Orders 8 to 18 hold the
 * settlement-only columns: dates, paid, cancelled and written-off amounts, and fees.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// One settlement row for a Evrilin file. Every value is a string, as in the other record
    /// models here.
    /// </summary>
    public class BaixaEvrilinConsulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }
        /// <summary>
        /// A property here is named Guid, so any code added inside this class that needs the
        /// System.Guid type must qualify it. The simple name resolves to this string property
        /// first.
        /// </summary>
        [Display(Name = "Guid Registro", Order = 2)]
        public string Guid { get; set; }

        [Display(Name = "Id Carteira", Order = 3)]
        public string IdCarteira { get; set; }

        [Display(Name = "CPF/CNPJ Cedente", Order = 4)]
        public string CpfCnpjCedente { get; set; }

        [Display(Name = "Nome Cedente", Order = 5)]
        public string NomeCedente { get; set; }

        [Display(Name = "Data Importação", Order = 6)]
        public string DataImportacao { get; set; }

        [Display(Name = "Número Documento", Order = 7)]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// Settlement columns start here, so shared values sit at different Orders than in
        /// RemessaEvrilinConsulta. For example, Data Vencimento is Order 8 here but 11 there, and
        /// Valor Parcela is 9 here but 12 there.
        /// </summary>
        [Display(Name = "Data Vencimento", Order = 8)]
        public string DataVencimento { get; set; }

        [Display(Name = "Valor Parcela", Order = 9)]
        public string ValorParcela { get; set; }

        [Display(Name = "Quantia Paga", Order = 10)]
        public string QuantiaPaga { get; set; }

        [Display(Name = "Cancelamento Parcial", Order = 11)]
        public string CancelamentoParcial { get; set; }

        [Display(Name = "Data Reportado", Order = 12)]
        public string DataReportado { get; set; }

        [Display(Name = "Pagamento Reembolso", Order = 13)]
        public string PagamentoReembolso { get; set; }

        [Display(Name = "SCDFee", Order = 14)]
        public string SCDFee { get; set; }

        [Display(Name = "IOF", Order = 15)]
        public string Iof { get; set; }

        /// <summary>
        /// Total Baixado is held as its own string like every other amount. Nothing in this class
        /// derives it from Quantia Paga, SCDFee or IOF, so changing those leaves it unchanged.
        /// </summary>
        [Display(Name = "Total Baixado", Order = 16)]
        public string TotalBaixado { get; set; }

        [Display(Name = "Valor Aquisição Estoque", Order = 17)]
        public string ValorAquisicaoEstoque { get; set; }

        [Display(Name = "Data Aquisição", Order = 18)]
        public string DataAquisicao { get; set; }

        /// <summary>
        /// Order jumps from 18 to 30 so the trailing eligibility and exclusion columns use the same
        /// Order numbers (30 to 35) as RemessaEvrilinConsulta. Order 19 to 29 are free for new
        /// settlement columns.
        /// </summary>
        [Display(Name = "Status Elegibilidade", Order = 30)]
        public string StatusElegibilidade { get; set; }
        [Display(Name = "Motivos Elegibilidade", Order = 31)]
        public string MotivosElegibilidade { get; set; }

        [Display(Name = "Data Exclusão", Order = 32)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 33)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 34)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 35)]
        public string StatusExclusao { get; set; }
    }
}
