/*
 * Carries an assignor's nominal value together with the nominal total it is measured against.
 */
namespace ALROREN.Model
{
    public class ConcentracaoCedenteDTO
    {
        public decimal VlNominalCedente { get; set; }
        public decimal VlNominalTotal { get; set; }
    }
}
