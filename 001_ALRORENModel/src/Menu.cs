/*
 * Menu entry whose main menu, submenu and path are all required by validation; it has no Table
 * attribute.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class Menu : BaseModel
    {
        [Required]
        public string MenuPrincipal { get; set; }
        [Required]
        public string SubMenu { get; set; }
        [Required]
        public string Path { get; set; }
    }
}
