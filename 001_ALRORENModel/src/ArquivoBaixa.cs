/*
 * Carries one record of the data held in FiltroDadosRecModel.DadosBaixa as plain settable
 * properties on top of BaseModel, with no logic of its own; other code sets and reads the values.
 */
using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Integer and decimal properties default to zero and strings to null, so an unset field looks
    /// the same as a real zero unless the caller knows where the value came from.
    /// </summary>
    public class ArquivoBaixa : BaseModel
    {
        public int IdHeaderBaixa { get; set; }
        public int IdRegistro { get; set; }
        public string DebitoAutomatico { get; set; }
        public int Coobrigacao { get; set; }
        public int CaracteristicaEspecial { get; set; }
        public int ModalidadeOperacao { get; set; }
        public string ModalidadeOperacaoDesc { get; set; }
        public int NaturezaOperacao { get; set; }
        public int OrigemRecurso { get; set; }
        public string ClasseRiscoOperacao { get; set; }
        public string Zeros { get; set; }
        public string NumeroControleParticipante { get; set; }
        public int NumeroBanco { get; set; }
        public string Zeros2 { get; set; }
        public int IdTituloBanco { get; set; }
        public string DigitoNumero { get; set; }
        public decimal ValorPago { get; set; }
        /// <summary>
        /// The identifier contains a ç, which C# accepts as a letter; any code or reflection lookup
        /// that names this property must spell it the same way.
        /// </summary>
        public int CondicaoEmissaoPapeletaCobrança { get; set; }
        public string IdEmitePapelDebitoAutomatico { get; set; }
        /// <summary>
        /// DataLiquidacao, DataVencimentoTitulo and DataEmissaoTitulo are the only value-type
        /// properties that may be null, so a record can lack any of these dates.
        /// </summary>
        public DateTime? DataLiquidacao { get; set; }
        public string IdOperBanco { get; set; }
        public string IndicadorRateioCredito { get; set; }
        public int EndAvisoDebitoAutomaticoCC { get; set; }
        public string Branco { get; set; }
        public int IdOcorrencia { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime? DataVencimentoTitulo { get; set; }
        public decimal ValorTitulo { get; set; }
        public int BancoEncarregadoCobranca { get; set; }
        public int AgenciaDepositaria { get; set; }
        public int EspecieTitulo { get; set; }
        public string Identificacao { get; set; }
        public DateTime? DataEmissaoTitulo { get; set; }
        public int PrimeiraInstrucao { get; set; }
        public int SegundaInstrucao { get; set; }
        public string TipoPessoaCedente { get; set; }
        public string Zeros3 { get; set; }
        public string NumeroTermoCessao { get; set; }
        public decimal ValorPresenteParcela { get; set; }
        public decimal ValorAbatimento { get; set; }
        public int IdTipoInscricaoSacado { get; set; }
        public string NumeroInscricaoSacado { get; set; }
        public string NomeSacado { get; set; }
        public string EnderecoCompleto { get; set; }
        public string NumeroNotaFiscalDuplicata { get; set; }
        public string NumeroSerieNotaFiscalDuplicata { get; set; }
        public string CEP { get; set; }
        public string Cedente { get; set; }
        public string ChaveNota { get; set; }
        public int NumeroSequencialRegistro { get; set; }

        /// <summary>
        /// Leaves every property at its default.
        /// </summary>
        public ArquivoBaixa()
        { }

    }


}
