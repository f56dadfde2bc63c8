/*
 * Holds one integration log record: its date, type text, error message, stack trace and standard
 * message.
 */
using System;

namespace ALROREN.Model
{
    public class DadosLogIntegracao
    {
        public DateTime Data { get; set; }

        public string Tipo { get; set; }

        public string MensagemErro { get; set; }

        public string StackTrace { get; set; }

        public string MensagemPadrao { get; set; }
    }
}
