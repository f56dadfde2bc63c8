/*
 * Q segment lines share the Banco, Lote, TipoRegistro and SequencialDetalhe prefix with the other
 * detail segments and are grouped under a header by IdHeaderRemessa. Client identity and address
 * are strings, so a CPF or CEP keeps its leading zeros.
 */
using System;

namespace ALROREN.Model.Importacao.Elvolix
{
    /// <summary>
    /// Segment Q detail record of an Elvolix file, carrying the client and contract data.
    /// </summary>
    public class ArquivoRemessaElvolixTipoQ : BaseModel
    {
        public ArquivoRemessaElvolixTipoQ()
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
        public string ValorFixo1 { get; set; }
        public string CpfCliente { get; set; }
        public string NomeCliente { get; set; }
        public string EnderecoCliente { get; set; }
        public string BairroCliente { get; set; }
        public string CepCliente { get; set; }
        public string CidadeCliente { get; set; }
        public string UfCliente { get; set; }
        public string ValorFixo2 { get; set; }
        public string CnpjOrgaoContrato { get; set; }
        public string OrgaoContrato { get; set; }
        /// <summary>
        /// Age is kept as text beside the birth date; nothing here derives one from the other.
        /// </summary>
        public string IdadeClienteDataCessao { get; set; }
        /// <summary>
        /// Non-nullable, so a line without a birth date holds DateTime.MinValue.
        /// </summary>
        public DateTime DataNascimentoCliente { get; set; }
        public string Reservado2 { get; set; }
        /// <summary>
        /// The installment count is a string and has to be parsed before any arithmetic.
        /// </summary>
        public string QuantidadeParcelas { get; set; }
        public string CodigoContrato { get; set; }
        public string CodigoOrgaoContrato { get; set; }

        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }

        public string LinhaArquivo { get; set; }
    }
}
