/*
 * Holds one header record of a Santander return file as settable properties with no logic. Guid
 * and IdCarteira are typed, while DataImportacao, NomeArquivo and every header field are strings.
 * That includes DataGeracao and NumeroSequencialArquivo, which are never parsed here.
 */
using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno.Santander
{
    public class ArquivoHeaderRetornoSantanderVM
    {
        public Guid Guid { get; set; }
        public string DataImportacao { get; set; }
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
        /// DigitoVerificadorConta and DigitoVerificadorConta2 are separate properties on either
        /// side of NumeroContaCorrente, so each one must be set on its own.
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
        public string DataGeracao { get; set; }
        public string Brancos5 { get; set; }
        public string NumeroSequencialArquivo { get; set; }
        public string NumeroVersaoLayout { get; set; }
        public string Brancos6 { get; set; } 
    }
}
