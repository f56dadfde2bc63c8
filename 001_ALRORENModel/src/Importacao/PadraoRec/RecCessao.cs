/*
 * Carries the JSON body of REC standard API calls: one class for an assignment and one for a
 * write-off. Each holds its rows in Dados. Because rows map to stored lines by property name,
 * renaming a property here stops that field from being copied.
 */
using System;
using System.Collections.Generic;

namespace ALROREN.Model.Importacao.PadraoRec
{
    /// <summary>
    /// REC standard assignment sent through the API: its rows become ArquivoPadraoRecCessao
    /// lines by name.
    /// </summary>
    public class RecCessao
    {
        /// <summary>
        /// Dados is null when the body has no "Dados" entry, so callers must check it before
        /// looping.
        /// </summary>
        public List<RecCessaoDados> Dados { get; set; }
    }

    public class RecCessaoDados
    {
        public string CnpjCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public string CpfCnpjOriginador { get; set; }
        public string NomeOriginador { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public string Endereco { get; set; }
        public string Cep { get; set; }
        public string TipoTitulo { get; set; }
        public string Coobrigacao { get; set; }
        /// <summary>
        /// These dates are non-nullable. When one is missing from the JSON it becomes
        /// DateTime.MinValue instead of null, so a missing date looks like a real value.
        /// </summary>
        public DateTime DataEmissaoTitulo { get; set; }
        public DateTime DataAquisicaoTitulo { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataPagamento { get; set; }
        /// <summary>
        /// ValorNominal and ValorAquisicao become 0 when missing.
        /// </summary>
        public decimal ValorNominal { get; set; }
        public decimal ValorAquisicao { get; set; }
        /// <summary>
        /// IndicePos, PcIndice, TaxaPre and TipoOperacao are nullable, so a row can leave them out
        /// and they stay null.
        /// </summary>
        public int? IndicePos { get; set; }
        public decimal? PcIndice { get; set; }
        public decimal? TaxaPre { get; set; }
        public string ModalidadeOperacao { get; set; }
        public int? TipoOperacao { get; set; }
        public string TitulosSubstituidos { get; set; }
        public string Lastro { get; set; }
        public string InfoComplementar { get; set; }
    }

    /// <summary>
    /// REC standard write-off sent through the API: its rows become ArquivoPadraoRecBaixa lines
    /// by name.
    /// </summary>
    public class RecBaixa
    {
        /// <summary>
        /// Same shape as RecCessao: Dados is null when the body has none.
        /// </summary>
        public List<RecBaixaDados> Dados { get; set; }
    }

    public class RecBaixaDados
    {
        public string CnpjCarteira { get; set; }
        public string NomeCarteira { get; set; }
        public string CpfCnpjCedente { get; set; }
        public string NomeCedente { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NomeSacado { get; set; }
        public string SeuNumero { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataVencimento { get; set; }
        public DateTime DataPagamento { get; set; }
        /// <summary>
        /// ValorPago becomes 0 and the two dates become DateTime.MinValue when they are missing
        /// from a row.
        /// </summary>
        public decimal ValorPago { get; set; }
        /// <summary>
        /// TipoBaixa is nullable, so a row can leave it out.
        /// </summary>
        public int? TipoBaixa { get; set; }
    }
}
