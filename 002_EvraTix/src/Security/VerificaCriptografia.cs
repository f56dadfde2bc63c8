namespace EvraTix.Security
{
    /// <summary>
    /// Descriptografia das senhas gravadas pelo PAS, com a chave da aplicação (EvraTix.Criptografia).
    /// </summary>
    public class VerificaCriptografia
    {
        public string Descriptografar(string textoCriptografado)
        {
            return Criptografia.Decrypt(textoCriptografado);
        }
    }
}
