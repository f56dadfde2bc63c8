/*
 * Holds one return-file header record as settable auto-properties with no logic. Guid and the
 * integer ids are typed, and NumeroBancoCamara and NumeroSequencialArquivo are ints, while
 * everything else stays a raw string.
 */
using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno
{
    public class ArquivoHeaderRetornoRalrotroVM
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
        public int NumeroBancoCamara { get; set; }
        public string NomeBancoExtenso { get; set; }
        /// <summary>
        /// Both dates are stored as text, so nothing here parses or checks their format.
        /// </summary>
        public string DataGravacaoArquivo { get; set; }
        public string Zero { get; set; }
        public string NumeroAvisoBancario { get; set; }
        public int NumeroSequencialArquivo { get; set; }
        public string Brancos { get; set; }
        public string DataCredito { get; set; }
        public string Brancos2 { get; set; }
        public string NumeroSequencialRegistro { get; set; }
        public string NomeArquivo { get; set; }

    }
}
