/*
 * Carries one calculated receivable row, including settlement data, as settable properties without
 * logic. Unlike DadosRecCalculadoVM, DataPos is a string here, and DiasUteis, DiasCalculados and
 * FaixaPDD are nullable ints. The class also adds RecebivelImplantado, the paid, fine and interest
 * amounts, and TipoBaixa. Monetary and rate values remain strings.
 */
using System.Text.Json.Serialization;

namespace ALROREN.Model.ViewModel.API
{
    public class DadosRecCalculadoBaixadosVM
    {
        public string DataPos { get; set; }
        public int IdCarteira { get; set; }
        public string Cnpj { get; set; }
        public string CpfCnpjOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string CNAE { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public string TipoNF { get; set; }
        public string NFE { get; set; }
        public string NumeroBanco { get; set; }
        public string Endereco { get; set; }
        public string CEP { get; set; }
        public string TipoTitulo { get; set; }
        public string Coobrigacao { get; set; }
        public string DataEmissaoTitulo { get; set; }
        public string DataAquisicaoTitulo { get; set; }
        public string DataVencimento { get; set; }
        public string DataPagamento { get; set; }
        public string ValorNominal { get; set; }
        public string ValorAquisicao { get; set; }
        public string ValorPresente { get; set; }
        /// <summary>
        /// The nullable ints let the day counts be absent, which stays distinct from zero.
        /// </summary>
        public int? DiasUteis { get; set; }
        public int? DiasCalculados { get; set; }
        public string ValorPresenteAtualizado { get; set; }
        public string TaxaAACessao { get; set; }
        public string TaxaAARecebivel { get; set; }
        public string TaxaPeriodo { get; set; }
        public string TaxaDia { get; set; }
        public string ValorDiaDcAtualizado { get; set; }
        public int? FaixaPDD { get; set; }
        public string ValorPDD { get; set; }
        public string NumeroRemessa { get; set; }
        public int? RecebivelImplantado { get; set; }
        public string Justificativa { get; set; }
        public string ValorPago { get; set; }
        public string ValorMulta { get; set; }
        public string ValorJuros { get; set; }

        /// <summary>
        /// System.Text.Json reads and writes this property under the JSON name TipoMovimento, so a
        /// payload key named TipoBaixa is not bound to it.
        /// </summary>
        [JsonPropertyName("TipoMovimento")]
        public string TipoBaixa { get; set; }
        public string InfoComplementar { get; set; }
    }
}
