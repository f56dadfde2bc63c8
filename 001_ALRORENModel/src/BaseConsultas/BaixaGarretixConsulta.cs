/*
 * Holds one record's fields as sixteen string properties added to whatever BaseConsulta declares.
 * Each Display attribute pairs a Portuguese label with an Order, and the Orders run from 1 to 16
 * with no gaps, so code that sorts by DisplayAttribute.GetOrder gets declaration order.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class BaixaGarretixConsulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }
        [Display(Name = "Identificação do Registro", Order = 2)]
        public string IdRegistro { get; set; }
        [Display(Name = "CCB", Order = 3)]
        public string CCB { get; set; }
        [Display(Name = "Parcela", Order = 4)]
        public string Parcela { get; set; }
        /// <summary>
        /// Dates and amounts are typed as string, so the class neither parses nor checks them, and
        /// an empty or malformed value is kept as given.
        /// </summary>
        [Display(Name = "Data de Pagamento", Order = 5)]
        public string DataPagamento { get; set; }
        [Display(Name = "Valor", Order = 6)]
        public string Valor { get; set; }
        [Display(Name = "Principal", Order = 7)]
        public string Principal { get; set; }
        [Display(Name = "Juros", Order = 8)]
        public string Juros { get; set; }
        [Display(Name = "Multa/Mora", Order = 9)]
        public string MultaMora { get; set; }
        [Display(Name = "Desconto", Order = 10)]
        public string Desconto { get; set; }
        [Display(Name = "Id Carteira", Order = 11)]
        public string IdCarteira { get; set; }
        [Display(Name = "Data Importação", Order = 12)]
        public string DataImportacao { get; set; }
        /// <summary>
        /// The four exclusion fields end the sequence, so a field added before them means
        /// renumbering their Orders.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 13)]
        public string DataExclusao { get; set; }
        [Display(Name = "Usuário Exclusão", Order = 14)]
        public string UsuarioExclusao { get; set; }
        [Display(Name = "Justificativa Exclusão", Order = 15)]
        public string JustificativaExclusao { get; set; }
        [Display(Name = "Status Exclusão", Order = 16)]
        public string StatusExclusao { get; set; }
        
    }
}
