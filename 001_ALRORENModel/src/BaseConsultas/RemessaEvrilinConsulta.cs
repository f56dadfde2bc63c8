/*
 * Holds one Evrilin receivables row as 35 string properties derived from BaseConsulta, each with a
 * DataAnnotations Display label and Order. Its first seven columns match BaixaEvrilinConsulta by
 * name, label and Order. Orders 8 to 29 are specific to this row kind, and nothing here converts
 * their dates, rates or amounts from strings.
 */
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.BaseConsultas
{
    /// <summary>
    /// One Evrilin receivables row holding assignor, debtor, address and pricing data. Order runs
    /// 1 to 35 without gaps, and the last six columns line up with BaixaEvrilinConsulta.
    /// </summary>
    public class RemessaEvrilinConsulta : BaseConsulta
    {
        [Display(Name = "Id", Order = 1)]
        public string Id { get; set; }
        /// <summary>
        /// As in BaixaEvrilinConsulta, this string property named Guid hides the System.Guid type
        /// for simple-name lookups inside the class. Code added here must write System.Guid to
        /// reach the type.
        /// </summary>
        [Display(Name = "Guid Registro", Order = 2)]
        public string Guid { get; set; }

        [Display(Name = "Id Carteira", Order = 3)]
        public string IdCarteira { get; set; }

        [Display(Name = "CPF/CNPJ Cedente", Order = 4)]
        public string CpfCnpjCedente { get; set; }

        [Display(Name = "Nome Cedente", Order = 5)]
        public string NomeCedente { get; set; }

        [Display(Name = "Data Importação", Order = 6)]
        public string DataImportacao { get; set; }

        [Display(Name = "Número Documento", Order = 7)]
        public string NumeroDocumento { get; set; }

        [Display(Name = "CPF/CNPJ Sacado", Order = 8)]
        public string CpfCnpjSacado { get; set; }

        [Display(Name = "Nome Sacado", Order = 9)]
        public string NomeSacado { get; set; }

        /// <summary>
        /// DataBase is a date column labelled Data Base. Like Data Vencimento and Data Nascimento
        /// it is a string, so its format is whatever was stored in it.
        /// </summary>
        [Display(Name = "Data Base", Order = 10)]
        public string DataBase { get; set; }

        [Display(Name = "Data Vencimento", Order = 11)]
        public string DataVencimento { get; set; }

        [Display(Name = "Valor Parcela", Order = 12)]
        public string ValorParcela { get; set; }

        [Display(Name = "Data Nascimento", Order = 13)]
        public string DataNascimento { get; set; }

        [Display(Name = "Uf", Order = 14)]
        public string Uf { get; set; }

        [Display(Name = "Sexo", Order = 15)]
        public string Sexo { get; set; }

        [Display(Name = "Rua", Order = 16)]
        public string Rua { get; set; }

        [Display(Name = "Número", Order = 17)]
        public string Numero { get; set; }

        [Display(Name = "Complemento", Order = 18)]
        public string Complemento { get; set; }

        [Display(Name = "Cidade", Order = 19)]
        public string Cidade { get; set; }

        [Display(Name = "Bairro", Order = 20)]
        public string Bairro { get; set; }

        /// <summary>
        /// The postal code is split over two columns, Número Cep and Sufixo Número Cep, unlike the
        /// single CEP column of RemessaCnab900Consulta. This class does not join them.
        /// </summary>
        [Display(Name = "Número Cep", Order = 21)]
        public string NumeroCep { get; set; }

        [Display(Name = "Sufixo Número Cep", Order = 22)]
        public string SufixoNumeroCep { get; set; }

        [Display(Name = "Valor Líquido", Order = 23)]
        public string ValorLiquido { get; set; }

        [Display(Name = "Valor Taxa Operação", Order = 24)]
        public string ValorTaxaOperacao { get; set; }

        /// <summary>
        /// Taxa Ano and Taxa Mês are separate strings. This class does not derive one from the
        /// other, so setting one leaves the other unchanged.
        /// </summary>
        [Display(Name = "Taxa Ano", Order = 25)]
        public string TaxaAno { get; set; }

        [Display(Name = "Taxa Mês", Order = 26)]
        public string TaxaMes { get; set; }

        [Display(Name = "Custo Emissão CCB", Order = 27)]
        public string CustoEmissaoCCB { get; set; }

        [Display(Name = "Valor IOF", Order = 28)]
        public string ValorIof { get; set; }

        /// <summary>
        /// Custo Efetivo Total at Order 29 is the last Evrilin-only column, and Order 30 follows
        /// directly. Adding a column here means moving the shared trailing columns, which would
        /// break their alignment with BaixaEvrilinConsulta.
        /// </summary>
        [Display(Name = "Custo Efetivo Total", Order = 29)]
        public string CustoEfetivoTotal { get; set; }

        /// <summary>
        /// Orders 30 to 35 must stay aligned with BaixaEvrilinConsulta if the two grids are meant
        /// to line up column by column.
        /// </summary>
        [Display(Name = "Status Elegibilidade", Order = 30)]
        public string StatusElegibilidade { get; set; }
        [Display(Name = "Motivos Elegibilidade", Order = 31)]
        public string MotivosElegibilidade { get; set; }

        [Display(Name = "Data Exclusão", Order = 32)]
        public string DataExclusao { get; set; }

        [Display(Name = "Usuário Exclusão", Order = 33)]
        public string UsuarioExclusao { get; set; }

        [Display(Name = "Justificativa Exclusão", Order = 34)]
        public string JustificativaExclusao { get; set; }

        [Display(Name = "Status Exclusão", Order = 35)]
        public string StatusExclusao { get; set; }
    }
}
