/*
 * Entity keyed by IdExecucaoRobo whose user id, timestamp, Executar flag and Emails text are
 * stored. The nullable interval, the nullable time and the AgendamentoRobo list are NotMapped and
 * are carried only in memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    public class ExecucaoRobo
    {
        [Key]
        public int IdExecucaoRobo { get; set; }
        public int IdUsuario { get; set; }
        public DateTime DataHora { get; set; }
        public bool Executar { get; set; }
        [NotMapped]
        [Display(Name= "Periodicidade (dias)")]
        public int? PeriodicidadeMinutos { get; set; }
        public string Emails { get; set; }
        [NotMapped]
        public DateTime? Hora { get; set; }
        /// <summary>
        /// Because it is NotMapped, this list is not loaded from the database and stays null unless
        /// code assigns it.
        /// </summary>
        [NotMapped]
        public List<AgendamentoRobo> AgendamentoRobo { get; set; }
    }
}
