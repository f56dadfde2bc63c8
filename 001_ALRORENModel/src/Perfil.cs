/*
 * Stores a named profile in the Perfil table with a description and an administrator flag; its
 * permission lists are neither mapped nor serialized.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("Perfil")]
    public class Perfil : BaseModel
    {
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Nome { get; set; }

        /// <summary>
        /// The {0} placeholder takes the Display name, so a missing value here reports O campo
        /// Descrição é obrigatório.
        /// </summary>
        [Required(ErrorMessage = "O campo {0} é obrigatório"), Display(Name = "Descrição")]
        public string Descricao { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public bool Administrador { get; set; }

        [NotMapped, JsonIgnore]
        public IEnumerable<Permissao> Permissao { get; set; }

        [NotMapped, JsonIgnore]
        public virtual ICollection<PerfilPermissao> PerfilPermissao { get; set; }
    }
}
