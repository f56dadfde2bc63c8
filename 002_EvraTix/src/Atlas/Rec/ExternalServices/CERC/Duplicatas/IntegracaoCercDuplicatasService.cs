using ALROREN.Model;
using ALROREN.Model.IntegracaoCerc.Duplicatas.Token;
using Newtonsoft.Json;
using RestSharp;

namespace Atlas.Rec.ExternalServices.CERC.Duplicatas
{
    /// <summary>
    /// Cliente do registro de duplicatas em lote na CERC. URL base no appSetting "CercUrl".
    /// </summary>
    public class IntegracaoCercDuplicatasService
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("CercUrl");

        /// <summary>
        /// Envia um RegistroEmLoteRequestCercDto já em JSON. Conteúdo: os registros aceitos, ou os
        /// erros quando recusado.
        /// </summary>
        public RetornoWS EnviarRegistrosEmLote(string dadosJson)
        {
            var token = ServicoHttp.Enviar(_url, Method.POST, "duplicatas/oauth/token", "{}");
            if (!token.IsSuccessCreated)
                return token;

            return ServicoHttp.Enviar(_url, Method.POST, "duplicatas/registros/lote", dadosJson, JsonConvert.DeserializeObject<TokenDuplicatasResponseDto>(token.Content).AccessToken);
        }
    }
}
