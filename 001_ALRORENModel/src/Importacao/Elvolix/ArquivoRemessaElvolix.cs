/*
 * Describes one detail line of the main segment: account and agency, contract and installment
 * number, fund due date, installment value and contract release date, plus its eligibility result
 * and exclusion details. Several fields appear twice, once plain and once as a Repeticao copy, and
 * each copy is stored on its own.
 */
using System;

namespace ALROREN.Model.Importacao.Elvolix
{
    /// <summary>
    /// Main Elvolix detail record for one installment, holding the account, contract, due date and
    /// amount.
    /// </summary>
    public class ArquivoRemessaElvolix : BaseModel
    {
        /// <summary>
        /// Until set, DataVencimentoFundo and DataLiberacaoContrato stay at DateTime.MinValue and
        /// ValorParcela at 0.
        /// </summary>
        public ArquivoRemessaElvolix()
        {

        }
        public Guid Guid { get; set; }
        /// <summary>
        /// Groups this line with its header record; IdCarteira is stored again here rather than
        /// read from the header.
        /// </summary>
        public int IdHeaderRemessa { get; set; }       
        public int IdCarteira { get; set; }
        public string Banco { get; set; }
        public string Lote { get; set; }
        public string TipoRegistro { get; set; }
        public string SequencialDetalhe { get; set; }

        public string IdentificacaoSeguimento { get; set; }
        public string Reservado { get; set; }
        public string ValorFixo { get; set; }
        public string Agencia { get; set; }
        public string DigitaAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }
        /// <summary>
        /// Repeated account, contract, installment and agency values are separate properties, so a
        /// mismatch between a value and its copy is kept as read.
        /// </summary>
        public string ContaRepeticao { get; set; }
        public string DigitoContaRepeticao { get; set; }
        public string Reservado2 { get; set; }
        public string Contrato { get; set; }
        public string NumeroParcela { get; set; }
        public string ValorFixo1 { get; set; }
        public string ValorFixo2 { get; set; }
        public string ValorFixo3 { get; set; }
        public string Reservado3 { get; set; }
        public string Reservado4 { get; set; }
        public string ContratoRepeticao { get; set; }
        public string NumeroParcelaRepeticao { get; set; }
        public DateTime DataVencimentoFundo { get; set; }
        /// <summary>
        /// Decimal keeps the installment amount exact, unlike the double fields used for invoice
        /// products.
        /// </summary>
        public decimal ValorParcela { get; set; }
        public string AgenciaRepeticao { get; set; }
        public string DigitoAgenciaRepeticao { get; set; }
        public string Reservado5 { get; set; }
        public string ValorFixo4 { get; set; }
        public string ValorFixo5 { get; set; }
        public DateTime DataLiberacaoContrato { get; set; }
        public string ValorFixo6 { get; set; }
        public string ValorFixo7 { get; set; }
        public string ValorFixo8 { get; set; }
        public string ValorFixo9 { get; set; }
        public string ValorFixo10 { get; set; }
        public string ValorFixo11 { get; set; }
        public string ValorFixo12 { get; set; }
        public string ValorFixo13 { get; set; }
        public string Reservado6 { get; set; }
        public string ValorFixo14 { get; set; }
        public string ValorFixo15 { get; set; }
        public string ValorFixo16 { get; set; }
        public string ValorFixo17 { get; set; }
        public string ValorFixo18 { get; set; }
        public string CodigoRubrica { get; set; }

        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// DataExclusao is nullable, so a line can carry eligibility data with no exclusion
        /// recorded.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }

        public string LinhaArquivo { get; set; }
    }
}
