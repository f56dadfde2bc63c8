/*
 * Input for one action on the record named by IdBaixado; every other property is marked required.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class RecomprarVM
    {
        public int IdBaixado { get; set; }
        [Required(ErrorMessage = "Informar um valor")]
        public decimal Valor { get; set; }
        [Required(ErrorMessage = "Informar uma data movimentação")]
        public DateTime DataMovimentacao { get; set; }
        /// <summary>
        /// Of the four required properties only the string IdentificacaoAdicional can be null; the
        /// value types always pass [Required], including 0.
        /// </summary>
        [Required(ErrorMessage = "Informar um tipo de recompra")]
        public int TipoRecompra { get; set; }
        [Required(ErrorMessage = "Informar uma Identificação Adicional")]
        public string IdentificacaoAdicional { get; set; }
    }
}
