/*
 * Mirrors one detail row of the Norrevia settlement layout, plus a Guid and four exclusion-control
 * fields. Every layout field, amounts and dates included, is a string. The class keeps the text as
 * given and leaves all parsing, trimming and validation to its callers.
 */
using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Elnodor
{
    /// <summary>
    /// One detail row of the Norrevia layout. It carries neither IdCarteira nor DataImportacao.
    /// </summary>
    public class ArquivoBaixaNorreviaVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        //Informações arquivo
        public string IdRegistro { get; set; }
        public string CodigoCpfCnpjFavorecido { get; set; }
        public string CpfCnpjFavorecido { get; set; }
        public string CodigoBanco { get; set; }
        public string AgenciaReembolso { get; set; }
        public string DigitoVerificadorAgencia { get; set; }
        public string ContaCorrenteReembolso { get; set; }
        public string NomeCedenteReembolso { get; set; }
        public string NumeroTituloBanco { get; set; }
        /// <summary>
        /// Filler through Filler6 are separate members, so code that maps a row onto this class
        /// must set each one by name. Any member left out simply stays null.
        /// </summary>
        public string Filler { get; set; }
        public string ChavaIdTitulo { get; set; }
        public string StatusAtivo { get; set; }
        public string CodigoCarteira { get; set; }
        public string IdOcorrencia { get; set; }
        public string NumeroTituloNfAtribuidaCedente { get; set; }
        public string DataVencimentoTitulo { get; set; }
        /// <summary>
        /// ValorEfetivoOperacao, ValorNominal, Juros, ValorAbatimento and SaldoRemanescente are
        /// text, so summing them needs a parse step first. Compared as strings, "100" orders before
        /// "20".
        /// </summary>
        public string ValorEfetivoOperacao { get; set; }
        public string CodigoBancoCamaraCompensacao { get; set; }
        public string PagamentoParcial { get; set; }
        public string Filler2 { get; set; }
        public string CodigoIdDocumento { get; set; }
        public string InstritucaoCobranca { get; set; }
        public string Cessionario { get; set; }
        public string Filler3 { get; set; }
        public string Filler4 { get; set; }
        public string IdDeposito { get; set; }
        public string ValorNominal { get; set; }
        public string Juros { get; set; }
        public string ValorAbatimento { get; set; }
        public string CodigoInscricao { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        /// <summary>
        /// The four complementary deposit ids are independent strings that default to null. Nothing
        /// here requires them to be filled in order.
        /// </summary>
        public string IdDepositoComplementar1 { get; set; }
        public string IdDepositoComplementar2 { get; set; }
        public string IdDepositoComplementar3 { get; set; }
        public string IdDepositoComplementar4 { get; set; }
        public string MovimentoEstornado { get; set; }
        public string MovimentoEstornadoParcial { get; set; }
        public string Filler5 { get; set; }
        public string SaldoRemanescente { get; set; }
        public string DescricaoTarifaReembolso { get; set; }
        public string Filler6 { get; set; }
        public string NumeroSequencial { get; set; }
        //Controle exclusão
        public string DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
