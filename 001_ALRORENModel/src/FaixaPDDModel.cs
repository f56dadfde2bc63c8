/*
 * Describes one PDD range stored in the FaixaPDD table: a span of days from De to Ate with a
 * Percentual, optionally tied to a carteira, plus type, region and write-off settings. Two
 * read-only properties turn the WriteOff and EfeitoVagaoFaixa codes into display text.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace ALROREN.Model
{
    [Table("FaixaPDD")]
    public class FaixaPDDModel : BaseModel
    {
        public int? IdCarteira { get; set; }
        public Guid Guid { get; set; }
        [Display(Name="De (em dias)"), Required]
        public int De { get; set; }
        [Display(Name = "Até (em dias)")]
        public int Ate { get; set; }
        [Required]
        public decimal Percentual { get; set; }
        public bool Ativo { get; set; }
        public string Risco { get; set; }
        public string Rating { get; set; }
        public string RatingSacado { get; set; }
        public bool IsGlobal { get; set; }

        /// <summary>
        /// These NotMapped, JsonIgnore properties are neither stored nor serialized; they only
        /// carry extra data on an in-memory instance.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string NomeCarteira { get; set; }

        [NotMapped]
        [JsonIgnore]
        public int CodigoCarteiraPas { get; set; }

        [NotMapped]
        [JsonIgnore]
        public CarteiraModel Carteira { get; set; }

        [NotMapped]
        [JsonIgnore]
        public List<FaixaPDDModel> FaixaPDD { get; set; }

        [NotMapped]
        [JsonIgnore]
        public Guid GuidCarteira { get; set; }

        [NotMapped]
        [JsonIgnore]
        public List<CarteiraModel> Carteiras { get; set; }

        public int TipoCalculoPdd { get; set; }

        public string TipoTitulo { get; set; }

        public string ModalidadeBc { get; set; }
        public int EfeitoVagaoFaixa { get; set; }

        [NotMapped]
        public string TipoTituloDesc { get; set; }

        public int? Regiao { get; set; }

        /// <summary>
        /// WriteOff is stored but skipped by Newtonsoft, so an instance rebuilt from JSON has
        /// WriteOff 0, and WriteOffDescricao then reads Sem Write-off.
        /// </summary>
        [JsonIgnore]
        public int WriteOff { get; set; }

        /// <summary>
        /// Codes 1 to 3 map to their own text; any other value, including the default 0, gives Sem
        /// Write-off.
        /// </summary>
        [NotMapped]
        public string WriteOffDescricao
        {
            get
            {
                switch (WriteOff)
                {
                    case 1: return "Write-off sem efeito vagão";
                    case 2: return "Write-off com efeito vagão por CPF/CNPJ";
                    case 3: return "Write-off com efeito vagão por contrato";
                    default: return "Sem Write-off";
                }
            }
        }

        /// <summary>
        /// Only code 2 gives Sem efeito vagão; 1, the default 0 and any other value all read Com
        /// efeito vagão.
        /// </summary>
        [NotMapped]
        public string EfeitoVagaoFaixaDescricao
        {
            get
            {
                switch (EfeitoVagaoFaixa)
                {
                    case 1: return "Com efeito vagão";
                    case 2: return "Sem efeito vagão";
                    default: return "Com efeito vagão";

                }
            }
        }
    }
}
