// Stand-in of the registrars. CERC: contracts with their instalments and trade bills in batches are
// checked and registered (cerc-registros.json); a control code already registered is refused.
// Grafeno: trade-bill batches are registered (grafeno-duplicatas.json, grafeno-lotes.json), each asset
// can be looked up, its debt balance edited or the asset finalized, and the day's reconciliation lists
// the assets still open and records the figures the participant closes it with (grafeno-conciliacoes.json).
using System.Globalization;
using System.Text.Json.Nodes;
using static Services.Armazem;

namespace Services;

public static class Registradoras
{
    public static void Mapear(WebApplication app, Armazem a)
    {
        // ---------------- CERC ----------------
        IResult Token() => Http.Json(new JsonObject
        {
            ["access_token"] = Guid.NewGuid().ToString("N"), ["token_type"] = "Bearer", ["expires_in"] = 3600, ["status"] = "approved"
        });
        // Both token routes hand out a fresh random token for any request and read no body,
        // whereas an OAuth 2.0 token endpoint authenticates the client and checks the grant before
        // it issues a token.
        app.MapPost("/oauth/token", Token);
        app.MapPost("/duplicatas/oauth/token", Token);

        app.MapPost("/registros", async (HttpRequest req) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var corpo = await Http.Corpo(req);
            var parcelas = (P(corpo, "parcelas") as JsonArray ?? new JsonArray()).Select(p => (
                Codigo: Txt(P(p, "codigo_controle_parcela_contrato_if")), Numero: (int)Num(P(p, "numero_parcela")),
                Vencimento: Txt(P(p, "data_vencimento_parcela")), Valor: Num(P(p, "valor_parcela")))).ToList();
            return RegistrarCerc(a, "contrato", parcelas);
        });

        app.MapPost("/duplicatas/registros/lote", async (HttpRequest req) =>
        {
            if (!Http.TemToken(req)) return Http.Mensagem("Token ausente", 401);
            var corpo = await Http.Corpo(req);
            if (Vazio(P(corpo, "veiculo", "id")))
                return ErroCerc("Veículo não informado");
            var registros = (P(corpo, "registros") as JsonArray ?? new JsonArray()).Select((r, i) => (
                Codigo: Txt(P(r, "referencia_externa")), Numero: i + 1,
                Vencimento: Txt(P(r, "recebivel", "vencimento")), Valor: Num(P(r, "recebivel", "valor")))).ToList();
            return RegistrarCerc(a, "duplicatas", registros);
        });

        // ---------------- Grafeno ----------------
        app.MapPost("/trade_bills/batches", async (HttpRequest req) =>
        {
            var corpo = await Http.Corpo(req);
            var itens = P(corpo, "data") as JsonArray;
            if (itens == null || itens.Count == 0) return Http.Json(Erros("Lote sem duplicatas"), 422);

            var idLote = Guid.NewGuid().ToString();
            var recursos = new JsonArray();
            int linha = 0, sucesso = 0;
            lock (a.Trava)
            {
                var duplicatas = a.Lista("grafeno-duplicatas");
                foreach (var item in itens)
                {
                    linha++;
                    var numero = Txt(P(item, "number"));
                    var erros = new JsonArray();
                    if (string.IsNullOrWhiteSpace(numero)) erros.Add("number can't be blank");
                    if (Num(P(item, "value")) <= 0) erros.Add("value must be greater than 0");
                    if (Data(P(item, "dueDate")) == null) erros.Add("dueDate is invalid");
                    if (Vazio(P(item, "payer", "documentNumber"))) erros.Add("payer documentNumber can't be blank");
                    if (duplicatas.Any(d => Txt(P(d, "number")) == numero && Txt(P(d, "endorser", "documentNumber")) == Txt(P(item, "endorser", "documentNumber"))))
                        erros.Add($"asset {numero} already registered");

                    string assetId = null;
                    if (erros.Count == 0)
                    {
                        assetId = Guid.NewGuid().ToString();
                        var ativo = item.DeepClone().AsObject();
                        ativo["id"] = assetId;
                        ativo["state"] = "registered";
                        ativo["debtBalance"] = Num(P(item, "value"));
                        ativo["registeredValue"] = Num(P(item, "value"));
                        ativo["createdAt"] = DateTime.Now.ToString("s");
                        ativo["batchId"] = idLote;
                        duplicatas.Add(ativo);
                        sucesso++;
                    }
                    recursos.Add(new JsonObject
                    {
                        ["id"] = Guid.NewGuid().ToString(), ["type"] = "batch_resource",
                        ["attributes"] = new JsonObject
                        {
                            ["assetId"] = assetId, ["assetNumber"] = numero, ["assetType"] = "asset_trade_bill", ["action"] = "create",
                            ["lineNumber"] = linha, ["state"] = erros.Count == 0 ? "success" : "failed",
                            ["resourceErrors"] = new JsonObject { ["base"] = erros }
                        }
                    });
                }
                a.Gravar("grafeno-duplicatas");
                a.Adicionar("grafeno-lotes", new JsonObject { ["id"] = idLote, ["requestedAt"] = DateTime.Now.ToString("s"), ["resources"] = recursos });
            }
            return Http.Json(new JsonObject
            {
                ["data"] = new JsonObject
                {
                    ["id"] = idLote, ["type"] = "batch",
                    ["attributes"] = new JsonObject
                    {
                        ["batch_id"] = idLote, ["state"] = "finished", ["total_requested"] = itens.Count,
                        ["total_successfully"] = sucesso, ["total_failed"] = itens.Count - sucesso
                    }
                }
            }, 201);
        });

        app.MapGet("/trade_bills/batches/{id}/resources", (string id) =>
        {
            var lote = a.Lista("grafeno-lotes").FirstOrDefault(l => Txt(P(l, "id")) == id);
            return lote == null ? Http.Json(Erros("batch not found"), 404)
                : Http.Json(new JsonObject { ["resources"] = new JsonObject { ["data"] = P(lote, "resources").DeepClone() } });
        });

        app.MapGet("/trade_bills/{assetId}", (string assetId) =>
        {
            var ativo = a.Lista("grafeno-duplicatas").FirstOrDefault(d => Txt(P(d, "id")) == assetId);
            if (ativo == null) return Http.Json(Erros("asset not found"), 404);
            var atributos = Camel(ativo).AsObject();
            // The registrar nests payer and original endorser under data.attributes.
            foreach (var (parte, origem) in new[] { ("payer", P(ativo, "payer")), ("endorserOriginal", P(ativo, "endorserOriginal") ?? P(ativo, "endorser")) })
                if (origem is JsonObject p)
                    atributos[parte] = new JsonObject { ["data"] = new JsonObject { ["attributes"] = Camel(p) } };
            return Http.Json(new JsonObject { ["data"] = new JsonObject { ["id"] = assetId, ["type"] = "asset_trade_bill", ["attributes"] = atributos } });
        });

        app.MapPost("/trade_bills/updates", async (HttpRequest req) =>
        {
            var corpo = await Http.Corpo(req);
            var resultado = new JsonArray();
            lock (a.Trava)
            {
                var duplicatas = a.Lista("grafeno-duplicatas");
                foreach (var item in P(corpo, "data") as JsonArray ?? new JsonArray())
                {
                    var assetId = Txt(P(item, "assetId"));
                    var acao = Txt(P(item, "action"));
                    var ativo = duplicatas.FirstOrDefault(d => Txt(P(d, "id")) == assetId);
                    string erro = ativo == null ? "asset not found" : Txt(P(ativo, "state")) == "finalized" ? "asset already finalized" : null;
                    if (erro == null && acao == "edit")
                    {
                        if (!decimal.TryParse(Txt(P(item, "debtBalance")), NumberStyles.Any, CultureInfo.InvariantCulture, out var saldo))
                            erro = "debtBalance is invalid";
                        else ativo["debtBalance"] = saldo;
                    }
                    else if (erro == null && acao == "finalize") ativo["state"] = "finalized";
                    else if (erro == null) erro = $"action {acao} is invalid";
                    if (erro == null) ativo["updatedAt"] = DateTime.Now.ToString("s");
                    resultado.Add(new JsonObject { ["assetId"] = assetId, ["action"] = acao, ["state"] = erro == null ? "success" : "failed", ["error"] = erro });
                }
                a.Gravar("grafeno-duplicatas");
            }
            return Http.Json(new JsonObject { ["data"] = resultado });
        });

        app.MapGet("/conciliations", (string date) =>
        {
            var dia = (Data(date) ?? DateTime.Today).ToString("yyyy-MM-dd");
            lock (a.Trava)
            {
                var conciliacoes = a.Lista("grafeno-conciliacoes");
                // The registrar produces one reconciliation per day, on the first request for it.
                if (!conciliacoes.Any(c => Txt(P(c, "date")) == dia))
                    a.Adicionar("grafeno-conciliacoes", new JsonObject
                    {
                        ["id"] = Guid.NewGuid().ToString(), ["date"] = dia, ["state"] = "finished", ["createdAt"] = DateTime.Now.ToString("s")
                    });
                return Http.Json(new JsonObject
                {
                    ["data"] = new JsonArray(conciliacoes.Where(c => Txt(P(c, "date")) == dia).Reverse().Select(c => (JsonNode)new JsonObject
                    {
                        ["id"] = Txt(P(c, "id")), ["type"] = "conciliation", ["attributes"] = c.DeepClone()
                    }).ToArray())
                });
            }
        });

        app.MapGet("/conciliations/{id}/resources", (string id) =>
        {
            var conciliacao = a.Lista("grafeno-conciliacoes").FirstOrDefault(c => Txt(P(c, "id")) == id);
            if (conciliacao == null) return Http.Json(Erros("conciliation not found"), 404);
            return Http.Json(new JsonObject { ["data"] = P(conciliacao, "resources")?.DeepClone() ?? Abertos(a, Txt(P(conciliacao, "date"))) });
        });

        app.MapPost("/conciliations/{id}/finalize", async (HttpRequest req, string id) =>
        {
            var corpo = await Http.Corpo(req);
            lock (a.Trava)
            {
                var conciliacao = a.Lista("grafeno-conciliacoes").FirstOrDefault(c => Txt(P(c, "id")) == id);
                if (conciliacao == null) return Http.Json(Erros("conciliation not found"), 404);
                if (P(conciliacao, "finalizedAt") != null) return Http.Json(Erros("conciliation already finalized"), 422);
                // Closing freezes the registrar's list and records both sides' count and total.
                var recursos = Abertos(a, Txt(P(conciliacao, "date")));
                conciliacao["resources"] = recursos;
                conciliacao["registrarResourcesCount"] = recursos.Count;
                conciliacao["registrarResourcesTotal"] = recursos.Sum(r => Num(P(r, "attributes", "value")));
                conciliacao["conciliationResourcesCount"] = Num(P(corpo, "ConciliationResourcesCount"));
                conciliacao["conciliationResourcesTotal"] = Num(P(corpo, "ConciliationResourcesTotal"));
                conciliacao["finalizedAt"] = DateTime.Now.ToString("s");
                a.Gravar("grafeno-conciliacoes");
                return Http.Json(new JsonObject { ["data"] = new JsonObject { ["id"] = id, ["type"] = "conciliation", ["attributes"] = conciliacao.DeepClone() } });
            }
        });
    }

    /// <summary>Assets registered up to the day and not finalized, with their current debt balance.</summary>
    private static JsonArray Abertos(Armazem a, string dia) => new(a.Lista("grafeno-duplicatas")
        .Where(d => Txt(P(d, "state")) != "finalized" && string.Compare(Txt(P(d, "createdAt")), dia + "T23:59:59", StringComparison.Ordinal) <= 0)
        .Select(d => (JsonNode)new JsonObject
        {
            ["id"] = Txt(P(d, "id")), ["type"] = "asset_trade_bill",
            ["attributes"] = new JsonObject
            {
                ["asset_id"] = Txt(P(d, "id")), ["number"] = Txt(P(d, "number")), ["due_date"] = Txt(P(d, "dueDate")), ["value"] = Num(P(d, "debtBalance"))
            }
        }).ToArray());

    private static JsonObject Erros(string erro) => new() { ["errors"] = new JsonArray(erro) };

    private static IResult ErroCerc(string detalhe) => Http.Json(new JsonObject
    {
        ["errors"] = new JsonArray(new JsonObject { ["mensagem"] = "Requisição inválida", ["detalhe"] = detalhe, ["timestamp"] = DateTime.Now.ToString("s") })
    }, 400);

    private static IResult RegistrarCerc(Armazem a, string tipo, List<(string Codigo, int Numero, string Vencimento, decimal Valor)> parcelas)
    {
        if (parcelas.Count == 0) return ErroCerc("Nenhuma parcela ou registro informado");
        foreach (var p in parcelas)
        {
            if (string.IsNullOrWhiteSpace(p.Codigo)) return ErroCerc($"Parcela {p.Numero} sem código de controle");
            if (p.Valor <= 0) return ErroCerc($"Parcela {p.Codigo} com valor inválido");
        }
        lock (a.Trava)
        {
            var registros = a.Lista("cerc-registros");
            var existentes = registros.SelectMany(r => P(r, "parcelas").AsArray()).Select(x => Txt(P(x, "codigo_controle_parcela_contrato_if"))).ToHashSet();
            var repetida = parcelas.FirstOrDefault(p => existentes.Contains(p.Codigo));
            if (repetida.Codigo != null) return ErroCerc($"Código de controle {repetida.Codigo} já registrado");

            var idRegistro = a.ProximoId("cerc-registros", "id_registro");
            var proximaParcela = registros.SelectMany(r => P(r, "parcelas").AsArray()).Count() + 1;
            var dados = new JsonObject
            {
                ["status"] = "REGISTRADO", ["id_registro"] = idRegistro, ["tipo"] = tipo,
                ["identificacao_padronizada_operacao_credito"] = $"CERC{idRegistro:D10}",
                ["parcelas"] = new JsonArray(parcelas.Select(p => (JsonNode)new JsonObject
                {
                    ["id_parcela"] = proximaParcela++, ["numero_parcela"] = p.Numero, ["data_vencimento_parcela"] = p.Vencimento,
                    ["valor_parcela"] = p.Valor, ["status"] = "REGISTRADA", ["codigo_controle_parcela_contrato_if"] = p.Codigo
                }).ToArray())
            };
            a.Adicionar("cerc-registros", dados);
            return Http.Json(new JsonObject { ["data"] = dados.DeepClone() }, 201);
        }
    }
}
