/*
 * Describes one remittance record as a string row for BaseConsulta's table export. Each Display
 * Name is the header and each Order the column position, with the registrar return fields and a
 * token after the eligibility columns and the exclusion data last.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RemessaRalrotroConsulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }
        [Display(Name = "Identificação do Registro", Order = 2)]
        public string IdRegistro { get; set; }
        [Display(Name = "Débito Automatico", Order = 3)]
        public string DebitoAutomatico { get; set; }
        [Display(Name = "Coobrigação", Order = 4)]
        public string Coobrigacao { get; set; }
        [Display(Name = "Característica Especial", Order = 5)]
        public string CaracteristicaEspecial { get; set; }
        [Display(Name = "Modalidade da Operação", Order = 6)]
        public string ModalidadeOperacao { get; set; }
        [Display(Name = "Natureza da Operação", Order = 7)]
        public string NaturezaOperacao { get; set; }
        [Display(Name = "Origem do Recurso", Order = 8)]
        public string OrigemRecurso { get; set; }
        [Display(Name = "Classe de Risco da Operação", Order = 9)]
        public string ClasseRiscoOperacao { get; set; }
        /// <summary>
        /// Zeros, Zeros2 and Zeros3 all export under the header Zeros, and only their Order tells
        /// the three columns apart in the table.
        /// </summary>
        [Display(Name = "Zeros", Order = 10)]
        public string Zeros { get; set; }
        [Display(Name = "Número de Controle Participante", Order = 11)]
        public string NumeroControleParticipante { get; set; }
        [Display(Name = "Número do Banco", Order = 12)]
        public string NumeroBanco { get; set; }
        [Display(Name = "Zeros", Order = 13)]
        public string Zeros2 { get; set; }
        [Display(Name = "Identificação do Título no Banco", Order = 14)]
        public string IdTituloBanco { get; set; }
        [Display(Name = "Digito do Número", Order = 15)]
        public string DigitoNumero { get; set; }
        /// <summary>
        /// Monetary values such as ValorPago are strings, so ObterValorLinhas outputs them exactly
        /// as stored, without currency formatting.
        /// </summary>
        [Display(Name = "Valor Pago", Order = 16)]
        public string ValorPago { get; set; }
        /// <summary>
        /// The property name contains ç, which C# allows in identifiers, and ObterNomesPropriedades
        /// returns it as written.
        /// </summary>
        [Display(Name = "Condição da Emissão da Papeleta de Cobrança", Order = 17)]
        public string CondicaoEmissaoPapeletaCobrança { get; set; }
        [Display(Name = "Identificação Emissão do Papel em Débito Automatico", Order = 18)]
        public string IdEmitePapelDebitoAutomatico { get; set; }
        [Display(Name = "Data de Liquidação", Order = 19)]
        public string DataLiquidacao { get; set; }
        [Display(Name = "Identificação da Operação Banco", Order = 20)]
        public string IdOperBanco { get; set; }
        [Display(Name = "Indicador Rateio Crédito", Order = 21)]
        public string IndicadorRateioCredito { get; set; }
        [Display(Name = "End. Aviso Débito Automatico CC", Order = 22)]
        public string EndAvisoDebitoAutomaticoCC { get; set; }
        /// <summary>
        /// Branco is exported as its own column, like any other property with a Display attribute.
        /// </summary>
        [Display(Name = "Branco", Order = 23)]
        public string Branco { get; set; }
        [Display(Name = "Identificação da Ocorrência", Order = 24)]
        public string IdOcorrencia { get; set; }
        [Display(Name = "Número do Documento", Order = 25)]
        public string NumeroDocumento { get; set; }
        [Display(Name = "Data de Vencimento Título", Order = 26)]
        public string DataVencimentoTitulo { get; set; }
        [Display(Name = "Valor do Título", Order = 27)]
        public string ValorTitulo { get; set; }
        [Display(Name = "Banco Encarregado da Cobrança", Order = 28)]
        public string BancoEncarregadoCobranca { get; set; }
        [Display(Name = "Agência Depositaria", Order = 29)]
        public string AgenciaDepositaria { get; set; }
        [Display(Name = "Espécie do Título", Order = 30)]
        public string EspecieTitulo { get; set; }
        [Display(Name = "Identificação", Order = 31)]
        public string Identificacao { get; set; }
        [Display(Name = "Data de Emissão Título", Order = 32)]
        public string DataEmissaoTitulo { get; set; }
        [Display(Name = "Primeira Instrução", Order = 33)]
        public string PrimeiraInstrucao { get; set; }
        [Display(Name = "Segunda Instrução", Order = 34)]
        public string SegundaInstrucao { get; set; }
        [Display(Name = "Tipo de Pessoa Cedente", Order = 35)]
        public string TipoPessoaCedente { get; set; }
        [Display(Name = "Zeros", Order = 36)]
        public string Zeros3 { get; set; }
        [Display(Name = "Número do Termo Cessão", Order = 37)]
        public string NumeroTermoCessao { get; set; }
        [Display(Name = "Valor Presente da Parcela", Order = 38)]
        public string ValorPresenteParcela { get; set; }
        [Display(Name = "Valor do Abatimento", Order = 39)]
        public string ValorAbatimento { get; set; }
        [Display(Name = "Identificação do Tipo Inscrição Sacado", Order = 40)]
        public string IdTipoInscricaoSacado { get; set; }
        [Display(Name = "Número Inscrição Sacado", Order = 41)]
        public string NumeroInscricaoSacado { get; set; }
        [Display(Name = "Nome do Sacado", Order = 42)]
        public string NomeSacado { get; set; }
        [Display(Name = "Endereço Completo", Order = 43)]
        public string EnderecoCompleto { get; set; }
        [Display(Name = "Número da Nota Fiscal Duplicata", Order = 44)]
        public string NumeroNotaFiscalDuplicata { get; set; }
        [Display(Name = "Número da Serie Nota Fiscal Duplicata", Order = 45)]
        public string NumeroSerieNotaFiscalDuplicata { get; set; }
        [Display(Name = "CEP", Order = 46)]
        public string CEP { get; set; }
        [Display(Name = "Cedente", Order = 47)]
        public string Cedente { get; set; }
        [Display(Name = "Chave da Nota", Order = 48)]
        public string ChaveNota { get; set; }
        [Display(Name = "Número Sequencial do Registro", Order = 49)]
        public string NumeroSequencialRegistro { get; set; }
        [Display(Name = "Status Elegibilidade", Order = 50)]
        public string StatusElegibilidade { get; set; }
        [Display(Name = "Motivos Elegibilidade", Order = 51)]
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// The header text here is the same as the property name.
        /// </summary>
        [Display(Name = "NomePkcs7", Order = 52)]
        public string NomePkcs7 { get; set; }
        /// <summary>
        /// RetornoRegistradora and RetornoRegistradoraErro share Order 53. The stable OrderBy
        /// leaves them in the sequence GetProperties returns, which the runtime does not guarantee
        /// to be declaration order.
        /// </summary>
        [Display(Name = "Retorno Registradora", Order = 53)]
        public string RetornoRegistradora { get; set; }
        [Display(Name = "Erro Registradora", Order = 53)]
        public string RetornoRegistradoraErro { get; set; }
        /// <summary>
        /// Exported under the header Token, while ObterNomesPropriedades reports the name Guid.
        /// </summary>
        [Display(Name = "Token", Order = 54)]
        public string Guid { get; set; }
        /// <summary>
        /// The exclusion data takes Orders 55 to 58, so it follows the token column in the exported
        /// row.
        /// </summary>
        [Display(Name = "Data Exclusão", Order = 55)]
        public string DataExclusao { get; set; }
        [Display(Name = "Usuário Exclusão", Order = 56)]
        public string UsuarioExclusao { get; set; }
        [Display(Name = "Justificativa Exclusão", Order = 57)]
        public string JustificativaExclusao { get; set; }
        [Display(Name = "Status Exclusão", Order = 58)]
        public string StatusExclusao { get; set; }
    }
}
