/*
 * Maps a row of the ModOperacao table: a CodConcac code with a Dominio and a Sub value, each
 * paired with its description text.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("ModOperacao")]
    public class ModOperacao : BaseModel
    {
        public int CodConcac { get; set; }
        public int Dominio { get; set; }
        public string DescDominio { get; set; }
        public int Sub { get; set; }
        public string DescSub { get; set; }

        public ModOperacao()
        { }
    }
}
