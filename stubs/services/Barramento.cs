// Stand-in of the REC "barramento": sessions, layout configurations and layouts, SAT domains and
// configuration values (read from the data files barramento-configlayouts.json, barramento-layouts.json,
// barramento-satdominio.json, barramento-valores.json), and ANBIMA XML position files (imported, kept in
// anbima-posicoes.json and summed back by asset group or as the fund's net worth; their headers go into
// AtlasRec's HeaderFundoAnbima / HeaderCarteiraAnbima through the SQL Server at --sql).
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Microsoft.Data.SqlClient;
using static Services.Armazem;

namespace Services;

public static class Barramento
{
    private static readonly Dictionary<string, string> Grupos = new(StringComparer.OrdinalIgnoreCase)
    {
        ["titpublico"] = "Títulos Públicos", ["titprivado"] = "Títulos Privados", ["debenture"] = "Debêntures",
        ["acoes"] = "Ações", ["cotas"] = "Cotas de Fundos", ["caixa"] = "Caixa", ["provisao"] = "Provisões",
        ["opcoesacoes"] = "Opções de Ações", ["futuros"] = "Futuros", ["swap"] = "Swap", ["outrasdespesas"] = "Outras Despesas",
        ["imoveis"] = "Imóveis", ["outrasdisp"] = "Outras Disponibilidades", ["corretagem"] = "Corretagem",
    };

    public static void Mapear(WebApplication app, Armazem a, string conexaoSql)
    {
        app.MapPost("/sessao", async (HttpRequest req) =>
        {
            var corpo = await Http.Corpo(req);
            return Vazio(P(corpo, "usuario"))
                ? Http.Mensagem("Usuário não informado", 401)
                : Http.Json(new JsonObject { ["token"] = Guid.NewGuid().ToString("N") });
        });

        app.MapGet("/configlayouts", (HttpRequest req, string guidCliente) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var cliente = (guidCliente ?? "").ToUpperInvariant();
            return Http.Json(new JsonArray(a.Lista("barramento-configlayouts")
                .Where(c => !Vazio(P(c, "GuidCliente")) && cliente.Contains(Txt(P(c, "GuidCliente")).ToUpperInvariant()))
                .Select(c => c.DeepClone()).ToArray()));
        });

        app.MapGet("/configlayouts/todos", (HttpRequest req) =>
            !Http.TemToken(req) ? Http.Mensagem("Token ausente", 401) : Http.Json(a.Lista("barramento-configlayouts")));

        app.MapGet("/layouts/{guid}", (HttpRequest req, string guid) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var config = a.Lista("barramento-configlayouts").FirstOrDefault(c => MesmoGuid(P(c, "Guid"), guid));
            if (config == null) return Http.Mensagem("Layout não encontrado", 404);
            return Http.Json(new JsonObject
            {
                ["ConfiguracaoLayout"] = config.DeepClone(),
                ["layoutArquivo"] = new JsonArray(a.Lista("barramento-layouts")
                    .Where(l => MesmoGuid(P(l, "GuidConfigLayout"), guid))
                    .OrderBy(l => Num(P(l, "PosicaoInicio"))).Select(l => l.DeepClone()).ToArray())
            });
        });

        app.MapGet("/satdominio", (HttpRequest req, string tipoArquivo, string nomeCampo, string valorOrigem) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var dominios = a.Lista("barramento-satdominio")
                .Where(d => string.IsNullOrEmpty(tipoArquivo) || MesmoGuid(P(d, "TipoArquivo"), tipoArquivo));
            if (string.IsNullOrEmpty(nomeCampo) || string.IsNullOrEmpty(valorOrigem))
                return Http.Json(new JsonArray(dominios.Select(d => d.DeepClone()).ToArray()));
            var dominio = dominios.FirstOrDefault(d =>
                string.Equals(Txt(P(d, "NomeCampo")), nomeCampo, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(Txt(P(d, "ValorOrigem"))?.Trim(), valorOrigem.Trim(), StringComparison.OrdinalIgnoreCase));
            return dominio == null ? Http.Json(null, 404) : Http.Json(dominio.DeepClone());
        });

        app.MapGet("/satdominio/genericos", (HttpRequest req) =>
            !Http.TemToken(req) ? Http.Mensagem("Token ausente", 401) : Http.Json(new JsonArray(a.Lista("barramento-satdominio")
                .Where(d => Vazio(P(d, "TipoArquivo")) || MesmoGuid(P(d, "TipoArquivo"), Guid.Empty.ToString()))
                .Select(d => d.DeepClone()).ToArray())));

        app.MapGet("/satdominio/modalidadeoperacao", (HttpRequest req) =>
            !Http.TemToken(req) ? Http.Mensagem("Token ausente", 401) : Http.Json(new JsonArray(a.Lista("barramento-satdominio")
                .Where(d => string.Equals(Txt(P(d, "NomeCampo")), "ModalidadeOperacao", StringComparison.OrdinalIgnoreCase))
                .Select(d => d.DeepClone()).ToArray())));

        app.MapGet("/valores/{chave}", (HttpRequest req, string chave) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var valor = P(a.Objeto("barramento-valores"), chave);
            return valor == null ? Http.Json(null, 404) : Http.Json(JsonValue.Create(Txt(valor)));
        });

        app.MapPost("/anbima/importacao", async (HttpRequest req) =>
        {
            var corpo = await Http.Corpo(req);
            XDocument xml;
            try { xml = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(Txt(P(corpo, "ArquivoBase64")) ?? ""))); }
            catch (Exception e) when (e is FormatException or System.Xml.XmlException)
            {
                return Http.Mensagem("Arquivo XML ANBIMA inválido: " + e.Message, 400);
            }

            var posicoes = new List<JsonObject>();
            var cabecalhos = new List<(string Sql, long Cnpj)>();
            foreach (var fundo in xml.Descendants().Where(e => e.Name.LocalName is "fundo" or "carteira"))
            {
                var header = fundo.Elements().FirstOrDefault(e => e.Name.LocalName == "header");
                var cnpj = Digitos(Valor(header, "cnpj") ?? Valor(header, "cnpjcpf"));
                var data = Data(Valor(header, "dtposicao"));
                if (cnpj.Length == 0 || data == null)
                    return Http.Mensagem("Header sem cnpj ou dtposicao", 400);
                cabecalhos.Add((fundo.Name.LocalName == "fundo"
                    ? "IF NOT EXISTS (SELECT 1 FROM HeaderFundoAnbima WHERE CnpjFundo = @Cnpj) INSERT INTO HeaderFundoAnbima (CnpjFundo) VALUES (@Cnpj)"
                    : "IF NOT EXISTS (SELECT 1 FROM HeaderCarteiraAnbima WHERE CnpjCpfTitular = @Cnpj) INSERT INTO HeaderCarteiraAnbima (CnpjCpfTitular) VALUES (@Cnpj)",
                    long.Parse(cnpj)));

                var ativos = new JsonArray();
                foreach (var grupo in fundo.Elements().Where(e => e.Name.LocalName != "header"))
                {
                    var texto = Valor(grupo, "valorfindisp") ?? Valor(grupo, "valorfinanceiro") ?? Valor(grupo, "saldo") ?? Valor(grupo, "valor");
                    if (!decimal.TryParse(texto, NumberStyles.Any, CultureInfo.InvariantCulture, out var valor)) continue;
                    if (Valor(grupo, "credeb") == "D") valor = -valor;
                    ativos.Add(new JsonObject
                    {
                        ["Descricao"] = Grupos.TryGetValue(grupo.Name.LocalName, out var nome) ? nome : grupo.Name.LocalName,
                        ["Valor"] = valor
                    });
                }
                decimal.TryParse(Valor(header, "patliq"), NumberStyles.Any, CultureInfo.InvariantCulture, out var patliq);
                posicoes.Add(new JsonObject
                {
                    ["Cnpj"] = cnpj, ["DataPosicao"] = data.Value.ToString("yyyy-MM-dd"), ["NomeArquivo"] = Txt(P(corpo, "NomeArquivo")),
                    ["PatrimonioLiquido"] = patliq, ["Ativos"] = ativos
                });
            }
            if (posicoes.Count == 0) return Http.Mensagem("Nenhum fundo ou carteira no arquivo", 400);

            lock (a.Trava)
            {
                var lista = a.Lista("anbima-posicoes");
                foreach (var p in posicoes)
                {
                    // A new file for the same fund and date replaces the one imported before.
                    foreach (var antiga in lista.Where(x => Txt(P(x, "Cnpj")) == Txt(p["Cnpj"]) && Txt(P(x, "DataPosicao")) == Txt(p["DataPosicao"])).ToList())
                        lista.Remove(antiga);
                    lista.Add(p);
                }
                a.Gravar("anbima-posicoes");
            }
            using (var conexao = new SqlConnection(conexaoSql))
            {
                conexao.Open();
                foreach (var (sql, cnpj) in cabecalhos)
                {
                    using var comando = new SqlCommand(sql, conexao);
                    comando.Parameters.AddWithValue("@Cnpj", cnpj);
                    comando.ExecuteNonQuery();
                }
            }
            return Http.Json(new JsonObject { ["mensagem"] = "Arquivo importado", ["posicoes"] = posicoes.Count });
        });

        app.MapPost("/anbima/consulta/{metodo}", async (HttpRequest req, string metodo) =>
        {
            var filtro = await Http.Corpo(req);
            var cnpj = Digitos(Txt(P(filtro, "Cnpj")));
            var data = Data(P(filtro, "DataPosicao"))?.ToString("yyyy-MM-dd");
            var posicao = a.Lista("anbima-posicoes").FirstOrDefault(p => Txt(P(p, "Cnpj")) == cnpj && Txt(P(p, "DataPosicao")) == data);
            if (posicao == null) return Http.Mensagem("Posição ANBIMA não encontrada", 404);
            if (string.Equals(metodo, "Patrimonio", StringComparison.OrdinalIgnoreCase))
                return Http.Json(new JsonArray(new JsonObject { ["Descricao"] = "Patrimônio Líquido", ["Valor"] = Num(P(posicao, "PatrimonioLiquido")) }));
            return Http.Json(P(posicao, "Ativos").DeepClone());
        });
    }

    private static bool MesmoGuid(JsonNode no, string guid) => string.Equals(Txt(no), guid, StringComparison.OrdinalIgnoreCase);

    private static string Valor(XElement pai, string nome) =>
        pai?.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, nome, StringComparison.OrdinalIgnoreCase))?.Value.Trim();
}
