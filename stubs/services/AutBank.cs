// Stand-in of the AutBank customer SOAP service (document/literal, namespace literal.autbank.com.br).
// Customers are registered by the bank's back office: here POST /autbank/clientes with the customer in
// the service's own shape ({cliente:{codCliente, cnpjCpf, nome, tipoPessoa, status …}, pessoa:{…},
// endereco:[…], …}); they are kept in autbank-clientes.json with their update time. The SOAP operations
// list them back (listarClientePessoa2 by tax id "1" or by update window "4"; listarCliente and
// listarClientePessoa by name or tax id) and alterarEmailPessoa changes a customer's e-mail.
using System.Globalization;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using static Services.Armazem;

namespace Services;

public static class AutBank
{
    private static readonly XNamespace Ns = "http://literal.autbank.com.br";

    public static void Mapear(WebApplication app, Armazem a)
    {
        app.MapPost("/autbank/clientes", async (HttpRequest req) =>
        {
            var corpo = await Http.Corpo(req) as JsonObject;
            var documento = Digitos(Txt(P(corpo, "cliente", "cnpjCpf")));
            if (documento.Length == 0 || Vazio(P(corpo, "cliente", "codCliente")))
                return Http.Mensagem("cliente.cnpjCpf e cliente.codCliente são obrigatórios", 400);
            lock (a.Trava)
            {
                var lista = a.Lista("autbank-clientes");
                foreach (var antigo in lista.Where(c => Digitos(Txt(P(c, "cliente", "cnpjCpf"))) == documento).ToList()) lista.Remove(antigo);
                corpo["_dataAtualizacao"] = DateTime.Now.ToString("s");
                lista.Add(corpo);
                a.Gravar("autbank-clientes");
            }
            return Http.Mensagem("Cliente registrado", 201);
        });

        app.MapPost("/autbank", async (HttpRequest req) =>
        {
            XDocument envelope;
            try { envelope = await XDocument.LoadAsync(req.Body, LoadOptions.None, CancellationToken.None); }
            catch (System.Xml.XmlException e) { return Soap.Falha("Client", e.Message); }
            var operacao = Soap.Operacao(envelope);
            if (operacao == null) return Soap.Falha("Client", "Envelope sem operação");
            string Arg(string nome) => operacao.Elements().FirstOrDefault(e => e.Name.LocalName == nome)?.Value?.Trim();
            var nomeOperacao = operacao.Name.LocalName;
            var clientes = a.Lista("autbank-clientes");

            switch (nomeOperacao)
            {
                case "listarClientePessoa2":
                {
                    var filtro = Arg("filtro");
                    var valor = Arg("valor") ?? "";
                    if (filtro == "1")
                        return Lista(nomeOperacao, clientes.Where(c => Digitos(Txt(P(c, "cliente", "cnpjCpf"))) == Digitos(valor)));
                    if (filtro == "4")
                    {
                        var janela = valor.Split('|');
                        if (janela.Length != 2 || !DateTime.TryParseExact(janela[0], "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var de)
                            || !DateTime.TryParseExact(janela[1], "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var ate))
                            return Soap.Falha("Client", "Período inválido: use dd/MM/yyyy HH:mm:ss|dd/MM/yyyy HH:mm:ss");
                        return Lista(nomeOperacao, clientes.Where(c => Data(P(c, "_dataAtualizacao")) is DateTime d && d >= de && d <= ate));
                    }
                    return Soap.Falha("Client", $"Filtro {filtro} inválido");
                }
                case "listarCliente":
                case "listarClientePessoa":
                {
                    var nome = Arg("nome") ?? "";
                    var documento = Digitos(Arg("cnpjCpf"));
                    return Lista(nomeOperacao, clientes.Where(c =>
                        (documento.Length > 0 && Digitos(Txt(P(c, "cliente", "cnpjCpf"))) == documento) ||
                        (nome.Length > 0 && (Txt(P(c, "cliente", "nome")) ?? "").Contains(nome, StringComparison.OrdinalIgnoreCase))));
                }
                case "alterarEmailPessoa":
                {
                    lock (a.Trava)
                    {
                        var cliente = clientes.FirstOrDefault(c => Digitos(Txt(P(c, "cliente", "cnpjCpf"))) == Digitos(Arg("cpfCnpj")));
                        if (cliente == null) return Soap.Falha("Server", "Pessoa não encontrada");
                        if (P(cliente, "pessoa") is not JsonObject pessoa) cliente["pessoa"] = pessoa = new JsonObject();
                        pessoa["email"] = Arg("email");
                        cliente["_dataAtualizacao"] = DateTime.Now.ToString("s");
                        a.Gravar("autbank-clientes");
                    }
                    return Soap.Resposta(new XElement(Ns + "alterarEmailPessoaResponse"));
                }
                default:
                    return Soap.Falha("Server", $"Operação {nomeOperacao} não atendida por este serviço");
            }
        });
    }

    private static IResult Lista(string operacao, IEnumerable<JsonNode> clientes)
    {
        var itens = clientes.ToList();
        return Soap.Resposta(new XElement(Ns + (operacao + "Response"),
            new XElement(Ns + (operacao + "Return"),
                itens.Count == 0 ? null : new XElement(Ns + "cliente", itens.Select(c => new XElement(Ns + "item", Elementos(c)))),
                new XElement(Ns + "qtdCliente", itens.Count))));
    }

    /// <summary>JSON object to the service's XML: arrays as "item" children; internal "_" fields left out.</summary>
    private static IEnumerable<XElement> Elementos(JsonNode no) =>
        no.AsObject().Where(p => !p.Key.StartsWith('_') && p.Value != null).Select(p => p.Value switch
        {
            JsonArray lista => new XElement(Ns + p.Key, lista.Select(i => i is JsonObject ? new XElement(Ns + "item", Elementos(i)) : new XElement(Ns + "item", Txt(i)))),
            JsonObject obj => new XElement(Ns + p.Key, Elementos(obj)),
            _ => new XElement(Ns + p.Key, Txt(p.Value)),
        });
}
