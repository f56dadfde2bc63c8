/*
 * Maps the Permissao table: a required name and screen, an int access level, a derived text label
 * for that level, and the collection of user links. The required strings fail validation when
 * null, empty or whitespace.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Atlas.Rec.Utils;
using EnumStringValues;

namespace ALROREN.Model
{
    [Table("Permissao")]
    public class Permissao : BaseModel
    {
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Nome { get; set; }
        
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Tela { get; set; }
        public int Acesso { get; set; }

        [NotMapped]
        [Newtonsoft.Json.JsonIgnore]
        public string NomeAcesso { get { if (Acesso == 0) return ""; else return ((PermissionType)Acesso).GetStringValue(); } }

        /// <summary>
        /// Being virtual lets Entity Framework lazy-load the user links through a proxy when that
        /// is enabled; JsonIgnore keeps them out of JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual ICollection<UsuarioPermissao> UsuarioPermissao { get; set; }
    }
}
