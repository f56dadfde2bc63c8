using ALROREN.Model;
using ALROREN.Model.IntegracaoCerc;
using Newtonsoft.Json;
using RestSharp;

namespace Atlas.Rec.ExternalServices.CERC
{
    /// <summary>
    /// Cliente do registro de contratos na CERC. URL base no appSetting "CercUrl"; o token vem do
    /// próprio serviço antes de cada envio.
    /// </summary>
    public class IntegracaoCercService
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("CercUrl");

        /// <summary>
        /// Envia um RegistroRequestCercDto já em JSON. Conteúdo: RegistroResponseCercDto, ou
        /// RegistroResponseErroCercDto quando recusado.
        /// </summary>
        public RetornoWS EnviarRegistros(string dadosJson)
        {
            var token = ServicoHttp.Enviar(_url, Method.POST, "oauth/token", "{}");
            if (!token.IsSuccessCreated)
                return token;

            return ServicoHttp.Enviar(_url, Method.POST, "registros", dadosJson, JsonConvert.DeserializeObject<TokenResponseDto>(token.Content).AccessToken);
        }
    }
}
