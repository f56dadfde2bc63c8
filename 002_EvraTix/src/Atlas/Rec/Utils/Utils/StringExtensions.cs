using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Atlas.Rec.Utils.Utils
{
    /// <summary>
    /// Extensões de texto e número usadas na leitura e na geração dos arquivos (documentos, CEP, valores CNAB).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>Retira a máscara do CNPJ/CPF (pontos, barra, traço e espaços).</summary>
        public static string LimparCnpj(this string documento)
        {
            if (documento == null) return null;
            return documento.Replace(".", "").Replace("/", "").Replace("-", "").Replace(" ", "").Trim();
        }

        public static string LimparCPF(this string cpf) => LimparCnpj(cpf);

        public static string LimparCpfCnpj(this string cpfCnpj) => LimparCnpj(cpfCnpj);

        public static string LimparDocumento(this string documento) => LimparCnpj(documento);

        /// <summary>Retira a máscara do CEP ("01234-567" → "01234567").</summary>
        public static string LimparCep(this string cep)
        {
            if (cep == null) return null;
            return cep.Replace("-", "").Replace(".", "").Replace(" ", "").Trim();
        }

        /// <summary>Retira todos os espaços em branco, também os do meio do texto.</summary>
        public static string TrimCompleto(this string texto)
        {
            if (texto == null) return null;
            return new string(texto.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>Retira a máscara e formata como CPF (até 11 algarismos) ou CNPJ.</summary>
        public static string LimparCpfCnpjFormat(this string cpfCnpj)
        {
            var documento = LimparCpfCnpj(cpfCnpj);
            if (string.IsNullOrEmpty(documento)) return documento;
            return documento.IsCpf() ? documento.FormatCpf() : documento.FormatCnpj();
        }

        /// <summary>Texto UTF-8 em base64.</summary>
        public static string EncodeTo64(this string texto)
        {
            return texto == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(texto));
        }

        /// <summary>Base64 de volta ao texto UTF-8.</summary>
        public static string DecodeFrom64(this string textoBase64)
        {
            return textoBase64 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(textoBase64));
        }

        /// <summary>"12345678000195" → "12.345.678/0001-95" (completa com zeros à esquerda).</summary>
        public static string FormatCnpj(this string cnpj)
        {
            var numeros = SomenteDigitos(cnpj);
            if (numeros == null || numeros.Length == 0 || numeros.Length > 14) return cnpj;
            return Convert.ToUInt64(numeros).ToString(@"00\.000\.000\/0000\-00");
        }

        /// <summary>"12345678909" → "123.456.789-09" (completa com zeros à esquerda).</summary>
        public static string FormatCpf(this string cpf)
        {
            var numeros = SomenteDigitos(cpf);
            if (numeros == null || numeros.Length == 0 || numeros.Length > 11) return cpf;
            return Convert.ToUInt64(numeros).ToString(@"000\.000\.000\-00");
        }

        /// <summary>Documento com até 11 algarismos é CPF; acima disso, CNPJ.</summary>
        public static bool IsCpf(this string cpfCnpj)
        {
            var numeros = SomenteDigitos(cpfCnpj);
            return numeros != null && numeros.Length <= 11;
        }

        public static bool ValidarCPF(this string cpf) => ValidadorCPF.ValidarCPF(cpf);

        public static bool ValidarCNPJ(this string cnpj) => ValidadorCNPJ.ValidarCNPJ(cnpj);

        /// <summary>Retira as aspas duplas (campos de CSV).</summary>
        public static string LimparAspas(this string texto)
        {
            return texto?.Replace("\"", "");
        }

        /// <summary>null quando o texto é vazio.</summary>
        public static string NullIfEmpty(this string texto)
        {
            return string.IsNullOrEmpty(texto) ? null : texto;
        }

        /// <summary>MD5 dos bytes UTF-8 do texto, em hexadecimal minúsculo.</summary>
        public static string GerarHashMd5(this string texto)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(texto ?? string.Empty));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        /// <summary>Um item da lista "Títulos Substituídos: a;b;c" como número de documento.</summary>
        public static NumeroDocumentoTitulo NumeroDocumento(this string texto)
        {
            return new NumeroDocumentoTitulo { NrDocumento = texto?.Trim() };
        }

        /// <summary>Valor com 2 casas, sem separadores (123,45 → "12345"), como nos campos CNAB.</summary>
        public static string ConvertToDecimalLimpo(this decimal valor)
        {
            return Math.Round(valor, 2).ToString("0.00", CultureInfo.InvariantCulture).Replace(".", "").Replace("-", "");
        }

        public static string ConvertToDecimalLimpo(this double valor) => ConvertToDecimalLimpo((decimal)valor);

        /// <summary>Valor com 7 casas, sem separadores (1,2345 → "12345000").</summary>
        public static string ConvertToDecimalLimpo7Places(this decimal valor)
        {
            return Math.Round(valor, 7).ToString("0.0000000", CultureInfo.InvariantCulture).Replace(".", "").Replace("-", "");
        }

        public static string EncodeByteArrayToStringFrom64(this byte[] bytes)
        {
            return bytes == null ? null : Convert.ToBase64String(bytes);
        }

        private static string SomenteDigitos(string texto)
        {
            return texto == null ? null : new string(texto.Where(char.IsDigit).ToArray());
        }
    }

    public class NumeroDocumentoTitulo
    {
        public string NrDocumento { get; set; }
    }
}
