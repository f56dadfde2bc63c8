/*
 * Turns the liability figures of an InformeCvm489 into display strings for the PDF. They are the
 * total, section A with items A1 and A2, and section B with items B1 to B4. All nine values pass
 * through ConverterStringValorReal, and the parameterless constructor leaves them null.
 */
namespace ALROREN.Model.Exportacao.InformeCvmPdf
{
    public class PassivoInformePdf
    {
        public string Passivo { get; set; }
        public string PassivoA { get; set; }
        public string PassivoA1 { get; set; }
        public string PassivoA2 { get; set; }
        public string PassivoB { get; set; }
        public string PassivoB1 { get; set; }
        public string PassivoB2 { get; set; }
        public string PassivoB3 { get; set; }
        public string PassivoB4 { get; set; }

        public PassivoInformePdf() { }

        /// <summary>
        /// Reads PassivoSecaoA and PassivoSecaoB without null checks, so both must be present or
        /// construction throws NullReferenceException.
        /// </summary>
        public PassivoInformePdf(InformeCvm489.PassivoInformeCvm489 passivo)
        {
            this.Passivo = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.Passivo);
            this.PassivoA = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoA.PassivoA);
            this.PassivoA1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoA.PassivoA1);
            this.PassivoA2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoA.PassivoA2);
            this.PassivoB = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoB.PassivoB);
            this.PassivoB1 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoB.PassivoB1);
            this.PassivoB2 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoB.PassivoB2);
            this.PassivoB3 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoB.PassivoB3);
            this.PassivoB4 = Atlas.Rec.Utils.Utils.NumberUtils.ConverterStringValorReal(passivo.PassivoSecaoB.PassivoB4);
        }
    }
}
