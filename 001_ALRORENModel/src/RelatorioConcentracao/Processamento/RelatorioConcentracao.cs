/*
 * Maps six concentration-report row types to their own tables through the Table attribute, each
 * deriving from BaseModel. Every type carries the same core columns: Guid, IdCarteira,
 * DataPosicao, Nome, Cnpj, TipoTitulo, Valor and Percentual. The two Pdd types add a FaixaPDD
 * label with text bounds De and Ate. The other four add five decimal bucket columns and a Tipo
 * string. Identical shapes are kept as separate classes, so a column added to one type is not
 * added to its siblings.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.RelatorioConcentracao.Processamento
{
    /// <summary>
    /// The table name is a literal string, so renaming the database table means changing this
    /// attribute.
    /// </summary>
    [Table("RelatorioConcentracaoPddSacado")]
    public class RelatorioConcentracaoPddSacado : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string FaixaPDD { get; set; }
        /// <summary>
        /// De and Ate are strings, so range bounds are kept as text and are never compared
        /// numerically here.
        /// </summary>
        public string De { get; set; }
        public string Ate { get; set; }
    }

    /// <summary>
    /// Same columns as RelatorioConcentracaoPddSacado, but mapped to its own table.
    /// </summary>
    [Table("RelatorioConcentracaoPddCedente")]
    public class RelatorioConcentracaoPddCedente : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string FaixaPDD { get; set; }
        public string De { get; set; }
        public string Ate { get; set; }
    }

    /// <summary>
    /// First of four types with the same bucket layout; they differ only in class and table name.
    /// </summary>
    [Table("RelatorioConcentracaoLiquidezSacados")]
    public class RelatorioConcentracaoLiquidezSacados : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        /// <summary>
        /// Five decimal buckets whose names carry their bounds as written, 0_15 through 720_0;
        /// nothing in this type checks that they add up to Valor.
        /// </summary>
        public decimal Faixa_0_15 { get; set; }
        public decimal Faixa_16_30 { get; set; }
        public decimal Faixa_31_60 { get; set; }
        public decimal Faixa_61_720 { get; set; }
        public decimal Faixa_720_0 { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// Percentual is stored as given; this type does not derive it from Valor.
        /// </summary>
        public decimal Percentual { get; set; }
        /// <summary>
        /// Tipo is a second text classifier alongside TipoTitulo, and both are stored as given.
        /// </summary>
        public string Tipo { get; set; }
    }

    /// <summary>
    /// Same layout as RelatorioConcentracaoLiquidezSacados, mapped to its own table.
    /// </summary>
    [Table("RelatorioConcentracaoLiquidezCedentes")]
    public class RelatorioConcentracaoLiquidezCedentes : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        public decimal Faixa_0_15 { get; set; }
        public decimal Faixa_16_30 { get; set; }
        public decimal Faixa_31_60 { get; set; }
        public decimal Faixa_61_720 { get; set; }
        public decimal Faixa_720_0 { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string Tipo { get; set; }
    }

    /// <summary>
    /// Same layout as RelatorioConcentracaoLiquidezSacados, mapped to its own table.
    /// </summary>
    [Table("RelatorioConcentracaoSacados")]
    public class RelatorioConcentracaoSacados : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        public decimal Faixa_0_15 { get; set; }
        public decimal Faixa_16_30 { get; set; }
        public decimal Faixa_31_60 { get; set; }
        public decimal Faixa_61_720 { get; set; }
        public decimal Faixa_720_0 { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string Tipo { get; set; }
    }

    /// <summary>
    /// Same layout as RelatorioConcentracaoLiquidezSacados, mapped to its own table.
    /// </summary>
    [Table("RelatorioConcentracaoCedentes")]
    public class RelatorioConcentracaoCedentes : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataPosicao { get; set; }
        public string Nome { get; set; }
        public string Cnpj { get; set; }
        public string TipoTitulo { get; set; }
        public decimal Faixa_0_15 { get; set; }
        public decimal Faixa_16_30 { get; set; }
        public decimal Faixa_31_60 { get; set; }
        public decimal Faixa_61_720 { get; set; }
        public decimal Faixa_720_0 { get; set; }
        public decimal Valor { get; set; }
        public decimal Percentual { get; set; }
        public string Tipo { get; set; }
    }
}
