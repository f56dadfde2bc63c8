/*
 * Validates CPF and CNPJ numbers by their two check digits. Each validator keeps only the digits
 * of the input and rejects a wrong length, any letter, or a single repeated digit. It then
 * recomputes both check digits with its own mod-11 helper and compares them with the last two
 * digits.
 */
using System.Linq;

namespace Atlas.Rec.Utils.Utils
{
    /// <summary>
    /// Validação dos dígitos verificadores do CPF.
    /// </summary>
    public static class ValidadorCPF
    {
        public static bool ValidarCPF(string cpf)
        {
            if (string.IsNullOrWhiteSpace(cpf)) return false;

            var numeros = new string(cpf.Where(char.IsDigit).ToArray());
            // Length is counted after separators are stripped, but the letter test runs on the raw
            // input, so punctuation such as dots and a dash passes while any letter rejects.
            if (numeros.Length != 11 || cpf.Any(c => char.IsLetter(c))) return false;
            // Sequências de um só algarismo (000.000.000-00, 111...) passam no cálculo mas não são CPFs.
            if (numeros.Distinct().Count() == 1) return false;

            var digitos = numeros.Select(c => c - '0').ToArray();
            // The second check digit is summed over the first ten digits, including the first
            // check digit; && skips that sum when the first check digit already differs.
            return digitos[9] == Digito(digitos, 9) && digitos[10] == Digito(digitos, 10);
        }

        private static int Digito(int[] digitos, int tamanho)
        {
            var soma = 0;
            for (var i = 0; i < tamanho; i++)
                soma += digitos[i] * (tamanho + 1 - i);
            var resto = soma % 11;
            // Weights run from tamanho+1 down to 2: 10..2 for the first digit and 11..2 for the
            // second. For example, soma 104 gives resto 5 and digit 6, while resto 0 or 1 gives 0.
            return resto < 2 ? 0 : 11 - resto;
        }
    }

    /// <summary>
    /// Validação dos dígitos verificadores do CNPJ.
    /// </summary>
    public static class ValidadorCNPJ
    {
        private static readonly int[] Pesos = { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 };

        public static bool ValidarCNPJ(string cnpj)
        {
            if (string.IsNullOrWhiteSpace(cnpj)) return false;

            var numeros = new string(cnpj.Where(char.IsDigit).ToArray());
            if (numeros.Length != 14 || cnpj.Any(c => char.IsLetter(c))) return false;
            if (numeros.Distinct().Count() == 1) return false;

            var digitos = numeros.Select(c => c - '0').ToArray();
            return digitos[12] == Digito(digitos, 12) && digitos[13] == Digito(digitos, 13);
        }

        private static int Digito(int[] digitos, int tamanho)
        {
            var soma = 0;
            for (var i = 0; i < tamanho; i++)
                soma += digitos[i] * Pesos[i + 13 - tamanho];
            var resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
