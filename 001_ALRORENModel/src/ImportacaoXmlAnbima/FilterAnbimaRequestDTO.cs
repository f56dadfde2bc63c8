/*
 * Plain request object pairing a CNPJ string with a position date.
 */
using System;

namespace ALROREN.Model.ImportacaoXmlAnbima
{
    public class FilterAnbimaRequestDTO
    {
        public string Cnpj { get; set; }
        public DateTime DataPosicao { get; set; }
    }
}
