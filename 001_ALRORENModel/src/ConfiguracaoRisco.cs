using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Which panels the risk dashboard shows (1 shown, 0 hidden). One row holds the setting.
    /// </summary>
    public class ConfiguracaoRisco : BaseModel
    {
        public Guid Guid { get; set; }
        public int ExibirRiscoCredito { get; set; }
        public int ExibirIndicadoresLiquidez { get; set; }
        public int ExibirPrazoMedio { get; set; }
        public int ExibirSubordinacao { get; set; }
        public int ExibirTaxaRetorno { get; set; }
        public int ExibirGanhoPerda { get; set; }
    }
}
