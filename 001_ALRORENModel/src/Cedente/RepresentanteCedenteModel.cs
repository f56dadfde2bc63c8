/*
 * Describes a person linked to a cedente as an entity mapped to the RepresentanteCedente table. It
 * holds an integer role code, nullable signing flags, an expiry date and an attached document.
 * Computed, unmapped properties turn these into text: role names, Yes/No labels and an expiry
 * marker. AssinaDocumentos combines the three signing flags into one result. ObterNomesColunas
 * derives column headings from Display attributes. DeParaTipo and DeParaDescricaoTipo convert
 * between role codes and role names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using System.Web;

namespace ALROREN.Model.Cedente
{
    [Table("RepresentanteCedente")]
    public class RepresentanteCedenteModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome", Order = 1)]
        public string Nome { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CPF", Order = 2)]
        public string Cpf { get; set; }

        [Display(Name = "E-mail", Order = 3)]
        public string Email { get; set; }

        [Display(Name = "Telefone", Order = 4)]
        public string Telefone { get; set; }

        /// <summary>
        /// Has no Display attribute, so it adds no heading. The "Tipo" heading comes from
        /// TipoString.
        /// </summary>
        public int Tipo { get; set; }

        /// <summary>
        /// Computed from Tipo through DeParaTipo. It supplies the "Tipo" heading at Order 5, and it
        /// is not stored or serialized.
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Tipo", Order = 5)]
        public string TipoString
        {
            get => DeParaTipo(Tipo);
        }

        [Display(Name = "Participação", Order = 6)]
        public decimal? Participacao { get; set; }

        [Display(Name = "Complemento", Order = 7)]
        public string Complemento { get; set; }

        [Display(Name = "Nome Documento", Order = 8)]
        public string NomeDocumento { get; set; }

        [Display(Name = "Assina Sozinho", Order = 9)]
        public bool? AssinaSozinho { get; set; }


        /// <summary>
        /// Maps null to "Não", the same text as false. The other three flag descriptions follow the
        /// same rule.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string AssinaSozinhoDescricao
        {
            get => !AssinaSozinho.HasValue ? "Não" : AssinaSozinho.Value ? "Sim" : "Não";
        }

        [Display(Name = "Assina Termo de Cessão", Order = 10)]
        public bool? AssinaTermoCessao { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string AssinaTermoCessaoDescricao
        {
            get => !AssinaTermoCessao.HasValue ? "Não" : AssinaTermoCessao.Value ? "Sim" : "Não";
        }

        [Display(Name = "Assina Por Endosso", Order = 11)]
        public bool? AssinaPorEndosso { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string AssinaPorEndossoDescricao
        {
            get => !AssinaPorEndosso.HasValue ? "Não" : AssinaPorEndosso.Value ? "Sim" : "Não";
        }

        [Display(Name = "Emite Duplicata", Order = 12)]
   
        public bool? EmiteDuplicata { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string EmiteDuplicataDescricao
        {
            get => !EmiteDuplicata.HasValue ? "Não" : EmiteDuplicata.Value ? "Sim" : "Não";
        }


        [JsonIgnore]
        public byte[] Documento { get; set; }

        public Guid CedenteId { get; set; }

        public DateTime? DataVencimento { get; set; }


        /// <summary>
        /// Ties the "Vencimento" heading to this computed text, not to the stored DataVencimento.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Vencimento", Order = 13)]
        public string DataVencimentoString
        {
            // A null DataVencimento makes the lifted comparison false, so the result is empty. The
            // comparison uses local time including the time of day. A date of today at 00:00 read
            // at 09:00 already gives "Vencido".
            get
            {
                return DataVencimento < DateTime.Now ? "Vencido" : "";
            }
        }

        [NotMapped]
        [JsonIgnore]
        public HttpPostedFileBase DocumentoPost { get; set; }

        /// <summary>
        /// True when at least one of the three signing flags is exactly true. Null counts the same
        /// as false. It is not mapped, but it has no JsonIgnore, so it still appears in JSON.
        /// </summary>
        [NotMapped]
        public bool AssinaDocumentos
        {
            get
            {
                return AssinaSozinho == true || AssinaPorEndosso == true || AssinaTermoCessao == true;
            }
        }

        /// <summary>
        /// Uses the same reflection and ordering as the other models. The declared properties
        /// produce 14 headings in Order 0 to 13, from "Guid" through "Vencimento".
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            List<string> lista = new List<string>();

            var properties = typeof(RepresentanteCedenteModel).GetProperties()
                .Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() })
                .Where(p => p.orderAtribute != null)
                .OrderBy(p => p.orderAtribute.Order)
                .Select(p => p.p);

            foreach (var property in properties)
            {
                var atribute = (DisplayAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayAttribute));

                lista.Add(atribute.Name);
            }

            return lista;
        }

        /// <summary>
        /// Turns a role code into its name. Codes 1 to 3 are mapped, and any other code returns an
        /// empty string.
        /// </summary>
        private string DeParaTipo(int tipo)
        {
            switch (tipo)
            {
                case 1:
                    return "Sócio";
                case 2:
                    return "Representante";
                case 3:
                    return "Avalista";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Inverse of DeParaTipo, matched on exact text. Any unmatched text, including an empty
        /// string, falls back to 1. So a Tipo of 0 becomes "" through DeParaTipo and then 1 through
        /// this method.
        /// </summary>
        public int DeParaDescricaoTipo(string tipo)
        {
            switch (tipo)
            {
                case "Sócio":
                    return 1;
                case "Representante":
                    return 2;
                case "Avalista":
                    return 3;
                default:
                    return 1;
            }
        }
    }
}
