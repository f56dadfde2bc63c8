/*
 * Groups the filter inputs for a cession report: IdHeader, Layout, IdCarteira, Cedente text,
 * DataOperacao and ApenasGravar, which is typed as an int.
 */
using System;

namespace ALROREN.Model.RelatorioCessao
{
    public class FiltroRelatorioCessaoVM
    {
        public int IdHeader { get; set; }
        public string Layout { get; set; }
        public int IdCarteira { get; set; }
        public string Cedente { get; set; }
        public DateTime DataOperacao { get; set; }
        public int ApenasGravar { get; set; }
    }
}
