/*
 * Calls the counterpart REC API for CNAB 500 and 2000 receipts, the last import, import
 * eligibility, workflow approval and reconciliation. Every public method only builds a resource
 * path, body and query, then hands off to the private Enviar. Enviar handles the login and adds
 * the token before passing the request to ServicoHttp. Each answer comes back as a RetornoWS for
 * the caller to check and deserialize.
 */
using ALROREN.Model;
using ALROREN.Model.API.Integracao;
using ALROREN.Model.Integracao;
using Atlas.Rec.ExternalServices.RecApi.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;

namespace Atlas.Rec.ExternalServices.RecApi
{
    /// <summary>
    /// Cliente da API do REC contraparte. A URL vem da carteira; vazia, vale o appSetting
    /// "RecApiUrl". Cada instância entra com usuário e senha na primeira chamada e guarda o token.
    /// </summary>
    public class RecApiService
    {
        private readonly string _url;
        private readonly string _usuario;
        private readonly string _senha;
        /// <summary>
        /// Stays null until a login succeeds and only Enviar sets it, so a failed login leaves it
        /// null and the next call tries to log in again.
        /// </summary>
        private string _token;

        public RecApiService(string url, string usuario, string senha)
        {
            // Both a null and an empty url fall back to the RecApiUrl appSetting; any other value
            // is used as given.
            _url = string.IsNullOrEmpty(url) ? ServicoHttp.UrlConfigurada("RecApiUrl") : url;
            _usuario = usuario;
            _senha = senha;
        }

        public RetornoWS SendEnvioCnab2000(RecebimentoCnab2000 recebimento)
        {
            return Enviar(Method.POST, "api/cnab2000", recebimento);
        }

        public RetornoWS SendEnvioCnab500(RecebimentoCnab500 recebimento)
        {
            return Enviar(Method.POST, "api/cnab500", recebimento);
        }

        /// <summary>Última importação com o número sequencial (conteúdo: {"IdHeader": n}).</summary>
        public RetornoWS SendUltimaImportacao(int idCarteira, string numeroSequencialArquivo, string layoutArquivo)
        {
            // Query values go out as given; a null sequence number or layout is sent as an empty
            // value, because ServicoHttp writes null as empty.
            return Enviar(Method.GET, "api/importacoes/ultima", null, new Dictionary<string, string>
            {
                { "idCarteira", idCarteira.ToString() }, { "numeroSequencial", numeroSequencialArquivo }, { "layout", layoutArquivo }
            });
        }

        /// <summary>Situação de elegibilidade da importação (conteúdo: {"Status": "..."}).</summary>
        public RetornoWS SendElegibilidadeIntegracao(int idCarteira, int idHeader, string layoutArquivo)
        {
            return Enviar(Method.GET, $"api/importacoes/{idHeader}/elegibilidade", null, new Dictionary<string, string>
            {
                { "idCarteira", idCarteira.ToString() }, { "layout", layoutArquivo }
            });
        }

        public RetornoWS SendEnviarAprovacaoWorkflow(AprovacaoWorkFlowAutomaticaRecContraParte aprovacao)
        {
            return Enviar(Method.POST, "api/workflow/aprovacao", aprovacao);
        }

        /// <summary>Títulos da carteira na contraparte na data (lista de ConciliacaoContraparteRecViewModel).</summary>
        public RetornoWS SendConciliacaoContraParte(int idCarteira, DateTime data)
        {
            return Enviar(Method.GET, "api/conciliacao", null, new Dictionary<string, string>
            {
                { "idCarteira", idCarteira.ToString() }, { "data", data.ToString("yyyy-MM-dd") }
            });
        }

        /// <summary>
        /// Logs in only while no token is held; once set, the token is kept for the life of the
        /// instance and reused on every call.
        /// </summary>
        private RetornoWS Enviar(Method metodo, string recurso, object corpo, IDictionary<string, string> parametros = null)
        {
            if (_token == null)
            {
                var login = ServicoHttp.Enviar(_url, Method.POST, "api/login", new LoginRecApiRequest { Usuario = _usuario, Senha = _senha });
                // A failed login returns the login's own RetornoWS, so the caller sees the login's
                // status and body, not the requested resource's.
                if (!login.IsSuccessCreated)
                    return login;
                // Expects the login body to be JSON with a Token field.
                _token = JsonConvert.DeserializeObject<LoginRecApiResponse>(login.Content).Token;
            }

            // After the login, each request carries the token as a Bearer header.
            return ServicoHttp.Enviar(_url, metodo, recurso, corpo, _token, parametros);
        }
    }
}
