/*
 * Plain holder for one index quote: description, date, index id, value and a type code.
 */
using System;

namespace ALROREN.Model
{
    public class CotacaoIndice
    {
        public string Descricao { get; set; }
        public DateTime Data { get; set; }
        public int IdIndice { get; set; }
        public decimal Valor { get; set; }
        public int Tipo { get; set; }
    }
}
