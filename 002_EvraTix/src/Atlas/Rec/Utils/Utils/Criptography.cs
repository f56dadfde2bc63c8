using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace Atlas.Rec.Utils.Utils
{
    /// <summary>
    /// Codificação do cookie do usuário logado e hash das senhas.
    /// </summary>
    public static class Criptography
    {
        /// <summary>
        /// Texto em UTF-8 protegido pela MachineKey e codificado em base64 (o cookie "nomeUsuarioLogado"
        /// guarda o JSON do usuário assim).
        /// </summary>
        public static string Encode(string texto)
        {
            if (texto == null) return null;
            return Convert.ToBase64String(MachineKey.Protect(Encoding.UTF8.GetBytes(texto), "UsuarioLogado"));
        }

        /// <summary>
        /// Inverso de Encode; null quando o texto não foi protegido por Encode (alterado, ou de outra chave).
        /// </summary>
        public static string Decode(string textoBase64)
        {
            if (textoBase64 == null) return null;
            try
            {
                return Encoding.UTF8.GetString(MachineKey.Unprotect(Convert.FromBase64String(textoBase64), "UsuarioLogado"));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Hash dos bytes UTF-8 do texto, em hexadecimal minúsculo.
        /// </summary>
        public static string ComputeHash(string texto, HashAlgorithm algoritmo)
        {
            using (algoritmo)
            {
                var hash = algoritmo.ComputeHash(Encoding.UTF8.GetBytes(texto ?? string.Empty));
                var sb = new StringBuilder(hash.Length * 2);
                foreach (var b in hash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public static string GetPasswordHash(string username, string password, string salt)
        {
            return ComputeHash(username + "." + password + "." + salt, SHA256.Create());
        }

        /// <summary>
        /// A senha deve conter mínimo de 8 caracteres, letras maiúscula, minúscula e número.
        /// </summary>
        public static bool ValidarSenha(string senha)
        {
            if (string.IsNullOrEmpty(senha) || senha.Length < 8) return false;
            return senha.Any(char.IsUpper) && senha.Any(char.IsLower) && senha.Any(char.IsDigit);
        }
    }
}
