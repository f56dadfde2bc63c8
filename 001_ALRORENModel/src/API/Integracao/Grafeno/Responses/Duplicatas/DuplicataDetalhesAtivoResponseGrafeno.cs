/*
 * Describes a detail JSON response, mapped with Newtonsoft.Json attributes. The root holds data,
 * data holds id, type and attributes, and attributes carries identifiers, dates as text, money
 * values, flags and three party objects. Each money value comes both as a Decimal and as a
 * formatted string, so the number and its display text are read separately. Endorser is flat,
 * while EndorserOriginal and Payer wrap their fields in data and attributes. Reaching a payer's
 * name therefore takes Payer.Data.Attributes.Name, with a null check at each level.
 */
using Newtonsoft.Json;
using System;

namespace ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas
{
    public class DuplicataDetalhesAtivoResponseGrafeno
    {
        [JsonProperty("data")]
        public DuplicataDetalhesAtivoResponseGrafenoData Data { get; set; }
    }

    public class DuplicataDetalhesAtivoResponseGrafenoData
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("attributes")]
        public DuplicataDetalhesAtivoResponseGrafenoAttributes Attributes { get; set; }
    }

    /// <summary>
    /// All identifiers and codes are strings, so leading zeros and long digit runs survive
    /// untouched.
    /// </summary>
    public class DuplicataDetalhesAtivoResponseGrafenoAttributes
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("createdAt")]
        public string CreatedAt { get; set; }

        [JsonProperty("updatedAt")]
        public string UpdatedAt { get; set; }

        /// <summary>
        /// Dates in this class stay as received strings, and nothing here parses them.
        /// </summary>
        [JsonProperty("lastConciliationDate")]
        public string LastConciliationDate { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("interoperabilityCode")]
        public string InteroperabilityCode { get; set; }

        [JsonProperty("paymentPlace")]
        public string PaymentPlace { get; set; }

        [JsonProperty("issueDate")]
        public string IssueDate { get; set; }

        [JsonProperty("kind")]
        public string Kind { get; set; }

        [JsonProperty("ballastKind")]
        public string BallastKind { get; set; }

        [JsonProperty("nfeAccessKey")]
        public string NfeAccessKey { get; set; }

        [JsonProperty("nfeNumber")]
        public string NfeNumber { get; set; }

        [JsonProperty("nfeSeries")]
        public string NfeSeries { get; set; }

        [JsonProperty("invoiceNumber")]
        public string InvoiceNumber { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("participantId")]
        public string ParticipantId { get; set; }

        [JsonProperty("humanState")]
        public string HumanState { get; set; }

        [JsonProperty("humanBallastKind")]
        public string HumanBallastKind { get; set; }

        [JsonProperty("dueDate")]
        public string DueDate { get; set; }

        [JsonProperty("registeredDueDate")]
        public string RegisteredDueDate { get; set; }

        [JsonProperty("contractType")]
        public string ContractType { get; set; }

        /// <summary>
        /// Non-nullable bools read false when the key is absent, so an absent key and an explicit
        /// false look alike.
        /// </summary>
        [JsonProperty("encumbrance")]
        public bool Encumbrance { get; set; }

        /// <summary>
        /// Decimal values are 0 when the key is missing. A JSON null here makes Newtonsoft.Json
        /// throw, because Decimal is not nullable.
        /// </summary>
        [JsonProperty("value")]
        public Decimal Value { get; set; }

        /// <summary>
        /// Separate display text for Value; nothing here derives one from the other.
        /// </summary>
        [JsonProperty("formattedValue")]
        public string FormattedValue { get; set; }

        [JsonProperty("registeredValue")]
        public Decimal RegisteredValue { get; set; }

        [JsonProperty("formattedRegisteredValue")]
        public string FormattedRegisteredValue { get; set; }

        [JsonProperty("debtBalance")]
        public Decimal DebtBalance { get; set; }

        [JsonProperty("formattedDebtBalance")]
        public string FormattedDebtBalance { get; set; }

        [JsonProperty("protocol")]
        public string Protocol { get; set; }

        [JsonProperty("declarationOfUniqueness")]
        public bool DeclarationOfUniqueness { get; set; }

        [JsonProperty("beneficiaryDocument")]
        public string BeneficiaryDocument { get; set; }

        [JsonProperty("beneficiaryName")]
        public string BeneficiaryName { get; set; }

        /// <summary>
        /// Read directly as Endorser.Name, with no data or attributes wrapper, unlike
        /// EndorserOriginal and Payer.
        /// </summary>
        [JsonProperty("endorser")]
        public Endorser Endorser { get; set; }

        /// <summary>
        /// Same five fields as Endorser, reached through EndorserOriginal.Data.Attributes.
        /// </summary>
        [JsonProperty("endorserOriginal")]
        public EndorserOriginal EndorserOriginal { get; set; }

        [JsonProperty("payer")]
        public Payer Payer { get; set; }
    }

    /// <summary>
    /// Flat party record. Its fields match EndorserOriginalAttributes and PayerAttributes, but the
    /// types are separate, so values must be copied field by field to move between them.
    /// </summary>
    public class Endorser
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("contactEmail")]
        public string ContactEmail { get; set; }

        [JsonProperty("contactPhoneNumber")]
        public string ContactPhoneNumber { get; set; }

        [JsonProperty("documentNumber")]
        public string DocumentNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Wrapper level for the data key; null when that key is absent.
    /// </summary>
    public class EndorserOriginal
    {
        [JsonProperty("data")]
        public EndorserOriginalData Data { get; set; }
    }

    public class EndorserOriginalData
    {
        [JsonProperty("attributes")]
        public EndorserOriginalAttributes Attributes { get; set; }
    }

    public class EndorserOriginalAttributes
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("contactEmail")]
        public string ContactEmail { get; set; }

        [JsonProperty("contactPhoneNumber")]
        public string ContactPhoneNumber { get; set; }

        [JsonProperty("documentNumber")]
        public string DocumentNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Two wrapper levels, data and then attributes, mirror the nested JSON shape, and each level
    /// can be null.
    /// </summary>
    public class Payer
    {
        [JsonProperty("data")]
        public PayerData Data { get; set; }
    }

    public class PayerData
    {
        [JsonProperty("attributes")]
        public PayerAttributes Attributes { get; set; }
    }

    /// <summary>
    /// Innermost payer record holding identifier, contact and document fields.
    /// </summary>
    public class PayerAttributes
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("contactEmail")]
        public string ContactEmail { get; set; }

        [JsonProperty("contactPhoneNumber")]
        public string ContactPhoneNumber { get; set; }

        [JsonProperty("documentNumber")]
        public string DocumentNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

}
