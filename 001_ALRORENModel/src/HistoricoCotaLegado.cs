using System;

namespace ALROREN.Model
{
    /// <summary>Closing quota, quantity and net worth of a portfolio on a date, from the legacy system.</summary>
    public class HistoricoCotaLegado : BaseModel
    {
        public int IdCarteiraREC { get; set; }
        public DateTime DataPos { get; set; }
        public decimal CotaFechamento { get; set; }
        public decimal QuantidadeFechamento { get; set; }
        public decimal PLFechamento { get; set; }
    }

    /// <summary>Complementary figures of a calculated title: expected losses, interest and late fees.</summary>
    public class DadosRecComp : BaseModel
    {
        public int IdCarteira { get; set; }
        public DateTime DataPos { get; set; }
        public string NumeroDocumento { get; set; }
        public decimal PerdasEsperadas { get; set; }
        public decimal Juros { get; set; }
        public decimal Mora { get; set; }
    }
}
