using System;

namespace ALROREN.Model
{
    /// <summary>Market agent (administrator or manager) of a portfolio, read from PAS.</summary>
    public class AgenteMercadoPAS
    {
        public string Nome { get; set; }
        public string Cnpj { get; set; }
    }

    /// <summary>Current position of one asset of a portfolio on a date, read from PAS.</summary>
    public class PosicaoAtualizadaAtivosPAS
    {
        public int IdCarteira { get; set; }
        public int IdTitulo { get; set; }
        public DateTime DataPos { get; set; }
        public decimal Quantidade { get; set; }
        public decimal Valor { get; set; }
    }
}
