/*
 * Flat summary row for a conciliação, one per Tipo and description, holding decimal stock,
 * movement, REC and PAS figures with their differences. Nothing is derived here: EstoqueCalculado,
 * DiferencaREC and DiferencaPAS keep whatever the caller assigns.
 */
namespace ALROREN.Model.ViewModel
{
    public class ConciliacaoResumoModelVM
    {
        public int Tipo { get; set; }

        public string Descricao { get; set; }

        public decimal EstoqueAnterior { get; set; }

        public decimal Compras { get; set; }

        public decimal Vendas { get; set; }

        public decimal Deposito { get; set; }

        public decimal Retirada { get; set; }

        public decimal EstoqueCalculado { get; set; }

        public decimal AtualREC { get; set; }

        public decimal DiferencaREC { get; set; }

        public decimal PAS { get; set; }

        public decimal DiferencaPAS { get; set; }

        public int IdOutroAtivo { get; set; }

        public decimal Quantidade { get; set; }
    }
}
