/*
 * Mirrors one detail row of the Itau settlement layout. Apart from Guid and IdRegistro, every
 * layout field is a string, so values keep whatever padding and leading zeros they were given.
 * Converting amounts or dates is left to callers. The four exclusion-control strings at the end
 * follow the same pattern as the other detail row types.
 */
using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Itau
{
    public class ArquivoBaixaItauVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        /// <summary>
        /// IdRegistro is an int here, unlike the string IdRegistro on the Norrevia and Garretix
        /// rows. An int cannot keep leading zeros, so text such as "01" parsed into it comes back
        /// as 1.
        /// </summary>
        public int IdRegistro { get; set; }
        //Informações arquivo
        public string IdTipoInscricaoEmpresa { get; set; }
        public string NumeroInscricaoEmpresa { get; set; }
        public string AgenciaConta { get; set; }
        /// <summary>
        /// ComplementoRegistro through ComplementoRegistro10, and Branco, are separate members.
        /// Nothing in the class ties their numbers to positions, so mappers must set each one by
        /// name.
        /// </summary>
        public string ComplementoRegistro { get; set; }
        public string NumeroContaEmpresa { get; set; }
        public string DigitoConferenciaConta { get; set; }
        public string ComplementoRegistro2 { get; set; }
        public string IdTituloNaEmpresa { get; set; }
        public string IdTituloNoBanco { get; set; }
        public string ComplementoRegistro3 { get; set; }
        public string NumeroCarteira { get; set; }
        public string NossoNumero { get; set; }
        public string DACNossoNumero { get; set; }
        public string Branco { get; set; }
        public string Carteira { get; set; }
        public string IdOcorrencia { get; set; }
        public string DataOcorrenciaBanco { get; set; }
        public string NumeroDocumentoCobranca { get; set; }
        public string ConfirmacaoNumeroTituloBanco { get; set; }
        public string ComplementoRegistro4 { get; set; }
        public string DataVencimentoTitulo { get; set; }
        /// <summary>
        /// The Valor properties are text, so summing ValorNominalTitulo and ValorMoraMulta, for
        /// instance, needs parsing first. Adding two strings concatenates them, so "10" plus "5"
        /// gives "105".
        /// </summary>
        public string ValorNominalTitulo { get; set; }
        public string NumeroBancoCamara { get; set; }
        public string AgenciaCobradora { get; set; }
        public string DACAgenciaCobradora { get; set; }
        public string EspecieTitulo { get; set; }
        public string ValorDespesaCobranca { get; set; }
        public string ComplementoRegistro5 { get; set; }
        public string ValorIofRecolhido { get; set; }
        public string ValorAbatimentoConcedido { get; set; }
        public string ValorDescontoConcedido { get; set; }
        public string ValorLancadoContaCorrente { get; set; }
        public string ValorMoraMulta { get; set; }
        public string ValorOutrosCreditos { get; set; }
        public string IndicadorBoletoDDA { get; set; }
        public string ComplementoRegistro6 { get; set; }
        public string DataCreditoLiquidacao { get; set; }
        public string CodigoInstrucaoCancelada { get; set; }
        public string ComplementoRegistro7 { get; set; }
        public string ComplementoRegistro8 { get; set; }
        public string NomePagador { get; set; }
        public string ComplementoRegistro9 { get; set; }
        public string RegistrosRejeitados { get; set; }
        public string ComplementoRegistro10 { get; set; }
        public string MeioLiquidado { get; set; }
        public string NumeroSequencial { get; set; }
        //Controle exclusão
        public string DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
