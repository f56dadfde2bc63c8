/*
 * Links one IdUsuario to the IdCedentes array; a null array fails [Required], while an empty array
 * and an IdUsuario of 0 both pass.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.ViewModel
{
    public class UsuarioCedenteVM
    {
        [Required(ErrorMessage = "Usuário Obrigatório")]
        public int IdUsuario { get; set; }
        public string NomeUsuario { get; set; }
        [Required(ErrorMessage = "Obrigatório informar um cedente")]
        public int[] IdCedentes { get; set; }
    }
}
