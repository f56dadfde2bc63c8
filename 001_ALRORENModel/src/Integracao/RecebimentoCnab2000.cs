/*
 * Request and response bodies for sending a CNAB file, with JsonProperty fixing the camelCase JSON
 * keys.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.Integracao
{
    public class RecebimentoCnab2000
    {
        [JsonProperty("cnpjFundo")]
        public string CnpjFundo { get; set; }

        [JsonProperty("arquivo")]
        public string Arquivo { get; set; }

        [JsonProperty("arquivoNaoZip")]
        public bool ArquivoNaoZip { get; set; }

        [JsonProperty("nomeArquivo")]
        public string NomeArquivo { get; set; }

        /// <summary>
        /// This property has no JsonProperty, so its JSON key is the property name
        /// "UsuarioIntegracao".
        /// </summary>
        public string UsuarioIntegracao { get; set; }
    }

    public class ResponseEnvioCnab2000
    {
        [JsonProperty("sucesso")]
        public bool Sucesso { get; set; }

        [JsonProperty("mensagem")]
        public string Mensagem { get; set; }
    }
}
