/*
 * Return figures for one index on one date, with the same period fields as RentabilidadeFundo but
 * identified by IdIndice and NomeIndice and dated by DataIndice;
 * DadosResultadoNominalRealIndiceDTO holds a collection of these.
 */
using System;

namespace ALROREN.Model.IntegracaoPAS
{
    public class RentabilidadeIndice
    {
        public Int32 IdIndice { get; set; }
        public string NomeIndice { get; set; }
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
        public DateTime DataIndice { get; set; }
    }
}
