/*
 * Holds one row of a bank record for a query screen. The labels describe a billed title, its
 * occurrence and its values. Every field is a string property whose DisplayAttribute gives a
 * Portuguese label and a position. Dates, amounts and codes are kept as plain text. This class
 * does no parsing, padding or validation, so values keep whatever form the assigning code gave
 * them. The last four properties record an exclusion of the row, not fields of the record.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// Derives from BaseConsulta and adds only auto-properties. On a new instance every property
    /// here is null until something assigns it.
    /// </summary>
    public class BaixaItauConsulta : BaseConsulta
    {

        /// <summary>
        /// DisplayAttribute exposes Order through GetOrder(). Code that sorts by it compares only
        /// the relative size, so numbering starts at 1 here without any other meaning.
        /// </summary>
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        [Display(Name = "Identificação Registro", Order = 2)]
        public string IdRegistro { get; set; }

        [Display(Name = "Identificação do Tipo Inscrição da Empresa", Order = 3)]
        public string IdTipoInscricaoEmpresa { get; set; }

        [Display(Name = "Número de Inscrição Empresa", Order = 4)]
        public string NumeroInscricaoEmpresa { get; set; }

        [Display(Name = "Agência da Conta", Order = 5)]
        public string AgenciaConta { get; set; }

        /// <summary>
        /// The label "Complemento Registro" repeats on ComplementoRegistro through
        /// ComplementoRegistro10. Only the property name tells these columns apart, not the
        /// displayed label.
        /// </summary>
        [Display(Name = "Complemento Registro", Order = 6)]
        public string ComplementoRegistro { get; set; }

        [Display(Name = "Número da Conta Empresa", Order = 7)]
        public string NumeroContaEmpresa { get; set; }

        [Display(Name = "Dígito da Conferência Conta", Order = 8)]
        public string DigitoConferenciaConta { get; set; }

        [Display(Name = "Complemento Registro", Order = 9)]
        public string ComplementoRegistro2 { get; set; }

        [Display(Name = "Identificação Título na Empresa", Order = 10)]
        public string IdTituloNaEmpresa { get; set; }

        [Display(Name = "Identificação Título no Banco", Order = 11)]
        public string IdTituloNoBanco { get; set; }

        [Display(Name = "Complemento Registro", Order = 12)]
        public string ComplementoRegistro3 { get; set; }

        [Display(Name = "Número da Carteira", Order = 13)]
        public string NumeroCarteira { get; set; }

        [Display(Name = "Nosso Número", Order = 14)]
        public string NossoNumero { get; set; }

        /// <summary>
        /// The DAC is kept apart from NossoNumero. Anything that needs the two together has to join
        /// them itself.
        /// </summary>
        [Display(Name = "DAC Nosso Número", Order = 15)]
        public string DACNossoNumero { get; set; }

        [Display(Name = "Branco", Order = 16)]
        public string Branco { get; set; }

        [Display(Name = "Carteira", Order = 17)]
        public string Carteira { get; set; }

        [Display(Name = "Identificação Ocorrência", Order = 18)]
        public string IdOcorrencia { get; set; }

        /// <summary>
        /// This date is text, like every date here. Comparisons and sorting on it are by character,
        /// not by calendar, unless the caller converts it first.
        /// </summary>
        [Display(Name = "Data da Ocorrência Banco", Order = 19)]
        public string DataOcorrenciaBanco { get; set; }

        [Display(Name = "Número do Documento Cobrança", Order = 20)]
        public string NumeroDocumentoCobranca { get; set; }

        [Display(Name = "Confirmação Número Título Banco", Order = 21)]
        public string ConfirmacaoNumeroTituloBanco { get; set; }

        /// <summary>
        /// Order goes from 21 straight to 23. Sorting by Order still places this column right after
        /// ConfirmacaoNumeroTituloBanco, because no property uses 22.
        /// </summary>
        [Display(Name = "Complemento Registro", Order = 23)]
        public string ComplementoRegistro4 { get; set; }

        [Display(Name = "Data de Vencimento Título", Order = 24)]
        public string DataVencimentoTitulo { get; set; }

        /// <summary>
        /// The amount stays a string. No decimal scale or separator is applied here, so turning it
        /// into a number is up to the caller.
        /// </summary>
        [Display(Name = "Valor Nominal do Título", Order = 25)]
        public string ValorNominalTitulo { get; set; }

        [Display(Name = "Número do Banco na Câmara", Order = 26)]
        public string NumeroBancoCamara { get; set; }

        [Display(Name = "Agência Cobradora", Order = 27)]
        public string AgenciaCobradora { get; set; }

        [Display(Name = "DAC Agência Cobradora", Order = 28)]
        public string DACAgenciaCobradora { get; set; }

        [Display(Name = "Espécie do Título", Order = 29)]
        public string EspecieTitulo { get; set; }

        [Display(Name = "Valor da Despesa Cobrança", Order = 30)]
        public string ValorDespesaCobranca { get; set; }

        [Display(Name = "Complemento Registro", Order = 31)]
        public string ComplementoRegistro5 { get; set; }

        [Display(Name = "Valor do IOF Recolhido", Order = 32)]
        public string ValorIofRecolhido { get; set; }

        [Display(Name = "Valor do Abatimento Concedido", Order = 33)]
        public string ValorAbatimentoConcedido { get; set; }

        [Display(Name = "Valor do Desconto Concedido", Order = 34)]
        public string ValorDescontoConcedido { get; set; }

        [Display(Name = "Valor Lançado Conta Corrente", Order = 35)]
        public string ValorLancadoContaCorrente { get; set; }

        [Display(Name = "Valor Mora ou Multa", Order = 36)]
        public string ValorMoraMulta { get; set; }

        [Display(Name = "Valor Outros Créditos", Order = 37)]
        public string ValorOutrosCreditos { get; set; }

        [Display(Name = "Indicador Boleto DDA", Order = 38)]
        public string IndicadorBoletoDDA { get; set; }

        [Display(Name = "Complemento Registro", Order = 39)]
        public string ComplementoRegistro6 { get; set; }

        [Display(Name = "Data Crédito Liquidação", Order = 40)]
        public string DataCreditoLiquidacao { get; set; }

        [Display(Name = "Código Instrução Cancelada", Order = 41)]
        public string CodigoInstrucaoCancelada { get; set; }

        [Display(Name = "Complemento Registro", Order = 42)]
        public string ComplementoRegistro7 { get; set; }

        [Display(Name = "Complemento Registro", Order = 43)]
        public string ComplementoRegistro8 { get; set; }

        [Display(Name = "Nome do Pagador", Order = 44)]
        public string NomePagador { get; set; }

        [Display(Name = "Complemento Registro", Order = 45)]
        public string ComplementoRegistro9 { get; set; }

        [Display(Name = "Registros Rejeitados", Order = 46)]
        public string RegistrosRejeitados { get; set; }

        [Display(Name = "Complemento Registro", Order = 47)]
        public string ComplementoRegistro10 { get; set; }

        [Display(Name = "Meio Liquidado", Order = 48)]
        public string MeioLiquidado { get; set; }

        /// <summary>
        /// Because this is a string, leading zeros survive as assigned. For example, "000123" is
        /// not reduced to 123.
        /// </summary>
        [Display(Name = "Número Sequencial", Order = 49)]
        public string NumeroSequencial { get; set; }

        /// <summary>
        /// DataExclusao, UsuarioExclusao, JustificativaExclusao and StatusExclusao (Order 50–53)
        /// follow the record fields and describe the exclusion of the row. DataExclusao is text,
        /// like the other dates.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 50)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 51)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 52)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 53)]
        public string StatusExclusao { get; set; }

    }
}
