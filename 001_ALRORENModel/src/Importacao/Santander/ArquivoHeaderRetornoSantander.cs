/*
 * Holds the header line of an imported Santander return file, together with its import data and
 * file name. Apart from DataGeracao, every field from the line is a string, which keeps leading
 * zeros in codes, agency and account numbers.
 */
using System;

namespace ALROREN.Model.Importacao.Santander
{
    /// <summary>
    /// Classe para representar a tabela de header dos arquivos recebidos
    /// </summary>
    public class ArquivoHeaderRetornoSantander : BaseModel
    {

        #region Properties
        public Guid Guid { get; set; }
        /// <summary>
        /// DataImportacao is written as System.DateTime, which is the same type as DateTime
        /// elsewhere.
        /// </summary>
        public System.DateTime DataImportacao { get; set; }
        public int IdCarteira { get; set; }
        public string NomeArquivo { get; set; }
        public string CodigoBanco { get; set; }
        public string LoteServico { get; set; }
        public string TipoRegistro { get; set; }
        public string Brancos { get; set; }
        public string TipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        public string AgenciaBeneficiario { get; set; }
        /// <summary>
        /// DigitoVerificadorConta and DigitoVerificadorConta2 are separate fields on either side of
        /// NumeroContaCorrente.
        /// </summary>
        public string DigitoVerificadorConta { get; set; }
        public string NumeroContaCorrente { get; set; }
        public string DigitoVerificadorConta2 { get; set; }
        public string Brancos2 { get; set; }
        public string CodigoBeneficiario { get; set; }
        public string Brancos3 { get; set; }
        public string NomeEmpresa { get; set; }
        public string NomeBanco { get; set; }
        public string Brancos4 { get; set; }
        public string CodigoRemessaRetorno { get; set; }
        /// <summary>
        /// DataGeracao is non-nullable and has no separate hour field, unlike HoraGeracao in the
        /// Itau header.
        /// </summary>
        public DateTime DataGeracao { get; set; }
        public string Brancos5 { get; set; }
        /// <summary>
        /// NumeroSequencialArquivo and NumeroVersaoLayout are strings, so a value like "001" keeps
        /// its zeros.
        /// </summary>
        public string NumeroSequencialArquivo { get; set; }
        public string NumeroVersaoLayout { get; set; }
        public string Brancos6 { get; set; }
        #endregion
    }
}
