/*
 * Builds the JSON body that registers one contract at CERC. Newtonsoft writes each property under
 * its JsonProperty name, so those names, not the C# names, must match the fields CERC expects.
 * Only Agentes is created in advance, so the other sections are null until a caller sets them.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ALROREN.Model.IntegracaoCerc
{
    /// <summary>
    /// Registration of one credit contract at CERC: the parties, the contract values and its
    /// instalments. Agentes starts filled so callers can set its fields directly.
    /// </summary>
    public class RegistroRequestCercDto
    {
        /// <summary>
        /// Created with the object, so callers can write request.Agentes.OriginadorCnpj without a
        /// null check.
        /// </summary>
        [JsonProperty("agentes")]
        public RegistroRequestCercAgentesDto Agentes { get; set; } = new RegistroRequestCercAgentesDto();

        [JsonProperty("contrato_valores")]
        public ContratoValores ContratoValores { get; set; }

        /// <summary>
        /// Garantias and Aditivo are typed object, so any JSON shape can be sent. With Newtonsoft's
        /// default handling of nulls, an unset value is written as null.
        /// </summary>
        [JsonProperty("garantias")]
        public object Garantias { get; set; }

        [JsonProperty("parcelas")]
        public List<Parcela> Parcelas { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("aditivo")]
        public object Aditivo { get; set; }
    }

    /// <summary>Parties of a CERC contract registration.</summary>
    public class RegistroRequestCercAgentesDto
    {
        [JsonProperty("originador_cnpj")]
        public string OriginadorCnpj { get; set; }

        [JsonProperty("detentor_carteira")]
        public string DetentorCarteira { get; set; }

        [JsonProperty("detentor_cnpj")]
        public string DetentorCnpj { get; set; }

        [JsonProperty("cnpj_agente_registro")]
        public string CnpjAgenteRegistro { get; set; }

        /// <summary>
        /// Devedores and Credores start as null, like the other lists.
        /// </summary>
        [JsonProperty("devedores")]
        public List<Devedor> Devedores { get; set; }

        /// <summary>
        /// Typed object, so any JSON shape fits. If left unset it is serialized as null.
        /// </summary>
        [JsonProperty("garantidores")]
        public object Garantidores { get; set; }

        [JsonProperty("credores")]
        public List<Credor> Credores { get; set; }

        /// <summary>
        /// BeneficiarioTipoPessoa and TipoPessoaEmissor are int, not int?, so an unset value is
        /// sent as 0 instead of being left out.
        /// </summary>
        [JsonProperty("beneficiario_tipo_pessoa")]
        public int BeneficiarioTipoPessoa { get; set; }

        [JsonProperty("beneficiario_numero_documento")]
        public string BeneficiarioNumeroDocumento { get; set; }

        [JsonProperty("beneficiario_banco_credito")]
        public string BeneficiarioBancoCredito { get; set; }

        [JsonProperty("beneficiario_agencia_credito")]
        public string BeneficiarioAgenciaCredito { get; set; }

        [JsonProperty("beneficiario_conta_corrente_credito")]
        public string BeneficiarioContaCorrenteCredito { get; set; }

        [JsonProperty("tipo_pessoa_emissor")]
        public int TipoPessoaEmissor { get; set; }

        [JsonProperty("numero_documento_emissor")]
        public string NumeroDocumentoEmissor { get; set; }

        [JsonProperty("cep_beneficiario")]
        public string CepBeneficiario { get; set; }

        [JsonProperty("celular_beneficiario")]
        public string CelularBeneficiario { get; set; }

        [JsonProperty("email_beneficiario")]
        public string EmailBeneficiario { get; set; }
    }
}
