/*
 * One line of a CVM report for a portfolio and base date, stored in table InformeCVM. Ordem, the
 * account and detail levels and TagXML place the line in the report, and the nullable amounts hold
 * current, previous and new figures.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("InformeCVM")]
    public class InformeCVM : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBaseInforme { get; set; }
        public int Ordem { get; set; }
        public string Conta { get; set; }
        public string SubConta { get; set; }
        public string Detalhe1 { get; set; }
        public string Detalhe2 { get; set; }
        public string Detalhe3 { get; set; }
        public string Detalhe4 { get; set; }
        public string Serie { get; set; }
        public string Descricao { get; set; }
        public decimal? Quantidade { get; set; }
        public decimal? Valor { get; set; }
        public decimal? ValorAnterior { get; set; }
        public decimal? Evolucao { get; set; }
        public decimal? QuantidadeNova { get; set; }
        public decimal? ValorNovo { get; set; }
        public string TagXML { get; set; }
        public DateTime? DataCreate { get; set; }
        public DateTime? DataAtualizacao { get; set; }

        /// <summary>
        /// Valor and Quantidade start at zero, so a new line adds cleanly. The other nullable
        /// amounts start null, and an object initializer can still set any of them afterwards.
        /// </summary>
        public InformeCVM()
        {
            Valor = 0M;
            Quantidade = 0M;
        }
    }
}
