/*
 * Plain data holder tied to a record by CedenteId; DataInclusao is a string, so its date format is
 * set by the producer.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class DocumentoCedenteVM
    {
        public Guid Guid { get; set; }
        public Guid CedenteId { get; set; }
        public string Descricao { get; set; }
        public string NomeDocumento { get; set; }
        public string DataInclusao { get; set; }
    }
}
