namespace ALROREN.Model.Enum
{
    /// <summary>Rate base of the present-value calculation of the NF-e converter.</summary>
    public enum EnumBasedicaoPV
    {
        Ano = 1,
        Mes = 2
    }

    /// <summary>Day count of the present-value calculation of the NF-e converter.</summary>
    public enum EnumDiasCalculoPV
    {
        DiasUteis = 1,
        DiasCorridoss = 2
    }

    /// <summary>Due date rule: COM moves a due date that is no business day to the next one.</summary>
    public enum EnumVencimento
    {
        COM = 1
    }
}
