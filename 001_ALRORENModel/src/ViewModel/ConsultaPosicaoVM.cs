/*
 * Position row for one recebível, holding typed values (dates, decimals, day counts, PDD figures)
 * next to string Descricao twins for display. The Descricao members are ordinary settable
 * properties, not computed ones, so whoever fills the object must format and assign them. Changing
 * DataPos or ValorNominal afterwards leaves DataPosDescricao or ValorNominalDescricao stale. The
 * class holds no logic.
 */
using System;

namespace ALROREN.Model.ViewModel
{
    public class ConsultaPosicaoVM
    {
        /// <summary>
        /// Every string from here through ValorPDDDescricao shadows the typed property below whose
        /// name lacks the Descricao suffix. They are independent storage, so an unset one stays
        /// null even when its typed value is filled.
        /// </summary>
        public string DataPosDescricao { get; set; }

        public string DataEmissaoTituloDescricao { get; set; }

        public string DataAquisicaoTituloDescricao { get; set; }

        public string DataVencimentoDescricao { get; set; }

        public string DataPagamentoDescricao { get; set; }

        public string ValorNominalDescricao { get; set; }

        public string ValorAquisicaoDescricao { get; set; }

        public string ValorPresenteDescricao { get; set; }
        
        public string ValorPresenteAtualizadoDescricao { get; set; }

        public string TaxaAACessaoDescricao { get; set; }

        public string TaxaAARecebivelDescricao { get; set; }

        public string TaxaPeriodoDescricao { get; set; }

        public string TaxaDiaDescricao { get; set; }

        public string ValorDiaDcAtualizadoDescricao { get; set; }

        public string ValorPDDDescricao { get; set; }

        public int Id { get; set; }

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

        /// <summary>
        /// These four dates are non-nullable DateTime. A position lacking, say, a payment date
        /// holds DateTime.MinValue unless the filler assigns something else.
        /// </summary>
        public DateTime DataEmissaoTitulo { get; set; }

        public DateTime DataAquisicaoTitulo { get; set; }

        public DateTime DataVencimento { get; set; }

        public DateTime DataPagamento { get; set; }

        public decimal ValorNominal { get; set; }

        public decimal ValorAquisicao { get; set; }

        public decimal ValorPresente { get; set; }

        public int DiasUteis { get; set; }

        public int DiasCalculados { get; set; }

        public decimal ValorPresenteAtualizado { get; set; }

        public decimal TaxaAACessao { get; set; }

        public decimal TaxaAARecebivel { get; set; }

        public decimal TaxaPeriodo { get; set; }

        public decimal TaxaDia { get; set; }

        public decimal ValorDiaDcAtualizado { get; set; }

        /// <summary>
        /// FaixaPDD is an int here, while the baixada position row carries its faixa as descriptive
        /// text.
        /// </summary>
        public int FaixaPDD { get; set; }

        public decimal ValorPDD { get; set; }

        public decimal PDD2682 { get; set; }

        public decimal PDD489 { get; set; }

        public string NumeroRemessa { get; set; }

        public int RecebivelImplantado { get; set; }
    }
}
