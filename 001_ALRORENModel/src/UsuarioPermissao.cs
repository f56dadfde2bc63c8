/*
 * Links one user to one permission in the UsuarioPermissao table, by UsuarioId and PermissaoId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("UsuarioPermissao")]
    public class UsuarioPermissao : BaseModel
    {
        public int UsuarioId { get; set; }
        /// <summary>
        /// Unlike in PerfilPermissao, the object references here are NotMapped as well as left out
        /// of JSON, so only the two ids are stored.
        /// </summary>
        [NotMapped, JsonIgnore]
        public Usuario Usuario { get; set; }
        public int PermissaoId { get; set; }
        [NotMapped, JsonIgnore]
        public Permissao Permissao { get; set; }

        [NotMapped, JsonIgnore]
        public IEnumerable<Permissao> Permissoes { get; set; }

        [NotMapped, JsonIgnore]
        public int[] PermissoesId { get; set; }
    }
}
