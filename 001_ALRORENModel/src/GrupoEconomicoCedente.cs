/*
 * An entity stored in the GrupoEconomicoCedente table, where validation fails if Codigo or Nome is
 * null or blank and the message's {0} is filled with the field name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace ALROREN.Model
{
    [Table("GrupoEconomicoCedente")]
    public class GrupoEconomicoCedente : BaseModel
    {
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public string Codigo { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public string Nome { get; set; }

    }
}
