namespace ALROREN.Model
{
    /// <summary>
    /// Carries only the sacado's CPF/CNPJ.
    /// </summary>
    public class DadosSacadoDTO
    {
        public string CpfCnpjSacado { get; set; }
    }
}

namespace ALROREN.Model
{
    /// <summary>A debtor document together with a species (title kind).</summary>
    public class DadosSacadoEspecieDTO
    {
        public string CpfCnpj { get; set; }
        public string Especie { get; set; }
    }

    /// <summary>A pair of assignor and debtor documents.</summary>
    public class DadosSacadoCedenteDTO
    {
        public string CnpjCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
    }
}
