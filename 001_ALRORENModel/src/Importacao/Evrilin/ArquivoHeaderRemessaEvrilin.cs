/*
 * Holds only import metadata for a file, with no header-record fields, and detail rows point to it
 * through ArquivoRemessaEvrilin.IdHeader.
 */
using System;

namespace ALROREN.Model.Importacao.Evrilin
{
    /// <summary>
    /// File-level record of a Evrilin import. Each approval stage (manager, administrator,
    /// consultant, custodian) keeps its own status, user and nullable date.
    /// </summary>
    public class ArquivoHeaderRemessaEvrilin: BaseModel
    {
        public Guid Guid { get; set; }

        public int IdCarteira { get; set; }

        /// <summary>
        /// DataImportacao is set on the file here and again on each detail row; nothing ties the
        /// two values together.
        /// </summary>
        public DateTime DataImportacao { get; set; }

        public string StatusAprovacaoGestor { get; set; }
        public string UsuarioGestor { get; set; }
        public DateTime? DataGestor { get; set; }
        public string JustificativaGestor { get; set; }

        public string StatusAprovacaoAdministrador { get; set; }
        public string UsuarioAdministrador { get; set; }
        public DateTime? DataAdministrador { get; set; }
        public string JustificativaAdministrador { get; set; }

        public string StatusAprovacaoConsultor { get; set; }
        public string UsuarioConsultor { get; set; }
        public DateTime? DataConsultor { get; set; }
        public string JustificativaConsultor { get; set; }

        /// <summary>
        /// The custodian stage has no justification field, unlike the other three.
        /// </summary>
        public string StatusAprovacaoCustodiante { get; set; }
        public string UsuarioCustodiante { get; set; }
        public DateTime? DataCustodiante { get; set; }

        public string NomeArquivo { get; set; }
    }
}
