/*
 * Declares two near-identical header classes that share only BaseModel, so a field added to one is
 * not present in the other. Each holds an import date, a file name, and a status, user, nullable
 * date and justification for each of two approval roles.
 */
using System;

namespace ALROREN.Model.Importacao.Garretix
{
    /// <summary>
    /// Minimal Garretix remittance header: only manager and administrator approvals are tracked,
    /// with no layout fields.
    /// </summary>
    public class ArquivoHeaderRemessaGarretix : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// DataImportacao is non-nullable, while each role's date is nullable and can stay empty
        /// until that role is recorded.
        /// </summary>
        public DateTime DataImportacao { get; set; }
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public DateTime? DataGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public DateTime? DataAdministrador { get; set; }
        /// <summary>
        /// Both justifications come after the status groups, unlike the Ralrotro and Selveren
        /// headers, which keep each justification inside its role's group.
        /// </summary>
        public string JustificativaGestor { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string NomeArquivo { get; set; }
        /// <summary>
        /// Nullable settlement date, present only on this header type.
        /// </summary>
        public DateTime? DataLiquidacao { get; set; }
    }
    /// <summary>
    /// Garretix settlement header mirrors the remittance header without DataLiquidacao.
    /// </summary>
    public class ArquivoHeaderBaixaGarretix : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        /// <summary>
        /// Field order and nullability match ArquivoHeaderRemessaGarretix field for field, up to
        /// NomeArquivo.
        /// </summary>
        public DateTime DataImportacao { get; set; }
        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public DateTime? DataGestor { get; set; }
        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public DateTime? DataAdministrador { get; set; }
        public string JustificativaGestor { get; set; }
        public string JustificativaAdministrador { get; set; }
        public string NomeArquivo { get; set; }
    }
}
