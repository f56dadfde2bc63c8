/*
 * Export search filter in which every field is nullable or a string, so any criterion can be left
 * unset, including both dates.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model
{
    public class FiltroPesquisaExportacao
    {
        [Display(Name = "De: ")]
        public Nullable<DateTime> DataDe { get; set; }

        [Display(Name = "Até: ")]
        public Nullable<DateTime> DataAte { get; set; }

        public Nullable<int> TipoExportacao { get; set; }

        /// <summary>
        /// Several cotista ids travel together in one string here, unlike the single nullable
        /// IdCotista below.
        /// </summary>
        public string IdCotistas { get; set; }

        public string CotistasSelecionados { get; set; }

        public Nullable<int> IdCarteira { get; set; }

        public Nullable<int> IdCotista { get; set; }
    }
}
