/*
 * Holds one status entry: an integration id, a date, a boolean Status and a failure reason.
 */
using System;

namespace ALROREN.Model
{
    public class DadosLogStatus
    {
        public int IdStatusIntegracao { get; set; }

        public DateTime Data { get; set; }

        public bool Status { get; set; }

        public string MotivoFalha { get; set; }
    }
}
