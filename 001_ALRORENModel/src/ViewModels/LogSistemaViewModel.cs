/*
 * Wraps a list of LogSistema items and a filter. The constructor sets Logs to an empty list, while
 * Filtro stays null.
 */
using System.Collections.Generic;
using System.Web;

namespace ALROREN.Model.ViewModels
{
    public class LogSistemaViewModel
    {
        public LogSistemaViewModel()
        {
            Logs = new List<LogSistema>();
        }

        public List<LogSistema> Logs { get; set; }


        public LogSistemaFiltroViewModel Filtro { get; set; }

    }
}
