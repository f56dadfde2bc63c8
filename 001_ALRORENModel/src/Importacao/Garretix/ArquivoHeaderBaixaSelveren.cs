using System;

namespace ALROREN.Model.Importacao.Garretix
{
    /// <summary>
    /// Classe para representar a tabela de header dos arquivos recebidos
    /// </summary>
    public class ArquivoHeaderBaixaSelveren : BaseModel
    {
        #region Properties

        /// <summary>
        /// Header of a Selveren settlement file. Only the manager and the administrator approve it.
        /// </summary>
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        /// <summary>
        /// Each approval step keeps a status, a user, a nullable date and a justification. The date
        /// stays null until that step acts.
        /// </summary>
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public Nullable<System.DateTime> DataGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public Nullable<System.DateTime> DataAdministrador { get; set; }
        public string JustificativaGestor { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string NomeArquivo { get; set; }

        #endregion
    }
}
