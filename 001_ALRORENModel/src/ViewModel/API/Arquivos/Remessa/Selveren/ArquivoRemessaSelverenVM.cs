/*
 * Holds the header and detail shapes of Selveren assignment files as get/set property bags, with
 * no parsing or validation. The header carries the file's layout slots (literals, codes, bank,
 * recording and assignment dates, blanks) together with its approval tracking. Each detail carries
 * one installment's contract, title, debtor, guarantor and amount data. The detail has no field
 * naming its header, and IdCarteira appears in both classes.
 */
namespace ALROREN.Model.ViewModel.API.Arquivos.Remessa.Selveren
{
    using System;
    using System.ComponentModel.DataAnnotations;


    /// <summary>
    /// Header of a Selveren assignment file, carrying the three approval stages (manager,
    /// administrator, consultor), each with status, user, date and justification.
    /// </summary>
    public class ArquivoHeaderRemessaSelverenVM
    {
        /// <summary>
        /// Unlike the Norrevia, Ralrotro and standard headers, this one has no DataLiquidacao. The
        /// settlement date appears only on each detail record.
        /// </summary>
        public Guid Guid { get; set; }
        public Int32 IdCarteira { get; set; }
        public Int32 IdRegistro { get; set; }
        public Int32 IdArquivoRemessa { get; set; }
        public String LiteralRemessa { get; set; }
        public String CdServico { get; set; }
        public String LiteralServico { get; set; }
        public String CdCliente { get; set; }
        public String NmCedente { get; set; }
        public String NrBcoComp { get; set; }
        public String NmBanco { get; set; }
        public String DtGravacao { get; set; }
        public String Branco1 { get; set; }
        /// <summary>
        /// IdSistema, NrSeqArquivo and NrSeqRegistro are Int32 here. They read 0 until set, and a
        /// non-numeric value must be converted before it is stored.
        /// </summary>
        public Int32 IdSistema { get; set; }
        public Int32 NrSeqArquivo { get; set; }
        /// <summary>
        /// DtCessao and DtGravacao are strings, so the header enforces no date format.
        /// </summary>
        public String DtCessao { get; set; }
        public String Coobrigacao { get; set; }
        public String NatOperacao { get; set; }
        public String Segmento { get; set; }
        public String TipoCalculo { get; set; }
        public String Branco2 { get; set; }
        public Int32 NrSeqRegistro { get; set; }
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
    }

    /// <summary>
    /// Detail record of a Selveren assignment file, one per receivable installment, with its
    /// eligibility result and exclusion tracking.
    /// </summary>
    public class ArquivoRemessaSelverenVM
    {
        public Guid Guid { get; set; }
        public Int32 IdCarteira { get; set; }
        public Int32 IdRegistro { get; set; }
        public String TipoInscricaoCedente { get; set; }
        public String NrInscCedente { get; set; }
        public String NrContrato { get; set; }
        /// <summary>
        /// NrParcela and TotalParcelas are plain Int32 values, and nothing here checks how they
        /// relate. An unset pair reads 0 of 0.
        /// </summary>
        public Int32 NrParcela { get; set; }
        public Int32 TotalParcelas { get; set; }
        public String Branco1 { get; set; }
        public String SeuNumero { get; set; }
        public String Zeros1 { get; set; }
        public String IdTituloBanco { get; set; }
        public String DvNossoNumero { get; set; }
        /// <summary>
        /// Amount fields such as ValorPago, ValorTitulo, ValorPresenteParcela and ValorFinanciado
        /// are strings, so any arithmetic on them needs parsing first.
        /// </summary>
        public String ValorPago { get; set; }
        public String DataLiquidacao { get; set; }
        public String DataObito { get; set; }
        public String Branco2 { get; set; }
        public String CdLoja { get; set; }
        public String CdProduto { get; set; }
        public String CdTipoFinanc { get; set; }
        public String CdSetorSacado { get; set; }
        public String IdOcorrencia { get; set; }
        public String DataVencimento { get; set; }
        public String ValorTitulo { get; set; }
        public String BancoCobranca { get; set; }
        public String AgDepositaria { get; set; }
        public Int32 SeqNegociacao { get; set; }
        public String Branco3 { get; set; }
        public String EspecieTitulo { get; set; }
        public String Identificacao { get; set; }
        public String DataEmissao { get; set; }
        public String PrimeiraInstrucao { get; set; }
        public String SegundaInstrucao { get; set; }
        public String ValorCobradoPorDia { get; set; }
        public String DataLimiteDesconto { get; set; }
        public String ValorDesconto { get; set; }
        public String ValorPresenteParcela { get; set; }
        public String ValorAbatimento { get; set; }
        public String Indice { get; set; }
        public String CorrecaoIndice { get; set; }
        public String TipoInstricaoSacado { get; set; }
        public String NrInscSacado { get; set; }
        public String NmSacado { get; set; }
        public String Endereco { get; set; }
        public String PrimeiraMensagem { get; set; }
        public String CEP { get; set; }
        /// <summary>
        /// DataNascimentoSacado and IdadeSacado are separate strings, and this class does not
        /// derive the age from the birth date.
        /// </summary>
        public String DataNascimentoSacado { get; set; }
        public String IdadeSacado { get; set; }
        public String TipoInscricaoAvalista { get; set; }
        public String NrInscAvalista { get; set; }
        public String NmAvalista { get; set; }
        public String ValorFinanciado { get; set; }
        public String MatriculaSacado { get; set; }
        public String CNPJEnte { get; set; }
        public String TipoContrato { get; set; }
        public String TipoAtivo { get; set; }
        public String Branco4 { get; set; }
        public Int32 NrSeqRegistro { get; set; }
        /// <summary>
        /// Eligibility and exclusion tracking follows the same pattern as the other detail shapes:
        /// six independent strings, with no rule linking a status to its user, date or
        /// justification.
        /// </summary>
        public String StatusElegibilidade { get; set; }
        public String MotivosElegibilidade { get; set; }
        public String DataExclusao { get; set; }
        public String UsuarioExclusao { get; set; }
        public String JustificativaExclusao { get; set; }
        public String StatusExclusao { get; set; }
    }
}
