/*
 * Models a reconciliation response as nested types. The root holds a reference date, a status
 * object with an id and a description, an invoice stock summary, and a list of reconciliation
 * entries. Each entry carries its own dates, wallet, counts and totals, plus the user who
 * reconciled it. Every key is camelCase through JsonProperty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ALROREN.Model.IntegracaoCerc.Duplicatas.Conciliacao.Financiador
{
    public class ConciliacaoFinanciadorResponseCercDto
    {
        [JsonProperty("referenceDate")]
        public string ReferenceDate { get; set; }

        [JsonProperty("status")]
        public ConciliacaoFinanciadorStatus Status { get; set; }

        [JsonProperty("invoices")]
        public ConciliacaoFinanciadorInvoices Invoices { get; set; }

        /// <summary>
        /// Left null, not empty, when the key is missing from the JSON, so check for null before
        /// iterating.
        /// </summary>
        [JsonProperty("conciliationData")]
        public List<ConciliacaoFinanciadorInfo> ConciliationData{ get; set; }
    }

    public class ConciliacaoFinanciadorStatus
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("description")]
        public string Description{ get; set; }
    }

    public class ConciliacaoFinanciadorInvoices
    {
        /// <summary>
        /// StockCount and StockValue are numeric here, unlike the per-entry counts and totals,
        /// which stay strings.
        /// </summary>
        [JsonProperty("stockCount")]
        public int StockCount { get; set; }

        [JsonProperty("stockValue")]
        public decimal StockValue{ get; set; }
    }

    public class ConciliacaoFinanciadorInfo
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("calculationDate")]
        public string CalculationDate { get; set; }

        [JsonProperty("creationDate")]
        public string CreationDate { get; set; }

        [JsonProperty("processingDate")]
        public string ProcessingDate { get; set; }

        [JsonProperty("wallet")]
        public string Wallet { get; set; }

        /// <summary>
        /// Counts and totals in this class are strings, so values are kept as text and any
        /// arithmetic needs an explicit parse first.
        /// </summary>
        [JsonProperty("serviceInvoiceCount")]
        public string ServiceInvoiceCount { get; set; }

        [JsonProperty("mercantileInvoiceCount")]
        public string MercantileInvoiceCount { get; set; }

        [JsonProperty("serviceInvoiceTotal")]
        public string ServiceInvoiceTotal { get; set; }
        
        [JsonProperty("mercantileInvoiceTotal")]
        public string MercantileInvoiceTotal { get; set; }

        [JsonProperty("contractCountTotal")]
        public string ContractCountTotal { get; set; }

        [JsonProperty("contractValueTotal")]
        public string ContractValueTotal { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Null when the entry has no conciliationUser object in the JSON.
        /// </summary>
        [JsonProperty("conciliationUser")]
        public ConciliacaoFinanciadorUser ConciliationUser { get; set; }
    }

    public class ConciliacaoFinanciadorUser
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("companyDocument")] 
        public string CompanyDocument { get; set; }
        [JsonProperty("userDocumentNumber")]
        public string UserDocumentNumber { get; set; }
    }
}
