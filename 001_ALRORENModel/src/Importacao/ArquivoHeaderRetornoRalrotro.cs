/*
 * Holds the header of this return as auto-properties only. The portfolio, return-file, bank and
 * file-sequence members are ints. The record sequence is a string, and both DataGravacaoArquivo
 * and DataCredito are required dates.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header of a Ralrotro return file, with the same fields as ArquivoHeaderBaixaRetRalrotro.
    /// </summary>
    public class ArquivoHeaderRetornoRalrotro : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdRegistro { get; set; }
        public int IdCarteira { get; set; }
        public int IdArquivoRetorno { get; set; }
        public string LiteralRetorno { get; set; }
        public string CodigoServico { get; set; }
        public string LiteralServico { get; set; }
        public string CodigoCedente { get; set; }
        public string NomeCedente { get; set; }
        /// <summary>
        /// An int, so any leading zeros in the source text are lost once it is parsed into this
        /// member.
        /// </summary>
        public int NumeroBancoCamara { get; set; }
        public string NomeBancoExtenso { get; set; }
        public DateTime DataGravacaoArquivo { get; set; }
        public string Zero { get; set; }
        public string NumeroAvisoBancario { get; set; }
        public int NumeroSequencialArquivo { get; set; }
        public string Brancos { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads DateTime.MinValue.
        /// </summary>
        public DateTime DataCredito { get; set; }
        public string Brancos2 { get; set; }
        /// <summary>
        /// A string, unlike NumeroSequencialArquivo, so it keeps its text exactly as assigned.
        /// </summary>
        public string NumeroSequencialRegistro { get; set; }
        public string NomeArquivo { get; set; }
    }
}
