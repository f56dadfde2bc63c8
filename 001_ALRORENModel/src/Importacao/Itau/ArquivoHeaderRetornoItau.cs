/*
 * Holds the header line of an imported Itau return file, with one property per field plus the
 * import data and file name. Among the line's fields only DataGeracao is a DateTime, so codes,
 * account numbers and the hour stay as text with their leading zeros.
 */
using System;

namespace ALROREN.Model.Importacao.Itau
{
    /// <summary>
    /// Classe para representar a tabela de header dos arquivos recebidos
    /// </summary>
    public class ArquivoHeaderRetornoItau : BaseModel
    {
        #region Properties

        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        public string CodigoBanco { get; set; }
        public string CodigoLote { get; set; }
        public string TipoRegistro { get; set; }
        /// <summary>
        /// Brancos, Zeros and Dac are strings, and a number is added when a name repeats: Brancos
        /// up to Brancos7 and Zeros up to Zeros4.
        /// </summary>
        public string Brancos { get; set; }
        public string CodigoInscricao { get; set; }
        public string InscricaoNumero { get; set; }
        public string Brancos2 { get; set; }
        public string Zeros{ get; set; }
        public string Agencia { get; set; }
        public string Brancos3 { get; set; }
        public string Zeros2 { get; set; }
        public string Conta { get; set; }
        public string Brancos4 { get; set; }
        public string Dac { get; set; }
        public string NomeEmpresa { get; set; }
        public string NomeBanco { get; set; }
        public string Brancos5 { get; set; }
        public string CodigoArquivo { get; set; }
        public DateTime DataGeracao { get; set; }
        /// <summary>
        /// HoraGeracao is a string apart from DataGeracao, so combining them into one instant needs
        /// a parse.
        /// </summary>
        public string HoraGeracao { get; set; }
        /// <summary>
        /// NumeroSequencial is text, so a value such as "000123" keeps its zeros.
        /// </summary>
        public string NumeroSequencial { get; set; }
        public string LayoutArquivo { get; set; }
        public string Zeros3 { get; set; }
        public string Brancos6 { get; set; }
        public string Zeros4 { get; set; }
        public string Brancos7{ get; set; }
        /// <summary>
        /// NomeArquivo stores a file name on the header; the detail rows have no file name.
        /// </summary>
        public string NomeArquivo { get; set; }
        #endregion
    }
}
