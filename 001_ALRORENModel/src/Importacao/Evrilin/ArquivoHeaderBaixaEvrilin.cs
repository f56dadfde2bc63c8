/*
 * Holds the header of an imported Evrilin settlement file, which the rows point to through
 * IdHeader. Each approver role has its own group of status, user, date and justification fields,
 * and nothing in this class enforces an order between the roles.
 */
using System;

namespace ALROREN.Model.Importacao.Evrilin
{
    /// <summary>
    /// Header of a Evrilin settlement file. It uses the four-step approval of the PadraoRec headers.
    /// </summary>
    public class ArquivoHeaderBaixaEvrilin : BaseModel
    {
        #region Properties
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataImportacao { get; set; }
        /// <summary>
        /// DataBaixa is non-nullable, unlike the approval dates, so it reads DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime DataBaixa { get; set; }
        /// <summary>
        /// Status fields are strings with no default, so a role that has not been set reads null.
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
        /// The Custodiante group has no justification field, unlike the other three roles.
        /// </summary>
        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        public Nullable<System.DateTime> DataCustodiante { get; set; }
        /// <summary>
        /// NomeArquivo stores the file name on the header; the rows carry no file name.
        /// </summary>
        public string NomeArquivo { get; set; }
        #endregion
    }
}
