/*
 * Maps a TipoTitulo to a Codigo, with no carteira id.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class DeParaTipoTituloVM
    {
        public Guid Guid { get; set; }
        public string TipoTitulo { get; set; }
        public string Codigo { get; set; }
    }
}
