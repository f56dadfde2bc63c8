/*
 * Holds one detail row of an imported Santander return file, linked to its header through IdHeader
 * and carrying exclusion state. Only DataVencimento, ValorNominal and ValorTarifaCustas are typed
 * values. Identifiers, codes and agency data stay as strings. There is no import date or
 * eligibility field.
 */
using System;

namespace ALROREN.Model.Importacao.Santander
{
    /// <summary>
    /// Classe para representar a tabela de detalhe (segunda parte) dos arquivos recebidos
    /// </summary>
    public class ArquivoRetornoSantander : BaseModel
    {


        #region Properties
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }
        public string CodigoBanco { get; set; }
        public string LoteRetorno { get; set; }
        public string TipoRegistro { get; set; }
        public string NumeroSequencial { get; set; }
        /// <summary>
        /// CodigoSegmentoRegistroDetalhe is stored as read; ArquivoRetornoSantanderTipoU has its
        /// own CodigoSegmentoRegistro and the same IdHeader and IdCarteira pair.
        /// </summary>
        public string CodigoSegmentoRegistroDetalhe { get; set; }
        public string Brancos { get; set; }
        public string CodigoMovimento { get; set; }
        public string AgenciaBeneficiario { get; set; }
        /// <summary>
        /// DigitoAgenciaBeneficiario and DigitoAgenciaBeneficiario2 are distinct fields.
        /// </summary>
        public string DigitoAgenciaBeneficiario { get; set; }
        public string NumeroContaCorrente { get; set; }
        public string DigitoVerificadorConta { get; set; }
        public string Brancos2 { get; set; }
        public string IdentificacaoTituloBanco { get; set; }
        public string CodigoCarteira { get; set; }
        public string NumeroDocCobranca { get; set; }
        /// <summary>
        /// DataVencimento and ValorNominal are non-nullable and read DateTime.MinValue and 0 when
        /// unset.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        public decimal ValorNominal { get; set; }
        public string NumeroBancoCobrador { get; set; }
        public string AgenciaCobradora { get; set; }
        public string DigitoAgenciaBeneficiario2 { get; set; }
        public string IdentificacaoTituloEmpresa { get; set; }
        public string CodigoMoeda { get; set; }
        public string TipoInscricaoPagador { get; set; }
        public string NumeroInscricaoPagador { get; set; }
        public string NomePagador { get; set; }
        public string ContaCobranca { get; set; }
        public decimal ValorTarifaCustas { get; set; }
        /// <summary>
        /// IdentificacaoRejeicoes is a single string, so whatever codes it holds are kept together
        /// as read.
        /// </summary>
        public string IdentificacaoRejeicoes { get; set; }
        public string Brancos3 { get; set; }
        /// <summary>
        /// DataExclusao is nullable; user, justification and status follow as strings.
        /// </summary>
        public Nullable<DateTime> DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        #endregion

    }
}
