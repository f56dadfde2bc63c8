/*
 * Holds one movement row with raw dates and amounts, each paired with a read-only display string
 * computed on every read from the value beside it.
 */
using System;
using System.Security.Cryptography;

namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class MovimentacaoDocumentosBaixadosVM
    {
        public int Id { get; set; }
        public DateTime Data { get; set; }
        public string NumeroDocumento { get; set; }
        /// <summary>
        /// Day-first dd/MM/yyyy; '/' is replaced by the current culture's date separator.
        /// </summary>
        public string DataFormatada => Data.ToString("dd/MM/yyyy");
        public int IdCarteira { get; set; }
        public string TipoMovimento { get; set; }
        public string Cedente { get; set; }
        public string Sacado { get; set; }
        public decimal ValorNominal { get; set; }
        /// <summary>
        /// N2 gives two decimals with culture-dependent separators, for example 1500 as 1,500.00 in
        /// invariant culture.
        /// </summary>
        public string ValorNominalFormatada => ValorNominal.ToString("N2");
        public decimal ValorAquisicao { get; set; }
        public string ValorAquisicaoFormatada => ValorAquisicao.ToString("N2");
        public decimal ValorPagamento { get; set; }
        public string ValorPagamentoFormatada => ValorPagamento.ToString("N2");
        public DateTime DataVencimento { get; set; }
        public string DataVencimentoFormatada => DataVencimento.ToString("dd/MM/yyyy");
        public string Status { get; set; }
        public bool InclusaoManual { get; set; }
        /// <summary>
        /// Juros, Mora and ValorRenegociado have no formatted counterpart, unlike the three amounts
        /// above.
        /// </summary>
        public decimal Juros { get; set; }
        public decimal Mora { get; set; }
        public decimal ValorRenegociado { get; set; }
    }
}
