/*
 * Carries one credit-right row of a cession report. The two Formatada properties store nothing and
 * are recomputed on every read from their DateTime in day/month/year order.
 */
using System;

namespace ALROREN.Model.RelatorioCessao
{
    public class DadosDireitosCreditoriosRelatorioCessaoVM
    {
        public string TipoDireitos { get; set; }
        public string Tipo { get; set; }
        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }
        public string NotaFiscal { get; set; }
        public DateTime DataEmissao { get; set; }
        /// <summary>
        /// An unset date formats as 01/01/0001, and '/' in a .NET format string prints the current
        /// culture's date separator.
        /// </summary>
        public string DataEmissaoFormatada { get => DataEmissao.ToString("dd/MM/yyyy"); }
        public DateTime DataVencimento { get; set; }
        public string DataVencimentoFormatada { get => DataVencimento.ToString("dd/MM/yyyy"); }
        public decimal ValorAquisicao { get; set; }
        public decimal ValorFace { get; set; }
        public string CpfSacado { get; set; }
        public string NomeSacado { get; set; }
        public string NrTermo { get; set; }
    }
}
