/*
 * Runs SQL through a remote HTTP API instead of a direct database connection. Each public method
 * posts the query, its parameters and a connection string as JSON to the base URL plus a verb
 * segment (select, execute or scalar), then unwraps the reply's data field. The HttpClient is
 * static and shared by all instances, while each instance keeps its own base URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using AtlasRec.Negocio.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvraTix.Services
{
    /// <summary>
    /// Cliente da API de dados de produção (appSetting "UseProductionData" = true): envia o SQL e os
    /// parâmetros em JSON para "ProductionApiUrl" e lê a resposta { success, errorMessage, data },
    /// como o DatabaseService.
    /// </summary>
    public class ApiClient
    {
        private static readonly HttpClient _httpClient = new HttpClient();
        private readonly string _apiBaseUrl;

        public ApiClient(string apiBaseUrl)
        {
            // A null argument falls back to the ProductionApiUrl setting, then to an empty string.
            // Trimming the trailing '/' lets a base written with or without it produce one slash
            // when Enviar appends "/select".
            _apiBaseUrl = (apiBaseUrl ?? AppSettingsProvider.Get("ProductionApiUrl") ?? string.Empty).TrimEnd('/');
        }

        public async Task<List<T>> ExecuteQueryAsync<T>(string query, Dictionary<string, object> parameters, string connectionString)
        {
            var data = await Enviar("select", query, parameters, connectionString);
            // A missing data field, or a JSON null one, gives an empty list rather than null.
            if (data == null || data.Type == JTokenType.Null) return new List<T>();
            return data.ToObject<List<T>>();
        }

        public async Task ExecuteNonQueryAsync(string query, Dictionary<string, object> parameters, string connectionString)
        {
            await Enviar("execute", query, parameters, connectionString);
        }

        public async Task<T> ExecuteScalarQueryAsync<T>(string query, Dictionary<string, object> parameters, string connectionString)
        {
            var data = await Enviar("scalar", query, parameters, connectionString);
            // Same rule for scalars: a null data field yields default(T), for example 0 for int.
            if (data == null || data.Type == JTokenType.Null) return default(T);
            return data.ToObject<T>();
        }

        private async Task<JToken> Enviar(string metodo, string query, Dictionary<string, object> parameters, string connectionString)
        {
            var request = new
            {
                query,
                parameters = parameters ?? new Dictionary<string, object>(),
                connectionString
            };

            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            var response = await _httpClient.PostAsync($"{_apiBaseUrl}/{metodo}", content);
            // A non-success HTTP status throws HttpRequestException before the body is parsed.
            response.EnsureSuccessStatusCode();

            var resposta = JObject.Parse(await response.Content.ReadAsStringAsync());
            // A reply without success, or with success false, counts as failure. The thrown
            // exception carries errorMessage, which may itself be null.
            if (!(resposta.Value<bool?>("success") ?? false))
            {
                throw new Exception(resposta.Value<string>("errorMessage"));
            }
            return resposta["data"];
        }
    }
}
