/*
 * Holds a list of T items alongside BaseConsulta's table helpers.
 */
using System.Collections.Generic;

namespace ALROREN.Model.BaseConsultas
{
    public class ConsultaHeader<T> : BaseConsulta where T : class
    {
        public List<T> Operacoes { get; set; }
    }
}
