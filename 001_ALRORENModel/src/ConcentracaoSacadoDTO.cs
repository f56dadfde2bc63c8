/*
 * Carries a debtor's nominal and present values together with the nominal total they are measured
 * against.
 */
namespace ALROREN.Model
{
    public class ConcentracaoSacadoDTO
    {
        public decimal VlNominalSacado { get; set; }
        public decimal VlPresenteSacado { get; set; }
        public decimal VlNominalTotal { get; set; }
    }
}
