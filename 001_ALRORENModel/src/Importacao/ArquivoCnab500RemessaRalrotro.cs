/*
 * Holds one detail record of an imported remittance file as a flat property bag on top of
 * BaseModel, with no logic of its own. Guid gives each record an identity, while IdHeader and
 * IdCarteira are plain ints; nothing here enforces a link to a header or portfolio object. Text
 * fields are strings, amounts and rates are decimal, and all dates except DataExclusao are
 * non-nullable DateTime, so an unset date reads as DateTime.MinValue rather than null. Besides the
 * layout fields it carries StatusElegibilidade, the exclusion group, the Retorno* strings and
 * CriteriosAplicados, and IPOC is kept out of database mapping.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model.Importacao
{
    public class ArquivoCnab500RemessaRalrotro : BaseModel
    {
        /// <summary>
        /// Guid is a struct, so a new instance holds Guid.Empty until a value is assigned.
        /// </summary>
        public System.Guid Guid { get; set; }
        /// <summary>
        /// IdHeader and IdCarteira default to 0 when never set, so 0 cannot be told apart from a
        /// missing link.
        /// </summary>
        public int IdHeader { get; set; }
        public int IdCarteira { get; set; }

        public string IdRegistro { get; set; }
        /// <summary>
        /// DataCarencia, like DataLiquidacao, DataVencimentoTitulo and DataEmissaoTitulo, is
        /// non-nullable, so a blank date in the source must become some DateTime value, and an
        /// unset one reads as DateTime.MinValue.
        /// </summary>
        public System.DateTime DataCarencia { get; set; }
        public string TipoJuros { get; set; }
        public string Branco { get; set; }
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
        /// <summary>
        /// QuantidadeLastros and NumeroSequencialRegistro are strings, so leading zeros survive and
        /// ordering is textual: "10" sorts before "9".
        /// </summary>
        public string QuantidadeLastros { get; set; }
        public string Branco2 { get; set; }
        public string Branco3 { get; set; }
        public decimal ValorPago { get; set; }
        public string CondicaoEmissaoPapeladaCobranca { get; set; }
        public string IdEmitePapeletaDebitoAutomatico { get; set; }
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
        /// <summary>
        /// JurosdeMora is a separate decimal from JurosMora; setting one leaves the other at its
        /// default of 0.
        /// </summary>
        public decimal JurosdeMora { get; set; }
        public decimal Multa { get; set; }
        public string Branco5 { get; set; }
        public string NumeroSequencialRegistro { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// DataExclusao is the only nullable date in this class, so null marks a record with no
        /// exclusion date, unlike the DateTime.MinValue default of the other dates.
        /// </summary>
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

        public string CriteriosAplicados { get; set; }


        /// <summary>
        /// NotMapped keeps IPOC out of the mapping of frameworks that honor DataAnnotations, such
        /// as Entity Framework, so its value lives only in memory and is not restored when the
        /// record is loaded again.
        /// </summary>
        [NotMapped]
        public string IPOC { get; set; }

    }

}
