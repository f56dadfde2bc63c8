/*
 * Holds the header of this remittance as auto-properties only. IdRegistro, IdCarteira and
 * IdArquivoRemessa are ints, while the bank number and both sequence fields are strings.
 * DataGravacaoArquivo is its only date.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header of a Ralrotro settlement remittance. Here the bank number and sequence fields are
    /// strings, unlike the return headers.
    /// </summary>
    public class ArquivoHeaderBaixaRalrotro : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdRegistro { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// An int that defaults to 0 when unset, like the other two ids above it.
        /// </summary>
        public int IdArquivoRemessa { get; set; }
        public string LiteralRemessa { get; set; }
        public string CodigoServico { get; set; }
        public string LiteralServico { get; set; }
        public string CodigoOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string NumeroBanco { get; set; }
        public string NomeBanco { get; set; }
        public DateTime DataGravacaoArquivo { get; set; }
        public string Branco { get; set; }
        public string IdentificacaoSistema { get; set; }
        /// <summary>
        /// Both sequence members are strings, so the text is kept as assigned, with no numeric
        /// parsing in this class.
        /// </summary>
        public string NumeroSequencialArquivo { get; set; }
        public string Branco2 { get; set; }
        public string NumeroSequencialRegistro { get; set; }
        public string NomeArquivo { get; set; }
    }
}
