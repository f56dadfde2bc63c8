using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// Salva log do processamento do arquivo no metódo "SalvarArquivoBancoDados"
    /// </summary>
    [Table("LogImportacaoLayout")]
    public class LogImportacaoLayout : BaseModel
    {
        /// <summary>
        /// One entry per operation during file processing, linked to the header and the layout.
        /// </summary>
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// Identifies the layout used, as opposed to the row's own Guid.
        /// </summary>
        public Guid GuidLayout { get; set; }
        public string Operacao { get; set; }
        public string Status { get; set; }
        public string Usuario { get; set; }
        public DateTime DataInsercao { get; set; }
        /// <summary>
        /// Insere o log da metodologia res_RetomarMargem
        /// </summary>
        public string Observacao { get; set; }
    }
}
