/*
 * Holds one record's fields as string properties added to whatever BaseConsulta declares. The
 * Display Orders run from 2 to 38 with no gaps, and no property here takes Order 1. The labels
 * name company, assignor and title identifiers, occurrence and due dates, amounts, the rejection
 * reason and a sequence number. Several fields are fillers or reserved fields with repeated
 * labels. The class only carries these values: it does not parse or validate them.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RetornoNorreviaConsulta : BaseConsulta
    {
        
        [Display(Name = "Identificação do Registro", Order = 2)]
        public string IdRegistro { get; set; }
        [Display(Name = "Tipo de Inscrição Empresa", Order = 3)]
        public string TipoInscricaoEmpresa { get; set; }
        [Display(Name = "Número Inscrição Empresa", Order = 4)]
        public string NumeroInscricaoEmpresa { get; set; }
        /// <summary>
        /// This filler's label and property name are both "Zeros", but the class does not check
        /// that its value is actually zeros.
        /// </summary>
        [Display(Name = "Zeros", Order = 5)]
        public string Zeros { get; set; }
        [Display(Name = "Identificação Cedente", Order = 6)]
        public string IdCedente { get; set; }
        [Display(Name = "Chave Identificação do Título", Order = 7)]
        public string ChaveIdTitulo { get; set; }
        [Display(Name = "Identificação Título Banco Cobrador", Order = 8)]
        public string IdTituloBancoCobrador { get; set; }
        /// <summary>
        /// UsoBanco, UsoBanco2, UsoBanco3 and UsoBanco4 all carry the label "Uso Banco", at Orders
        /// 9, 10, 16 and 36. The suffix on the property name is the only thing that tells them
        /// apart.
        /// </summary>
        [Display(Name = "Uso Banco", Order = 9)]
        public string UsoBanco { get; set; }
        [Display(Name = "Uso Banco", Order = 10)]
        public string UsoBanco2 { get; set; }
        [Display(Name = "Indicador Rateio", Order = 11)]
        public string IndicadorRateio { get; set; }
        [Display(Name = "Carteira", Order = 12)]
        public string Carteira { get; set; }
        [Display(Name = "Identificação da Ocorrência", Order = 13)]
        public string IdOcorrencia { get; set; }
        /// <summary>
        /// Occurrence, due and settlement dates are kept as strings, so their format is whatever
        /// the source put in.
        /// </summary>
        [Display(Name = "Data de Ocorrência", Order = 14)]
        public string DataOcorrencia { get; set; }
        [Display(Name = "Número do Documento", Order = 15)]
        public string NumeroDocumento { get; set; }
        [Display(Name = "Uso Banco", Order = 16)]
        public string UsoBanco3 { get; set; }
        [Display(Name = "Data de Vencimento", Order = 17)]
        public string DataVencimento { get; set; }
        [Display(Name = "Valor do Título", Order = 18)]
        public string ValorTitulo { get; set; }
        [Display(Name = "Banco Cobrador", Order = 19)]
        public string BancoCobrador { get; set; }
        [Display(Name = "Agência Cobradora", Order = 20)]
        public string AgenciaCobrador { get; set; }
        [Display(Name = "Código de Identificação do Documento", Order = 21)]
        public string CodigoIdDocumento { get; set; }
        /// <summary>
        /// From here through OutrosCreditos, the amount fields are all typed as string. Any
        /// arithmetic on them needs parsing, and the class does not define the scale.
        /// </summary>
        [Display(Name = "Despesa Cobrança", Order = 22)]
        public string DespesaCobranca { get; set; }
        [Display(Name = "Outras Despesas", Order = 23)]
        public string OutrasDespesas { get; set; }
        [Display(Name = "Juros", Order = 24)]
        public string Juros { get; set; }
        [Display(Name = "Valor Presente Título", Order = 25)]
        public string ValorPresenteTitulo { get; set; }
        [Display(Name = "Abatimento", Order = 26)]
        public string Abatimento { get; set; }
        [Display(Name = "Desconto", Order = 27)]
        public string Desconto { get; set; }
        [Display(Name = "Valor Pago", Order = 28)]
        public string ValorPago { get; set; }
        [Display(Name = "Juros Pagos", Order = 29)]
        public string JurosPagos { get; set; }
        [Display(Name = "Outros Créditos", Order = 30)]
        public string OutrosCreditos { get; set; }
        [Display(Name = "Instução de Protestos", Order = 31)]
        public string InstucaoProtestos { get; set; }
        [Display(Name = "Data de Liquidação", Order = 32)]
        public string DataLiquidacao { get; set; }
        [Display(Name = "Tipo de Inscrição Cedente", Order = 33)]
        public string TipoInscricaoCedente { get; set; }
        [Display(Name = "Número de Inscrição Cedente", Order = 34)]
        public string NumeroInscricaoCedente { get; set; }
        /// <summary>
        /// The rejection reason is a single string, so multiple reason codes remain packed in one
        /// value.
        /// </summary>
        [Display(Name = "Motivo Rejeição", Order = 35)]
        public string MotivoRejeicao { get; set; }
        [Display(Name = "Uso Banco", Order = 36)]
        public string UsoBanco4 { get; set; }
        [Display(Name = "Descrição Ocorrência", Order = 37)]
        public string DescricaoOcorrencia { get; set; }
        /// <summary>
        /// Order 38 is the last position, so a new field added after this one takes Order 39.
        /// </summary>
        [Display(Name = "Número Sequencial do Registro", Order = 38)]
        public string NumeroSequencialRegistro { get; set; }
       
    }
}
