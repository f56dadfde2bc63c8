/*
 * Runs read queries either on a local SQL Server through Dapper or on a remote HTTP API, and the
 * UseProductionData setting picks one route once in the constructor. QueryAsync is the common
 * entry point. GetUserAsync has its own API route and uses QueryAsync for the local case. For the
 * API, the parameters are flattened from an anonymous object into a name-value dictionary and sent
 * with the SQL as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using AtlasRec.Negocio.Helpers;
using ALROREN.Model;
using Dapper;
using Newtonsoft.Json;

using System.Configuration;

public class DatabaseService
{
    private readonly string _apiBaseUrl;
    private readonly HttpClient _httpClient;
    private readonly bool _useProductionApi;

    public DatabaseService()
    {
        _apiBaseUrl = AppSettingsProvider.Get("ProductionApiUrl");
        // A missing setting counts as false, but any value that bool.Parse rejects, such as "yes",
        // throws here and the service cannot be built.
        _useProductionApi = bool.Parse(AppSettingsProvider.Get("UseProductionData") ?? "false");
        // All calls made through this instance share this one HttpClient.
        _httpClient = new HttpClient();
    }

    public async Task<List<T>> QueryAsync<T>(string sql, object parameters = null)
    {
        if (_useProductionApi)
        {
            return await QueryFromProductionApi<T>(sql, parameters);
        }
        else
        {
            return await QueryFromLocalDatabase<T>(sql, parameters);
        }
    }

    private async Task<List<T>> QueryFromProductionApi<T>(string sql, object parameters)
    {
        var request = new
        {
            query = sql,
            parameters = ConvertParameters(parameters)
        };

        var json = JsonConvert.SerializeObject(request);
        var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

        // Posts {"query": sql, "parameters": {...}} to {ProductionApiUrl}/select, and
        // EnsureSuccessStatusCode throws on any non-2xx status.
        var response = await _httpClient.PostAsync($"{_apiBaseUrl}/select", content);
        response.EnsureSuccessStatusCode();

        var responseJson = await response.Content.ReadAsStringAsync();
        var queryResponse = JsonConvert.DeserializeObject<dynamic>(responseJson);

        // The response body must have success, errorMessage and data fields, and a false success
        // is raised as an Exception carrying the API's message.
        if (!(bool)queryResponse.success)
        {
            throw new Exception((string)queryResponse.errorMessage);
        }

        // Converter JSON para List<T>
        var dataJson = JsonConvert.SerializeObject(queryResponse.data);
        return JsonConvert.DeserializeObject<List<T>>(dataJson);
    }

    private async Task<List<T>> QueryFromLocalDatabase<T>(string sql, object parameters)
    {
        // Uses the "Local" connection string from the application config file, and the connection
        // is disposed once the rows are copied into the list.
        using (var connection = new SqlConnection(ConfigurationManager.ConnectionStrings["Local"].ConnectionString))
        {
            var result = await connection.QueryAsync<T>(sql, parameters);
            return result.ToList();
        }
    }

    // Método específico para buscar usuário
    public async Task<User> GetUserAsync(int id)
    {
        // Unlike QueryFromProductionApi, this route returns null instead of throwing when success
        // is false or data is null, and it keeps only the first user in the list.
        if (_useProductionApi)
        {
            var response = await _httpClient.GetAsync($"{_apiBaseUrl}/user/{id}");
            response.EnsureSuccessStatusCode();

            var json = await response.Content.ReadAsStringAsync();
            var queryResponse = JsonConvert.DeserializeObject<dynamic>(json);

            if ((bool)queryResponse.success && queryResponse.data != null)
            {
                List<User> users = JsonConvert.DeserializeObject<List<User>>(
                    JsonConvert.SerializeObject(queryResponse.data));
                return users.FirstOrDefault();
            }

            return null;
        }
        else
        {
            // Usar método genérico
            return await QueryAsync<User>("SELECT * FROM Users WHERE Id = @Id", new { Id = id })
                .ContinueWith(t => t.Result.FirstOrDefault());
        }
    }

    // Converter parâmetros anônimos para Dictionary
    private Dictionary<string, object> ConvertParameters(object parameters)
    {
        if (parameters == null)
            return new Dictionary<string, object>();

        // Reads each public instance property by reflection, so new { Id = 7 } gives {"Id": 7}.
        var dict = new Dictionary<string, object>();
        foreach (var prop in parameters.GetType().GetProperties())
        {
            dict[prop.Name] = prop.GetValue(parameters);
        }
        return dict;
    }
}
