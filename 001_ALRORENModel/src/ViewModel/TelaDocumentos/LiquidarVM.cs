/*
 * Input for one action on the record named by IdBaixado, with required-field attributes checked by
 * DataAnnotations validation.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class LiquidarVM
    {
        public int IdBaixado { get; set; }
        /// <summary>
        /// Valor is a non-nullable decimal, so it is never null and a value of 0 still satisfies
        /// [Required].
        /// </summary>
        [Required(ErrorMessage = "Informar um valor")]
        public decimal Valor { get; set; }
        [Required(ErrorMessage = "Informar uma data movimentação")]
        public DateTime DataMovimentacao { get; set; }
        [Required(ErrorMessage = "Informar um tipo de liquidação")]
        public int TipoLiquidacao { get; set; }
        [Required(ErrorMessage = "Informar uma Identificação Adicional")]
        public string IdentificacaoAdicional { get; set; }
        /// <summary>
        /// These four are nullable and carry no attribute, so they may be left empty;
        /// ValorRenegociado reads 0 when unset.
        /// </summary>
        public decimal? MoraPC { get; set; }
        public decimal? JurosPC { get; set; }
        public decimal? Mora { get; set; }
        public decimal? Juros { get; set; }
        public decimal ValorRenegociado { get; set; }
    }
}
