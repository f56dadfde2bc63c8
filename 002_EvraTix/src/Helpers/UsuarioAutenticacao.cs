namespace EvraTix
{
    /// <summary>
    /// Resposta do login no barramento (CreateSession): o token usado nas chamadas seguintes.
    /// </summary>
    public class UsuarioAutenticacao
    {
        public string token { get; set; }
    }
}
