/*
 * Plain data holder linked to another record through CedenteId; ContaPrincipal is a string rather
 * than a bool, so its values are whatever the sender writes.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class ContaBancariaCedenteVM
    {
        public Guid Guid { get; set; }
        public Guid CedenteId { get; set; }
        public string Banco { get; set; }
        public string Agencia { get; set; }
        public string NumeroConta { get; set; }
        public string ContaPrincipal { get; set; }
        public string Observacao { get; set; }
    }
}
