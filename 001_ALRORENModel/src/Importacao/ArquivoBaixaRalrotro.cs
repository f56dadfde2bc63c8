/*
 * Holds one detail line of a write-off file, with the remittance fields plus exclusion data. Each
 * property is filled from the layout field with the same name, so renaming a property stops it
 * being filled. Codes and numbers stay strings, which keeps their leading zeros, while amounts
 * become decimal and dates become DateTime.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail line of a Ralrotro CNAB 444 write-off file (header: ArquivoHeaderBaixaRalrotro), in
    /// the same record layout as the remittance.
    /// </summary>
    public class ArquivoBaixaRalrotro : BaseModel
    {
        public Guid Guid { get; set; }
        /// <summary>
        /// IdHeaderRemessa links the line to its header row and IdCarteira to its portfolio, so all
        /// lines of one file can be found through the header.
        /// </summary>
        public int IdHeaderRemessa { get; set; }
        public int IdCarteira { get; set; }

        public string IdRegistro { get; set; }
        public string DebitoAutomatico { get; set; }
        public string Coobrigacao { get; set; }
        public string CaracteristicaEspecial { get; set; }
        public string ModalidadeOperacao { get; set; }
        public string NaturezaOperacao { get; set; }
        public string OrigemRecurso { get; set; }
        public string ClasseRiscoOperacao { get; set; }
        public string Zeros { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string NumeroBanco { get; set; }
        public string Zeros2 { get; set; }
        public string IdTituloBanco { get; set; }
        public string DigitoNumero { get; set; }
        /// <summary>
        /// ValorPago and the other decimals can't be null: an amount that is never filled stays 0
        /// and can't be told apart from a real zero.
        /// </summary>
        public decimal ValorPago { get; set; }
        public string IdEmitePapelDebitoAutomatico { get; set; }
        /// <summary>
        /// DataLiquidacao, DataVencimentoTitulo and DataEmissaoTitulo can't be null either, so an
        /// unfilled date stays DateTime.MinValue and must not be read as a real date.
        /// </summary>
        public DateTime DataLiquidacao { get; set; }
        public string IdOperBanco { get; set; }
        public string IndicadorRateioCredito { get; set; }
        public string EndAvisoDebitoAutomaticoCC { get; set; }
        public string Branco { get; set; }
        public string IdOcorrencia { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataVencimentoTitulo { get; set; }
        public decimal ValorTitulo { get; set; }
        public string BancoEncarregadoCobranca { get; set; }
        public string AgenciaDepositaria { get; set; }
        public string EspecieTitulo { get; set; }
        public string Identificacao { get; set; }
        public DateTime DataEmissaoTitulo { get; set; }
        public string PrimeiraInstrucao { get; set; }
        public string SegundaInstrucao { get; set; }
        public string TipoPessoaCedente { get; set; }
        public string Zeros3 { get; set; }
        public string NumeroTermoCessao { get; set; }
        public decimal ValorPresenteParcela { get; set; }
        public decimal ValorAbatimento { get; set; }
        public string IdTipoInscricaoSacado { get; set; }
        public string NumeroInscricaoSacado { get; set; }
        public string NomeSacado { get; set; }
        public string EnderecoCompleto { get; set; }
        public string NumeroNotaFiscalDuplicata { get; set; }
        public string NumeroSerieNotaFiscalDuplicata { get; set; }
        public string CEP { get; set; }
        public string Cedente { get; set; }
        public string ChaveNota { get; set; }
        public string NumeroSequencialRegistro { get; set; }
        /// <summary>
        /// DataExclusao is the only nullable date and stays null until it is set. It belongs with
        /// the three exclusion strings below it, which are also empty until then.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        /// <summary>
        /// LinhaArquivo keeps the whole text of the line alongside the parsed fields.
        /// </summary>
        public string LinhaArquivo { get; set; }
    }
}
