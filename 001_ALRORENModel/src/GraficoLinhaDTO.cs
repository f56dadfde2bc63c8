/*
 * Pairs a position date with a value; DataPosicaoString renders the date day first, as dd/MM/yyyy.
 */
using System;

namespace ALROREN.Model
{
    public class GraficoLinhaDTO
    {
        public DateTime DataPosicao { get; set; }
        public string DataPosicaoString { get => DataPosicao.ToString("dd/MM/yyyy"); }
        public decimal Valor { get; set; }

        public GraficoLinhaDTO()
        { }
    }
}
