/*
 * Pairs one IdUsuario with an array of IdCarteiras; [Required] rejects a null array but accepts an
 * empty one.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.ViewModel
{
    public class UsuarioCarteiraVM
    {
        [Required(ErrorMessage = "Usuário Obrigatório")]
        public int IdUsuario { get; set; }
        public string NomeUsuario { get; set; }
        [Required(ErrorMessage = "Obrigatório informar uma carteira")]
        public int[] IdCarteiras { get; set; }
    }
}
