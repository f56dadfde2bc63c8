/*
 * Holds the records for another asset of a portfolio. It has position and operation rows with no
 * Table mapping, and local tables for the assets, their operations, guarantees and guarantors.
 * Those tables point back to an asset through DemaisAtivoId. The read-only *Formatada properties
 * give dates as day/month/year text and decimals as two-decimal text, both by the current culture.
 * GarantiasDemaisAtivosModel also builds its column captions by reflection over its Display
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;

namespace ALROREN.Model.DemaisAtivos
{
    /// <summary>
    /// Plain row with no Table attribute, so it only carries data; it shares DataOperacao,
    /// Quantidade, ValorBruto, TipoOperacao and Contraparte with OperacoesDemaisAtivosModel.
    /// </summary>
    public class DemaisAtivosOperacoesPAS
    {
        public DateTime DataOperacao { get; set; }

        /// <summary>
        /// Custom format: day and month are padded to two digits, and each '/' becomes the current
        /// culture's date separator.
        /// </summary>
        public string DataOperacaoFormatada { get { return DataOperacao.ToString("dd/MM/yyyy"); } }

        public decimal Quantidade { get; set; }

        /// <summary>
        /// N2 keeps two decimals and the current culture's group separator: 1234.5 gives "1,234.50"
        /// under the invariant culture and "1.234,50" under pt-BR.
        /// </summary>
        public string QuantidadeFormatada { get { return Quantidade.ToString("N2"); } }

        public decimal ValorBruto { get; set; }

        public string ValorBrutoFormatada { get { return ValorBruto.ToString("N2"); } }

        public string TipoOperacao { get; set; }

        public int IdOperacao { get; set; }


        public bool CadastradoRec { get; set; }

        public Guid GuidRec { get; set; }


        public string Contraparte { get; set; }

        public int IdDemaisTitulo { get; set; }
    }

    /// <summary>
    /// Stored operation of a local asset; DemaisAtivoId holds the owning asset's id, as in the
    /// guarantee and guarantor tables.
    /// </summary>
    [Table("OperacoesDemaisAtivos")]
    public class OperacoesDemaisAtivosModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        /// <summary>
        /// Contraparte is the only Required field here; {0} is filled with the Display name, so an
        /// empty value reports "O campo 'Contraparte' é obrigatório".
        /// </summary>
        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Contraparte", Order = 1)]
        public string Contraparte { get; set; }

        public int IdOperacaoPas { get; set; }

        public DateTime DataOperacao { get; set; }

        public string DataOperacaoFormatada { get { return DataOperacao.ToString("dd/MM/yyyy"); } }

        public decimal Quantidade { get; set; }

        public string QuantidadeFormatada { get { return Quantidade.ToString("N2"); } }

        public decimal ValorBruto { get; set; }

        public string ValorBrutoFormatada { get { return ValorBruto.ToString("N2"); } }

        public string TipoOperacao { get; set; }

        public int DemaisAtivoId { get; set; }

    }

    /// <summary>
    /// Position row with no Table mapping; DemaisAtivosModel repeats these fields and adds the
    /// contract, party and Bacen columns.
    /// </summary>
    public class DemaisAtivosPAS
    {

        public DateTime Data { get; set; }

        public string DataFormatada { get { return Data.ToString("dd/MM/yyyy"); } }

        public int IdCarteira { get; set; }


        public int IdPapel { get; set; }

        public string Papel { get; set; }

        public int IdTitulo { get; set; }

        public string Descricao { get; set; }

        public DateTime DataEmissao { get; set; }

        public string DataEmissaoFormatada { get { return DataEmissao.ToString("dd/MM/yyyy"); } }

        public DateTime DataVencimento { get; set; }

        public string DataVencimentoFormatada { get { return DataVencimento.ToString("dd/MM/yyyy"); } }

        public DateTime DataCompra { get; set; }

        public string DataCompraFormatada { get { return DataCompra.ToString("dd/MM/yyyy"); } }

        public decimal Quantidade { get; set; }

        public string QuantidadeFormatada { get { return Quantidade.ToString("N2"); } }

        public decimal ValorBruto { get; set; }

        public string ValorBrutoFormatada { get { return ValorBruto.ToString("N2"); } }

        public string Status { get; set; }

        /// <summary>
        /// IdIndice and Percentual are nullable, so a position may carry no index; their copies on
        /// DemaisAtivosModel are nullable as well.
        /// </summary>
        public int? IdIndice { get; set; }

        public string Indice { get; set; }

        public decimal? Percentual { get; set; }

    }

    /// <summary>
    /// Percentual is a non-nullable decimal, so Required never fails on it: zero still counts as a
    /// value.
    /// </summary>
    [Table("GarantiasDemaisAtivos")]
    public class GarantiasDemaisAtivosModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Tipo", Order = 1)]
        public string Tipo { get; set; }


        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Percentual", Order = 4)]
        public decimal Percentual { get; set; }

        /// <summary>
        /// NotMapped keeps this display text out of the table.
        /// </summary>
        [NotMapped]
        public string PercentualFormatado { get { return Percentual.ToString("N2"); } }

        public int DemaisAtivoId { get; set; }

        /// <summary>
        /// Builds grid captions from the public properties that carry a Display attribute, sorted
        /// by Order. Here Guid (0), Tipo (1) and Percentual (4) give ["Guid", "Tipo",
        /// "Percentual"]. PercentualFormatado and DemaisAtivoId have no Display attribute and are
        /// left out.
        /// </summary>
        public List<String> ObterNomesColunas()
        {
            List<String> nomesColunas = new List<String>();

            // Reading DisplayAttribute.Order throws when Order was never set, so every Display
            // attribute on this class needs one. Enumerable.OrderBy is stable, so equal orders
            // keep reflection order.
            var results = typeof(GarantiasDemaisAtivosModel).GetProperties().Select(p => new { p, orderAtribute = (DisplayAttribute)p.GetCustomAttributes(typeof(DisplayAttribute), true).FirstOrDefault() }).Where(p => p.orderAtribute != null).OrderBy(p => p.orderAtribute.Order).Select(p => p.p);

            foreach (var item in results)
            {
                // The attribute is read again from the same property that passed the filter, so
                // attr is not null here.
                var attr = (DisplayAttribute)Attribute.GetCustomAttribute(item, typeof(DisplayAttribute));
                nomesColunas.Add(attr.Name);
            }

            return nomesColunas;
        }
    }

    /// <summary>
    /// Other asset of a portfolio recorded locally: the position read from the portfolio system
    /// (DemaisAtivosPAS) plus the data the regulatory exports need. IdCarteira holds the PAS code.
    /// </summary>
    [Table("DemaisAtivos")]
    public class DemaisAtivosModel : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public int IdPapel { get; set; }
        public string Papel { get; set; }
        public int IdTitulo { get; set; }
        public string Descricao { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataCompra { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorBruto { get; set; }
        public int? IdIndice { get; set; }
        public string Indice { get; set; }
        public decimal? Percentual { get; set; }
        public string NumeroContrato { get; set; }
        /// <summary>
        /// IdCedente, IdSacado, Recebivel and Coobrigacao are plain ints, so an unset value is
        /// stored as 0.
        /// </summary>
        public int IdCedente { get; set; }
        public int IdSacado { get; set; }
        public int Recebivel { get; set; }
        public int Coobrigacao { get; set; }
        public string TipoAtivoBacen { get; set; }

        /// <summary>Position date the screen was opened with; not stored.</summary>
        [NotMapped]
        public DateTime Data { get; set; }
    }

    /// <summary>
    /// Guarantor of an asset, linked through DemaisAtivoId; the percentages of one asset's
    /// guarantors may not add up to more than 100.
    /// </summary>
    [Table("GarantidorDemaisAtivos")]
    public class GarantidorDemaisAtivosModel : BaseModel
    {
        [Display(Name = "Guid", Order = 0)]
        public Guid Guid { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Nome", Order = 1)]
        public string Nome { get; set; }

        /// <summary>
        /// CpfCnpj has Display but no Required, so a guarantor may be saved without it.
        /// </summary>
        [Display(Name = "CPF/CNPJ", Order = 2)]
        public string CpfCnpj { get; set; }

        [Required(ErrorMessage = "O campo '{0}' é obrigatório")]
        [Display(Name = "Percentual", Order = 4)]
        public decimal Percentual { get; set; }

        public int DemaisAtivoId { get; set; }
    }
}
