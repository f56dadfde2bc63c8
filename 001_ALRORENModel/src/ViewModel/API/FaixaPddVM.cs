/*
 * Holds a carteira entry with a Guid and names.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class FaixaPddVM
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// Nullable, unlike the int CodigoCarteiraPas.
        /// </summary>
        public int? IdCarteira { get; set; }
        public int CodigoCarteiraPas { get; set; }
        public string NomeCarteira { get; set; }
    }
}
