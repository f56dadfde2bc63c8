/*
 * Carries a month and a participant document without JsonProperty attributes, so Newtonsoft writes
 * them under their PascalCase names unless configured otherwise.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.DiasMes
{
    public class ConciliacaoDiasMesRequestCercDto
    {
        public string RequestMonth { get; set; }
        public string ParticipantDocument { get; set; }
    }


}
