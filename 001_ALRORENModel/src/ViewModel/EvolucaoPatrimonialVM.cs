/*
 * Holds one dated row of decimal totals for a carteira, identified by IdCarteira and named by
 * NomeCarteira; nothing here computes the totals or checks them against each other.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class EvolucaoPatrimonialVM
    {
        public DateTime Data { get; set; }
        public int IdCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public decimal TotalDireitosCreditorios { get; set; }        
        public decimal TotalDireitosAVencer { get; set; }
        public decimal TotalVencidosNaoPagos { get; set; }        
        public decimal ProvisaoParaPerdas { get; set; }
        public decimal PLTotal { get; set; }        
    }
}
