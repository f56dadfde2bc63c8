using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{ 
    /// <summary>
    /// Code-mapping entry: within a Sistema and TipoArquivo, NomeCampo plus ValorOrigem translate
    /// to ValorSaida.
    /// </summary>
    [Table("SATDominio")]
    public class SATDominio : BaseModel
    {
        public Guid Sistema { get; set; }               //Guid do Sistema - REC OUT - BTETRA - AMBIMA 3040 - COMPLIANCE, etc...
        public Guid TipoArquivo { get; set; }           //GUID do Tipo de Arquivo - SAT Layout
        public string NomeCampo { get; set; }           //Ex: "TipoPessoaFJ", "CPFCNPJ", "CodigoIncorporacaoSPB"
        public string ValorOrigem { get; set; }         //Ex: "F2 - REC", "F2", "CD.OPERACAO-2"
        public string ValorSaida { get; set; }          //Ex: "J", "CPF", "F1-REC"
        public string Observacao { get; set; }
    }
}
