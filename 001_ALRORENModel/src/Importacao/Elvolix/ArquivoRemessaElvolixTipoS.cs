/*
 * Holds one S segment line: the originating contract, a group code and a monthly interest rate,
 * plus eligibility and exclusion state.
 */
using System;

namespace ALROREN.Model.Importacao.Elvolix
{
    /// <summary>
    /// Segment S detail record of an Elvolix file, linked to its header by IdHeaderRemessa.
    /// </summary>
    public class ArquivoRemessaElvolixTipoS : BaseModel
    {
        public ArquivoRemessaElvolixTipoS()
        {

        }
        public Guid Guid { get; set; }
        public int IdHeaderRemessa { get; set; }
        public int IdCarteira { get; set; }
        public string Banco { get; set; }
        public string Lote { get; set; }
        public string TipoRegistro { get; set; }
        public string SequencialDetalhe { get; set; }

        /// <summary>
        /// Spelled IdentidadeSeguimento here but IdentificacaoSeguimento in the Q and R classes, so
        /// code that maps segments by property name has to use each class's own spelling.
        /// </summary>
        public string IdentidadeSeguimento { get; set; }
        public string Reservado { get; set; }
        public string ValorFixo { get; set; }
        public string ValorFixo2 { get; set; }
        public string Reservado2 { get; set; }
        /// <summary>
        /// ContratoOriundo is text, so it can be matched against the main segment's Contrato string
        /// as read.
        /// </summary>
        public string ContratoOriundo { get; set; }
        public string Reservado3 { get; set; }
        public string Reservado4 { get; set; }
        public string Reservado5 { get; set; }
        public string CodigoGrupoOrgaoSistema { get; set; }
        /// <summary>
        /// Decimal like the R segment's TaxaJurosMensal, and 0 when unset.
        /// </summary>
        public decimal TaxaJurosMensal { get; set; }

        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }

        public string LinhaArquivo { get; set; }
    }
}
