/*
 * Plain holder for a document's Guid, name, inclusion date and document name.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.ViewModel.API
{
    public class CedenteDocumentoVM
    {
        public Guid Guid { get; set; }
        public string Nome { get; set; }
        public string DataInclusao { get; set; }
        /// <summary>
        /// Supplies the display label and order through DataAnnotations metadata.
        /// </summary>
        [Display(Name = "Nome Documento", Order = 3)]
        public string NomeDocumento { get; set; }
    }
}
