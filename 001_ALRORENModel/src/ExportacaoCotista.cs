/*
 * Holds one export result: a message, status text and the time it happened.
 */
using System;

namespace ALROREN.Model
{
    public class ExportacaoCotista
    {
        public string Mensagem { get; set; }
        public string Status { get; set; }
        public DateTime DataHora { get; set; }
    }
}
