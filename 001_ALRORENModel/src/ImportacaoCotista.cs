/*
 * Same shape as ExportacaoCotista: a message, status text and a timestamp for one import.
 */
using System;

namespace ALROREN.Model
{
    public class ImportacaoCotista 
    {
        public string Mensagem { get; set; }
        public string Status { get; set; }
        public DateTime DataHora { get; set; }
    }
}
