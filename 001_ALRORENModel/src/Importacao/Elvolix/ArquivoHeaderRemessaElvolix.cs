/*
 * Gathers what is known about one imported file at header level, and detail segment records in the
 * same namespace refer to it by IdHeaderRemessa. Header-record fields stay strings except
 * DataGeracao, so agency, account and CNPJ text keeps leading zeros as read.
 */
using System;

namespace ALROREN.Model.Importacao.Elvolix
{
    /// <summary>
    /// Header of an Elvolix remittance file. It holds the header record fields, the staged
    /// approvals and the settlement state.
    /// </summary>
    public class ArquivoHeaderRemessaElvolix : BaseModel
    {

        /// <summary>
        /// The empty constructor leaves Guid as Guid.Empty, Liquidado false, every non-nullable
        /// DateTime at DateTime.MinValue, and every string and nullable date null.
        /// </summary>
        public ArquivoHeaderRemessaElvolix()
        {

        }
        public Guid Guid { get; set; }
        public DateTime DataImportacao { get; set; }
        public int IdCarteira { get; set; }
        public string NomeArquivo { get; set; }

        public string Banco { get; set; }
        public string Lote { get; set; }
        public string TipoRegistro { get; set; }
        public string Reservado { get; set; }
        public string TipoInscricaoEmpresa { get; set; }
        public string CnpjEmpresa { get; set; }
        public string Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }
        public string Reservado2 { get; set; }
        public string NomeFundo { get; set; }
        public string NomeBanco { get; set; }
        public string Reservado3 { get; set; }
        public string CodigoRemessaRetorno { get; set; }
        /// <summary>
        /// Non-nullable, so a header without a generation date can only be held here as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataGeracao { get; set; }
        public string Reservado4 { get; set; }
        public string CodigoCessao { get; set; }
        public string VersaoLayout { get; set; }
        public string Reservado5 { get; set; }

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

        /// <summary>
        /// Liquidado defaults to false and DataLiquidacao to null; nothing in this class keeps the
        /// two consistent.
        /// </summary>
        public bool Liquidado { get; set; }
        public DateTime? DataLiquidacao { get; set; }
        public string LinhaArquivo { get; set; }
        public string Trailer { get; set; }
    }
}
