/*
 * Holds the header of an imported PadraoRec assignment file. It has the same four approval groups
 * as the settlement header, plus liquidation and Registradora integration state. Its only logic is
 * DataIntegracaoRegistradoraString, which turns the nullable integration date into text on each
 * read.
 */
using System;

namespace ALROREN.Model.Importacao.PadraoRec
{
    /// <summary>
    /// Classe para representar a tabela de header dos arquivos recebidos
    /// </summary>
    public class ArquivoHeaderCessaoPadraoRec : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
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
        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        public Nullable<System.DateTime> DataCustodiante { get; set; }
        public string NomeArquivo { get; set; }
        /// <summary>
        /// DataLiquidacao is nullable while Liquidado is a separate bool; this class does not keep
        /// the two in step.
        /// </summary>
        public Nullable<System.DateTime> DataLiquidacao { get; set; }
        public Nullable<System.DateTime> DataIntegracaoRegistradora { get; set; }
        /// <summary>
        /// Gives an empty string when DataIntegracaoRegistradora is null. Otherwise it gives
        /// day/month/four-digit year and 24-hour time with seconds. No culture is passed, so the
        /// current culture supplies the date and time separators.
        /// </summary>
        public string DataIntegracaoRegistradoraString => DataIntegracaoRegistradora == null ? "" : ((DateTime)DataIntegracaoRegistradora).ToString("dd/MM/yyyy HH:mm:ss");
        public string UsuarioIntegracaoRegistradora { get; set; }
        /// <summary>
        /// The Registradora status and description are free strings and are not checked here.
        /// </summary>
        public string StatusIntegracaoRegistradora { get; set; }
        public string DescricaoIntegracaoRegistradora { get; set; }
        /// <summary>
        /// ConsultorRegistradoraId is a nullable int, so no id is stored as null rather than 0.
        /// </summary>
        public Nullable<int> ConsultorRegistradoraId { get; set; }
        public bool Liquidado { get; set; }
        #endregion
    }
}
