/*
 * Entity model for a document attached to a Sacado, mapped to the DocumentoSacado table, holding
 * the file bytes plus display and upload helpers. ObterNomesColunas turns the Display attributes
 * into an ordered caption list, which here is Guid, Nome, Data Inclusão, Nome Documento.
 */
using Atlas.Rec.Utils.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Web;
using Newtonsoft.Json;

namespace ALROREN.Model.Sacado
{
    [Table("DocumentoSacado")]
    public class DocumentoSacadoModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome", Order = 1)]
        public string Nome { get; set; }

        [Display(Name = "Data Inclusão", Order = 2)]
        public DateTime DataInclusao { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string DataInclusaoString => DateTimeUtils.ConvertBrazilDate(this.DataInclusao);

        [Display(Name = "Nome Documento", Order = 3)]
        public string NomeDocumento { get; set; }
        /// <summary>
        /// With no NotMapped attribute the file content is a stored column, but JsonIgnore keeps it
        /// out of JSON output.
        /// </summary>
        [JsonIgnore]
        public byte[] Documento { get; set; }


        public Guid SacadoId { get; set; }

        /// <summary>
        /// Holds a file uploaded in a web form post. It is neither stored nor serialized.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public HttpPostedFileBase DocumentoPost { get; set; }

        public List<string> ObterNomesColunas()
        {
            var nomeColunas = new List<string>();
            // Documento, SacadoId and the computed properties have no Display attribute, so they
            // are filtered out here.
            var properties = from p in typeof(DocumentoSacadoModel).GetProperties()
                             let orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault()
                             where orderAtribute != null
                             orderby orderAtribute.Order
                             select p;
            foreach (var p in properties)
            {
                var atribute = (DisplayAttribute)Attribute.GetCustomAttribute(p, typeof(DisplayAttribute));
                nomeColunas.Add(atribute.Name);
            }
            return nomeColunas;
        }
    }
}
