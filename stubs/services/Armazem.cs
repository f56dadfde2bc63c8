// Storage of the services stand-in: each collection is a JSON array (or object) kept in memory and
// written back to <data>/<name>.json after every change, so that what a client sent survives a restart
// and files put in the data folder (layouts, domains, quotas …) are what the services answer from.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Services;

public class Armazem
{
    private readonly string _pasta;
    private readonly Dictionary<string, JsonNode> _colecoes = new();
    public readonly object Trava = new();
    public static readonly JsonSerializerOptions Opcoes = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public Armazem(string pasta)
    {
        _pasta = pasta;
        Directory.CreateDirectory(pasta);
    }

    public string Pasta => _pasta;

    /// <summary>The collection as an array (created empty when its file does not exist).</summary>
    public JsonArray Lista(string nome) => (JsonArray)Carregar(nome, () => new JsonArray());

    /// <summary>The collection as an object (created empty when its file does not exist).</summary>
    public JsonObject Objeto(string nome) => (JsonObject)Carregar(nome, () => new JsonObject());

    private JsonNode Carregar(string nome, Func<JsonNode> vazio)
    {
        lock (Trava)
        {
            if (_colecoes.TryGetValue(nome, out var no)) return no;
            var arquivo = Path.Combine(_pasta, nome + ".json");
            no = File.Exists(arquivo) ? JsonNode.Parse(File.ReadAllText(arquivo)) : vazio();
            _colecoes[nome] = no;
            return no;
        }
    }

    public void Gravar(string nome)
    {
        lock (Trava)
            File.WriteAllText(Path.Combine(_pasta, nome + ".json"),
                _colecoes[nome].ToJsonString(new JsonSerializerOptions(Opcoes) { WriteIndented = true }));
    }

    public void Adicionar(string nome, JsonNode item)
    {
        lock (Trava)
        {
            Lista(nome).Add(item);
            Gravar(nome);
        }
    }

    public int ProximoId(string nome, string campo)
    {
        lock (Trava)
            return Lista(nome).Select(x => (int?)Num(P(x, campo))).Max().GetValueOrDefault() + 1;
    }

    // ---- reading JSON sent by clients whose casing varies (PascalCase, camelCase, snake_case) ----

    /// <summary>Property of an object by name, ignoring case and underscores ("dueDate" finds
    /// "due_date"); null when absent.</summary>
    public static JsonNode P(JsonNode no, string nome)
    {
        if (no is not JsonObject obj) return null;
        foreach (var par in obj)
            if (string.Equals(par.Key.Replace("_", ""), nome.Replace("_", ""), StringComparison.OrdinalIgnoreCase)) return par.Value;
        return null;
    }

    /// <summary>Copy of a JSON tree with snake_case keys turned into camelCase.</summary>
    public static JsonNode Camel(JsonNode no) => no switch
    {
        JsonObject obj => new JsonObject(obj.Select(p => KeyValuePair.Create(
            string.Concat(p.Key.Split('_').Select((parte, i) => i == 0 || parte.Length == 0 ? parte : char.ToUpperInvariant(parte[0]) + parte[1..])),
            Camel(p.Value)))),
        JsonArray lista => new JsonArray(lista.Select(Camel).ToArray()),
        _ => no?.DeepClone()
    };

    public static JsonNode P(JsonNode no, params string[] caminho)
    {
        foreach (var nome in caminho) no = P(no, nome);
        return no;
    }

    public static string Txt(JsonNode no)
    {
        if (no is not JsonValue v) return null;
        return v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
    }

    public static decimal Num(JsonNode no)
    {
        var t = Txt(no);
        return decimal.TryParse(t, NumberStyles.Any, CultureInfo.InvariantCulture, out var d) ? d : 0m;
    }

    public static bool Vazio(JsonNode no) => string.IsNullOrWhiteSpace(Txt(no));

    public static string Digitos(string s) => new string((s ?? "").Where(char.IsDigit).ToArray());

    public static DateTime? Data(JsonNode no) => Data(Txt(no));

    public static DateTime? Data(string t)
    {
        if (string.IsNullOrWhiteSpace(t)) return null;
        string[] formatos = { "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK", "yyyy-MM-ddTHH:mm:ssK", "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss", "yyyyMMdd", "ddMMyy" };
        return DateTime.TryParseExact(t.Trim(), formatos, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
    }
}
