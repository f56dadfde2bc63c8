/*
 * Configuration record for a 3040 report, stored in the table named by its Table attribute. It
 * holds only string fields plus one nullable int, each marked Required for DataAnnotations
 * validation, and it has no methods of its own.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    /// <summary>
    /// The Table attribute fixes the table name, so renaming the class does not move the data.
    /// </summary>
    [Table("ConfiguracaoInforme3040")]
    public class ConfiguracaoInforme3040 : BaseModel
    {

        /// <summary>
        /// The {0} in each message is filled with the property name, since no Display name is
        /// given; a string that is null, empty or whitespace-only fails, because AllowEmptyStrings
        /// stays false.
        /// </summary>
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Cnpj { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Nome { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Email { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Telefone { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string AutorizacaoConsulta { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string PorteCliente { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string TipoControle { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string FaturamentoAnual { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Cosif { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string OrigemRecurso { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Indexador { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string PercentualIndex { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string VariacaoCambial { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string NaturezaOperacao { get; set; }

        /// <summary>
        /// TipoEmissor is nullable, so an unset value is null rather than 0, and Required rejects
        /// null.
        /// </summary>
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public int? TipoEmissor { get; set; }

    }
}
