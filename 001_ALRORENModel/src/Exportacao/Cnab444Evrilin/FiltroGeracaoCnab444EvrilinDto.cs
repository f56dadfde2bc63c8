/*
 * Groups the header id, special characteristic id, operation codes and assignment term number that
 * a caller passes in as filters for CNAB 444 generation.
 */
namespace ALROREN.Model.Exportacao.Cnab444Evrilin
{
    public class FiltroGeracaoCnab444EvrilinDto
    {
        public int IdHeader { get; set; }
        public int IdCaracteristicaEspecial { get; set; }
        public string IdModalidadeOperacao { get; set; }
        public string IdNaturezaOperacao { get; set; }
        public string IdOrigemRecurso { get; set; }
        public string IdClasseRiscoOperacao { get; set; }
        public string NumeroTermoCessao { get; set; }
    }

}
