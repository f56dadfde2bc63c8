/*
 * Inbound file payload with CnpjFundo, Arquivo content, NomeArquivo and an ArquivoNaoZip flag that
 * reads false when absent.
 */
using Newtonsoft.Json;

namespace ALROREN.Model.Integracao
{
    public class RecebimentoCnab500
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
        /// Has no JsonProperty, so Newtonsoft uses the name UsuarioIntegracao.
        /// </summary>
        public string UsuarioIntegracao { get; set; }
    }
}
