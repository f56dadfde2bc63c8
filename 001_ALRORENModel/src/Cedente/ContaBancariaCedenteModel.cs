/*
 * Describes one bank account of a cedente as an entity mapped to the ContaBancariaCedente table,
 * with validation rules on its required fields. ObterNomesColunas builds a list of column headings
 * at runtime from the Display attributes. Each heading comes from the attribute's Name, so the
 * list follows changes to those attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace ALROREN.Model.Cedente
{
    [Table("ContaBancariaCedente")]
    public class ContaBancariaCedenteModel : BaseModel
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

        /// <summary>
        /// Yes/No text for ContaPrincipal. It is computed, has no column and is left out of JSON.
        /// It has no Display attribute, so it does not appear in ObterNomesColunas.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string ContaPrincipalString
        {
            get => ContaPrincipal ? "Sim" : "Não";
        }

        [Display(Name = "Observação", Order = 6)]
        public string Observacao { get; set; }
        public Guid CedenteId { get; set; }


        /// <summary>
        /// Reflects over public properties, inherited ones included, and keeps those that carry a
        /// DisplayAttribute. It sorts them by Order and returns their Name values, so changing an
        /// Order or Name changes the heading list.
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            List<string> lista = new List<string>();

            var properties = typeof(ContaBancariaCedenteModel).GetProperties()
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
    }
}
