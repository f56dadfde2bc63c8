/*
 * Models a processing queue. FilaProcessamentoModel holds a processing date and an integer status.
 * FilaProcessamento_CarteiraModel links one queue entry to one carteira through
 * FilaProcessamentoId and CarteiraId. The three NotMapped ids on the queue model are not columns
 * of its table.
 */
using ALROREN.Model;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("FilaProcessamento")]
    public class FilaProcessamentoModel : BaseModel
    {
        public DateTime DataProcessamento { get; set; }
        public int Status { get; set; }

        [NotMapped]
        public int idFilaCarteira { get; set; }
        [NotMapped]
        public int idCarteira { get; set; }
        [NotMapped]
        public int idFilaProcessamento { get; set; }
    }

    [Table("FilaProcessamento_Carteira")]
    public class FilaProcessamento_CarteiraModel : BaseModel
    {
        public int FilaProcessamentoId { get; set; }
        public int CarteiraId { get; set; }
    }
}
