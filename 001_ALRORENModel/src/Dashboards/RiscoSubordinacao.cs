/*
 * Holds subordination figures for an IdCarteira at DataBase, together with CotasSeniores and
 * PatrimonioTotal. Unlike RiscoCredito it has no DataCriacao and no companion history class, and
 * nothing here ties the figures to PatrimonioTotal.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Dashboards
{
    public class RiscoSubordinacao: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public decimal SubordinacaoMezanino { get; set; }
        public decimal VariacaoMezanino { get; set; }
        public decimal SubordinacaoSubordinada { get; set; }
        public decimal VariacaoSubordinada { get; set; }
        public decimal CotasSeniores { get; set; }
        public decimal PatrimonioTotal { get; set; }
    }
}
