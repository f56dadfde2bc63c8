/*
 * Plain holder for an index quote on one date: daily value, daily factor, accumulated factor and a
 * calculation type code.
 */
using System;

namespace ALROREN.Model
{
    public class IndiceCotacao
    {
        public DateTime DataCotacao { get; set; }
        public int IdIndice { get; set; }
        public decimal ValorDia { get; set; }
        public decimal FatorDia { get; set; }
        public decimal FatorAcumulado { get; set; }
        public int TipoCalculo { get; set; }
    }
}
