/*
 * Input for one action on IdBaixado with an amount, a date and a text field, all marked required;
 * only the string can fail that check by being null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class RetirarVM
    {
        public int IdBaixado { get; set; }
        [Required(ErrorMessage = "Informar um valor")]
        public decimal Valor { get; set; }
        [Required(ErrorMessage = "Informar uma data retirada")]
        public DateTime DataRetirada { get; set; }
        [Required(ErrorMessage = "Informar uma Identificação Adicional")]
        public string IdentificacaoAdicional { get; set; }
    }
}
