/*
 * Maps a TipoTitulo to a Codigo for one carteira.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class DeParaTipoTituloCvmVM
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public string TipoTitulo { get; set; }
        public string Codigo { get; set; }
    }
}
