using System;
using System.Data.SqlTypes;


namespace ALROREN.Model.ViewModel.API.Arquivos.Baixa.Garretix
{
    /// <summary>
    /// One settlement row of the Garretix layout. Parcela is an int, while the amounts are strings.
    /// </summary>
    public class ArquivoBaixaGarretixVM
    {
        //Informações extras
        public Guid Guid { get; set; }
        public string IdRegistro { get; set; }
        public string CCB { get; set; }  
        public int Parcela { get; set; }
        public string DataPagamento { get; set; }
        /// <summary>
        /// Valor, Principal, Juros, MultaMora and Desconto are kept apart as in the file; nothing
        /// here checks that they add up.
        /// </summary>
        public string Valor { get; set; }
        public string Principal { get; set; }
        public string Juros { get; set; }
        public string MultaMora { get; set; }
        public string Desconto { get; set; }
        public int IdCarteira { get; set; }
        public string DataImportacao { get; set; }
        /// <summary>
        /// Eligibility result and its reasons for this row.
        /// </summary>
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        //Controle exclusão
        public string DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
    }
}
