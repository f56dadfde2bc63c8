/*
 * Carries a carteira id and date range whose Validar method checks that all three are set.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class FiltroCarteiraDatasVM
    {
        public int IdCarteira { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public bool Validar()
        {
            // todos os campos devem ser preenchidos
            return IdCarteira > 0 && DataInicial != new DateTime() && DataFinal != new DateTime();
        }
    }
}
