/*
 * Holds the header of this import as auto-properties only, with an int portfolio id and the file
 * name beside the header fields themselves. DataGravacao is the only date and is non-nullable.
 */
using System;

namespace ALROREN.Model.Importacao
{
    public class ArquivoHeaderBaixaBancoBrasil : BaseModel
    {
        public System.Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public int IdRegistro { get; set; }
        public string TipoOperacao { get; set; }
        public string IdTipoOperacao { get; set; }
        public string TipoServico { get; set; }
        public string IdExtenso { get; set; }
        public string Branco { get; set; }
        public string PrefixoAgencia { get; set; }
        public string DigitoVerificadorPrefixoAgencia { get; set; }
        public string NumeroContaCorrente { get; set; }
        public string DigitoVerificadorContaCorrente { get; set; }
        public string Zeros { get; set; }
        public string NomeCedente { get; set; }
        /// <summary>
        /// A string member named as it stands; its content is whatever the filling code assigns.
        /// </summary>
        public string BANCODOBRASIL { get; set; }
        public System.DateTime DataGravacao { get; set; }
        public string SequencialRetorno { get; set; }
        public string UsoBB { get; set; }
        public string NumeroConvenio { get; set; }
        public string ComplementoRegistro { get; set; }
        /// <summary>
        /// Kept as a string like SequencialRetorno, so leading zeros survive.
        /// </summary>
        public string NumeroSequencial { get; set; }
        public string NomeArquivo { get; set; }
    }
}
