/*
 * Holds a header shape and a detail shape for Garretix assignment files as get/set property bags
 * with no behavior. The header ends with the file name and settlement date. The detail carries
 * loan and installment data, mostly as strings. Apart from Guid, the only fields the two share by
 * name are IdCarteira and DataImportacao. No field of either class points at the other.
 */
namespace ALROREN.Model.ViewModel.API.Arquivos.Remessa.Garretix
{
    using System;

    /// <summary>
    /// Header of a Garretix assignment file; it has only manager and administrator approval stages,
    /// with no consultor stage as the other headers have.
    /// </summary>
    public class ArquivoHeaderRemessaGarretixVM
    {
        public Guid Guid { get; set; }
        public Int32 IdCarteira { get; set; }
        public String DataImportacao { get; set; }
        public String StatusAprovacaoGestor { get; set; }
        public String UsuarioGestor { get; set; }
        public String DataGestor { get; set; }
        public String StatusAprovacaoAdministrador { get; set; }
        public String UsuarioAdministrador { get; set; }
        public String DataAdministrador { get; set; }
        public String JustificativaGestor { get; set; }
        public String JustificativaAdministrador { get; set; }
        public String NomeArquivo { get; set; }
        public String DataLiquidacao { get; set; }
    }

    /// <summary>
    /// Detail record of a Garretix assignment file, built from CCB loan data rather than a
    /// fixed-position bank layout.
    /// </summary>
    public class ArquivoRemessaGarretixVM
    {
        public Guid Guid { get; set; }
        public String Originador { get; set; }
        public String Cedente { get; set; }
        public String Emissao { get; set; }
        public String CCB { get; set; }
        public String TipoCCB { get; set; }
        public String Cliente { get; set; }
        public String CpfCnpj { get; set; }
        public String Endereco { get; set; }
        public String Cep { get; set; }
        public String Cidade { get; set; }
        public String Uf { get; set; }
        /// <summary>
        /// ValorEmprestimo, TaxaJuros and the installment amounts Principal, Juros, Iof and
        /// Comissao are strings. Adding principal and interest, for example, requires parsing both
        /// values first.
        /// </summary>
        public String ValorEmprestimo { get; set; }
        public String TaxaJuros { get; set; }
        public String Parcela { get; set; }
        public String Principal { get; set; }
        public String Juros { get; set; }
        public String Iof { get; set; }
        public String Comissao { get; set; }
        /// <summary>
        /// TotalParcelas and Parcela2 are nullable, so a missing count reads null rather than 0.
        /// Parcela beside them is a String, and Carencia below is a plain Int32 that reads 0 when
        /// unset.
        /// </summary>
        public Int32? TotalParcelas { get; set; }
        public Int32? Parcela2 { get; set; }
        public String DataEmissao { get; set; }
        public String DataVencimento { get; set; }
        public String DataCompraCCB { get; set; }
        public Int32 Carencia { get; set; }
        public String TaxaAjustada { get; set; }
        public String InformacoesAdicionais1 { get; set; }
        public String InformacoesAdicionais2 { get; set; }
        public String InformacoesAdicionais3 { get; set; }
        public Int32 IdCarteira { get; set; }
        public String DataImportacao { get; set; }
        /// <summary>
        /// The eligibility and exclusion fields are set independently, and this class does not tie
        /// an exclusion status to an exclusion user, date or justification.
        /// </summary>
        public String StatusElegibilidade { get; set; }
        public String MotivosElegibilidade { get; set; }
        public String DataExclusao { get; set; }
        public String UsuarioExclusao { get; set; }
        public String JustificativaExclusao { get; set; }
        public String StatusExclusao { get; set; }
    }
}
