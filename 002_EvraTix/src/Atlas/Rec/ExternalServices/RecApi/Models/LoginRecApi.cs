namespace Atlas.Rec.ExternalServices.RecApi.Models
{
    /// <summary>
    /// Pedido e resposta do login na API do REC contraparte.
    /// </summary>
    public class LoginRecApiRequest
    {
        public string Usuario { get; set; }
        public string Senha { get; set; }
    }

    public class LoginRecApiResponse
    {
        public string Token { get; set; }
    }
}
