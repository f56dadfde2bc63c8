/*
 * Carries one detail record of this remittance layout as auto-properties only. Amounts are
 * decimal, with ValorNF the only nullable one, and the issue and due dates are required.
 * Eligibility fields, an optional exclusion trail and the raw line follow the parsed values.
 */
using System;

namespace ALROREN.Model.Importacao
{
    /// <summary>
    /// Detail line of a Norrevia remittance in the layout this class is named for, linked to its
    /// header through IdHeaderRemessa.
    /// </summary>
    public class ArquivoRemessaNorreviaL : BaseModel
    {
        public System.Guid Guid { get; set; }
        public int IdHeaderRemessa { get; set; }
        /// <summary>
        /// The detail id is a string here, while IdHeaderRemessa is an int.
        /// </summary>
        public string IdResistroDetalhe { get; set; }
        public string CodigoIdDocumento { get; set; }
        public string NumeroTitulo { get; set; }
        public string Filler { get; set; }
        /// <summary>
        /// ValorNominal and ValorTotal are non-nullable decimals that default to 0 when unset.
        /// </summary>
        public decimal ValorNominal { get; set; }
        public string CodigoInscricao { get; set; }
        public string NumeroInscricao { get; set; }
        public string NomeSacado { get; set; }
        public string EnderecoCompleto { get; set; }
        public string Cep { get; set; }
        public string NomeCidade { get; set; }
        public string SiglaEstado { get; set; }
        public string NumeroPedido { get; set; }
        public string TipoLastro { get; set; }
        public System.DateTime DataEmissao { get; set; }
        public decimal ValorTotal { get; set; }
        public System.DateTime DataVencimento { get; set; }
        public string RatingSacado { get; set; }
        public string CodigoVerificacaoNf { get; set; }
        public string InscricaoMunicipal { get; set; }
        public string CodigoMunicipio { get; set; }
        public string Filler2 { get; set; }
        public string IdCupom { get; set; }
        public string NumeroNF { get; set; }
        /// <summary>
        /// Nullable, so a record with no value here keeps null rather than 0.
        /// </summary>
        public Nullable<decimal> ValorNF { get; set; }
        public string ChaveAcesso { get; set; }
        public string Filler3 { get; set; }
        /// <summary>
        /// The sequence is kept as a string, so its text and width stay as assigned.
        /// </summary>
        public string NumeroSequencial { get; set; }
        public string StatusElegibilidade { get; set; }
        public string MotivosElegibilidade { get; set; }
        /// <summary>
        /// Null when no exclusion date has been set; the user, justification and status strings are
        /// independent of it.
        /// </summary>
        public DateTime? DataExclusao { get; set; }
        public string UsuarioExclusao { get; set; }
        public string JustificativaExclusao { get; set; }
        public string StatusExclusao { get; set; }
        public string LinhaArquivo { get; set; }
    }
}
