/*
 * Holds the header and detail shapes of standard assignment files as get/set property bags with no
 * logic. The header tracks the approval stages plus the file name and settlement date. The detail
 * carries one receivable with the identities of its portfolio, originator, assignor and debtor,
 * along with its dates, amounts and rates. The two relate by name only through IdCarteira and
 * DataImportacao.
 */
namespace ALROREN.Model.ViewModel.API.Arquivos.Remessa.PadraoRec
{
    using System;

    /// <summary>
    /// Header of a standard assignment file, with the same three-stage approval as the Selveren and
    /// Norrevia headers.
    /// </summary>
    public class ArquivoHeaderCessaoPadraoRecVM
    {
        public Guid Guid { get; set; }
        public Int32 IdCarteira { get; set; }
        public String DataImportacao { get; set; }
        public String StatusAprovacaoGestor { get; set; }
        public String UsuarioGestor { get; set; }
        public String DataGestor { get; set; }
        public String JustificativaGestor { get; set; }
        public String StatusAprovacaoAdministrador { get; set; }
        public String UsuarioAdministrador { get; set; }
        public String DataAdministrador { get; set; }
        public String JustificativaAdministrador { get; set; }
        public String StatusAprovacaoConsultor { get; set; }
        public String UsuarioConsultor { get; set; }
        public String DataConsultor { get; set; }
        public String JustificativaConsultor { get; set; }
        public String NomeArquivo { get; set; }
        public String DataLiquidacao { get; set; }
    }

    /// <summary>
    /// Unlike the other detail shapes in these files, this one has eligibility fields but no
    /// exclusion fields, so an exclusion cannot be recorded on this type.
    /// </summary>
    public class ArquivoPadraoRecCessaoVM
    {
        public Guid Guid { get; set; }
        public Int32 IdCarteira { get; set; }
        public String DataImportacao { get; set; }
        public String CnpjCarteira { get; set; }
        public String NomeCarteira { get; set; }
        public String CpfCnpjOriginador { get; set; }
        public String NomeOriginador { get; set; }
        public String CpfCnpjCedente { get; set; }
        public String NomeCedente { get; set; }
        public String CpfCnpjSacado { get; set; }
        public String NomeSacado { get; set; }
        public String NumeroDocumento { get; set; }
        public String Endereco { get; set; }
        public String Cep { get; set; }
        public String TipoTitulo { get; set; }
        public String Coobrigacao { get; set; }
        public String DataEmissaoTitulo { get; set; }
        public String DataAquisicaoTitulo { get; set; }
        public String DataVencimento { get; set; }
        public String DataPagamento { get; set; }
        /// <summary>
        /// ValorNominal, ValorAquisicao, TaxaPeriodo and TaxaDia are strings, while DiasUteis is an
        /// Int32 that reads 0 until set. No relation between the rates and the day count is
        /// computed here.
        /// </summary>
        public String ValorNominal { get; set; }
        public String ValorAquisicao { get; set; }
        public Int32 DiasUteis { get; set; }
        public String TaxaPeriodo { get; set; }
        public String TaxaDia { get; set; }
        public String StatusElegibilidade { get; set; }
        public String MotivosElegibilidade { get; set; }
    }
}
