/*
 * Compares one título's REC values with external ones. Each date or decimal is paired with a
 * read-only Descricao string that formats it again on every read, so the display text cannot drift
 * from the value. Two setter methods mark the line afterwards with an assert id or the Grafeno
 * flag.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class ConciliacaoVM
    {
        public DateTime Data { get; set; }

        /// <summary>
        /// The custom pattern always puts the day first, then the month, then a four-digit year.
        /// The "/" becomes the current culture's date separator.
        /// </summary>
        public string DataDescricao => Data.ToString("dd/MM/yyyy");

        public string TipoTitulo { get; set; }

        public string NumeroDocumento { get; set; }

        public string SeuNumero { get; set; }

        public string CnpjCedente { get; set; }

        public string Cedente { get; set; }

        public string CnpjSacado { get; set; }

        public string Sacado { get; set; }

        public decimal ValorNominal { get; set; }

        /// <summary>
        /// "N2" rounds to two decimals and uses the current culture's group and decimal separators.
        /// For example, 1234.567m gives "1,234.57" under en-US and "1.234,57" under pt-BR.
        /// </summary>
        public string ValorNominalDescricao => ValorNominal.ToString("N2");

        public DateTime DataAquisicao { get; set; }

        public string DataAquisicaoDescricao => DataAquisicao.ToString("dd/MM/yyyy");

        public DateTime DataVencimento { get; set; }

        public string DataVencimentoDescricao => DataVencimento.ToString("dd/MM/yyyy");

        public decimal ValorPresenteREC { get; set; }

        public string ValorPresenteRECDescricao => ValorPresenteREC.ToString("N2");

        public decimal ValorPresenteExterno { get; set; }

        public string ValorPresenteExternoDescricao => ValorPresenteExterno.ToString("N2");

        public decimal ValorPresenteDiferenca { get; set; }

        public string ValorPresenteDiferencaDescricao => ValorPresenteDiferenca.ToString("N2");

        public decimal ValorPDDREC { get; set; }

        public string ValorPDDRECDescricao => ValorPDDREC.ToString("N2");

        public decimal ValorPDDExterno { get; set; }

        public string ValorPDDExternoDescricao => ValorPDDExterno.ToString("N2");

        public decimal ValorPDDDiferenca { get; set; }

        public string ValorPDDDiferencaDescricao => ValorPDDDiferenca.ToString("N2");

        public decimal TaxaCessaoREC { get; set; }

        /// <summary>
        /// The three taxa use "N4" instead, with four decimals. A rate of 0.0123456 shows as
        /// "0.0123" where "." is the decimal separator.
        /// </summary>
        public string TaxaCessaoRECDescricao => TaxaCessaoREC.ToString("N4");

        public decimal TaxaCessaoExterno { get; set; }

        public string TaxaCessaoExternoDescricao => TaxaCessaoExterno.ToString("N4");

        public decimal TaxaCessaoDiferenca { get; set; }

        public string TaxaCessaoDiferencaDescricao => TaxaCessaoDiferenca.ToString("N4");

        public string StatusGlobal { get; set; }

        public string ResgistradorId { get; set; }

        public bool EnviarGrafeno { get; set; }
        
        public string AssertId { get; set; }

        /// <summary>
        /// Only assigns AssertId; nothing validates it, so a null or empty value is stored as
        /// given.
        /// </summary>
        public void PreencherAssertId(string assertId)
        {
            AssertId = assertId;
        }

        /// <summary>
        /// Sets EnviarGrafeno to true. No member of this class sets it back to false, so the mark
        /// stays once applied.
        /// </summary>
        public void PreencherGrafeno()
        {
            EnviarGrafeno = true;
        }
    }
}
