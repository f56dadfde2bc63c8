/*
 * Describes a cedente document as an entity mapped to the DocumentoCedente table, holding the file
 * bytes and an integer type code. Two computed properties turn that code into text: a display
 * label and a numbered folder name. Both switch over TipoDocumentoCedenteEnum values. Neither is
 * stored or serialized. An uploaded file arrives through DocumentoPost, which is not mapped.
 * ObterNomesColunas builds headings by reflection from Display attributes, ordered by their Order
 * values.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model.Enum;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Web;

namespace ALROREN.Model.Cedente
{
    [Table("DocumentoCedente")]
    public class DocumentoCedenteModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome", Order = 1)]
        public string Nome { get; set; }

        [Display(Name = "Data Inclusão", Order = 2)]
        public DateTime DataInclusao { get; set; }

        /// <summary>
        /// Display text for DataInclusao. The format comes from DateTimeUtils.ConvertBrazilDate. It
        /// is computed on each read and is neither stored nor serialized.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string DataInclusaoString {
            get => DateTimeUtils.ConvertBrazilDate(DataInclusao);
        }
        
        [Display(Name = "Nome Documento", Order = 3)]
        public string NomeDocumento { get; set; }

        /// <summary>
        /// The code starts at 0. Its text forms come from the switches below. A value that matches
        /// no listed enum member yields an empty string in both.
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo", Order = 4)]
        public int Tipo { get; set; } = 0;

        /// <summary>
        /// Kept as a mapped column holding the raw file content. JsonIgnore keeps the bytes out of
        /// serialized output.
        /// </summary>
        [JsonIgnore]
        public byte[] Documento { get; set; }
        public Guid CedenteId { get; set; }

        /// <summary>
        /// Holds the file posted from a web form. NotMapped keeps it out of the table, and
        /// JsonIgnore keeps it out of JSON. The code that reads it into Documento is elsewhere.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public HttpPostedFileBase DocumentoPost { get; set; }



        /// <summary>
        /// Human-readable label for Tipo. These labels are written separately from the folder names
        /// in TipoPastaDestino, so editing one switch does not update the other. For example,
        /// Procuracao gives "Procuração" here but "009-Procurador" there.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string TipoFormatada
        {
            get
            {
                switch (Tipo)
                {
                    case (int)TipoDocumentoCedenteEnum.ContratoSocial:
                        return "Contrato Social";
                    case (int)TipoDocumentoCedenteEnum.CartaoCnpj:
                        return "Cartao CNPJ";
                    case (int)TipoDocumentoCedenteEnum.CertidaoInteiroTeor:
                        return "Certidao de Inteiro Teor ou Simplificada";
                    case (int)TipoDocumentoCedenteEnum.ComprovanteEndereco:
                        return "Comprovante de Endereco";
                    case (int)TipoDocumentoCedenteEnum.Declaracao:
                        return "Balanço, DRE e/ou Declaração de Faturamento";
                    case (int)TipoDocumentoCedenteEnum.DeclaracaoCredito:
                        return "Declaracao de Credito";
                    case (int)TipoDocumentoCedenteEnum.DocumentoIdentificacaoRepresentante:
                        return "Documento de Identificacao dos Representantes";
                    case (int)TipoDocumentoCedenteEnum.DocumentoIdentificacaoDevedorSolidario:
                        return "Documento de Identificacao do Devedor Solidario";
                    case (int)TipoDocumentoCedenteEnum.Procuracao:
                        return "Procuração";
                    case (int)TipoDocumentoCedenteEnum.CertidaoCasamento:
                        return "Certidao de Casamento";
                    case (int)TipoDocumentoCedenteEnum.Consultas:
                        return "Consultas (Se aplicavel)";
                    case (int)TipoDocumentoCedenteEnum.Pendencias:
                        return "Pendencias";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Folder name for the document's type. It is built from a three-digit prefix and a label.
        /// Because the prefixes are zero-padded, "001-…" through "012-…" sort as text in the same
        /// order as the cases listed. A new case needs a prefix of the same width to keep that
        /// ordering.
        /// </summary>
        [NotMapped]
        [JsonIgnore]
        public string TipoPastaDestino
        {
            get
            {
                switch (Tipo)
                {
                    case (int)TipoDocumentoCedenteEnum.ContratoSocial:
                        return "001-Contrato Social";
                    case (int)TipoDocumentoCedenteEnum.CartaoCnpj:
                        return "002-Cartao CNPJ";
                    case (int)TipoDocumentoCedenteEnum.CertidaoInteiroTeor:
                        return "003-Certidao de Inteiro Teor ou Simplificada";
                    case (int)TipoDocumentoCedenteEnum.ComprovanteEndereco:
                        return "004-Comprovante de Endereco";
                    case (int)TipoDocumentoCedenteEnum.Declaracao:
                        return "005-Faturamento + Balancete Mensal + DRE ultimos 12 meses";
                    case (int)TipoDocumentoCedenteEnum.DeclaracaoCredito:
                        return "006-Declaracao de Credito (Cedente)";
                    case (int)TipoDocumentoCedenteEnum.DocumentoIdentificacaoRepresentante:
                        return "007-Documento de Identificacao dos Representantes";
                    case (int)TipoDocumentoCedenteEnum.DocumentoIdentificacaoDevedorSolidario:
                        return "008-Documento de Identificacao do Devedor Solidario";
                    case (int)TipoDocumentoCedenteEnum.Procuracao:
                        return "009-Procurador";
                    case (int)TipoDocumentoCedenteEnum.CertidaoCasamento:
                        return "010-Certidao de Casamento (Se aplicavel)";
                    case (int)TipoDocumentoCedenteEnum.Consultas:
                        return "011-Consultas (Se aplicavel)";
                    case (int)TipoDocumentoCedenteEnum.Pendencias:
                        return "012-Pendencias";
                    default:
                        return "";
                }
            }
        }


        /// <summary>
        /// Filters and sorts properties the same way as the other models' ObterNomesColunas. For
        /// the properties declared here, the result is "Guid", "Nome", "Data Inclusão", "Nome
        /// Documento", "Tipo". Any BaseModel properties that carry a DisplayAttribute are merged in
        /// by their Order.
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            List<string> lista = new List<string>();

            var properties = typeof(DocumentoCedenteModel).GetProperties()
                .Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault()})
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
