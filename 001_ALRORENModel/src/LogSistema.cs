/*
 * Entity for one system error log: screen, message, stack trace, user and insertion time.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("LogSistema")]
    public class LogSistema : BaseModel
    {
        public Guid Guid { get; set; }
        public string Tela { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string Usuario { get; set; }
        public DateTime InsertDate { get; set; }
        /// <summary>
        /// NotMapped but still serialized, unlike the date strings in the other log classes, which
        /// are also JsonIgnore.
        /// </summary>
        [NotMapped]
        public string InsertDateString => InsertDate.ToString("dd/MM/yyyy HH:mm:ss");
    }
}
