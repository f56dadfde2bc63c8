/*
 * Entity for the RepresentanteSacado table, tied to its parent through SacadoId. Stored codes and
 * nullable flags are turned into display text by computed NotMapped, JsonIgnore properties.
 * Display attributes with an Order value define the column headers that ObterNomesColunas reads by
 * reflection. DeParaTipo and DeParaDescricaoTipo convert between the numeric Tipo and its label.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Web;

namespace ALROREN.Model.Sacado
{
    [Table("RepresentanteSacado")]
    public class RepresentanteSacadoModel : BaseModel
    {
        /// <summary>
        /// Display Order values run from 0 to 13 and set the column order in ObterNomesColunas.
        /// Properties without a Display attribute, such as Tipo, Documento and SacadoId, are left
        /// out of the columns.
        /// </summary>
        [Display(Name = "Guid",Order =0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome",Order =1)]
        public string Nome { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CPF",Order =2)]
        public string Cpf { get; set; }

        [Display(Name = "E-mail", Order = 3)]
        public string Email { get; set; }

        [Display(Name = "Telefone", Order = 4)]
        public string Telefone { get; set; }
        /// <summary>
        /// Tipo carries no Display attribute, so TipoString, its label, is the column shown in its
        /// place.
        /// </summary>
        public int Tipo { get; set; }

        /// <summary>
        /// DeParaTipo returns "" for any code other than 1 to 3, and Required rejects empty strings
        /// by default, so a record with an unknown Tipo fails validation on this property.
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Tipo", Order = 5)]
        public string TipoString { get => DeParaTipo(this.Tipo); }

        [Display(Name = "Participação", Order = 6)]
        public decimal? Participacao { get; set; }

        [Display(Name = "Complemento", Order = 7)]
        public string Complemento { get; set; }

        [Display(Name = "Nome Documento", Order = 8)]
        public string NomeDocumento { get; set; }

        [Display(Name = "Assina Sozinho", Order = 9)]
        public bool? AssinaSozinho { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string AssinaSozinhoDescricao { get => !AssinaSozinho.HasValue ? "Não" : (AssinaSozinho.Value ? "Sim" : "Não"); }

        [Display(Name = "Assina Termo de Cessão", Order = 10)]
        public bool? AssinaTermoCessao { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string AssinaTermoCessaoDescricao { get => !AssinaTermoCessao.HasValue ? "Não" : (AssinaTermoCessao.Value ? "Sim" : "Não"); }

        [Display(Name = "Assina Por Endosso", Order = 11)]
        public bool? AssinaPorEndosso { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string AssinaPorEndossoDescricao { get => !AssinaPorEndosso.HasValue ? "Não" : (AssinaPorEndosso.Value ? "Sim" : "Não"); }

        [Display(Name = "Emite Duplicata", Order = 12)]
        public bool? EmiteDuplicata { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string EmiteDuplicataDescricao { get => !EmiteDuplicata.HasValue ? "Não" : (EmiteDuplicata.Value ? "Sim" : "Não"); }

        /// <summary>
        /// The file bytes are kept out of JSON, and without a Display attribute they are not a
        /// column either.
        /// </summary>
        [JsonIgnore]
        public byte[] Documento { get; set; }
        public Guid SacadoId { get; set; }
        public DateTime? DataVencimento { get; set; }

        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Vencimento", Order = 13)]
        public string DataVencimentoString 
        { 
            // Compared with local DateTime.Now on each read, so the same record turns "Vencido"
            // once its date passes. A null or future date gives "".
            get => (DataVencimento.HasValue && DataVencimento.Value < DateTime.Now) ? "Vencido" : "";
        }

        /// <summary>
        /// Holds the uploaded file from a form post; it is neither mapped nor serialized, so its
        /// content must be copied into Documento to be stored.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public HttpPostedFileBase DocumentoPost { get; set; }

        /// <summary>
        /// Reads the type's public properties, keeps those with a DisplayAttribute, sorts them by
        /// Order and returns their Name values, e.g. "Guid", "Nome", "CPF" … "Vencimento". It works
        /// on the type, so the result does not depend on this instance. Reading
        /// DisplayAttribute.Order throws when Order was never set, so each Display attribute added
        /// here needs an Order.
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            List<string> result = new List<string>();

            var properties = typeof(RepresentanteSacadoModel).GetProperties()
             .Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() });


            var sortedProperties = properties.Where(p => p.orderAtribute != null).OrderBy(p => p.orderAtribute.Order).Select(p => p.p);

            foreach (var p in sortedProperties)
            {
                var attr = (DisplayAttribute)p.GetCustomAttribute(typeof(DisplayAttribute));
                // Name is returned as written, with no resource lookup, since no ResourceType is
                // set.
                result.Add(attr.Name);
            }

            return result;


        }

        /// <summary>
        /// Maps 1 to "Sócio", 2 to "Representante" and 3 to "Avalista"; any other code, including
        /// 0, gives "".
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
        /// Reverse of DeParaTipo, but any unknown label, including "" and null, falls back to 1. So
        /// DeParaDescricaoTipo(DeParaTipo(0)) returns 1, not 0.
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
