using System;

namespace ALROREN.Model.ViewModel.API.Arquivos.Retorno.Santander
{
    /// <summary>
    /// Holds one Santander return detail record as settable properties without logic. Guid and
    /// IdCarteira are typed, and every other field is a string, including ValorNominal,
    /// DataVencimento and ValorTarifaCustas. The last four properties record exclusion data
    /// alongside the record's fields.
    /// </summary>
    public class ArquivoRetornoSantanderVM
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string CodigoBanco { get; set; }
        public string LoteRetorno { get; set; }
        public string TipoRegistro { get; set; }
        public string NumeroSequencial { get; set; }
        public string CodigoSegmentoRegistroDetalhe { get; set; }
        public string Brancos { get; set; }
        public string CodigoMovimento { get; set; }
        public string AgenciaBeneficiario { get; set; }
        /// <summary>
        /// DigitoAgenciaBeneficiario and DigitoAgenciaBeneficiario2 are distinct properties, and
        /// the second sits after AgenciaCobradora.
        /// </summary>
        public string DigitoAgenciaBeneficiario { get; set; }
        public string NumeroContaCorrente { get; set; }
        public string DigitoVerificadorConta { get; set; }
        public string Brancos2 { get; set; }
        public string IdentificacaoTituloBanco { get; set; }
        public string CodigoCarteira { get; set; }
        public string NumeroDocCobranca { get; set; }
        public string DataVencimento { get; set; }
        public string ValorNominal { get; set; }
        public string NumeroBancoCobrador { get; set; }
        public string AgenciaCobradora { get; set; }
        public string DigitoAgenciaBeneficiario2 { get; set; }
        public string IdentificacaoTituloEmpresa { get; set; }
        public string CodigoMoeda { get; set; }
        public string TipoInscricaoPagador { get; set; }
        public string NumeroInscricaoPagador { get; set; }
        public string NomePagador { get; set; }
        public string ContaCobranca { get; set; }
        public string ValorTarifaCustas { get; set; }
        public string IdentificacaoRejeicoes { get; set; }
        public string Brancos3 { get; set; }
        /// <summary>
        /// The exclusion fields are plain strings with no date type or fixed status values.
        /// </summary>
        public string DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
