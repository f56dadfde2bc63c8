/*
 * Links an origin carteira id to a destination carteira id, extending BaseModel.
 */
namespace ALROREN.Model
{
    public class CarteiraVinculadas : BaseModel
    {
        public int IdCarteiraOrigem { get; set; }
        public int IdCarteiraDestino { get; set; }
    }
}
