/*
 * Maps JSON from the reconciliation API onto DTOs annotated for Newtonsoft.Json.
 * ConciliacaoResponseDto is a paging envelope whose Content list holds
 * ConciliacaoResponseContentDto items, and each item holds a list of ConciliacoesDiariasPorMoedum
 * balances keyed by currency code. ConciliacaoParcelasResponseDto describes single installments
 * and is internal, so only this assembly can use it. The JsonProperty names bind only under
 * Newtonsoft.Json; System.Text.Json, also imported here, ignores them and would match the
 * PascalCase property names instead.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json;

//https://developer.cerc.com.br/docs/api/conciliations#operation/getParticipantIdentifiedParcels

namespace ALROREN.Model.IntegracaoCerc.Conciliacao
{
    internal class ConciliacaoParcelasResponseDto
    {
        [JsonProperty("tipoCedula")]
        public string TipoCedula { get; set; }
        /// <summary>
        /// IdContrato, IdParcela and NumeroParcela are int, so a JSON null or a value outside the
        /// Int32 range makes Newtonsoft throw during deserialization.
        /// </summary>
        [JsonProperty("idContrato")]
        public int IdContrato { get; set; }
        [JsonProperty("idParcela")]
        public int IdParcela { get; set; }
        [JsonProperty("documentoDevedor")]
        public string DocumentoDevedor { get; set; }
        /// <summary>
        /// Dates such as DataVencimentoParcela and DataRegistro stay strings, so parsing them and
        /// choosing their format is left to the caller.
        /// </summary>
        [JsonProperty("dataVencimentoParcela")]
        public string DataVencimentoParcela { get; set; }
        /// <summary>
        /// Amounts here are double, unlike the decimal amounts of the import models, so moving them
        /// across needs an explicit cast.
        /// </summary>
        [JsonProperty("valorNominalParcela")]
        public double ValorNominalParcela { get; set; }
        [JsonProperty("codigoCedula")]
        public string CodigoCedula { get; set; }
        [JsonProperty("codigoMoeda")]
        public string CodigoMoeda { get; set; }
        [JsonProperty("dataRegistro")]
        public string DataRegistro { get; set; }
        [JsonProperty("codigoControleParcela")]
        public string CodigoControleParcela { get; set; }
        [JsonProperty("numeroParcela")]
        public int NumeroParcela { get; set; }
        [JsonProperty("carteira")]
        public string Carteira { get; set; }
        [JsonProperty("saldoDevedor")]
        public double SaldoDevedor { get; set; }
    }

    public class ConciliacaoResponseDto
    {
        [JsonProperty("content")]
        public List<ConciliacaoResponseContentDto> Content { get; set; }
        [JsonProperty("totalPages")]
        public int TotalPages { get; set; }
        [JsonProperty("totalElements")]
        public int TotalElements { get; set; }
        /// <summary>
        /// Last, First and Empty are read as sent; nothing here computes them from Number, Size or
        /// TotalPages.
        /// </summary>
        [JsonProperty("last")]
        public bool Last { get; set; }
        [JsonProperty("numberOfElements")]
        public int NumberOfElements { get; set; }
        [JsonProperty("first")]
        public bool First { get; set; }
        [JsonProperty("size")]
        public int Size { get; set; }
        [JsonProperty("number")]
        public int Number { get; set; }
        [JsonProperty("empty")]
        public bool Empty { get; set; }
    }

    public class ConciliacaoResponseContentDto
    {
        [JsonProperty("id")]
        public int Id { get; set; }
        [JsonProperty("dataReferencia")]
        public string DataReferencia { get; set; }
        [JsonProperty("cnpjDetentor")]
        public string CnpjDetentor { get; set; }
        [JsonProperty("conciliacoesDiariasPorMoeda")]
        public List<ConciliacoesDiariasPorMoedum> ConciliacoesDiariasPorMoeda { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("tipoAtivo")]
        public string TipoAtivo { get; set; }
        [JsonProperty("carteira")]
        public string Carteira { get; set; }
        [JsonProperty("linkArquivo")]
        public string LinkArquivo { get; set; }
        /// <summary>
        /// LinkArquivo10 is typed as object, so any JSON value, including null, deserializes into
        /// it and callers must check its runtime type.
        /// </summary>
        [JsonProperty("linkArquivo10")]
        public object LinkArquivo10 { get; set; }
        [JsonProperty("quantidadeParcelasRegistradasAtivas")]
        public int QuantidadeParcelasRegistradasAtivas { get; set; }
        [JsonProperty("quantidadeDevedores")]
        public int QuantidadeDevedores { get; set; }
        [JsonProperty("razaosocial")]
        public string Razaosocial { get; set; }
    }

    public class ConciliacoesDiariasPorMoedum
    {
        [JsonProperty("codigoMoeda")]
        public string CodigoMoeda { get; set; }
        /// <summary>
        /// SaldoParcelasRegistradasAtivas is a double balance paired with CodigoMoeda; one entry
        /// exists per currency code the response lists.
        /// </summary>
        [JsonProperty("saldoParcelasRegistradasAtivas")]
        public double SaldoParcelasRegistradasAtivas { get; set; }
    }

}
