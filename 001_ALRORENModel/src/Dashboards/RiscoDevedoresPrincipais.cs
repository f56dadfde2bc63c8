/*
 * One debtor row for an IdCarteira at DataBase with exposure, share of the portfolio, a text risk
 * grade and days overdue. The three strings start null despite their non-nullable types, and
 * DataUltimoPagamento, a non-nullable DateTime, defaults to DateTime.MinValue when it is not set.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoDevedoresPrincipais: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public string NomeDevedor { get; set; } = null!;
        public string DocumentoDevedor { get; set; } = null!;
        public decimal ValorExposicao { get; set; }
        public decimal PercentualCarteira { get; set; }
        public string ClassificacaoRisco { get; set; } = null!;
        public DateTime DataUltimoPagamento { get; set; }
        public int DiasAtraso { get; set; }
        public DateTime DataCriacao { get; set; }
    }
}
