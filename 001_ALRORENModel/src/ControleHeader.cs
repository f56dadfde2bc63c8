/*
 * Entity linking a portfolio to a header id and the layout name used for it, keyed by Guid.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("ControleHeader")]
    public class ControleHeader : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public int IdHeader { get; set; }
        public string Layout { get; set; }
    }
}
