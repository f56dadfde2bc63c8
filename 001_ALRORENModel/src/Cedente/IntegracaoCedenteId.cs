/*
 * Persisted record that the Table attribute maps, through nameof, to a table named exactly
 * IntegracaoCedenteId, so renaming the class renames the table. Status and Usuario start null
 * despite their non-nullable types until they are assigned.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Cedente
{
    [Table(nameof(IntegracaoCedenteId))]
    public class IntegracaoCedenteId: BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCedente { get; set; }
        public string? Payload { get; set; }
        public string Status { get; set; } = null!;
        public string? Descricao { get; set; }
        public string Usuario { get; set; } = null!;
        public DateTime DataInclusao { get; set; }
    }
}
