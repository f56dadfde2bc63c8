using ALROREN.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public partial class ProcessamentoCvmNegocio : IDisposable
    {
        /// <summary>
        /// Returns the report lines for one portfolio and reference date; an empty list when none
        /// are stored.
        /// </summary>
        public List<InformeCVM> ConsultaDados(int idCarteira, DateTime dataBase)
        {
            // Date matched by exact equality, so a time component on dataBase must equal the
            // stored one.
            return _repositorio.Get(x => x.IdCarteira == idCarteira
                       && x.DataBaseInforme == dataBase).ToList();
        }
    }
}
