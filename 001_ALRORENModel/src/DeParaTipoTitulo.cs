/*
 * Maps a título type name to a code in the DeParaTipoTitulo table. Both strings are required, and
 * each validation message puts the field name in place of {0}.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("DeParaTipoTitulo")]
    public class DeParaTipoTitulo : BaseModel
    {
        public Guid Guid { get; set; }
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string TipoTitulo { get; set; }
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Codigo { get; set; }
    }
}
