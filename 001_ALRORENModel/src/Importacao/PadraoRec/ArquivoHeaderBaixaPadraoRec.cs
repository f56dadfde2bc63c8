/*
 * Holds the header of an imported PadraoRec settlement file with four approval groups: Gestor,
 * Administrador, Consultor and Custodiante. Each group has a status string, a user and a nullable
 * date, and the class itself enforces no order between them.
 */
using System;

namespace ALROREN.Model.Importacao.PadraoRec
{
    /// <summary>
    /// Classe para representar a tabela de header dos arquivos recebidos
    /// </summary>
    public class ArquivoHeaderBaixaPadraoRec : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        /// <summary>
        /// Status fields have no default, so a group that has not been set reads null.
        /// </summary>
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public Nullable<System.DateTime> DataGestor { get; set; }
        public string JustificativaGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public Nullable<System.DateTime> DataAdministrador { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string StatusAprovacaoConsultor { get; set; }
        public string UsuarioConsultor { get; set; }
        public Nullable<System.DateTime> DataConsultor { get; set; }
        public string JustificativaConsultor { get; set; }
        /// <summary>
        /// Custodiante has no justification field, unlike the other three groups.
        /// </summary>
        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        public Nullable<System.DateTime> DataCustodiante { get; set; }
        /// <summary>
        /// NomeArquivo stores the file name on the header; ArquivoPadraoRecBaixa rows have none of
        /// their own.
        /// </summary>
        public string NomeArquivo { get; set; }
        #endregion
    }
}
