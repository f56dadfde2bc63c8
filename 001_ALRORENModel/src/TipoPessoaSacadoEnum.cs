namespace ALROREN.Model
{
    /// <summary>
    /// Debtor types a portfolio accepts (CarteiraModel.TipoPessoaSacado: 0, 1 or 2). The other
    /// spellings are aliases of the same values.
    /// </summary>
    public enum TipoPessoaSacadoEnum
    {
        Todos = 0,
        Ambos = Todos,
        Ambas = Todos,
        AceitarFisicaJuridica = Todos,
        Fisica = 1,
        PF = Fisica,
        PessoaFisica = Fisica,
        AceitarSomenteFisica = Fisica,
        Juridica = 2
    }
}
