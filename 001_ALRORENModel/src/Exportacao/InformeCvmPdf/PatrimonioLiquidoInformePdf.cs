/*
 * Converts the three net-worth figures of an InformeCvm489, the total and parts A and B, into PDF
 * strings through ConverterStringValorReal. The parameterless constructor leaves them null.
 */
namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    public class PatrimonioLiquidoInformePdf
    {

        public string PatrimonioLiquido { get; set; }
        public string PatrimonioLiquidoA { get; set; }
        public string PatrimonioLiquidoB { get; set; }

        public PatrimonioLiquidoInformePdf() { }

        /// <summary>
        /// A null patrimonio throws NullReferenceException on the first assignment.
        /// </summary>
        public PatrimonioLiquidoInformePdf(Model.Exportacao.InformeCvm489.PatrimonioLiquidoInformeCvm489 patrimonio)
        {
            this.PatrimonioLiquido = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(patrimonio.PatrimonioLiquido);
            this.PatrimonioLiquidoA = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(patrimonio.PatrimonioLiquidoA);
            this.PatrimonioLiquidoB = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(patrimonio.PatrimonioLiquidoB);
        }
    }
}
