/*
 * Carries search input (a date range, a search type and cpfcnpj) together with two log lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model
{
    public class FiltroPesquisa
    {
        [Display(Name = "De: ")]
        public DateTime DataDe { get; set; }

        [Display(Name = "Até: ")]
        public DateTime DataAte { get; set; }

        public List<DadosLogIntegracao> DadosLogIntegracao { get; set; }

        public List<DadosLogStatus> DadosLogStatus { get; set; }

        public string TipoPesquisa { get; set; }

        public string cpfcnpj { get; set; }
    }
}
