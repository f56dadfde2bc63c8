/*
 * Entity model for a bank account that belongs to a Sacado, mapped to the ContaBancariaSacado
 * table and validated through data annotations. Its Display attributes also drive
 * ObterNomesColunas, which builds an ordered list of column captions by reflection, so adding,
 * removing or renumbering a Display attribute changes that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace ALROREN.Model.Sacado
{
    [Table("ContaBancariaSacado")]
    public class ContaBancariaSacadoModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Banco", Order = 1)]
        public string Banco { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Agência", Order = 3)]
        public string Agencia { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Número Conta", Order = 4)]
        public string NumeroConta { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Conta Principal", Order = 5)]
        public bool ContaPrincipal { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string ContaPrincipalString => this.ContaPrincipal ? "Sim" : "Não";

        [Display(Name = "Observação", Order = 6)]
        public string Observacao { get; set; }
        /// <summary>
        /// With no Display attribute, SacadoId is left out of ObterNomesColunas.
        /// </summary>
        public Guid SacadoId { get; set; }

        public List<string> ObterNomesColunas()
        {
            var nomeColunas = new List<string>();
            // Keeps only properties that carry DisplayAttribute and sorts them by Order. Here that
            // yields Guid, Banco, Agência, Número Conta, Conta Principal, Observação, and the
            // unused Order 2 has no effect.
            var properties = from p in typeof(ContaBancariaSacadoModel).GetProperties()
                             let orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault()
                             where orderAtribute != null
                             orderby orderAtribute.Order
                             select p;
            foreach (var p in properties)
            {
                // The attribute cannot be null here because the query already dropped properties
                // without it.
                var atribute = (DisplayAttribute)Attribute.GetCustomAttribute(p, typeof(DisplayAttribute));
                nomeColunas.Add(atribute.Name);
            }
            return nomeColunas;
        }
    }
}
