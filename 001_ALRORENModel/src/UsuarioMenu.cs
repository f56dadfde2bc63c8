/*
 * Stores a user id, menu id and date in the UsuarioMenu table. Menu, SubMenu, Path and Label are
 * neither stored nor serialized, so they only carry data on an in-memory instance.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("UsuarioMenu")]
    public class UsuarioMenu : BaseModel
    {
        [Required]
        public int UsuarioId { get; set; }

        [Required]
        public int MenuId { get; set; }

        [Required]
        public DateTime Data { get; set; }

        [NotMapped, JsonIgnore]
        public string Menu { get; set; }

        [NotMapped, JsonIgnore]
        public string SubMenu { get; set; }

        [NotMapped, JsonIgnore]
        public string Path { get; set; }

        [NotMapped, JsonIgnore]
        public string Label { get; set; }
    }
}
