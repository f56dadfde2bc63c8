/*
 * Plain data classes for JSON exchange through Newtonsoft.Json. ResponseConsulta wraps a list of
 * any item type with a status code and description. RecebimentoCnab444 and Anexos describe an
 * incoming file with its attachments. EnvioCnabIntegracao nests cedentes, each holding its own
 * titulos, to form an outgoing payload.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ALROREN.Model.Integracao
{
    public class ResponseConsulta<T>
    {
        [JsonProperty("statusCode")]
        public string StatusCode { get; set; }

        [JsonProperty("descricao")]
        public string Descricao { get; set; }

        [JsonProperty("data")]
        public List<T> Data { get; set; }

        /// <summary>
        /// A new envelope reports "200" and "Sucesso" until the caller overwrites them; Data stays
        /// null until assigned.
        /// </summary>
        public ResponseConsulta()
        {
            Descricao = "Sucesso";
            StatusCode = "200";
        }
    }

    public class RecebimentoCnab444
    {
        [JsonProperty("cnpjFundo")]
        public string CnpjFundo { get; set; }

        [JsonProperty("arquivo")]
        public string Arquivo { get; set; }

        [JsonProperty("arquivoNaoZip")]
        public bool ArquivoNaoZip { get; set; }

        [JsonProperty("anexos")]
        public List<Anexos> Anexos { get; set; }

        /// <summary>
        /// With no JsonProperty attribute, Newtonsoft uses the name "UsuarioIntegracao" as the JSON
        /// key.
        /// </summary>
        public string UsuarioIntegracao { get; set; }

    }

    public class Anexos
    {
        [JsonProperty("arquivoAnexo")]
        public string ArquivoAnexo { get; set; }

        [JsonProperty("nomeArquivo")]
        public string NomeArquivo { get; set; }
    }

    public class EnvioCnabIntegracao
    {
        /// <summary>
        /// These properties have no attributes, so their lowercase names are the JSON keys exactly
        /// as written.
        /// </summary>
        public string token { get; set; }
        public string key { get; set; }
        public string versao { get; set; }
        public string codigoRemessa { get; set; }
        public string cnpjFundo { get; set; }
        public string termoCessao { get; set; }
        public decimal valorBruto { get; set; }
        public decimal valorLiquido { get; set; }
        public ICollection<EnvioCnabIntegracaoCedente> cedentes { get; set; }
    }

    public class EnvioCnabIntegracaoCedente
    {
        public string cnpj { get; set; }

        public ICollection<EnvioCnabIntegracaoCedenteTitulos> titulos { get; set; }
    }

    public class EnvioCnabIntegracaoCedenteTitulos
    {
        public string cnpjSacado { get; set; }
        public string numeroDocumento { get; set; }
        public string numeroNF { get; set; }
        /// <summary>
        /// Dates are plain strings, so their format is whatever the caller supplies; nothing here
        /// parses them.
        /// </summary>
        public string dataEmissao { get; set; }
        public string dataVencimento { get; set; }
        public decimal valorNominal { get; set; }
        public string nomePkcs7 { get; set; }

    }
}
