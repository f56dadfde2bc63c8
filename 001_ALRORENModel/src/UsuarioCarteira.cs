/*
 * Links a user id to a carteira id, extending BaseModel.
 */
namespace ALROREN.Model
{
    public class UsuarioCarteira : BaseModel
    {
        public int IdUsuario { get; set; }
        public int IdCarteira { get; set; }
    }
}
