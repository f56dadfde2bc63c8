/*
 * Carries one detail record of this import as a plain mutable object made only of auto-properties
 * with no logic. Parsing, validation and the link to a header are all left to the code that fills
 * and reads it. Codes, account data and the Zeros/Branco members are strings, money is decimal and
 * dates are DateTime. DataExclusao is the only nullable date, and the last four members hold an
 * exclusion record beside the imported values.
 */
using System;

namespace ALROREN.Model.Importacao
{
    public class ArquivoBaixaBancoBrasil : BaseModel
    {
        /// <summary>
        /// Guid is a value type, so this member holds a value even when never assigned; nothing in
        /// this class generates one.
        /// </summary>
        public System.Guid Guid { get; set; }
        /// <summary>
        /// Plain int reference to a header row that defaults to 0 when unset, so this class alone
        /// cannot tell a missing link from an id of 0.
        /// </summary>
        public int IdHeaderRemessa { get; set; }
        public int IdRegistro { get; set; }
        /// <summary>
        /// The Zeros and Branco members are strings, so the text assigned to them is kept as is,
        /// including leading zeros or spaces.
        /// </summary>
        public string Zeros { get; set; }
        public string Zeros2 { get; set; }
        public string PrefixoAgencia { get; set; }
        public string DigitoVerificadorAgencia { get; set; }
        public string NumeroContaCorrenteCedente { get; set; }
        public string DigitoVerificadorContaCorrente { get; set; }
        public string NumeroConvenioCobrancaCedente { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string NossoNumero { get; set; }
        public string TipoCobranca { get; set; }
        public string TipoCobrancaEspecifico { get; set; }
        public string DiasCalculo { get; set; }
        public string NaturezaRecebimento { get; set; }
        public string PrefixoBoleto { get; set; }
        public string VariacaoCarteira { get; set; }
        public string ContaCaucao { get; set; }
        public string TaxaDesconto { get; set; }
        public string TaxaIOF { get; set; }
        public string Branco { get; set; }
        public string Carteira { get; set; }
        public string Comando { get; set; }
        /// <summary>
        /// DataLiquidacao, DataVencimento and DataCredito are non-nullable, so an unassigned one
        /// reads as DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime DataLiquidacao { get; set; }
        public string NumeroBoletoCedente { get; set; }
        public string Branco2 { get; set; }
        public System.DateTime DataVencimento { get; set; }
        /// <summary>
        /// The amounts from here to ValorAjuste are decimal and default to 0, so an amount never
        /// set looks the same as a real zero.
        /// </summary>
        public decimal ValorBoleto { get; set; }
        public string CodigoBancoRecebedora { get; set; }
        public string PrefixoAgenciaRecebedora { get; set; }
        public string DigitoPrefixoRecebedora { get; set; }
        public string EspecieBoleto { get; set; }
        public System.DateTime DataCredito { get; set; }
        public decimal ValorTarifa { get; set; }
        public decimal OutrasDepesas { get; set; }
        public decimal JurosDesconto { get; set; }
        public decimal IofDesconto { get; set; }
        public decimal ValorAbatimento { get; set; }
        public decimal DescontoConcedido { get; set; }
        public decimal ValorRecebido { get; set; }
        public decimal JurosMora { get; set; }
        public decimal OutrosRecebimentos { get; set; }
        public decimal AbatimentoNaoAproveitado { get; set; }
        public decimal ValorLancamento { get; set; }
        public string IndicativoDebitoCredito { get; set; }
        public string IndicadorValor { get; set; }
        public decimal ValorAjuste { get; set; }
        public string Branco3 { get; set; }
        public string Branco4 { get; set; }
        public string Zeros3 { get; set; }
        public string Zeros4 { get; set; }
        public string Zeros5 { get; set; }
        public string Zeros6 { get; set; }
        public string Zeros7 { get; set; }
        public string Zeros8 { get; set; }
        public string IndicativoAutorizacaoLiquidacao { get; set; }
        public string Branco5 { get; set; }
        public string CanalPagamentoBoleto { get; set; }
        public string SequencialRegistro { get; set; }
        /// <summary>
        /// Null until an exclusion date is set; the user, justification and status strings after it
        /// are independent properties with no tie to it in this class.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public String UsuarioExclusao { get; set; }
        public String JustificativaExclusao { get; set; }
        public String StatusExclusao { get; set; }
    }
}
