/*
 * Entity with a key, a day interval, a stored time, and execution type and system text; the
 * Horario text and the three boolean flags are extra values that live only in memory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class AgendamentoRobo
    {
        [Key]
        public int IdAgendamentoRobo { get; set; }
        [Display(Name = "Periodicidade (dias)")]
        public int PeriodicidadeDias { get; set; }
        public DateTime Hora { get; set; }
        /// <summary>
        /// NotMapped keeps this text and the three flags below out of the database mapping, so they
        /// are never saved.
        /// </summary>
        [NotMapped]
        public string Horario { get; set; }
        [Display(Name = "Tipo de Execução")]
        public string TipoExecucao { get; set; }        
        [Display(Name ="Sistema")]
        public string Sistema { get; set; }
        [NotMapped]
        public Boolean TipoExecucao1 { get; set; }
        [NotMapped]
        public Boolean TipoExecucao2 { get; set; }
        [NotMapped]
        public Boolean TipoExecucao3 { get; set; }
    }
}
