/*
 * Stores one imported row as typed values: document and debtor ids, a set of due dates,
 * installment and nominal amounts and counts, debtor details, rates, costs and the cedente fields.
 * Dates and decimals are non-nullable, so an unset field reads as DateTime.MinValue or 0 rather
 * than null.
 */
using System;

namespace ALROREN.Model.Importacao.Evrilin
{
    /// <summary>
    /// One imported detail row of a Evrilin remittance file. It is tied to its file header through
    /// IdHeader and carries its own eligibility outcome and exclusion record.
    /// </summary>
    public class ArquivoRemessaEvrilin : BaseModel
    {
        public Guid Guid { get; set; }

        public int IdHeader { get; set; }

        public int IdCarteira { get; set; }

        public DateTime DataImportacao { get; set; }

        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }

        public string NumeroDocumento { get; set; }
        public string CpfCnpjSacado { get; set; }
        public DateTime DataBase { get; set; }

        /// <summary>
        /// The first, next, last and plain due dates are stored independently; no rule here keeps
        /// the first before the next or the next before the last.
        /// </summary>
        public DateTime DataPrimeiroVencimento { get; set; }

        public DateTime DataUltimoVencimento { get; set; }
        public DateTime DataProximoVencimento { get; set; }
        public DateTime DataVencimento { get; set; }

        public decimal ValorParcela { get; set; }
        public decimal ValorNominal { get; set; }
        /// <summary>
        /// Installment counts are int, so they compare directly, but nothing here keeps
        /// QuantidadeParcelasAberto at or below QuantidadeParcelasAverbadas.
        /// </summary>
        public int QuantidadeParcelasAverbadas { get; set; }
        public int QuantidadeParcelasAberto { get; set; }

        public DateTime DataNascimento { get; set; }
        public string Uf { get; set; }
        public string NomeSacado { get; set; }
        public string Sexo { get; set; }
        public string Rua { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Cidade { get; set; }
        public string Bairro { get; set; }
        /// <summary>
        /// The CEP is held in two strings, NumeroCep and SufixoNumeroCep.
        /// </summary>
        public string NumeroCep { get; set; }
        public string SufixoNumeroCep { get; set; }

        public decimal ValorLiquido { get; set; }
        public decimal ValorTaxaOperacao { get; set; }
        /// <summary>
        /// TaxaAno and TaxaMes are stored side by side; neither is computed from the other.
        /// </summary>
        public decimal TaxaAno { get; set; }
        public decimal TaxaMes { get; set; }

        public decimal CustoEmissaoCCB { get; set; }
        public decimal ValorIof { get; set; }
        public decimal CustoEfetivoTotal { get; set; }

        public decimal ValorAquisicao { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string TipoTitulo { get; set; }       
    }
}
