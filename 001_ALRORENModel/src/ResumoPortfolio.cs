/*
 * Stores a description for a portfolio on a given date in the ResumoPortfolio table; all three
 * fields are required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("ResumoPortfolio")]
    public class ResumoPortfolio : BaseModel
    {
        [Required]
        public string PortFolio { get; set; }

        [Required]
        public DateTime DataResumo { get; set; }

        [Required]
        public string Descricao { get; set; }
    }
}
