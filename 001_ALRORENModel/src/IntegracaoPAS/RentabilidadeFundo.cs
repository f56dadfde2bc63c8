/*
 * Return figures for one portfolio on one reference date: share value, net assets, and returns for
 * the day, month, year, prior month and year, rolling 3 to 36 month windows and since inception.
 * With no JsonProperty attributes here, Newtonsoft.Json matches keys by property name.
 */
using Newtonsoft.Json;
using System;

namespace ALROREN.Model.IntegracaoPAS
{
    public class RentabilidadeFundo
    {
        public Int32 IdCarteira { get; set; }
        public Int32 IdBenchMark { get; set; }
        public string BenchMark { get; set; }
        public decimal ValorCota { get; set; }
        public decimal ValorPatrimonio { get; set; }
        public decimal RentabilidadeDia { get; set; }
        public decimal RentabilidadeMes { get; set; }
        public decimal RentabilidadeMesAnterior { get; set; }
        public decimal RentabilidadeAno { get; set; }
        public decimal RentabilidadeAnoAnterior { get; set; }
        public decimal Rentabilidade3Meses { get; set; }
        public decimal Rentabilidade6Meses { get; set; }
        public decimal Rentabilidade12Meses { get; set; }
        public decimal Rentabilidade24Meses { get; set; }
        public decimal Rentabilidade36Meses { get; set; }
        public decimal RentabilidadeInicio { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue when missing from input, so an absent date is not null.
        /// </summary>
        public DateTime DataReferencia { get; set; }
    }
}
