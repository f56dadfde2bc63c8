using System;

namespace ALROREN.Model.ViewModels
{
    /// <summary>
    /// Period filter of the system log screen. The form posts the dates as yyyy-MM-dd text; the
    /// controller fills DataInicial and DataFinal from them.
    /// </summary>
    public class LogSistemaFiltroViewModel
    {
        public string DataInicialString { get; set; }
        public string DataFinalString { get; set; }
        public DateTime? DataInicial { get; set; }
        public DateTime? DataFinal { get; set; }
    }
}
