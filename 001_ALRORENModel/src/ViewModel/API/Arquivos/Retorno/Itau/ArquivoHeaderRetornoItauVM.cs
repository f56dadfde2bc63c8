/*
 * Holds one header record of an Itau return file as settable properties with no logic. Guid and
 * IdCarteira are the only non-string members, and every field value, including dates and times,
 * stays raw text.
 */
using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno.Itau
{
    public class ArquivoHeaderRetornoItauVM
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// DataImportacao and NomeArquivo sit alongside the record's own fields and are kept as
        /// plain strings.
        /// </summary>
        public string DataImportacao { get; set; }
        public string CodigoBanco { get; set; }
        public string CodigoLote { get; set; }
        public string TipoRegistro { get; set; }
        /// <summary>
        /// The numbered Brancos and Zeros properties are distinct members, so a field is addressed
        /// by its exact suffix.
        /// </summary>
        public string Brancos { get; set; }
        public string CodigoInscricao { get; set; }
        public string InscricaoNumero { get; set; }
        public string Brancos2 { get; set; }
        public string Zeros { get; set; }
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
        public string DataGeracao { get; set; }
        public string HoraGeracao { get; set; }
        public string NumeroSequencial { get; set; }
        public string LayoutArquivo { get; set; }
        public string Zeros3 { get; set; }
        public string Brancos6 { get; set; }
        public string Zeros4 { get; set; }
        public string Brancos7 { get; set; }
        public string NomeArquivo { get; set; }
    }
}
