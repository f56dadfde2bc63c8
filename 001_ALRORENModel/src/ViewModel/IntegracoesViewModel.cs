/*
 * Carries the integrations screen's optional portfolio and date filter in, and sends the portfolio
 * list and integration log entries back out to the view.
 */
using AtlasRec.Model;
using System;
using System.Collections.Generic;

namespace ALROREN.Model
{
    /// <summary>Filter and result of the integrations screen.</summary>
    public class IntegracoesViewModel
    {
        public int? IdCarteira { get; set; }
        public DateTime? DataDe { get; set; }
        public DateTime? DataAte { get; set; }
        public List<CarteiraModel> Carteiras { get; set; }
        public List<LogIntegracao> Resultados { get; set; }
    }
}
