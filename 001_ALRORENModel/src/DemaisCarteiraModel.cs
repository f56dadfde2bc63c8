/*
 * Registers another carteira in the DemaisCarteira table with its PAS code, name, CNPJ, active
 * flag, linked CarteiraId, an optional expected percentage and an optional benchmark id and
 * description.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;
using ALROREN.Model;

namespace ALROREN.Model
{
    [Table("DemaisCarteira")]
    public class DemaisCarteiraModel : BaseModel
    {
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public int CodigoPas { get; set; }
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public string Nome { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public string Cnpj { get; set; }
        public bool Ativo { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        public int CarteiraId { get; set; }

        public decimal? PercentualEsperado { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string PercentualEsperadoDescricao { get => PercentualEsperado.HasValue ? PercentualEsperado.Value.ToString("N2") : ""; }

        public int? IdBenchmarck { get; set; }

        public string DescricaoBenchmarck { get; set; }
    }
}
