/*
 * Maps one row of HistoricoPDD_TitulosAlterados: a portfolio id, the change date, a title's
 * identifying strings and debtor document, its due date before and after, and an int FaixaPDD.
 * None of these members has a validation attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("HistoricoPDD_TitulosAlterados")]
    public class HistoricoPddTitulosAlteradosModel : BaseModel
    {
        public int IdCarteira { get; set; }
        public DateTime DataAlteracao { get; set; }
        public string TipoTitulo { get; set; } 
        public string NumeroDocumento { get; set; } 
        public string SeuNumero { get; set; } 
        public string CpfCnpjSacado { get; set; } 
        public DateTime DataVencimentoAnterior { get; set; }
        public DateTime DataVencimentoNova { get; set; }
        public int FaixaPDD { get; set; }
    }
}
