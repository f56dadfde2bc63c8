/*
 * Holds one record's fields as string properties added to whatever BaseConsulta declares. Every
 * Display Order in this class lies between 2 and 37 with no gaps, and no property here uses Order
 * 1. The labels name bank, lot, record type, segment, account and amount fields. Between them sit
 * several filler fields, all labelled the same way. Nothing in the class parses or validates any
 * value.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    public class RetornoItauConsulta : BaseConsulta
    {
        [Display(Name = "Código Banco", Order = 2)]
        public string CodigoBanco { get; set; }
        [Display(Name = "Código Lote", Order = 3)]
        public string CodigoLote { get; set; }
        [Display(Name = "Tipo Registro", Order = 4)]
        public string TipoRegistro { get; set; }
        [Display(Name = "Número Registro", Order = 5)]
        public string NumeroRegistro { get; set; }
        [Display(Name = "Segmento", Order = 6)]
        public string Segmento { get; set; }
        [Display(Name = "Indicador Boleto DDA", Order = 7)]
        public string BoletoDDA { get; set; }
        [Display(Name = "Código Ocorrência", Order = 8)]
        public string CodigoOcorrencia { get; set; }
        /// <summary>
        /// Zeros, Zeros2 through Zeros7 and Brancos through Brancos4 all share the label
        /// "Complemento de Registro". A listing that uses Name alone shows identical headings, and
        /// only the property name or the Order tells them apart.
        /// </summary>
        [Display(Name = "Complemento de Registro", Order = 9)]
        public string Zeros { get; set; }
        [Display(Name = "Agência Mantenedora", Order = 10)]
        public string Agencia { get; set; }
        [Display(Name = "Complemento de Registro", Order = 11)]
        public string Zeros2 { get; set; }
        [Display(Name = "Conta Corrente Empresa", Order = 12)]
        public string Conta { get; set; }
        [Display(Name = "Complemento de Registro", Order = 13)]
        public string Zeros3 { get; set; }
        /// <summary>
        /// Dac, Dac2 and Dac3 are check-digit fields for different values: account, Nosso Número
        /// and collecting branch. Each is kept as a separate string, and no code here computes or
        /// compares them.
        /// </summary>
        [Display(Name = "Dígito de Auto-Conferência AG/Conta Empresa", Order = 14)]
        public string Dac { get; set; }
        [Display(Name = "Número Carteira Banco", Order = 15)]
        public string NumeroCarteira { get; set; }
        [Display(Name = "Nosso Número", Order = 16)]
        public string NossoNumero { get; set; }
        [Display(Name = "Dígito de Auto-Conferência Nosso Número", Order = 17)]
        public string Dac2 { get; set; }
        [Display(Name = "Complemento de Registro", Order = 18)]
        public string Brancos { get; set; }
        [Display(Name = "Complemento de Registro", Order = 19)]
        public string Zeros4 { get; set; }
        [Display(Name = "Seu Número", Order = 20)]
        public string SeuNumero { get; set; }
        [Display(Name = "Complemento de Registro", Order = 21)]
        public string Brancos2 { get; set; }
        [Display(Name = "Data Vencimento", Order = 22)]
        public string DataVencimento { get; set; }
        /// <summary>
        /// The title value, fees and errors are all strings. Any numeric or date meaning is left to
        /// the code that reads them.
        /// </summary>
        [Display(Name = "Valor Título", Order = 23)]
        public string ValorTitulo { get; set; }
        [Display(Name = "Complemento de Registro", Order = 24)]
        public string Zeros5 { get; set; }
        [Display(Name = "Agência Cobradora", Order = 25)]
        public string AgenciaCobradora { get; set; }
        [Display(Name = "Dígito de Auto-Conferência Agência Cobradora", Order = 26)]
        public string Dac3 { get; set; }
        [Display(Name = "Uso Empresa", Order = 27)]
        public string UsoEmpresa { get; set; }
        [Display(Name = "Complemento de Registro", Order = 28)]
        public string Zeros6 { get; set; }
        [Display(Name = "Código Inscrição", Order = 29)]
        public string CodigoInscricao { get; set; }
        [Display(Name = "Inscrição Número", Order = 30)]
        public string InscricaoNumero { get; set; }
        [Display(Name = "Nome Pagador", Order = 31)]
        public string NomePagador { get; set; }
        [Display(Name = "Complemento de Registro", Order = 32)]
        public string Brancos3 { get; set; }
        [Display(Name = "Complemento de Registro", Order = 33)]
        public string Zeros7 { get; set; }
        [Display(Name = "Tarifas/Custas", Order = 34)]
        public string TarifasCustas { get; set; }
        /// <summary>
        /// Errors stays one string, so several error codes in a single record remain unsplit here.
        /// </summary>
        [Display(Name = "Erros", Order = 35)]
        public string Erros { get; set; }
        [Display(Name = "Código Liquidação", Order = 36)]
        public string CodigoLiquidacao { get; set; }
        [Display(Name = "Complemento de Registro", Order = 37)]
        public string Brancos4 { get; set; }
    }
}
