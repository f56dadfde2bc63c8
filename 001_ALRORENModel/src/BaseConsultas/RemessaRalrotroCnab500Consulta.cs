/*
 * Holds one row of a RemessaRalrotroCnab500 query result, extending BaseConsulta, as a flat set of
 * string properties. Each property's DisplayAttribute supplies a Portuguese header in Name and a
 * sort position in Order, which reflection-based consumers can use to lay out columns. Layout
 * filler such as blanks and zeros sits alongside the business values. After these come the
 * eligibility, certifier and registrar results, and then four exclusion fields.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RemessaRalrotroCnab500Consulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }

        [Display(Name = "Id Registro", Order = 2)]
        public string IdRegistro { get; set; }

        [Display(Name = "Data Carência", Order = 3)]
        public string DataCarencia { get; set; }

        [Display(Name = "Tipo Juros", Order = 4)]
        public string TipoJuros { get; set; }

        /// <summary>
        /// Blank filler columns are kept as properties. Branco, Branco2, Branco3, Branco4 and
        /// Branco5 all share the header "Branco", so in a display only their Order values (5, 17,
        /// 18, 26 and 55) tell them apart.
        /// </summary>
        [Display(Name = "Branco", Order = 5)]
        public string Branco { get; set; }

        /// <summary>
        /// TaxaJuros and TaxaJurosMensal (Order 52) are independent properties with different
        /// headers. Nothing in this class derives one from the other.
        /// </summary>
        [Display(Name = "Taxa de Juros", Order = 6)]
        public string TaxaJuros { get; set; }       

        [Display(Name = "Coobrigação", Order = 7)]
        public string Coobrigacao { get; set; }

        [Display(Name = "Característica Especial", Order = 8)]
        public string CaracteristicaEspecial { get; set; }

        [Display(Name = "Modalidade Operação", Order = 9)]
        public string ModalidadeOperacao { get; set; }

        [Display(Name = "Natureza Operação", Order = 10)]
        public string NaturezaOperacao { get; set; }

        [Display(Name = "Origem Recurso", Order = 11)]
        public string OrigemRecurso { get; set; }

        [Display(Name = "Classe Risco Operação", Order = 12)]
        public string ClasseRiscoOperacao { get; set; }

        /// <summary>
        /// Kept as text, so any leading zeros in the stored value survive. Converting the value to
        /// a number would drop them.
        /// </summary>
        [Display(Name = "Zeros", Order = 13)]
        public string Zeros { get; set; }

        /// <summary>
        /// Control, bank and document numbers are strings for the same reason: their exact digits,
        /// including leading zeros, are preserved without any numeric conversion.
        /// </summary>
        [Display(Name = "Número Controle Participante", Order = 14)]
        public string NumeroControleParticipante { get; set; }

        [Display(Name = "Número Banco", Order = 15)]
        public string NumeroBanco { get; set; }

        [Display(Name = "Quantidade Lastros", Order = 16)]
        public string QuantidadeLastros { get; set; }

        [Display(Name = "Branco", Order = 17)]
        public string Branco2 { get; set; }

        [Display(Name = "Branco", Order = 18)]
        public string Branco3 { get; set; }

        /// <summary>
        /// Amounts are strings, so decimal separators and any implied decimal places are exactly as
        /// stored. This class performs no conversion or scaling.
        /// </summary>
        [Display(Name = "Valor Pago", Order = 19)]
        public string ValorPago { get; set; }

        [Display(Name = "Condição Emissão Papelada Cobrança", Order = 20)]
        public string CondicaoEmissaoPapeladaCobranca { get; set; }

        [Display(Name = "Id Emite Papeleta Débito Automático", Order = 21)]
        public string IdEmitePapeletaDebitoAutomatico { get; set; }

        [Display(Name = "Data Liquidação", Order = 22)]
        public string DataLiquidacao { get; set; }

        [Display(Name = "Id Operação Banco", Order = 23)]
        public string IdOperacaoBanco { get; set; }

        [Display(Name = "Indicador Rateio Crédito", Order = 24)]
        public string IndicadorRateioCredito { get; set; }

        [Display(Name = "Endereçamento Aviso Débito Automático", Order = 25)]
        public string EnderecamentoAvisoDebitoAutomatico { get; set; }

        [Display(Name = "Branco", Order = 26)]
        public string Branco4 { get; set; }

        [Display(Name = "Id Ocorrência", Order = 27)]
        public string IdOcorrencia { get; set; }

        [Display(Name = "Número Documento", Order = 28)]
        public string NumeroDocumento { get; set; }

        /// <summary>
        /// Due, issue and settlement dates are text, so their format is not fixed here. Any
        /// ordering done on them is by characters rather than by calendar.
        /// </summary>
        [Display(Name = "Data Vencimento Título", Order = 29)]
        public string DataVencimentoTitulo { get; set; }

        [Display(Name = "Valor Título", Order = 30)]
        public string ValorTitulo { get; set; }

        [Display(Name = "Banco Encarregado Cobrança", Order = 31)]
        public string BancoEncarregadoCobranca { get; set; }

        [Display(Name = "Agência Depositária", Order = 32)]
        public string AgenciaDepositaria { get; set; }

        [Display(Name = "Espécie Título", Order = 33)]
        public string EspecieTitulo { get; set; }

        [Display(Name = "Identificação", Order = 34)]
        public string Identificacao { get; set; }

        [Display(Name = "Data Emissão Título", Order = 35)]
        public string DataEmissaoTitulo { get; set; }

        [Display(Name = "Primeira Instrução", Order = 36)]
        public string PrimeiraInstrucao { get; set; }

        [Display(Name = "Segunda Instrução", Order = 37)]
        public string SegundaInstrucao { get; set; }

        [Display(Name = "Tipo Pessoa Cedente", Order = 38)]
        public string TipoPessoaCedente { get; set; }

        /// <summary>
        /// JurosMora ("Juros/Mora") and JurosdeMora ("Juros de Mora", Order 53) are two distinct
        /// properties. The class keeps both values side by side and links neither to the other.
        /// </summary>
        [Display(Name = "Juros/Mora", Order = 39)]
        public string JurosMora { get; set; }

        [Display(Name = "Número Termo Cessão", Order = 40)]
        public string NumeroTermoCessao { get; set; }

        [Display(Name = "Valor Presente Parcela", Order = 41)]
        public string ValorPresenteParcela { get; set; }

        [Display(Name = "Valor Abatimento", Order = 42)]
        public string ValorAbatimento { get; set; }

        [Display(Name = "Id Tipo Inscrição Sacado", Order = 43)]
        public string IdTipoInscricaoSacado { get; set; }

        /// <summary>
        /// The drawee's registration number stays a string, with the kind of registration held
        /// separately in IdTipoInscricaoSacado. The class does not check that the two agree.
        /// </summary>
        [Display(Name = "Número Inscrição Sacado", Order = 44)]
        public string NumeroInscricaoSacado { get; set; }

        [Display(Name = "Nome Sacado", Order = 45)]
        public string NomeSacado { get; set; }

        [Display(Name = "Endereço Completo", Order = 46)]
        public string EnderecoCompleto { get; set; }

        [Display(Name = "Número Nota Fiscal Duplicata", Order = 47)]
        public string NumeroNotaFiscalDuplicata { get; set; }

        [Display(Name = "Número Série Nota Fiscal Duplicata", Order = 48)]
        public string NumeroSerieNotaFiscalDuplicata { get; set; }

        [Display(Name = "CEP", Order = 49)]
        public string CEP { get; set; }

        [Display(Name = "Cedente", Order = 50)]
        public string Cedente { get; set; }

        /// <summary>
        /// The invoice key is text, so its full length and digits are kept unchanged. No checksum
        /// or format check happens in this class.
        /// </summary>
        [Display(Name = "Chave Nota Fiscal", Order = 51)]
        public string ChaveNota { get; set; }

        [Display(Name = "Taxa Juros Mensal", Order = 52)]
        public string TaxaJurosMensal { get; set; }

        [Display(Name = "Juros de Mora", Order = 53)]
        public string JurosdeMora { get; set; }

        [Display(Name = "Multa", Order = 54)]
        public string Multa { get; set; }

        [Display(Name = "Branco", Order = 55)]
        public string Branco5 { get; set; }

        [Display(Name = "Número Sequencial Registro", Order = 56)]
        public string NumeroSequencialRegistro { get; set; }

        /// <summary>
        /// Eligibility status and its reasons are separate strings. The class imposes no format on
        /// either and does not require reasons when a status is present.
        /// </summary>
        [Display(Name = "Status Elegibilidade", Order = 57)]
        public string StatusElegibilidade { get; set; }

        [Display(Name = "Motivos Elegibilidade", Order = 58)]
        public string MotivosElegibilidade { get; set; }

        /// <summary>
        /// The certifier's return is kept only as a string under the name NomePkcs7. Nothing in
        /// this class reads, parses or validates it.
        /// </summary>
        [Display(Name = "Retorno Certificadora (NomePkcs7)", Order = 58)]
        public string NomePkcs7 { get; set; }


        /// <summary>
        /// The registrar's return is likewise a single string whose content is whatever was stored.
        /// </summary>
        [Display(Name = "Retorno Registradora", Order = 59)]
        public string RetornoRegistradora { get; set; }

        /// <summary>
        /// The four exclusion fields come last in Order. As strings, they are all null for a row
        /// that has not been excluded.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 60)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 61)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 62)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 63)]
        public string StatusExclusao { get; set; }       
    }
}
