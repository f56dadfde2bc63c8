/*
 * Carries the header of this return as auto-properties only. The processing, operation and
 * settlement dates are all non-nullable. The numeric sequence is an int, while IdCarteira and the
 * bank and account members are strings.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header of a Norrevia return file, holding one file-level processing, operation and settlement
    /// date.
    /// </summary>
    public class ArquivoHeaderRetornoNorrevia : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdRegistro { get; set; }
        public int IdArquivoRemessa { get; set; }
        public string LiteralRemessa { get; set; }
        public string CodigoServico { get; set; }
        public string LiteralServico { get; set; }
        /// <summary>
        /// A string here, unlike the int IdCarteira of several other headers, so joining on it
        /// needs a conversion.
        /// </summary>
        public string IdCarteira { get; set; }
        public string NomeCedente { get; set; }
        public string NumeroBanco { get; set; }
        public string NomeBanco { get; set; }
        public DateTime DataProcessamento { get; set; }
        public string Zeros { get; set; }
        public string NumeroAvisoBancario { get; set; }
        public string NumeroSequencialOperacao { get; set; }
        public string Versao { get; set; }
        public string Branco { get; set; }
        public string BancoCedente { get; set; }
        public string AgenciaCedente { get; set; }
        public string ContaCorrente { get; set; }
        public string DigitoConta { get; set; }
        /// <summary>
        /// DataOperacao and DataLiquidacao are non-nullable and read DateTime.MinValue when never
        /// assigned.
        /// </summary>
        public DateTime DataOperacao { get; set; }
        public DateTime DataLiquidacao { get; set; }
        /// <summary>
        /// An int that defaults to 0, unlike the string sequence members of other classes.
        /// </summary>
        public int NumeroSequencialRegistro { get; set; }
        public string NomeArquivo { get; set; }
    }
}
