using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Um dia não útil (feriado ou fim de semana) do calendário de DatasNegocio.
    /// </summary>
    public class DiaNaoUtilModel
    {
        public DateTime Data { get; set; }
    }
}
