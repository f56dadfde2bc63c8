/*
 * Models the bank accounts, documents and representatives of another participant. Each has its own
 * table and is tied to the participant by the Guid in DemaisParticipantesId. Each class turns its
 * flags and dates into Portuguese display text through NotMapped properties, and lists its grid
 * captions by reading its Display attributes in Order. File bytes, uploaded files, the parent id
 * and the display-only text are marked JsonIgnore, so Json.NET leaves them out. AssinaDocumentos
 * is the only NotMapped property that is still serialized.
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

namespace ALROREN.Model.DemaisParticipantes
{

    [Table("ContaBancariaDemaisParticipantes")]
    public class ContaBancariaDemaisParticipantesModel : BaseModel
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

        /// <summary>
        /// Required never fails on a non-nullable bool, since false is still a value.
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Conta Principal", Order = 5)]
        public bool ContaPrincipal { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string ContaPrincipalString {  get { return this.ContaPrincipal ? "Sim" : "Não"; } }

        [Display(Name = "Observação", Order = 6)]
        public string Observacao { get; set; }

        /// <summary>
        /// Ignored by Json.NET both ways, so an object deserialized from JSON keeps Guid.Empty here
        /// until it is set in code.
        /// </summary>
        [JsonIgnore]
        public Guid DemaisParticipantesId { get; set; }

        /// <summary>
        /// Account captions are Guid, Banco, Agência, Número Conta, Conta Principal and Observação,
        /// from Orders 0, 1, 3, 4, 5 and 6. The gap at 2 has no effect, because only the sort uses
        /// Order.
        /// </summary>
        public List<String> ObterNomesColunas()
        {
            List<String> nomesColunas = new List<String>();

            // Only properties with a Display attribute are kept, and each must set Order, since
            // reading an unset Order throws.
            var results = typeof(ContaBancariaDemaisParticipantesModel).GetProperties().Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() }).Where(p => p.orderAtribute != null).OrderBy(p => p.orderAtribute.Order).Select(p => p.p);

            foreach (var item in results)
            {
                var attr = (DisplayAttribute)Attribute.GetCustomAttribute(item, typeof(DisplayAttribute));
                nomesColunas.Add(attr.Name);
            }

            return nomesColunas;
        }

    }

    [Table("DocumentoDemaisParticipantes")]
    public class DocumentoDemaisParticipantesModel : BaseModel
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
        public string DataInclusaoString { get { return DateTimeUtils.ConvertBrazilDate(this.DataInclusao); } }

        [Display(Name = "Nome Documento", Order = 3)]
        public string NomeDocumento { get; set; }

        /// <summary>
        /// File bytes are stored with the row but kept out of JSON, so serialized rows carry only
        /// NomeDocumento for the file.
        /// </summary>
        [JsonIgnore]
        public byte[] Documento { get; set; }

        [JsonIgnore]
        public Guid DemaisParticipantesId { get; set; }

        /// <summary>
        /// Upload bound from a posted form; NotMapped keeps it out of the table, so only what is
        /// copied into Documento is stored.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public HttpPostedFileBase DocumentoPost { get; set; }

        /// <summary>
        /// Document captions are Guid, Nome, Data Inclusão and Nome Documento. Documento,
        /// DocumentoPost and DataInclusaoString have no Display attribute and are skipped.
        /// </summary>
        public List<String> ObterNomesColunas()
        {
            List<String> nomesColunas = new List<String>();

            var results = typeof(DocumentoDemaisParticipantesModel).GetProperties().Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() }).Where(p => p.orderAtribute != null).OrderBy(p => p.orderAtribute.Order).Select(p => p.p);

            foreach (var item in results)
            {
                var attr = (DisplayAttribute)Attribute.GetCustomAttribute(item, typeof(DisplayAttribute));
                nomesColunas.Add(attr.Name);
            }

            return nomesColunas;
        }
    }

    [Table("RepresentanteDemaisParticipantes")]
    public class RepresentanteDemaisParticipantesModel : BaseModel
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
        /// Stored as 1 for Sócio, 2 for Representante and 3 for Avalista; TipoString and
        /// DeParaDescricaoTipo convert between the number and the text.
        /// </summary>
        public int Tipo { get; set; }

        /// <summary>
        /// A Tipo outside 1 to 3 makes TipoString empty, and Required rejects an empty string by
        /// default, so validating the object then fails on this field.
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Tipo", Order = 5)]
        public string TipoString { get { return DeParaTipo(this.Tipo); } }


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
        public string AssinaSozinhoDescricao { get { return this.AssinaSozinho.HasValue ? (bool)this.AssinaSozinho ? "Sim" : "Não" : "Não"; } }

        [Display(Name = "Assina Termo de Cessão", Order = 10)]
        public bool? AssinaTermoCessao { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string AssinaTermoCessaoDescricao { get { return this.AssinaTermoCessao.HasValue ? (bool)this.AssinaTermoCessao ? "Sim" : "Não" : "Não"; } }

        [Display(Name = "Assina Por Endosso", Order = 11)]
        public bool? AssinaPorEndosso { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string AssinaPorEndossoDescricao { get { return this.AssinaPorEndosso.HasValue ? (bool)this.AssinaPorEndosso ? "Sim" : "Não" : "Não"; } }

        [Display(Name = "Emite Duplicata", Order = 12)]
        public bool? EmiteDuplicata { get; set; }

        [NotMapped]
        [JsonIgnore]
        public string EmiteDuplicataDescricao { get { return this.EmiteDuplicata.HasValue ? (bool)this.EmiteDuplicata ? "Sim" : "Não" : "Não"; } }

        [JsonIgnore]
        public byte[] Documento { get; set; }

        [JsonIgnore]
        public Guid DemaisParticipantesId { get; set; }

        public DateTime? DataVencimento { get; set; }

        [NotMapped]
        [JsonIgnore]
        [Display(Name = "Vencimento", Order = 13)]
        public string DataVencimentoString { get { return this.DataVencimento != null ? (this.DataVencimento < DateTime.Now ? "Vencido": "") : ""; } }


        [NotMapped]
        [JsonIgnore]
        public HttpPostedFileBase DocumentoPost { get; set; }

        [NotMapped]
        public bool AssinaDocumentos { get { return this.AssinaSozinho == true || this.AssinaPorEndosso == true || this.AssinaTermoCessao == true; } }

        /// <summary>
        /// Representative grid has fourteen captions, Order 0 to 13. After Guid, Nome, CPF, E-mail
        /// and Telefone come Tipo, Participação, Complemento, Nome Documento, the four signing and
        /// duplicate flags, then Vencimento. Tipo and Vencimento come from TipoString and
        /// DataVencimentoString.
        /// </summary>
        public List<String> ObterNomesColunas()
        {
            List<String> nomesColunas = new List<String>();

            var results = typeof(RepresentanteDemaisParticipantesModel).GetProperties().Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() }).Where(p => p.orderAtribute != null).OrderBy(p => p.orderAtribute.Order).Select(p => p.p);

            foreach (var item in results)
            {
                var attr = (DisplayAttribute)Attribute.GetCustomAttribute(item, typeof(DisplayAttribute));
                nomesColunas.Add(attr.Name);
            }

            return nomesColunas;
        }

        /// <summary>
        /// Number to text for TipoString; any value other than 1, 2 or 3 gives an empty string.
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
        /// Text back to number, matched exactly and case-sensitively. Any other text, null
        /// included, gives 1, so the "" that DeParaTipo returns for 0 maps back to 1, not 0.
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
