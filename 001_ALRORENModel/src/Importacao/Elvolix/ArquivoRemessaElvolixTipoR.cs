/*
 * Holds one R segment line: client registration code, ValorAf, monthly interest rate and
 * installment number, with decimals where arithmetic applies and strings elsewhere, alongside the
 * shared eligibility and exclusion fields.
 */
using System;

namespace ALROREN.Model.Importacao.Elvolix
{
    /// <summary>
    /// Segment R detail record of an Elvolix file, with its own eligibility and exclusion state.
    /// </summary>
    public class ArquivoRemessaElvolixTipoR : BaseModel
    {
        public ArquivoRemessaElvolixTipoR()
        {

        }
        public Guid Guid { get; set; }
        public int IdHeaderRemessa { get; set; }
        public int IdCarteira { get; set; }
        public string Banco { get; set; }
        public string Lote { get; set; }
        public string TipoRegistro { get; set; }
        public string SequencialDetalhe { get; set; }

        public string IdentificacaoSeguimento { get; set; }
        public string Reservado { get; set; }
        public string ValorFixo { get; set; }
        public string ValorFixo2 { get; set; }
        public string ValorFixo3 { get; set; }
        public string ValorFixo4 { get; set; }
        public string CodigoMatriculaCliente { get; set; }
        public string ValorFixo5 { get; set; }
        /// <summary>
        /// ValorAf and TaxaJurosMensal default to 0 when unset, so 0 cannot tell a zero value from
        /// a missing one.
        /// </summary>
        public decimal ValorAf { get; set; }
        public string ValorFixo6 { get; set; }
        public decimal TaxaJurosMensal { get; set; }
        public string ValorFixo7 { get; set; }
        public string ValorFixo8 { get; set; }
        /// <summary>
        /// NumeroParcela is text, like the main segment's NumeroParcela, so the two can be compared
        /// as strings.
        /// </summary>
        public string NumeroParcela { get; set; }
        public string Reservado2 { get; set; }

        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }

        public string LinhaArquivo { get; set; }
    }
}
