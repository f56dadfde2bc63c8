/*
 * One login event: which user, when, and for which client, application and product, with an
 * integer Id.
 */
using System;

namespace ALROREN.Model
{
    public class LoginLog
    {
        public int Id { get; set; }
        public string LoginUsuario { get; set; }
        public DateTime DataInsercao { get; set; }
        public string Cliente { get; set; }
        public string NomeAplicacao { get; set; }
        public string Produto { get; set; }
    }
}
