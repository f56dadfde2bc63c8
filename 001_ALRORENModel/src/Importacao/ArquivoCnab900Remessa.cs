/*
 * Holds one detail record of the 900-layout remittance as a flat property bag on BaseModel, with
 * the same properties in the same order as ArquivoCnab500RemessaRalrotro, except that it adds
 * InfoComplementar and has no IPOC. The two are separate types sharing only BaseModel, so code
 * that handles both must copy or map fields explicitly, and a property added to one does not
 * appear on the other. Amounts are decimal, text is string, and dates other than DataExclusao are
 * non-nullable DateTime.
 */
using System;

namespace ALROREN.Model.Importacao
{
    public class ArquivoCnab900Remessa : BaseModel
    {
        public System.Guid Guid { get; set; }
        /// <summary>
        /// IdHeader and IdCarteira are ints that default to 0, and no attribute or navigation
        /// property here binds them to a header object.
        /// </summary>
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }

        public string IdRegistro { get; set; }
        public System.DateTime DataCarencia { get; set; }
        public string TipoJuros { get; set; }
        public string Branco { get; set; }
        /// <summary>
        /// TaxaJuros and TaxaJurosMensal are separate decimals; nothing here derives one from the
        /// other.
        /// </summary>
        public decimal TaxaJuros { get; set; }
        public string Coobrigacao { get; set; }
        public string CaracteristicaEspecial { get; set; }
        public string ModalidadeOperacao { get; set; }
        public string NaturezaOperacao { get; set; }
        public string OrigemRecurso { get; set; }
        public string ClasseRiscoOperacao { get; set; }
        public string Zeros { get; set; }
        public string NumeroControleParticipante { get; set; }
        public string NumeroBanco { get; set; }
        public string QuantidadeLastros { get; set; }
        public string Branco2 { get; set; }
        public string Branco3 { get; set; }
        public decimal ValorPago { get; set; }
        public string CondicaoEmissaoPapeladaCobranca { get; set; }
        public string IdEmitePapeletaDebitoAutomatico { get; set; }
        /// <summary>
        /// A record never given a DataLiquidacao holds DateTime.MinValue, not null, because the
        /// property is non-nullable.
        /// </summary>
        public System.DateTime DataLiquidacao { get; set; }
        public string IdOperacaoBanco { get; set; }
        public string IndicadorRateioCredito { get; set; }
        public string EnderecamentoAvisoDebitoAutomatico { get; set; }
        public string Branco4 { get; set; }
        public string IdOcorrencia { get; set; }
        public string NumeroDocumento { get; set; }
        public System.DateTime DataVencimentoTitulo { get; set; }
        public decimal ValorTitulo { get; set; }

        public string BancoEncarregadoCobranca { get; set; }
        public string AgenciaDepositaria { get; set; }
        public string EspecieTitulo { get; set; }
        public string Identificacao { get; set; }
        public System.DateTime DataEmissaoTitulo { get; set; }
        public string PrimeiraInstrucao { get; set; }
        public string SegundaInstrucao { get; set; }
        public string TipoPessoaCedente { get; set; }
        public decimal JurosMora { get; set; }
        public string NumeroTermoCessao{ get; set; }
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
        public decimal TaxaJurosMensal { get; set; }
        public decimal JurosdeMora { get; set; }
        public decimal Multa { get; set; }
        public string Branco5 { get; set; }
        /// <summary>
        /// NumeroSequencialRegistro is a string, so "00010" and "10" are different values and must
        /// be normalized before comparing.
        /// </summary>
        public string NumeroSequencialRegistro { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        public string NomeArquivo { get; set; }
        public string NomePkcs7 { get; set; }
        public string RetornoRegistradora { get; set; }
        public string RetornoRegistradoraParcela { get; set; }
        public string RetornoRecContraparte { get; set; }        
        public string LinhaArquivo { get; set; }
        /// <summary>
        /// InfoComplementar exists only on this class; the 500-layout record has IPOC in its place,
        /// which is NotMapped, while this property carries no such attribute.
        /// </summary>
        public string InfoComplementar { get; set; }
        public string CriteriosAplicados { get; set; }
    }

}
