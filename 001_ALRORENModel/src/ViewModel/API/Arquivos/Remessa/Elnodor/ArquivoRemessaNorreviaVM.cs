/*
 * Holds one header shape and two detail shapes for Norrevia assignment files as get/set property
 * bags, with no parsing, validation or behavior of their own. Apart from the Guid and a few Int32
 * ids and counters, every field is a String, including dates, amounts, rates and document numbers.
 * Any format rule or numeric conversion must therefore happen wherever these objects are filled or
 * read. The header and the main detail are joined only through the main detail's integer
 * IdHeaderRemessa. Each class opens with a Guid, which reads Guid.Empty until assigned.
 */
namespace ALROREN.Model.ViewModel.API.Arquivos.Remessa.Elnodor
{
    using System;

    /// <summary>
    /// Header of a Norrevia assignment file with the three approval stages and the assignee's bank
    /// and term data.
    /// </summary>
    public class ArquivoHeaderRemessaNorreviaVM
    {
        /// <summary>
        /// Guid defaults to Guid.Empty and the Int32 ids default to 0, so these values alone cannot
        /// tell an object that was never filled from one whose ids really are zero.
        /// </summary>
        public Guid Guid { get; set; }
        public Int32 IdRegistro { get; set; }
        public Int32 IdArquivoRemessa { get; set; }
        /// <summary>
        /// IdArquivoRemessaExtenso is a String kept beside the Int32 IdArquivoRemessa, and nothing
        /// in this class keeps the two consistent with each other.
        /// </summary>
        public String IdArquivoRemessaExtenso { get; set; }
        public Int32 IdCarteira { get; set; }
        public String IdentificacaoServico { get; set; }
        public String IdentificacaoTipoCobranca { get; set; }
        public String Branco { get; set; }
        public Int32 Identificacao { get; set; }
        public String NumeroConvenio { get; set; }
        public String IndicadorCalculo { get; set; }
        public String NomeCliente { get; set; }
        public String NumeroBanco { get; set; }
        public String NomeBanco { get; set; }
        /// <summary>
        /// DataGravacao, like DataGestor, DataAdministrador, DataConsultor and DataLiquidacao
        /// below, is a String. This type enforces no date format or range, and an unset date is
        /// null.
        /// </summary>
        public String DataGravacao { get; set; }
        public String Literal { get; set; }
        public String Versao { get; set; }
        public String CnpjOriginador { get; set; }
        public String Cnpj { get; set; }
        public String Banco { get; set; }
        public String Agencia { get; set; }
        public String ContaCorrente { get; set; }
        public String NumeroTermo { get; set; }
        public String CampoVerificador { get; set; }
        public String TermoCessao1 { get; set; }
        public String TermoCessao2 { get; set; }
        public Int32 NumeroSequencialArquivo { get; set; }
        /// <summary>
        /// Each approval stage is four independent strings: status, user, date and justification.
        /// Nothing here orders the stages, requires one to be set before the next, or ties a status
        /// to its user and date.
        /// </summary>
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
    /// Second Norrevia detail shape, oriented to invoice backing (NF number, value, access key); it
    /// is not linked to a header by any field of its own.
    /// </summary>
    public class ArquivoRemessaNorreviaLVM
    {
        /// <summary>
        /// Monetary fields such as ValorNominal, ValorTotal and ValorNF are strings. Totals or
        /// comparisons need parsing by the code that uses them, and null means the value was never
        /// set.
        /// </summary>
        public Guid Guid { get; set; }
        public String IdResistroDetalhe { get; set; }
        public String CodigoIdDocumento { get; set; }
        public String NumeroTitulo { get; set; }
        public String Filler { get; set; }
        public String ValorNominal { get; set; }
        public String CodigoInscricao { get; set; }
        public String NumeroInscricao { get; set; }
        public String NomeSacado { get; set; }
        public String EnderecoCompleto { get; set; }
        public String Cep { get; set; }
        public String NomeCidade { get; set; }
        public String SiglaEstado { get; set; }
        public String NumeroPedido { get; set; }
        public String TipoLastro { get; set; }
        public String DataEmissao { get; set; }
        public String ValorTotal { get; set; }
        public String DataVencimento { get; set; }
        public String RatingSacado { get; set; }
        public String CodigoVerificacaoNf { get; set; }
        public String InscricaoMunicipal { get; set; }
        public String CodigoMunicipio { get; set; }
        public String Filler2 { get; set; }
        public String IdCupom { get; set; }
        public String NumeroNF { get; set; }
        public String ValorNF { get; set; }
        public String ChaveAcesso { get; set; }
        public String Filler3 { get; set; }
        /// <summary>
        /// NumeroSequencial is a string here, while ArquivoRemessaNorreviaVM uses an integer
        /// NumeroSequencialRegistro.
        /// </summary>
        public String NumeroSequencial { get; set; }
        /// <summary>
        /// The eligibility pair and the four exclusion fields (date, user, justification, status)
        /// are plain strings, and no rule links them to one another.
        /// </summary>
        public String StatusElegibilidade { get; set; }
        public String MotivosElegibilidade { get; set; }
        public String DataExclusao { get; set; }
        public String UsuarioExclusao { get; set; }
        public String JustificativaExclusao { get; set; }
        public String StatusExclusao { get; set; }
    }

    /// <summary>
    /// Main Norrevia detail record, linked to its header through IdHeaderRemessa and carrying
    /// eligibility and exclusion tracking.
    /// </summary>
    public class ArquivoRemessaNorreviaVM
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// IdHeaderRemessa is the only field here that ties a detail to a header. As an Int32 it
        /// reads 0 until set.
        /// </summary>
        public Int32 IdHeaderRemessa { get; set; }
        public Int32 IdRegistro { get; set; }
        public String CodigoCedente { get; set; }
        public String NumeroInscricaoCedente { get; set; }
        public String CodigoBanco { get; set; }
        public String Agencia { get; set; }
        public String DigitoAgencia { get; set; }
        public String ContaCorrente { get; set; }
        public String NomeCedente { get; set; }
        public String NumeroTituloBanco { get; set; }
        public String TaxaCessao { get; set; }
        public String ChaveIdTitulo { get; set; }
        public String StatusAtivo { get; set; }
        public String Branco { get; set; }
        public String IdOcorrencia { get; set; }
        public String NumeroTItulo { get; set; }
        public String DataVencimento { get; set; }
        /// <summary>
        /// ValorPresenteTitulo, TaxaCessao, ValorNominalSacado and the other amount and rate fields
        /// are strings, so arithmetic on them needs a conversion first.
        /// </summary>
        public String ValorPresenteTitulo { get; set; }
        public String CodigoBancoCompensacao { get; set; }
        public String CoobrigacaoCedente { get; set; }
        public String CodigoIdDocumento { get; set; }
        public String DataEmissaoNF { get; set; }
        public String InstrutucaoProtesto { get; set; }
        public String TaxaMultaBoleto { get; set; }
        public String ImpressaoBoleto { get; set; }
        public String CobrancaBancaria { get; set; }
        public String ValorNominalSacado { get; set; }
        public String MoraAtraso { get; set; }
        public String ValorAbatimento { get; set; }
        public String CodigoInscricao { get; set; }
        public String NumeroInscricao { get; set; }
        public String NomeSacado { get; set; }
        public String Endereco { get; set; }
        public String Cep { get; set; }
        public String NomeCidade { get; set; }
        public String SiglaUF { get; set; }
        public String Cmc7 { get; set; }
        public String LastroDocFiscal { get; set; }
        public String BancoCobrador { get; set; }
        public String ContaCobranca { get; set; }
        public String ValorSeguro { get; set; }
        public String Desconto { get; set; }
        public String CnpjEmpresaConsignante { get; set; }
        public String DataNascimento { get; set; }
        /// <summary>
        /// NumeroSequencialRegistro is an Int32 here. A value that is not a whole number has to be
        /// converted before it can be stored, which the L shape's String sequence field does not
        /// require.
        /// </summary>
        public Int32 NumeroSequencialRegistro { get; set; }
        public String StatusElegibilidade { get; set; }
        public String MotivosElegibilidade { get; set; }
        public String DataExclusao { get; set; }
        public String UsuarioExclusao { get; set; }
        public String JustificativaExclusao { get; set; }
        public String StatusExclusao { get; set; }
    }
}
