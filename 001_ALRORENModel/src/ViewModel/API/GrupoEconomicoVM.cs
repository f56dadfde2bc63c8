/*
 * Holds a code and name under a Guid.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class GrupoEconomicoVM
    {
        public Guid Guid { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}
