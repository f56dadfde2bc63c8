// Stand-in of the certifiers: remittances sent to each one are numbered and kept
// (certificadora-remessas.json) and answered in that certifier's format; the ID certifier keeps
// assignors (id-cedentes.json) and operations (id-operacoes.json) per portfolio token; the CRDC
// signature-status SOAP service answers from the signatures recorded (crdc-assinaturas.json, where
// POST /crdc/assinaturas {cnpjConsultora, identificador} records one, as the consultant signing).
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using static Services.Armazem;

namespace Services;

public static class Certificadoras
{
    // The program's Certificadora values (Atlas.Rec.Utils.Enums.Certificadora), which the client sends.
    private static readonly Dictionary<int, string> Nomes = new()
    {
        [1] = "assinepelainternet", [2] = "qcertifica", [3] = "crdc", [4] = "finanblue", [5] = "qcertificaid", [6] = "ralrotro", [7] = "icatu"
    };

    public static void Mapear(WebApplication app, Armazem a)
    {
        app.MapPost("/certificadoras/{codigo:int}/remessas", async (HttpRequest req, int codigo) =>
        {
            var corpo = await Http.Corpo(req);
            var remessa = P(corpo, "remessa");
            if (!Nomes.TryGetValue(codigo, out var certificadora)) return Http.Mensagem($"Certificadora {codigo} desconhecida", 404);
            if (remessa == null || remessa is JsonValue)
                return certificadora == "qcertificaid" ? Http.Json(ErroId(400, "Remessa não informada"), 400)
                    : Http.Json(new JsonObject { ["sucesso"] = false, ["mensagem"] = "Remessa não informada" }, 400);

            JsonObject operacao = null;
            if (certificadora == "qcertificaid")
            {
                // The ID certifier takes the zipped CNAB file in Base64 and opens an operation.
                byte[] arquivo;
                try { arquivo = Convert.FromBase64String(Txt(P(remessa, "File")) ?? ""); }
                catch (FormatException) { arquivo = Array.Empty<byte>(); }
                if (arquivo.Length < 4 || arquivo[0] != (byte)'P' || arquivo[1] != (byte)'K')
                    return Http.Json(ErroId(400, "Arquivo da operação ausente ou não é um zip"), 400);
                // Only the presence of the portfolio token is checked, not its validity, so any
                // non-empty token opens an operation.
                if (Vazio(P(remessa, "Token")))
                    return Http.Json(ErroId(401, "Token da carteira não informado"), 401);
                operacao = new JsonObject
                {
                    ["transactionId"] = Guid.NewGuid().ToString(), ["token"] = Txt(P(remessa, "Token")),
                    ["status"] = "AguardandoAssinatura", ["tamanhoArquivo"] = arquivo.Length, ["data"] = DateTime.Now.ToString("s")
                };
                a.Adicionar("id-operacoes", operacao);
            }

            int numero;
            lock (a.Trava)
            {
                numero = a.Lista("certificadora-remessas").Count(r => Txt(P(r, "Certificadora")) == certificadora) + 1;
                a.Adicionar("certificadora-remessas", new JsonObject
                {
                    ["Certificadora"] = certificadora, ["Numero"] = numero, ["Data"] = DateTime.Now.ToString("s"),
                    ["Remessa"] = remessa.DeepClone(), ["Crdc"] = P(corpo, "crdc")?.DeepClone()
                });
            }

            return certificadora switch
            {
                "qcertificaid" => Http.Json(new JsonObject
                {
                    ["code"] = 201, ["success"] = true, ["result"] = "Operação criada", ["transactionId"] = Txt(operacao["transactionId"]),
                    ["model"] = new JsonObject { ["id"] = numero, ["result"] = Txt(operacao["transactionId"]) }, ["errors"] = new JsonArray()
                }, 201),
                "qcertifica" => Results.Text($"QCertifica success | {numero} | Situação Remessa: Sucesso", "text/plain", Encoding.UTF8, 201),
                _ => Http.Json(new JsonObject { ["sucesso"] = true, ["mensagem"] = $"Remessa {numero} recebida" }, 201),
            };
        });

        app.MapGet("/id/cedentes/{documento}", (HttpRequest req, string documento) =>
        {
            var token = Http.Token(req);
            // Any Bearer token is accepted. It serves only as a key that keeps each portfolio's
            // assignors and operations apart, not as a checked credential as it would be at the
            // real ID certifier.
            if (token == null) return Http.Json(ErroId(401, "Token ausente"), 401);
            var cedente = a.Lista("id-cedentes").FirstOrDefault(c => Txt(P(c, "token")) == token && Txt(P(c, "DocumentId")) == Digitos(documento));
            return cedente == null ? Http.Json(ErroId(404, "Cedente não encontrado"), 404)
                : Http.Json(new JsonObject { ["code"] = 200, ["success"] = true, ["model"] = cedente.DeepClone(), ["errors"] = new JsonArray() });
        });

        async Task<IResult> GravarCedente(HttpRequest req, bool atualizar)
        {
            var token = Http.Token(req);
            if (token == null) return Http.Json(ErroId(401, "Token ausente"), 401);
            var corpo = await Http.Corpo(req);
            var erros = new List<string>();
            if (Vazio(P(corpo, "DocumentId"))) erros.Add("Documento do cedente não informado");
            if (Vazio(P(corpo, "CnpjFundo"))) erros.Add("CNPJ do fundo não informado");
            if (Vazio(P(corpo, "Kit"))) erros.Add("Kit cadastral não informado");
            if (erros.Count > 0) return Http.Json(ErroId(400, erros.ToArray()), 400);
            lock (a.Trava)
            {
                var lista = a.Lista("id-cedentes");
                var documento = Digitos(Txt(P(corpo, "DocumentId")));
                var existente = lista.FirstOrDefault(c => Txt(P(c, "token")) == token && Txt(P(c, "DocumentId")) == documento);
                if (atualizar && existente == null) return Http.Json(ErroId(404, "Cedente não encontrado"), 404);
                if (existente != null) lista.Remove(existente);
                lista.Add(new JsonObject
                {
                    ["token"] = token, ["DocumentId"] = documento, ["CnpjFundo"] = Digitos(Txt(P(corpo, "CnpjFundo"))),
                    ["Kit"] = Txt(P(corpo, "Kit")), ["DataAtualizacao"] = DateTime.Now.ToString("s")
                });
                a.Gravar("id-cedentes");
                var criado = existente == null;
                return Http.Json(new JsonObject
                {
                    ["code"] = criado ? 201 : 200, ["success"] = true, ["result"] = criado ? "Cedente criado" : "Cedente atualizado",
                    ["message"] = documento, ["errors"] = new JsonArray()
                }, criado ? 201 : 200);
            }
        }
        app.MapPost("/id/cedentes", (HttpRequest req) => GravarCedente(req, false));
        app.MapPut("/id/cedentes", (HttpRequest req) => GravarCedente(req, true));

        app.MapGet("/id/operacoes/{id}", (HttpRequest req, string id) =>
        {
            var token = Http.Token(req);
            if (token == null) return Http.Json(ErroId(401, "Token ausente"), 401);
            var operacao = a.Lista("id-operacoes").FirstOrDefault(o => Txt(P(o, "transactionId")) == id && Txt(P(o, "token")) == token);
            return operacao == null ? Http.Json(ErroId(404, "Operação não encontrada"), 404) : Http.Json(new JsonObject
            {
                ["code"] = 200, ["success"] = true, ["errors"] = new JsonArray(),
                ["model"] = new JsonObject { ["result"] = "OK", ["transactionId"] = id, ["status"] = Txt(P(operacao, "status")) }
            });
        });

        // The certifier's own progress on an operation (signed, refused …), as its back office records it.
        app.MapPost("/id/operacoes/{id}/status", async (HttpRequest req, string id) =>
        {
            var corpo = await Http.Corpo(req);
            lock (a.Trava)
            {
                var operacao = a.Lista("id-operacoes").FirstOrDefault(o => Txt(P(o, "transactionId")) == id);
                if (operacao == null || Vazio(P(corpo, "status"))) return Http.Json(ErroId(404, "Operação não encontrada"), 404);
                operacao["status"] = Txt(P(corpo, "status"));
                a.Gravar("id-operacoes");
                return Http.Json(operacao.DeepClone());
            }
        });

        app.MapPost("/crdc/assinaturas", async (HttpRequest req) =>
        {
            var corpo = await Http.Corpo(req);
            if (Vazio(P(corpo, "cnpjConsultora")) || Vazio(P(corpo, "identificador")))
                return Http.Mensagem("cnpjConsultora e identificador são obrigatórios", 400);
            a.Adicionar("crdc-assinaturas", new JsonObject
            {
                ["cnpjConsultora"] = Digitos(Txt(P(corpo, "cnpjConsultora"))), ["identificador"] = Txt(P(corpo, "identificador")),
                ["data"] = DateTime.Now.ToString("s")
            });
            return Http.Mensagem("Assinatura registrada", 201);
        });

        app.MapPost("/crdc/statusAssinatura", async (HttpRequest req) =>
        {
            XDocument envelope;
            try { envelope = await XDocument.LoadAsync(req.Body, LoadOptions.None, CancellationToken.None); }
            catch (System.Xml.XmlException e) { return Soap.Falha("Client", e.Message); }
            var pedido = Soap.Operacao(envelope);
            var cnpj = Digitos(pedido?.Descendants().FirstOrDefault(e => e.Name.LocalName == "cnpjConsultora")?.Value);
            var identificador = pedido?.Descendants().FirstOrDefault(e => e.Name.LocalName == "identificador")?.Value?.Trim();
            if (pedido?.Name.LocalName != "retornoStatusAssinatura" || string.IsNullOrEmpty(identificador))
                return Soap.Falha("Client", "Pedido sem retornoStatusAssinatura/identificador");

            var assinou = a.Lista("crdc-assinaturas").Any(s => Txt(P(s, "identificador")) == identificador && Txt(P(s, "cnpjConsultora")) == cnpj);
            XNamespace ns = pedido.Name.Namespace;
            return Soap.Resposta(new XElement(ns + "retornoStatusAssinaturaResponse",
                new XElement(ns + "return", new XElement("operacao",
                    new XElement("consultoraAssinou", assinou ? "SIM" : "NAO"),
                    new XElement("identificador", identificador)))));
        });
    }

    private static JsonObject ErroId(int codigo, params string[] erros) => new()
    {
        ["code"] = codigo, ["success"] = false, ["errors"] = new JsonArray(erros.Select(e => (JsonNode)e).ToArray())
    };
}

public static class Soap
{
    public static readonly XNamespace Env = "http://schemas.xmlsoap.org/soap/envelope/";

    /// <summary>The first element inside soap:Body (the operation's wrapper).</summary>
    public static XElement Operacao(XDocument envelope) =>
        envelope.Root?.Elements().FirstOrDefault(e => e.Name.LocalName == "Body")?.Elements().FirstOrDefault();

    public static IResult Resposta(XElement conteudo) => Results.Text(
        new XDocument(new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Env), new XElement(Env + "Body", conteudo))).ToString(SaveOptions.DisableFormatting),
        "text/xml; charset=utf-8", Encoding.UTF8, 200);

    public static IResult Falha(string codigo, string mensagem) => Results.Text(
        new XDocument(new XElement(Env + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Env), new XElement(Env + "Body",
            new XElement(Env + "Fault", new XElement("faultcode", "soap:" + codigo), new XElement("faultstring", mensagem), new XElement("detail", mensagem))))).ToString(SaveOptions.DisableFormatting),
        "text/xml; charset=utf-8", Encoding.UTF8, 500);
}
