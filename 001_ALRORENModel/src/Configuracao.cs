/*
 * Entity for a Configuracao row: a key with a value and free content, scoped to one client through
 * GuidCliente.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("Configuracao")]
    public class Configuracao : BaseModel
    {
        public Guid Guid { get; set; }
        public Guid GuidCliente { get; set; }
        public string Chave { get; set; }
        public string Valor { get; set; }
        public string Conteudo { get; set; }
    }
}
