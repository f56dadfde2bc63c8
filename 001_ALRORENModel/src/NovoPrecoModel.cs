/*
 * Stores a repriced título for a carteira in the NovoPreco table, with the repricing, issue and
 * due dates and the new present, PDD and nominal values. Each date and value has a formatted
 * string copy.
 */
using ALROREN.Model;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("NovoPreco")]
    public class NovoPrecoModel : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }

        public DateTime DataReprecificacao { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataReprecificacaoString { get => DataReprecificacao.ToString("dd/MM/yyyy"); }

        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }
        public DateTime DataEmissao { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataEmissaoString { get => DataEmissao.ToString("dd/MM/yyyy"); }

        public DateTime DataVencimento { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string DataVencimentoString { get => DataVencimento.ToString("dd/MM/yyyy"); }

        public decimal NovoValorPresente { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string NovoValorPresenteString { get => NovoValorPresente.ToString("N9"); }

        public decimal NovoValorPDD { get; set; }
        public decimal NovoValorNominal { get; set; }
        [NotMapped]
        [JsonIgnore]
        public string NovoValorPDDString { get => NovoValorPDD.ToString("N9"); }
        /// <summary>
        /// This string has neither NotMapped nor JsonIgnore, so JSON serialization includes it,
        /// unlike its neighbours.
        /// </summary>
        public string NovoValorNominalString { get => NovoValorNominal.ToString("N9"); }
        public int TipoAtualizacao { get; set; }
    }
}
