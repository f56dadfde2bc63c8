/*
 * Holds a document's Guid, name, inclusion date and document name, like CedenteDocumentoVM.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class SacadoDocumentoVM
    {
        public Guid Guid { get; set; }
        public string Nome{ get; set; }
        public string DataInclusao { get; set; }
        /// <summary>
        /// No Display attribute, unlike CedenteDocumentoVM.NomeDocumento.
        /// </summary>
        public string NomeDocumento { get; set; }
    }
}
