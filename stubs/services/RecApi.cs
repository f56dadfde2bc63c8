// Stand-in of the REC counterpart API: receives CNAB files (zipped or not, Base64), keeps each import
// with its titles (recapi-importacoes.json), finds the last import of a file sequence number, judges
// the titles' eligibility, records workflow approvals (recapi-aprovacoes.json) and answers the
// reconciliation of a portfolio (recapi-carteiras.json maps the counterpart's portfolio id to the fund
// CNPJ) from the titles received. CNAB lines are read with the CNAB 444 receivables positions.
using System.Globalization;
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;
using static Services.Armazem;

namespace Services;

public static class RecApi
{
    public static void Mapear(WebApplication app, Armazem a)
    {
        app.MapPost("/api/login", async (HttpRequest req) =>
        {
            var corpo = await Http.Corpo(req);
            // Any non-empty Usuario gets a fresh token, whatever the password, because the
            // password is never read; the real counterpart API checks the credentials before
            // issuing a token.
            return Vazio(P(corpo, "Usuario"))
                ? Http.Mensagem("Usuário ou senha inválidos", 401)
                : Http.Json(new JsonObject { ["Token"] = Guid.NewGuid().ToString("N") });
        });

        app.MapPost("/api/cnab2000", (HttpRequest req) => Receber(req, a, "cnab2000"));
        app.MapPost("/api/cnab500", (HttpRequest req) => Receber(req, a, "cnab500"));

        app.MapGet("/api/importacoes/ultima", (HttpRequest req, int idCarteira, string numeroSequencial, string layout) =>
        {
            // Only the presence of a Bearer header is checked, here and in every other route of
            // this file, so a token that /api/login never issued is accepted as well.
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            int.TryParse(numeroSequencial, out var sequencial);
            var importacao = a.Lista("recapi-importacoes").LastOrDefault(i => Num(P(i, "NumeroSequencial")) == sequencial);
            return importacao == null
                ? Http.Mensagem($"Nenhuma importação com o sequencial {numeroSequencial}", 404)
                : Http.Json(new JsonObject { ["IdHeader"] = Num(P(importacao, "IdHeader")) });
        });

        app.MapGet("/api/importacoes/{idHeader:int}/elegibilidade", (HttpRequest req, int idHeader) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var importacao = a.Lista("recapi-importacoes").FirstOrDefault(i => Num(P(i, "IdHeader")) == idHeader);
            if (importacao == null) return Http.Mensagem("Importação não encontrada", 404);

            // A title is eligible when it has a value and is not yet due on the import date.
            var dataImportacao = Data(P(importacao, "DataImportacao")).Value.Date;
            var titulos = P(importacao, "Titulos").AsArray();
            var elegiveis = titulos.Count(t => Num(P(t, "ValorNominal")) > 0 && Data(P(t, "DataVencimento")) >= dataImportacao);
            var status = titulos.Count == 0 ? "Inelegível" : elegiveis == titulos.Count ? "Elegível" : elegiveis == 0 ? "Inelegível" : "Parcialmente Elegível";
            return Http.Json(new JsonObject { ["Status"] = status, ["Titulos"] = titulos.Count, ["Elegiveis"] = elegiveis });
        });

        app.MapPost("/api/workflow/aprovacao", async (HttpRequest req) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var corpo = await Http.Corpo(req);
            if (corpo == null || Num(P(corpo, "IdHeader")) == 0) return Http.Mensagem("Aprovação sem header", 400);
            corpo["DataAprovacao"] = DateTime.Now.ToString("s");
            a.Adicionar("recapi-aprovacoes", corpo);
            return Http.Json(new JsonObject { ["sucesso"] = true, ["mensagem"] = "Aprovação registrada" });
        });

        app.MapGet("/api/conciliacao", (HttpRequest req, int idCarteira, string data) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var carteira = a.Lista("recapi-carteiras").FirstOrDefault(c => Num(P(c, "Id")) == idCarteira);
            if (carteira == null) return Http.Mensagem($"Carteira {idCarteira} não encontrada na contraparte", 404);
            var dia = Data(data) ?? DateTime.Today;
            var cnpj = Digitos(Txt(P(carteira, "Cnpj")));

            // Titles of the fund received up to the day and not yet due: the counterpart's open stock.
            var resultado = new JsonArray();
            foreach (var importacao in a.Lista("recapi-importacoes").Where(i => Txt(P(i, "CnpjFundo")) == cnpj && Data(P(i, "DataImportacao")).Value.Date <= dia))
                foreach (var t in P(importacao, "Titulos").AsArray().Where(t => Data(P(t, "DataVencimento")) >= dia))
                {
                    var item = t.DeepClone().AsObject();
                    item["Data"] = dia.ToString("yyyy-MM-dd");
                    item["DataAquisicao"] = Data(P(importacao, "DataImportacao")).Value.ToString("yyyy-MM-dd");
                    resultado.Add(item);
                }
            return Http.Json(resultado);
        });
    }

    private static async Task<IResult> Receber(HttpRequest req, Armazem a, string tipo)
    {
        if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
        var corpo = await Http.Corpo(req);
        string texto;
        try
        {
            var bytes = Convert.FromBase64String(Txt(P(corpo, "arquivo")) ?? "");
            if (P(corpo, "arquivoNaoZip")?.GetValue<bool>() == true)
                texto = Encoding.Latin1.GetString(bytes);
            else
            {
                using var zip = new ZipArchive(new MemoryStream(bytes));
                using var leitor = new StreamReader(zip.Entries.First().Open(), Encoding.Latin1);
                texto = leitor.ReadToEnd();
            }
        }
        catch (Exception e) when (e is FormatException or InvalidDataException or InvalidOperationException)
        {
            return Http.Json(new JsonObject { ["sucesso"] = false, ["mensagem"] = "Arquivo inválido: " + e.Message }, 400);
        }

        var linhas = texto.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
        if (linhas.Count == 0 || linhas[0][0] != '0')
            return Http.Json(new JsonObject { ["sucesso"] = false, ["mensagem"] = "Arquivo sem header" }, 400);

        var titulos = new JsonArray(linhas.Where(l => l[0] == '1').Select(Titulo).ToArray());
        lock (a.Trava)
        {
            var id = a.ProximoId("recapi-importacoes", "IdHeader");
            a.Adicionar("recapi-importacoes", new JsonObject
            {
                ["IdHeader"] = id, ["Tipo"] = tipo, ["CnpjFundo"] = Digitos(Txt(P(corpo, "cnpjFundo"))),
                ["NomeArquivo"] = Txt(P(corpo, "nomeArquivo")), ["Usuario"] = Txt(P(corpo, "UsuarioIntegracao")),
                ["NumeroSequencial"] = int.TryParse(Campo(linhas[0], 111, 117), out var seq) ? seq : 0,
                ["DataImportacao"] = DateTime.Now.ToString("s"), ["Titulos"] = titulos
            });
            return Http.Json(new JsonObject { ["sucesso"] = true, ["mensagem"] = $"Arquivo recebido: {titulos.Count} títulos", ["idHeader"] = id }, 201);
        }
    }

    private static JsonNode Titulo(string l) => new JsonObject
    {
        ["SeuNumero"] = Campo(l, 38, 62), ["NumeroDocumento"] = Campo(l, 111, 120),
        ["DataVencimento"] = Data(Campo(l, 121, 126))?.ToString("yyyy-MM-dd"), ["ValorNominal"] = Valor(Campo(l, 127, 139)),
        ["TipoTitulo"] = Campo(l, 148, 149), ["ValorPresente"] = Valor(Campo(l, 193, 205)),
        ["CnpjSacado"] = Campo(l, 221, 234), ["NomeSacado"] = Campo(l, 235, 274),
        ["NomeCedente"] = Campo(l, 338, 383), ["CnpjCedente"] = Campo(l, 384, 397),
    };

    /// <summary>Field by 1-based inclusive positions, trimmed; empty past the end of the line.</summary>
    private static string Campo(string linha, int de, int ate) =>
        linha.Length < de ? "" : linha.Substring(de - 1, Math.Min(ate, linha.Length) - de + 1).Trim();

    private static decimal Valor(string digitos) =>
        decimal.TryParse(digitos, NumberStyles.None, CultureInfo.InvariantCulture, out var v) ? v / 100m : 0m;
}
