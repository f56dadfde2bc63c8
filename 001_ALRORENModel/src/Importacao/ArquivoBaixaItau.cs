/*
 * Holds one detail record of an imported settlement file as plain properties, with no logic of its
 * own. Amounts are decimal, dates are DateTime, and codes, identifiers and filler positions are
 * strings, so leading zeros and blanks in those fields are kept as read. IdHeaderRemessa ties each
 * record to a header row by value. The last four properties record an exclusion of the record.
 */
using System;

namespace ALROREN.Model.Importacao
{
    public class ArquivoBaixaItau : BaseModel
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// Plain integer key with no navigation property, so reaching the header takes a separate
        /// lookup by this value.
        /// </summary>
        public int IdHeaderRemessa { get; set; }
        public int IdRegistro { get; set; }
        public string IdTipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        public string AgenciaConta { get; set; }
        public string ComplementoRegistro { get; set; }
        public string NumeroContaEmpresa { get; set; }
        public string DigitoConferenciaConta { get; set; }
        public string ComplementoRegistro2 { get; set; }
        public string IdTituloNaEmpresa { get; set; }
        public string IdTituloNoBanco { get; set; }
        public string ComplementoRegistro3 { get; set; }
        public string NumeroCarteira { get; set; }
        public string NossoNumero { get; set; }
        public string DACNossoNumero { get; set; }
        public string Branco { get; set; }
        public string Carteira { get; set; }
        public string IdOcorrencia { get; set; }
        /// <summary>
        /// Non-nullable, so a record whose date was never set holds DateTime.MinValue rather than
        /// null. This holds for every DateTime field here except DataExclusao.
        /// </summary>
        public DateTime DataOcorrenciaBanco { get; set; }
        public string NumeroDocumentoCobranca { get; set; }
        public string ConfirmacaoNumeroTituloBanco { get; set; }
        public string ComplementoRegistro4 { get; set; }
        public DateTime DataVencimentoTitulo { get; set; }
        /// <summary>
        /// Decimal keeps cents exact. An amount that was never set reads as 0, which looks the same
        /// as a real zero amount.
        /// </summary>
        public decimal ValorNominalTitulo { get; set; }
        public string NumeroBancoCamara { get; set; }
        public string AgenciaCobradora { get; set; }
        public string DACAgenciaCobradora { get; set; }
        public string EspecieTitulo { get; set; }
        public decimal ValorDespesaCobranca { get; set; }
        public string ComplementoRegistro5 { get; set; }
        public decimal ValorIofRecolhido { get; set; }
        public decimal ValorAbatimentoConcedido { get; set; }
        public decimal ValorDescontoConcedido { get; set; }
        public decimal ValorLancadoContaCorrente { get; set; }
        public decimal ValorMoraMulta { get; set; }
        public decimal ValorOutrosCreditos { get; set; }
        public string IndicadorBoletoDDA { get; set; }
        public string ComplementoRegistro6 { get; set; }
        public DateTime DataCreditoLiquidacao { get; set; }
        public string CodigoInstrucaoCancelada { get; set; }
        public string ComplementoRegistro7 { get; set; }
        public string ComplementoRegistro8 { get; set; }
        public string NomePagador { get; set; }
        public string ComplementoRegistro9 { get; set; }
        public string RegistrosRejeitados { get; set; }
        public string ComplementoRegistro10 { get; set; }
        public string MeioLiquidado { get; set; }
        public string NumeroSequencial { get; set; }
        /// <summary>
        /// This is the only nullable date in the record, so it can stay empty. It is recorded
        /// together with UsuarioExclusao, JustificativaExclusao and StatusExclusao below.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
