using System;
using System.Globalization;

namespace Atlas.Rec.Utils.Utils
{
    /// <summary>
    /// Number text in the Brazilian format (1.234,56) for reports and screens. Each works as a
    /// static call and as an extension method.
    /// </summary>
    public static class NumberUtils
    {
        private static readonly CultureInfo PtBr = new CultureInfo("pt-BR");

        public static string ConvertToNumberFormat(this decimal valor)
        {
            return valor.ToString("N2", PtBr);
        }

        public static string ConvertToNumberFormat(this decimal? valor)
        {
            return ConvertToNumberFormat(valor ?? 0m);
        }

        /// <summary>Like ConvertToNumberFormat, but an empty text when there is no value.</summary>
        public static string ConvertToNumberFormatNull(this decimal? valor)
        {
            return valor.HasValue ? ConvertToNumberFormat(valor.Value) : "";
        }

        public static string ConvertToNumberFormat8Places(this decimal valor)
        {
            return valor.ToString("N8", PtBr);
        }

        public static string ConvertToNumberFormat8Places(this decimal? valor)
        {
            return ConvertToNumberFormat8Places(valor ?? 0m);
        }

        /// <summary>At least two and up to eight decimal places (unit values).</summary>
        public static string ConvertToDecimalFormat(this decimal valor)
        {
            return valor.ToString("#,##0.00######", PtBr);
        }

        /// <summary>A value already in percent (12.5 = 12,50%).</summary>
        public static string ConvertToPercentual(this decimal valor)
        {
            return valor.ToString("N2", PtBr) + "%";
        }

        /// <summary>Rounded to a whole number, without thousands separators.</summary>
        public static string ConverterDecimalEmNumeroIntEmString(this decimal valor)
        {
            return Math.Round(valor, 0, MidpointRounding.AwayFromZero).ToString("0", PtBr);
        }

        /// <summary>Two decimal places with a comma, without thousands separators.</summary>
        public static string ConverterDecimalEmStringComVirgula(this decimal valor)
        {
            return valor.ToString("0.00", PtBr);
        }

        public static string ConverterDecimalEmStringComVirgula(this decimal? valor)
        {
            return ConverterDecimalEmStringComVirgula(valor ?? 0m);
        }

        /// <summary>
        /// A number kept as text (1234.56, or 1234,56) written as Brazilian money text
        /// (1.234,56). Empty text stays empty; text that is no number is returned as it came.
        /// </summary>
        public static string ConverterStringValorReal(this string valor)
        {
            if (string.IsNullOrWhiteSpace(valor))
                return "";

            var cultura = valor.Contains(",") ? PtBr : CultureInfo.InvariantCulture;
            decimal numero;
            if (!decimal.TryParse(valor.Trim(), NumberStyles.Number, cultura, out numero))
                return valor;

            return numero.ToString("N2", PtBr);
        }
    }
}
