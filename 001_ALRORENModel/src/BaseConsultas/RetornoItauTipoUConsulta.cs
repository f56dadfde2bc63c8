/*
 * Holds one record's fields as string properties added to whatever BaseConsulta declares, with
 * Display Orders running from 2 to 23 without gaps. The labels name interest, discount, rebate,
 * IOF, credited value and occurrence dates, mixed with filler fields. The class performs no
 * conversion or validation.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RetornoItauTipoUConsulta : BaseConsulta
    {
        [Display(Name = "Código Banco", Order = 2)]
        public string CodigoBanco { get; set; }
        [Display(Name = "Lote Serviço", Order = 3)]
        public string CodigoLote { get; set; }
        [Display(Name = "Registro", Order = 4)]
        public string Registro { get; set; }
        [Display(Name = "Número Registro", Order = 5)]
        public string NumeroRegistro { get; set; }
        [Display(Name = "Segmento", Order = 6)]
        public string Segmento { get; set; }
        [Display(Name = "Complemento de Registro", Order = 7)]
        public string Brancos { get; set; }
        [Display(Name = "Código Ocorrência", Order = 8)]
        public string CodigoOcorrencia { get; set; }
        /// <summary>
        /// These amounts are strings, so summing them means parsing first, and the class says
        /// nothing about decimal places.
        /// </summary>
        [Display(Name = "Juros Mora/Multa", Order = 9)]
        public string JurosMulta { get; set; }
        [Display(Name = "Valor Desconto Concedido", Order = 10)]
        public string ValorDesconto { get; set; }
        [Display(Name = "Valor Abatimento Concedido", Order = 11)]
        public string ValorAbatimento { get; set; }
        [Display(Name = "Valor IOF Recolhido", Order = 12)]
        public string ValorIof { get; set; }
        [Display(Name = "Valor Lançado Conta Corrente", Order = 13)]
        public string ValorCreditado { get; set; }
        /// <summary>
        /// This property has the same label as ValorCreditado, so headings built from Name alone
        /// show it twice. Only Order 13 versus 14, or the property name, separates the two.
        /// </summary>
        [Display(Name = "Valor Lançado Conta Corrente", Order = 14)]
        public string ValorCreditado2 { get; set; }
        [Display(Name = "Complemento de Registro", Order = 15)]
        public string Zeros { get; set; }
        /// <summary>
        /// The three occurrence and credit dates are plain strings, with no date format enforced
        /// here.
        /// </summary>
        [Display(Name = "Data Ocorrência", Order = 16)]
        public string DataOcorrencia { get; set; }
        [Display(Name = "Data Crédito", Order = 17)]
        public string DataCredito { get; set; }
        [Display(Name = "Ocorrência Pagador", Order = 18)]
        public string OcorrenciaPagador { get; set; }
        [Display(Name = "Data Ocorrência Pagador", Order = 19)]
        public string DataOcorrenciaPagador { get; set; }
        [Display(Name = "Valor Ocorrência", Order = 20)]
        public string ValorOcorrencia { get; set; }
        [Display(Name = "Complemento de Registro", Order = 21)]
        public string Brancos2 { get; set; }
        [Display(Name = "Complemento de Registro", Order = 22)]
        public string Zeros2 { get; set; }
        [Display(Name = "Complemento de Registro", Order = 23)]
        public string Brancos3 { get; set; }
    }
}
