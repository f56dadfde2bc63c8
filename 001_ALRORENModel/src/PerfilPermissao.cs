/*
 * Links one profile to one permission in the PerfilPermissao table, by PerfilId and PermissaoId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("PerfilPermissao")]
    public class PerfilPermissao : BaseModel
    {
        public int PerfilId { get; set; }
        /// <summary>
        /// The Perfil and Permissao references stay mapped but are left out of JSON; Permissoes and
        /// PermissoesId are neither stored nor serialized.
        /// </summary>
        [JsonIgnore]
        public Perfil Perfil { get; set; }
        public int PermissaoId { get; set; }
        [JsonIgnore]
        public Permissao Permissao { get; set; }

        [NotMapped, JsonIgnore]
        public IEnumerable<Permissao> Permissoes { get; set; }

        [NotMapped, JsonIgnore]
        public int[] PermissoesId { get; set; }
    }
}
