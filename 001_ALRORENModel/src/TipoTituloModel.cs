using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// Kind of receivable (row of TipoTitulo): its CNAB species code, its Central Bank and CVM
    /// classes and how it is corrected (1 fixed rate, 2 floating, 3 floating accrued; Indexador,
    /// PercentualIndexador and TaxaAdicional only for 2 and 3).
    /// </summary>
    [Table("TipoTitulo")]
    public class TipoTituloModel : BaseModel
    {
        public Guid Guid { get; set; }
        public string Descricao { get; set; }
        public string CodigoCnab { get; set; }
        public string Modalidade3040 { get; set; }
        public string ModalidadeCvm { get; set; }
        public int TipoCorrecao { get; set; }
        public int? Indexador { get; set; }
        public decimal? PercentualIndexador { get; set; }
        public decimal? TaxaAdicional { get; set; }
        public int? TipoBaixa { get; set; }
        public int? TipoCarteiraBC { get; set; }
        public int? IdCarteira { get; set; }
    }
}
