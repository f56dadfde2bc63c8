/*
 * Holds one queried record as 63 string properties, with no methods, added to whatever
 * BaseConsulta supplies. Dates, amounts, rates and codes are all kept as the text assigned;
 * nothing here parses, trims or checks them. Each property's DisplayAttribute gives a label
 * through Name and a relative position through Order, which runs from 1 to 63 without gaps.
 * Several labels repeat, so only the property name and Order tell those columns apart.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.BaseConsultas
{
    public class BaixaBancoBrasilConsulta : BaseConsulta
    {
        /// <summary>
        /// Order values begin at 1 here and rise by one per property, so inserting a property
        /// mid-list means shifting every later Order or sharing a number with a neighbour.
        /// </summary>
        [Display(Name = "Id", Order = 1)]
        public string? Id { get; set; }

        [Display(Name = "Identificação Registro", Order = 2)]
        public string? IdRegistro { get; set; }

        /// <summary>
        /// Zeros and Zeros2 both carry the label "Zeros"; only their names and Orders 3 and 4
        /// separate them, so code matching columns by display name cannot tell them apart.
        /// </summary>
        [Display(Name = "Zeros", Order = 3)]
        public string? Zeros { get; set; }

        [Display(Name = "Zeros", Order = 4)]
        public string? Zeros2 { get; set; }

        [Display(Name = "Prefixo Agência", Order = 5)]
        public string? PrefixoAgencia { get; set; }

        [Display(Name = "Dígito Verificador da Agência", Order = 6)]
        public string? DigitoVerificadorAgencia { get; set; }

        [Display(Name = "Número da Conta Corrente do Cedente", Order = 7)]
        public string? NumeroContaCorrenteCedente { get; set; }

        [Display(Name = "Dígito Verificador da Conta Corrente", Order = 8)]
        public string? DigitoVerificadorContaCorrente { get; set; }

        /// <summary>
        /// This property name is spelled with a cedilla ("Cobrança") while TipoCobranca below is
        /// not, so reflection or binding by name must use the exact spelling.
        /// </summary>
        [Display(Name = "Número Convênio Cobrança do Cedente", Order = 9)]
        public string? NumeroConvenioCobrançaCedente { get; set; }

        [Display(Name = "Número de Controle do Participante", Order = 10)]
        public string? NumeroControleParticipante { get; set; }

        [Display(Name = "Nosso Número", Order = 11)]
        public string? NossoNumero { get; set; }

        [Display(Name = "Tipo de Cobrança", Order = 12)]
        public string? TipoCobranca { get; set; }

        [Display(Name = "Tipo de Cobrança Específico", Order = 13)]
        public string? TipoCobrancaEspecifico { get; set; }

        [Display(Name = "Dias de Cálculos", Order = 14)]
        public string? DiasCalculo { get; set; }

        [Display(Name = "Natureza Recebimento", Order = 15)]
        public string? NaturezaRecebimento { get; set; }

        [Display(Name = "Prefixo do Boleto", Order = 16)]
        public string? PrefixoBoleto { get; set; }

        [Display(Name = "Variação da Carteira", Order = 17)]
        public string? VariacaoCarteira { get; set; }

        [Display(Name = "Conta de Caução", Order = 18)]
        public string? ContaCaucao { get; set; }

        [Display(Name = "Taxa de Desconto", Order = 19)]
        public string? TaxaDesconto { get; set; }

        /// <summary>
        /// TaxaIOF, DataLiquidacao, DataVencimento, DataCredito and JurosDesconto are the only
        /// properties here declared string rather than string?, so nullable analysis treats just
        /// these five as expected to hold a value.
        /// </summary>
        [Display(Name = "Taxa de IOF", Order = 20)]
        public string  TaxaIOF { get; set; }

        /// <summary>
        /// The label "Branco" is shared by Branco through Branco5, at Orders 21, 26, 48, 49 and 57.
        /// </summary>
        [Display(Name = "Branco", Order = 21)]
        public string? Branco { get; set; }

        [Display(Name = "Carteira", Order = 22)]
        public string? Carteira { get; set; }

        [Display(Name = "Comando", Order = 23)]
        public string? Comando { get; set; }

        /// <summary>
        /// Being a plain string, DataLiquidacao sorts and compares as text: "10/01" comes before
        /// "9/01" whatever the calendar says, so date logic must convert it first.
        /// </summary>
        [Display(Name = "Data de Liquidação", Order = 24)]
        public string  DataLiquidacao { get; set; }

        [Display(Name = "Número do Boleto Cedente", Order = 25)]
        public string? NumeroBoletoCedente { get; set; }

        [Display(Name = "Branco", Order = 26)]
        public string? Branco2 { get; set; }

        [Display(Name = "Data de Vencimento", Order = 27)]
        public string  DataVencimento { get; set; }

        /// <summary>
        /// ValorBoleto and the other amounts below are text, so summing or comparing them needs a
        /// conversion, and its result depends on the decimal separator the text uses.
        /// </summary>
        [Display(Name = "Valor do Boleto", Order = 28)]
        public string? ValorBoleto { get; set; }

        [Display(Name = "Código do Banco Recebedor", Order = 29)]
        public string? CodigoBancoRecebedora { get; set; }

        [Display(Name = "Prefixo da Agência Recebedora", Order = 30)]
        public string? PrefixoAgenciaRecebedora { get; set; }

        [Display(Name = "Dígito do Prefixo Recebedor", Order = 31)]
        public string? DigitoPrefixoRecebedora { get; set; }

        [Display(Name = "Espécie do Boleto", Order = 32)]
        public string? EspecieBoleto { get; set; }

        [Display(Name = "Data de Crédito", Order = 33)]
        public string  DataCredito { get; set; }

        [Display(Name = "Valor da Tarifa", Order = 34)]
        public string? ValorTarifa { get; set; }

        [Display(Name = "Outras Depesas", Order = 35)]
        public string? OutrasDepesas { get; set; }

        [Display(Name = "Juros Desconto", Order = 36)]
        public string  JurosDesconto { get; set; }

        [Display(Name = "IOF Desconto", Order = 37)]
        public string? IofDesconto { get; set; }

        [Display(Name = "Valor do Abatimento", Order = 38)]
        public string? ValorAbatimento { get; set; }

        [Display(Name = "Desconto Concedido", Order = 39)]
        public string? DescontoConcedido { get; set; }

        [Display(Name = "Valor Recebido", Order = 40)]
        public string? ValorRecebido { get; set; }

        [Display(Name = "Juros e Mora", Order = 41)]
        public string? JurosMora { get; set; }

        [Display(Name = "Outros Recebimentos", Order = 42)]
        public string? OutrosRecebimentos { get; set; }

        [Display(Name = "Abatimento Não Aproveitado", Order = 43)]
        public string? AbatimentoNaoAproveitado { get; set; }

        [Display(Name = "Valor do Lançamento", Order = 44)]
        public string? ValorLancamento { get; set; }

        [Display(Name = "Indicativo do Débito ou Crédito", Order = 45)]
        public string? IndicativoDebitoCredito { get; set; }

        [Display(Name = "Indicador do Valor", Order = 46)]
        public string? IndicadorValor { get; set; }

        [Display(Name = "Valor do Ajuste", Order = 47)]
        public string? ValorAjuste { get; set; }

        [Display(Name = "Branco", Order = 48)]
        public string? Branco3 { get; set; }

        [Display(Name = "Branco", Order = 49)]
        public string? Branco4 { get; set; }

        /// <summary>
        /// Zeros3 to Zeros8 fill Orders 50 to 55 and all share the label "Zeros" with Zeros and
        /// Zeros2.
        /// </summary>
        [Display(Name = "Zeros", Order = 50)]
        public string? Zeros3 { get; set; }

        [Display(Name = "Zeros", Order = 51)]
        public string? Zeros4 { get; set; }

        [Display(Name = "Zeros", Order = 52)]
        public string? Zeros5 { get; set; }

        [Display(Name = "Zeros", Order = 53)]
        public string? Zeros6 { get; set; }

        [Display(Name = "Zeros", Order = 54)]
        public string? Zeros7 { get; set; }

        [Display(Name = "Zeros", Order = 55)]
        public string? Zeros8 { get; set; }

        [Display(Name = "Indicativo de Autorização da Liquidação", Order = 56)]
        public string? IndicativoAutorizacaoLiquidacao { get; set; }

        [Display(Name = "Branco", Order = 57)]
        public string? Branco5 { get; set; }

        [Display(Name = "Canal de Pagamento do Boleto", Order = 58)]
        public string? CanalPagamentoBoleto { get; set; }

        /// <summary>
        /// SequencialRegistro is text as well, so ordering records by it compares characters: "10"
        /// precedes "9" unless the values are zero-padded to equal width.
        /// </summary>
        [Display(Name = "Sequencial do Registro", Order = 59)]
        public string? SequencialRegistro { get; set; }

        /// <summary>
        /// These four exclusion properties, at Orders 60 to 63, also end BaixaRecPadraoConsulta and
        /// BaixaSelverenConsulta under the same names, so code handling exclusions by property name
        /// finds them in all three.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 60)]
        public string? DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 61)]
        public string? UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 62)]
        public string? JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 63)]
        public string? StatusExclusao { get; set; }

    }

}
