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
