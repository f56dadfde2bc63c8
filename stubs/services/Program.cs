// Stand-in for the outside services that the program calls and that cannot be reached from here:
// the REC "barramento" (session, layout configurations, SAT domains, configuration values, ANBIMA XML
// positions), the REC counterpart API, the PAS services (receivables movements, MTM, returns), the CERC
// and Grafeno registrars, the certifiers (AssinePelaInternet, QCertifica, ID, CRDC, FinanBlue, …) with
// the CRDC signature-status SOAP service, the AutBank customer SOAP service and an SMTP server.
// It keeps what it is sent (in memory and in JSON files of the data folder) and answers from it;
// sign-in steps (sessions, tokens) accept any non-empty credentials.
// Run: dotnet Services.dll --port N --data <folder> [--smtp-port M] --sql <AtlasRec connection string>
// (mail goes to <data>/mail; the ANBIMA headers are written into AtlasRec)
using System.Text;
using System.Text.Json.Nodes;
using Services;

int porta = 5080, portaSmtp = 0;
string pasta = "data", conexaoSql = null;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--port": porta = int.Parse(args[i + 1]); break;
        case "--smtp-port": portaSmtp = int.Parse(args[i + 1]); break;
        case "--data": pasta = args[i + 1]; break;
        case "--sql": conexaoSql = args[i + 1]; break;
    }
}

var armazem = new Armazem(Path.GetFullPath(pasta));
// Data files shipped with the stand-in (layout configurations and layouts) go into a data folder
// that does not have them yet.
var dadosIniciais = Path.Combine(AppContext.BaseDirectory, "data");
if (Directory.Exists(dadosIniciais))
    foreach (var arquivo in Directory.GetFiles(dadosIniciais, "*.json"))
    {
        var destino = Path.Combine(armazem.Pasta, Path.GetFileName(arquivo));
        if (!File.Exists(destino)) File.Copy(arquivo, destino);
    }
var builder = WebApplication.CreateSlimBuilder();
builder.Logging.ClearProviders();
builder.WebHost.UseUrls($"http://127.0.0.1:{porta}");
var app = builder.Build();

Barramento.Mapear(app, armazem, conexaoSql);
RecApi.Mapear(app, armazem);
Pas.Mapear(app, armazem);
Registradoras.Mapear(app, armazem);
Certificadoras.Mapear(app, armazem);
AutBank.Mapear(app, armazem);

if (portaSmtp > 0)
{
    Smtp.Iniciar(portaSmtp, Path.Combine(armazem.Pasta, "mail"));
    Console.WriteLine($"smtp listening on 127.0.0.1:{portaSmtp}");
}
await app.StartAsync();
Console.WriteLine($"listening on 127.0.0.1:{porta}");
await app.WaitForShutdownAsync();

namespace Services
{
    public static class Http
    {
        /// <summary>The JSON body, or null when it is empty or not JSON.</summary>
        public static async Task<JsonNode> Corpo(HttpRequest req)
        {
            using var leitor = new StreamReader(req.Body, Encoding.UTF8);
            var texto = await leitor.ReadToEndAsync();
            try { return string.IsNullOrWhiteSpace(texto) ? null : JsonNode.Parse(texto); }
            catch (System.Text.Json.JsonException) { return null; }
        }

        public static bool TemToken(HttpRequest req) => Token(req) != null;

        public static string Token(HttpRequest req)
        {
            var h = req.Headers.Authorization.ToString();
            return h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && h.Length > 7 ? h[7..].Trim() : null;
        }

        /// <summary>User of a Basic authorization header, or null.</summary>
        public static string UsuarioBasico(HttpRequest req)
        {
            var h = req.Headers.Authorization.ToString();
            if (!h.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            try
            {
                var par = Encoding.UTF8.GetString(Convert.FromBase64String(h[6..].Trim()));
                var usuario = par.Split(':')[0];
                return usuario.Length > 0 ? usuario : null;
            }
            catch (FormatException) { return null; }
        }

        public static IResult Json(JsonNode no, int status = 200) =>
            Results.Text(no?.ToJsonString(Armazem.Opcoes) ?? "null", "application/json", Encoding.UTF8, status);

        public static IResult Mensagem(string mensagem, int status) => Json(new JsonObject { ["mensagem"] = mensagem }, status);
    }
}
