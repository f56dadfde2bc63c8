/*
 * Plain data holder linked through CedenteId, with no behaviour. Participacao and DataVencimento
 * are strings, so number and date formats come from whoever fills them.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class RepresentanteCedenteVM
    {
        public Guid Guid { get; set; }
        public Guid CedenteId { get; set; }
        public string Nome { get; set; }
        public string Cpf { get; set; }
        public string Email { get; set; }
        public string Telefone { get; set; }
        public string Participacao { get; set; }
        public string Complemento { get; set; }
        /// <summary>
        /// These four properties are strings, so the values they take are set by producers and
        /// readers, not checked here.
        /// </summary>
        public string AssinaSozinho { get; set; }
        public string AssinaTermoCessao { get; set; }
        public string AssinaPorEndosso { get; set; }
        public string EmiteDuplicata { get; set; }
        public string Tipo { get; set; }
        public string DataVencimento { get; set; }
        public string NomeDocumento { get; set; }
    }
}
