using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Atlas.Rec.Utils.Utils
{
    /// <summary>
    /// Codificação do cookie do usuário logado e hash das senhas.
    /// </summary>
    public static class Criptography
    {
        /// <summary>
        /// Texto em UTF-8 codificado em base64 (o cookie "nomeUsuarioLogado" guarda o JSON do usuário assim).
        /// </summary>
        public static string Encode(string texto)
        {
            if (texto == null) return null;
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(texto));
        }

        /// <summary>
        /// Inverso de Encode: base64 de volta ao texto UTF-8.
        /// </summary>
        public static string Decode(string textoBase64)
        {
            if (textoBase64 == null) return null;
            return Encoding.UTF8.GetString(Convert.FromBase64String(textoBase64));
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
