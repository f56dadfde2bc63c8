/*
 * Carries one calculated receivable row as settable properties without logic. DataPos is a
 * DateTime and IdCarteira an int, while every other field, including the day counts, rates and
 * amounts, is a string that is never parsed here.
 */
using System;

namespace ALROREN.Model.ViewModel.API
{
    public class DadosRecCalculadoVM
    {
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue instead of null.
        /// </summary>
        public DateTime DataPos { get; set; }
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
        /// DiasUteis, DiasCalculados and FaixaPDD are strings here but nullable ints in
        /// DadosRecCalculadoBaixadosVM, so copying between the two needs conversion.
        /// </summary>
        public string DiasUteis { get; set; }
        public string DiasCalculados { get; set; }
        public string ValorPresenteAtualizado { get; set; }
        public string TaxaAACessao { get; set; }
        public string TaxaAARecebivel { get; set; }
        public string TaxaPeriodo { get; set; }
        public string TaxaDia { get; set; }
        public string ValorDiaDcAtualizado { get; set; }
        public string FaixaPDD { get; set; }
        public string ValorPDD { get; set; }
        public string NumeroRemessa { get; set; }
        public string Justificativa { get; set; }
        public string InfoComplementar { get; set; }
    }
}
