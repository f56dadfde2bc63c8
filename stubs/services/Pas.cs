// Stand-in of the PAS services: receivables movements and manual MTM prices are checked and kept
// (pas-movimentos.json, pas-mtm.json); fund and index returns are computed from the quota and index
// series of the data files pas-cotas.json [{IdCarteira, Data, ValorCota, ValorPatrimonio}] and
// pas-indices.json [{IdIndice, NomeIndice, Data, Valor}].
using System.Text.Json.Nodes;
using static Services.Armazem;

namespace Services;

public static class Pas
{
    public static void Mapear(WebApplication app, Armazem a)
    {
        app.MapPost("/outrosativos/movimentos", async (HttpRequest req) =>
        {
            // Only the user name of the Basic header is read and the password is ignored, so any
            // non-empty user passes, whereas the real PAS services authenticate the credentials.
            if (Http.UsuarioBasico(req) == null) return Retorno(new List<string> { "Usuário não informado" }, 401);
            var m = await Http.Corpo(req);
            var erros = new List<string>();
            if (Vazio(P(m, "Cnpj"))) erros.Add("Cnpj da carteira não informado");
            if (Vazio(P(m, "CodigoAtivo"))) erros.Add("Código do ativo não informado");
            if (Vazio(P(m, "TipoMovimento"))) erros.Add("Tipo de movimento não informado");
            if (Data(P(m, "DataMovimento")) == null) erros.Add("Data do movimento inválida");
            if (Num(P(m, "Quantidade")) <= 0) erros.Add("Quantidade deve ser maior que zero");
            if (Num(P(m, "Preco")) <= 0) erros.Add("Preço deve ser maior que zero");
            if (erros.Count > 0) return Retorno(erros);
            m["Id"] = a.ProximoId("pas-movimentos", "Id");
            a.Adicionar("pas-movimentos", m);
            return Retorno(erros);
        });

        app.MapPost("/outrosativos/mtm", async (HttpRequest req) =>
        {
            if (Http.UsuarioBasico(req) == null) return Retorno(new List<string> { "Usuário não informado" }, 401);
            var m = await Http.Corpo(req);
            var erros = new List<string>();
            if (Vazio(P(m, "CpfCnpj"))) erros.Add("CpfCnpj não informado");
            if (Vazio(P(m, "CodigoAtivo"))) erros.Add("Código do ativo não informado");
            if (Data(P(m, "DataVigencia")) == null) erros.Add("Data de vigência inválida");
            if (Num(P(m, "PuMTM")) <= 0) erros.Add("PU MTM deve ser maior que zero");
            if (erros.Count > 0) return Retorno(erros);
            lock (a.Trava)
            {
                // One price per asset, portfolio and date: a new one replaces the old.
                var lista = a.Lista("pas-mtm");
                foreach (var antigo in lista.Where(x => Txt(P(x, "CpfCnpj")) == Txt(P(m, "CpfCnpj")) && Txt(P(x, "CodigoAtivo")) == Txt(P(m, "CodigoAtivo"))
                                                        && Data(P(x, "DataVigencia")) == Data(P(m, "DataVigencia"))).ToList())
                    lista.Remove(antigo);
                lista.Add(m);
                a.Gravar("pas-mtm");
            }
            return Retorno(erros);
        });

        app.MapGet("/consultas/resultadonominalrealindice", (HttpRequest req, string dataBase, int idCarteira, int idIndice) =>
        {
            if (Http.UsuarioBasico(req) == null) return Http.Mensagem("Usuário não informado", 401);
            var data = Data(dataBase) ?? DateTime.Today;
            var cotas = Serie(a.Lista("pas-cotas"), "IdCarteira", idCarteira, "ValorCota", data);
            var indices = Serie(a.Lista("pas-indices"), "IdIndice", idIndice, "Valor", data);

            var fundos = new JsonArray();
            if (cotas.Count > 0)
            {
                var ultima = a.Lista("pas-cotas").Last(x => Num(P(x, "IdCarteira")) == idCarteira && Data(P(x, "Data")) == cotas[^1].Data);
                var f = Rentabilidades(cotas, data);
                f["IdCarteira"] = idCarteira;
                f["ValorCota"] = cotas[^1].Valor;
                f["ValorPatrimonio"] = Num(P(ultima, "ValorPatrimonio"));
                f["DataReferencia"] = cotas[^1].Data.ToString("yyyy-MM-dd");
                f["IdBenchMark"] = idIndice;
                f["BenchMark"] = NomeIndice(a, idIndice);
                fundos.Add(f);
            }
            var listaIndices = new JsonArray();
            if (indices.Count > 0)
            {
                var i = Rentabilidades(indices, data);
                i["IdIndice"] = idIndice;
                i["NomeIndice"] = NomeIndice(a, idIndice);
                listaIndices.Add(i);
            }
            return Http.Json(new JsonArray(new JsonObject { ["RentabilidadeFundos"] = fundos, ["RentabilidadeIndices"] = listaIndices }));
        });
    }

    private static IResult Retorno(List<string> erros, int status = 200) => Http.Json(new JsonObject
    {
        ["Sucesso"] = erros.Count == 0,
        ["Mensagem"] = new JsonArray(erros.Select(e => (JsonNode)new JsonObject { ["ErrorMessage"] = e }).ToArray())
    }, status);

    private static string NomeIndice(Armazem a, int idIndice) =>
        Txt(P(a.Lista("pas-indices").FirstOrDefault(x => Num(P(x, "IdIndice")) == idIndice), "NomeIndice"));

    private static List<(DateTime Data, decimal Valor)> Serie(JsonArray lista, string chave, int id, string campo, DateTime ate) =>
        lista.Where(x => Num(P(x, chave)) == id && Data(P(x, "Data")) <= ate)
             .Select(x => (Data(P(x, "Data")).Value, Num(P(x, campo)))).OrderBy(x => x.Item1).ToList();

    /// <summary>Returns in percent over the usual windows, each from the last value on or before its start.</summary>
    private static JsonObject Rentabilidades(List<(DateTime Data, decimal Valor)> serie, DateTime data)
    {
        decimal ValorEm(DateTime d) => serie.LastOrDefault(x => x.Data <= d).Valor;
        decimal Entre(decimal inicio, decimal fim) => inicio == 0 ? 0 : Math.Round((fim / inicio - 1) * 100m, 8);
        var atual = serie[^1].Valor;
        var fimMesAnterior = new DateTime(data.Year, data.Month, 1).AddDays(-1);
        var fimAnoAnterior = new DateTime(data.Year - 1, 12, 31);
        return new JsonObject
        {
            ["RentabilidadeDia"] = serie.Count > 1 ? Entre(serie[^2].Valor, atual) : 0,
            ["RentabilidadeMes"] = Entre(ValorEm(fimMesAnterior), atual),
            ["RentabilidadeMesAnterior"] = Entre(ValorEm(new DateTime(fimMesAnterior.Year, fimMesAnterior.Month, 1).AddDays(-1)), ValorEm(fimMesAnterior)),
            ["RentabilidadeAno"] = Entre(ValorEm(fimAnoAnterior), atual),
            ["RentabilidadeAnoAnterior"] = Entre(ValorEm(fimAnoAnterior.AddYears(-1)), ValorEm(fimAnoAnterior)),
            ["Rentabilidade3Meses"] = Entre(ValorEm(data.AddMonths(-3)), atual),
            ["Rentabilidade6Meses"] = Entre(ValorEm(data.AddMonths(-6)), atual),
            ["Rentabilidade12Meses"] = Entre(ValorEm(data.AddMonths(-12)), atual),
            ["Rentabilidade24Meses"] = Entre(ValorEm(data.AddMonths(-24)), atual),
            ["Rentabilidade36Meses"] = Entre(ValorEm(data.AddMonths(-36)), atual),
            ["RentabilidadeInicio"] = Entre(serie[0].Valor, atual),
        };
    }
}
