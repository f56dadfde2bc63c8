/*
 * Input for one action on IdBaixado where only DataRepactuacao and IdentificacaoAdicional are
 * marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class RepactuacaoVM
    {
        public int IdBaixado { get; set; }
        [Required(ErrorMessage = "Informar uma data repactuação")]
        public DateTime DataRepactuacao { get; set; }
        /// <summary>
        /// Valor is optional and nullable, while ValorCalc is a plain decimal that reads 0 when
        /// unset.
        /// </summary>
        public decimal? Valor { get; set; }
        public decimal ValorCalc { get; set; }
        /// <summary>
        /// Nullable, so DataVencimento may be left null.
        /// </summary>
        public DateTime? DataVencimento { get; set; }
        [Required(ErrorMessage = "Informar uma Identificação Adicional")]
        public string IdentificacaoAdicional { get; set; }
        public decimal? MoraPC { get; set; }
        public decimal? JurosPC { get; set; }
        public decimal? Mora { get; set; }
        public decimal? Juros { get; set; }
        public decimal ValorRenegociado { get; set; }
    }
}
