/*
 * A manually entered title record that is persisted to the table InclusaoManual. Display
 * attributes carry the column captions and their order, which ObterNomesColunas reads by
 * reflection to build a header list. Properties marked NotMapped and JsonIgnore are read-only text
 * forms of dates and amounts that are neither stored nor serialized. DeparaTipoRegistro turns the
 * numeric TipoRegistro into a label.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Web;

namespace ALROREN.Model
{
    /// <summary>
    /// The Table attribute binds the class to that table name whatever the class is called.
    /// </summary>
    [Table("InclusaoManual")]
    public class InclusaoManual : BaseModel
    {
        //Coluna 1
        [Required]
        [Display(Name = "Guid", Order = 1)]
        public Guid Guid { get; set; }

        //Coluna 2
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Data Operação", Order = 2)]
        public DateTime DataOperacao { get; set; }

        /// <summary>
        /// In "dd/MM/yyyy" the slash is the current culture's date separator, so the output can
        /// differ by culture.
        /// </summary>
        [NotMapped, JsonIgnore]
        public string DataOperacaoString => DataOperacao.ToString("dd/MM/yyyy");

        //Coluna 3
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Id Carteira", Order = 3)]
        public int IdCarteira { get; set; }

        //Coluna 4
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Originador", Order = 4)]
        public string Originador { get; set; }

        //Coluna 5
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CNPJ Originador", Order = 5)]
        public string CnpjOriginador { get; set; }

        //Coluna 6
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Cedente", Order = 6)]
        public string Cedente { get; set; }

        //Coluna 7
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CNPJ Cedente", Order = 7)]
        public string CnpjCedente { get; set; }

        //Coluna 8
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Sacado", Order = 8)]
        public string Sacado { get; set; }

        //Coluna 9
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "CNPJ Sacado", Order = 9)]
        public string CnpjSacado { get; set; }

        //Coluna 10
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo Título", Order = 10)]
        public string TipoTitulo { get; set; }

        //Coluna 11
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Seu Número", Order = 11)]
        public string SeuNumero { get; set; }

        //Coluna 12
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Número Título", Order = 12)]
        public string NumeroTitulo { get; set; }

        //Coluna 13
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Identificação Adicional", Order = 13)]
        public string IdentificacaoAdicional { get; set; }

        //Coluna 14
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Valor Nominal", Order = 14)]
        public decimal ValorNominal { get; set; }

        /// <summary>
        /// "C2" formats with the current culture's currency symbol and two decimals, so 1234.5
        /// comes out as 1.234,50 under pt-BR and similarly elsewhere.
        /// </summary>
        [NotMapped, JsonIgnore]
        public string ValorNominalString => ValorNominal.ToString("C2");

        //Coluna 15
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Valor Emissão", Order = 15)]
        public decimal ValorEmissao { get; set; }

        [NotMapped, JsonIgnore]
        public string ValorEmissaoString => ValorEmissao.ToString("C2");

        //Coluna 16
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Valor Aquisição", Order = 16)]
        public decimal ValorAquisicao { get; set; }

        [NotMapped, JsonIgnore]
        public string ValorAquisicaoString => ValorAquisicao.ToString("C2");

        //Coluna 17
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Data Emissão", Order = 18)]
        public DateTime DataEmissao { get; set; }

        [NotMapped, JsonIgnore]
        public string DataEmissaoString => DataEmissao.ToString("dd/MM/yyyy");

        //Coluna 18
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Data Aquisicação", Order = 19)]
        public DateTime DataAquisicao { get; set; }

        [NotMapped, JsonIgnore]
        public string DataAquisicaoString => DataAquisicao.ToString("dd/MM/yyyy");

        //Coluna 19
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Data Vencimento", Order = 20)]
        public DateTime DataVencimento { get; set; }

        [NotMapped, JsonIgnore]
        public string DataVencimentoString => DataVencimento.ToString("dd/MM/yyyy");

        //Coluna 20
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo Registro", Order = 21)]
        public int TipoRegistro { get; set; }

        //Coluna 21
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Valor Pago", Order = 17)]
        public decimal? ValorPago { get; set; }

        /// <summary>
        /// A null ValorPago gives an empty string instead of a formatted zero.
        /// </summary>
        [NotMapped, JsonIgnore]
        public string ValorPagoString => ValorPago.HasValue ? ValorPago.Value.ToString("C2") : "";

        /// <summary>
        /// An uploaded file from System.Web, held only in memory and never stored, as NotMapped
        /// marks.
        /// </summary>
        [NotMapped]
        public HttpPostedFileBase Arquivo { get; set; }

        /// <summary>
        /// Computed on each read from TipoRegistro, so it always follows the current code value.
        /// </summary>
        [NotMapped, JsonIgnore]
        public string TipoRegistroDescricao => DeparaTipoRegistro();

        /// <summary>
        /// Not stored, so its value is lost when the record is reloaded.
        /// </summary>
        [NotMapped]
        public int TipoCalculo { get; set; }

        /// <summary>
        /// This field and the three after it are stored but have no Display attribute, so they
        /// never appear in ObterNomesColunas.
        /// </summary>
        public decimal ValorRenegociado { get; set; }

        public decimal Juros { get; set; }

        public decimal Mora { get; set; }

        public string NomeArquivo { get; set; }

        /// <summary>
        /// The raw file bytes are stored but left out of JSON output.
        /// </summary>
        [JsonIgnore]
        public byte[] Comprovante { get; set; }

        /// <summary>
        /// Reads the properties of InclusaoManual, keeps those with a DisplayAttribute, and sorts
        /// them by Order before taking each Name. Because ValorPago has Order 17, the list runs
        /// "Valor Aquisição" (16), "Valor Pago" (17), "Data Emissão" (18), and so on up to "Tipo
        /// Registro" (21), which is 21 names. Every Display attribute on this class must set Order,
        /// since the DisplayAttribute.Order getter throws when Order was never set.
        /// </summary>
        public List<string> ObterNomesColunas()
        {
            var nomesColunas = new List<string>();

            // List of properties ordered by the Order attribute
            var orderedMembers = typeof(InclusaoManual).GetProperties()
                .Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() })
                .Where(p => p.orderAtribute != null)
                .OrderBy(p => p.orderAtribute.Order)
                .Select(p => p.p);

            foreach (var member in orderedMembers)
            {
                // Name is returned as written, with no resource lookup as GetName would do.
                var displayAttribute = (DisplayAttribute)Attribute.GetCustomAttribute(member, typeof(DisplayAttribute));

                nomesColunas.Add(displayAttribute.Name);
            }

            return nomesColunas;
        }

        /// <summary>
        /// Maps TipoRegistro codes 0 to 7 to their labels; for example, 3 gives "Liquidação
        /// Parcial", while any other value such as 8 or -1 gives an empty string.
        /// </summary>
        private string DeparaTipoRegistro()
        {
            switch (this.TipoRegistro)
            {
                case 0:
                    return "Cessão";

                case 1:
                    return "Baixa";

                case 2:
                    return "Liquidação Total";

                case 3:
                    return "Liquidação Parcial";

                case 4:
                    return "Recompra Total";

                case 5:
                    return "Recompra Parcial";

                case 6:
                    return "Retirada";

                case 7:
                    return "Repactuação";

                default:
                    return "";
            }
        }
    }
}
