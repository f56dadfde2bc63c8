using ALROREN.Model;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using System.Collections.Generic;
using System.Configuration;

namespace Atlas.Rec.ExternalServices
{
    /// <summary>
    /// Chamada HTTP/JSON comum aos clientes dos serviços externos: a URL base vem do appSetting
    /// informado e a resposta volta como RetornoWS (status e corpo em texto).
    /// </summary>
    internal static class ServicoHttp
    {
        internal static string UrlConfigurada(string chave)
        {
            return ConfigurationManager.AppSettings[chave];
        }

        /// <summary>
        /// corpo em texto é enviado como está (JSON já serializado); outro objeto é serializado.
        /// Sem resposta do servidor, volta StatusCode 0 com a mensagem de erro no conteúdo.
        /// </summary>
        internal static RetornoWS Enviar(string urlBase, Method metodo, string recurso, object corpo = null,
            string token = null, IDictionary<string, string> parametros = null, string usuario = null, string senha = null)
        {
            var cliente = new RestClient(urlBase.TrimEnd('/'));
            if (usuario != null)
                cliente.Authenticator = new HttpBasicAuthenticator(usuario, senha ?? string.Empty);

            var request = new RestRequest(recurso, metodo);
            if (!string.IsNullOrEmpty(token))
                request.AddHeader("Authorization", "Bearer " + token);
            if (parametros != null)
                foreach (var parametro in parametros)
                    request.AddQueryParameter(parametro.Key, parametro.Value ?? string.Empty);
            if (corpo != null)
                request.AddParameter("application/json", corpo as string ?? JsonConvert.SerializeObject(corpo), ParameterType.RequestBody);

            var resposta = cliente.Execute(request);

            return new RetornoWS
            {
                HttpStatusCode = resposta.StatusCode,
                StatusCode = (int)resposta.StatusCode,
                Content = resposta.ResponseStatus == ResponseStatus.Completed ? resposta.Content : resposta.ErrorMessage
            };
        }
    }
}
