using ALROREN.Model;
using ALROREN.Model.API.Integracao.Id.Request.Cedente;
using RestSharp;

namespace Atlas.Rec.ExternalServices.CertificadoraId
{
    /// <summary>
    /// Cliente da certificadora/administradora ID (cedentes e operações). URL base no appSetting
    /// "CertificadoraIdUrl"; o token da carteira vai como Bearer.
    /// </summary>
    public class IntegracaoCertificadoraIdService
    {
        private readonly string _url = ServicoHttp.UrlConfigurada("CertificadoraIdUrl");
        private readonly string _token;

        public IntegracaoCertificadoraIdService(string token)
        {
            _token = token;
        }

        public RetornoWS ConsultarCedente(string documento)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "id/cedentes/" + documento, null, _token);
        }

        /// <summary>Cria o cedente, ou atualiza o já existente quando atualizar é verdadeiro.</summary>
        public RetornoWS CriarAtualizarCedente(CriarCedenteRequestIdDto cedente, bool atualizar)
        {
            return ServicoHttp.Enviar(_url, atualizar ? Method.PUT : Method.POST, "id/cedentes", cedente, _token);
        }

        /// <summary>Situação de uma operação enviada (ConsultaStatusOperacaoApiResponseIdDto).</summary>
        public RetornoWS ConsultarOperacao(string idTransacao)
        {
            return ServicoHttp.Enviar(_url, Method.GET, "id/operacoes/" + idTransacao, null, _token);
        }
    }
}
