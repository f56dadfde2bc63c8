/*
 * Builds the JSON body for registering a batch of trade bills and reads the answer, all through
 * Newtonsoft property names. The request object holds the batch's external id and participant. Its
 * Data list gets one DuplicataTradeBillDataGrafeno per bill, each with a payer and up to two
 * endorser entries of type DuplicataTradeBillPessoaGrafeno. The response wraps a data object whose
 * attributes hold the batch id.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas
{
    /// <summary>
    /// Batch of trade bills (duplicatas) sent to Grafeno for registration; the request-side twin
    /// of DuplicataDetalhesAtivoResponseGrafenoAttributes.
    /// </summary>
    public class DuplicataTradeBillRequestGrafeno
    {
        /// <summary>
        /// There is no parameterless constructor, so these three values are needed to create a
        /// request.
        /// </summary>
        public DuplicataTradeBillRequestGrafeno(string externalId, string participantId, string participantDocumentNumber)
        {
            ExternalId = externalId;
            ParticipantId = participantId;
            ParticipantDocumentNumber = participantDocumentNumber;
            // Data starts empty rather than null, so callers can add bills at once, and a batch
            // with none is written as an empty array.
            Data = new List<DuplicataTradeBillDataGrafeno>();
        }

        [JsonProperty("external_id")]
        public string ExternalId { get; set; }

        [JsonProperty("participant_id")]
        public string ParticipantId { get; set; }

        [JsonProperty("participant_document_number")]
        public string ParticipantDocumentNumber { get; set; }

        [JsonProperty("data")]
        public List<DuplicataTradeBillDataGrafeno> Data { get; set; }
    }

    /// <summary>One trade bill of the batch.</summary>
    public class DuplicataTradeBillDataGrafeno
    {
        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("kind")]
        public string Kind { get; set; }

        [JsonProperty("ballast_kind")]
        public string BallastKind { get; set; }

        [JsonProperty("contract_type")]
        public string ContractType { get; set; }

        /// <summary>
        /// Dates travel as text, so the caller sets their format; nothing here checks them.
        /// </summary>
        [JsonProperty("issue_date")]
        public string IssueDate { get; set; }

        [JsonProperty("due_date")]
        public string DueDate { get; set; }

        /// <summary>
        /// Decimal keeps the amount exact, and Newtonsoft writes it as a JSON number.
        /// </summary>
        [JsonProperty("value")]
        public decimal Value { get; set; }

        [JsonProperty("invoice_number")]
        public string InvoiceNumber { get; set; }

        [JsonProperty("nfe_number")]
        public string NfeNumber { get; set; }

        [JsonProperty("nfe_series")]
        public string NfeSeries { get; set; }

        [JsonProperty("payment_place")]
        public string PaymentPlace { get; set; }

        /// <summary>
        /// These three flags are plain bools, so they are always written, as false when not set.
        /// </summary>
        [JsonProperty("declaration_of_uniqueness")]
        public bool DeclarationOfUniqueness { get; set; }

        [JsonProperty("payer_already_notified")]
        public bool PayerAlreadyNotified { get; set; }

        [JsonProperty("first_assignment")]
        public bool FirstAssignment { get; set; }

        /// <summary>
        /// Person objects are null until set; with default Newtonsoft settings, a null one is
        /// written as null.
        /// </summary>
        [JsonProperty("payer")]
        public DuplicataTradeBillPessoaGrafeno Payer { get; set; }

        [JsonProperty("endorser")]
        public DuplicataTradeBillPessoaGrafeno Endorser { get; set; }

        [JsonProperty("endorser_original")]
        public DuplicataTradeBillPessoaGrafeno EndorserOriginal { get; set; }
    }

    /// <summary>Payer or endorser of a trade bill.</summary>
    public class DuplicataTradeBillPessoaGrafeno
    {
        /// <summary>
        /// This is the only constructor, so building a payer or endorser takes all three values.
        /// </summary>
        public DuplicataTradeBillPessoaGrafeno(string contactEmail, string documentNumber, string name)
        {
            ContactEmail = contactEmail;
            DocumentNumber = documentNumber;
            Name = name;
        }

        [JsonProperty("contact_email")]
        public string ContactEmail { get; set; }

        [JsonProperty("document_number")]
        public string DocumentNumber { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }

    /// <summary>Answer to a batch: the id of the batch, used to read its assets.</summary>
    public class DuplicataTradeBillResponseGrafeno
    {
        [JsonProperty("data")]
        public DuplicataTradeBillResponseGrafenoData Data { get; set; }
    }

    public class DuplicataTradeBillResponseGrafenoData
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("attributes")]
        public DuplicataTradeBillResponseGrafenoAttributes Attributes { get; set; }
    }

    public class DuplicataTradeBillResponseGrafenoAttributes
    {
        /// <summary>
        /// Reached as Data.Attributes.BatchId, so both outer objects must be present in the answer
        /// to read it.
        /// </summary>
        [JsonProperty("batch_id")]
        public string BatchId { get; set; }
    }
}
