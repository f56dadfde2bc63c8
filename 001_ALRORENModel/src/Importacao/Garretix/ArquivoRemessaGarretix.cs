/*
 * Holds one imported Garretix assignment row. It describes the loan, the client and their address,
 * and the instalment values. Import data, eligibility result and exclusion state follow, and
 * IdHeader ties the row to its header.
 */
using System;
using System.Text.Json;

namespace ALROREN.Model.Importacao.Garretix
{
    /// <summary>
    /// One row of an imported Garretix assignment file. Values are kept as read, and eligibility and
    /// exclusion state are recorded on the row.
    /// </summary>
    public class ArquivoRemessaGarretix : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public string Originador { get; set; }
        public string Cedente { get; set; }
        /// <summary>
        /// Emissao is a string, separate from the DateTime DataEmissao; this class does not keep
        /// the two in step.
        /// </summary>
        public string Emissao { get; set; }
        public string CCB { get; set; }
        public string TipoCCB { get; set; }
        public string Cliente { get; set; }
        public string CpfCnpj { get; set; }
        public string Endereco { get; set; }
        public string Cep { get; set; }
        public string Cidade { get; set; }
        public string Uf { get; set; }
        /// <summary>
        /// Money and rate fields are non-nullable decimals, so an unset value reads 0.
        /// </summary>
        public decimal ValorEmprestimo { get; set; }
        public decimal TaxaJuros { get; set; }
        /// <summary>
        /// Parcela is a decimal value, whereas the int count fields are TotalParcelas and Parcela2.
        /// </summary>
        public decimal Parcela { get; set; }
        public decimal Principal { get; set; }
        public decimal Juros { get; set; }
        public decimal Iof { get; set; }
        public decimal Comissao { get; set; }
        /// <summary>
        /// TotalParcelas and Parcela2 are the only nullable numbers, so null tells a missing count
        /// apart from 0.
        /// </summary>
        public Nullable<int> TotalParcelas { get; set; }
        public Nullable<int> Parcela2 { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataCompraCCB { get; set; }
        /// <summary>
        /// Carencia is a plain int, so an unset value reads 0.
        /// </summary>
        public int Carencia { get; set; }
        public decimal TaxaAjustada { get; set; }
        public string InformacoesAdicionais1 { get; set; }
        public string InformacoesAdicionais2 { get; set; }
        public string InformacoesAdicionais3 { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public int IdHeader { get; set; }
        /// <summary>
        /// Exclusion follows the common pattern: a nullable date, then user, justification and
        /// status strings.
        /// </summary>
        public Nullable<System.DateTime> DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        #endregion
    }
}
