/*
 * Holds the header of this settlement import as auto-properties only. The int IdCarteiraImportada
 * and the string IdCarteira are separate members, so each must be set on its own.
 * DataGravacaoArquivo is required, while DataImportacao may stay null.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Header of a Norrevia settlement file. Unlike the other headers, IdRegistro and IdCarteira are
    /// strings here, and the numeric portfolio key is IdCarteiraImportada.
    /// </summary>
    public class ArquivoHeaderBaixaNorrevia : BaseModel
    {
        public System.Guid Guid { get; set; }
        /// <summary>
        /// An int that defaults to 0 and is independent of the string IdCarteira below; this class
        /// does not keep the two in step.
        /// </summary>
        public int IdCarteiraImportada { get; set; }
        public string IdRegistro { get; set; }
        public string IdArquivoRemessa { get; set; }
        public string IdTipoMovimentoExtenso { get; set; }
        public string IdCarteira { get; set; }
        public string IdTipoServico { get; set; }
        public string IdTipoCobranca { get; set; }
        public string Filler { get; set; }
        public string Identificacao { get; set; }
        public string NumeroConvenio { get; set; }
        public string IndicadorNecessidadeCalculo { get; set; }
        public string Filler2 { get; set; }
        public string NomeCliente { get; set; }
        public string NumeroBancoCamara { get; set; }
        public string NomeBanco { get; set; }
        /// <summary>
        /// Non-nullable, so a header built without it reads DateTime.MinValue.
        /// </summary>
        public DateTime DataGravacaoArquivo { get; set; }
        public string Densidade { get; set; }
        public string LiteralDensidade { get; set; }
        public string Filler3 { get; set; }
        public string VersaoLayout { get; set; }
        public string CnpjConsultora { get; set; }
        public string Filler4 { get; set; }
        public string Filler5 { get; set; }
        public string Filler6 { get; set; }
        public string NumeroSequencial { get; set; }
        public string NomeArquivo { get; set; }
        /// <summary>
        /// Nullable, so a header can exist with no import date set yet.
        /// </summary>
        public DateTime? DataImportacao { get; set; }
    }
}
