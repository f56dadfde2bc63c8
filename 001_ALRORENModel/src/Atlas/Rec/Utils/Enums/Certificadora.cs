namespace Atlas.Rec.Utils.Enums
{
    /// <summary>
    /// Signing provider of a portfolio (CarteiraModel.Certificadora). The screens name some
    /// providers with more than one spelling; those are aliases of the same value.
    /// </summary>
    public enum Certificadora
    {
        AssinePelaInternet = 1,
        QCertifica = 2,
        QaConsulting = QCertifica,
        Crdc = 3,
        CRDC = Crdc,
        CRDC_HomologParceiro = Crdc,
        Certidigital = Crdc,
        FinanBlue = 4,
        Finanblue = FinanBlue,
        QCertificaId = 5,
        Ralrotro = 6,
        Icatu = 7
    }
}
