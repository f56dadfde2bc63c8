/*
 * Maps a row of the AgendamentoProcessamento table: a daily processing time for a carteira, the
 * outcome of its last run, and whether the schedule is active. The NotMapped members are not
 * stored in the table. NomeCarteira is filled in from elsewhere, and the other three turn the
 * stored time and codes into display text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("AgendamentoProcessamento")]
    public class AgendamentoProcessamento : BaseModel
    {
        [Required]
        public int IdCarteira { get; set; }

        [Required]
        public TimeSpan HorarioProcessamento { get; set; }

        public DateTime? UltimaExecucao { get; set; }

        public int? StatusUltimaExecucao { get; set; } // 0=Nunca executado, 1=Em execução, 2=Finalizado, 3=Erro

        public string MensagemErro { get; set; }

        public int TipoDataFim { get; set; } = 0; // 0=D0 (Hoje), 1=D-1, 2=D-2

        public bool Ativo { get; set; } = true;

        /// <summary>
        /// The initializer uses local time when the object is built, not when it is saved.
        /// </summary>
        public DateTime DataCriacao { get; set; } = DateTime.Now;

        [NotMapped]
        public string NomeCarteira { get; set; }

        [NotMapped]
        public string HorarioFormatado => HorarioProcessamento.ToString(@"hh\:mm");

        [NotMapped]
        public string TipoDataFimDescricao
        {
            get
            {
                // Any code outside 0–2 falls back to the same label as 0.
                switch (TipoDataFim)
                {
                    case 0: return "D0 (Hoje)";
                    case 1: return "D-1";
                    case 2: return "D-2";
                    default: return "D0 (Hoje)";
                }
            }
        }

        [NotMapped]
        public string StatusUltimaExecucaoDescricao
        {
            get
            {
                // Null, 0 and any unknown code all show "Nunca executado".
                switch (StatusUltimaExecucao)
                {
                    case 1: return "Em execução";
                    case 2: return "Finalizado com sucesso";
                    case 3: return "Erro";
                    default: return "Nunca executado";
                }
            }
        }
    }
}
