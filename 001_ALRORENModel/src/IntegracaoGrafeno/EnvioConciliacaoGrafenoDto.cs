/*
 * Plain transfer object, not a BaseModel. AssertId and Status start null despite their types, and
 * ValorDiferenca and Valor default to zero.
 */
namespace ALROREN.Model.IntegracaoGrafeno
{
    public class EnvioConciliacaoGrafenoDto
    {
        public int IdCarteira { get; set; }
        public string AssertId { get; set; } = null!;
        public string Status { get; set; } = null!;
        public decimal ValorDiferenca { get; set; }
        public decimal Valor { get; set; }
    }
}
