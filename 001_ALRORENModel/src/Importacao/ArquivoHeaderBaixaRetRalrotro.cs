using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header of a Ralrotro settlement return. It has the same shape as ArquivoHeaderRetornoRalrotro
    /// and is kept as its own type for this file kind.
    /// </summary>
    public class ArquivoHeaderBaixaRetRalrotro : BaseModel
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
        /// Numeric, so the bank code loses any leading zeros.
        /// </summary>
        public int NumeroBancoCamara { get; set; }
        public string NomeBancoExtenso { get; set; }
        /// <summary>
        /// The recording and credit dates are required for the header to be built.
        /// </summary>
        public DateTime DataGravacaoArquivo { get; set; }
        public string Zero { get; set; }
        public string NumeroAvisoBancario { get; set; }
        public int NumeroSequencialArquivo { get; set; }
        public string Brancos { get; set; }
        public DateTime DataCredito { get; set; }
        public string Brancos2 { get; set; }
        public string NumeroSequencialRegistro { get; set; }
        public string NomeArquivo { get; set; }
    }
}
