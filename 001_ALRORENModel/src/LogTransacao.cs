using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Audit trail row that Repositorio writes on every insert, update and delete: the entity as
    /// JSON before and after, its type, the operation and the user.
    /// </summary>
    public class LogTransacao : BaseModel
    {
        public Guid Guid { get; set; }
        public DateTime InsertDate { get; set; }
        public string ObjectBefore { get; set; }
        public string ObjectAfter { get; set; }
        public string ObjectType { get; set; }
        public string Operation { get; set; }
        public string Username { get; set; }
    }
}
