/*
 * Builds the data and request context used by the export and reconciliation tests. Records go
 * through the EvraTix repositories, and each helper commits its own write. ExecutarPas writes
 * directly into the PAS database, and a portfolio's random CodigoPas is what ties those rows to
 * it. Controllers receive the seed's admin user, optionally with a posted-file collection swapped
 * into Request. JSON replies are read back through reflection. Random CNPJs, codes and suffixes
 * keep each test's rows apart.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using ALROREN.Model;
using ALROREN.Tests.Portal;
using EvraTix.Helpers;
using EvraTix.Repositorio;

namespace ALROREN.Tests.Exportacoes
{
    /// <summary>
    /// Dados de cada teste das exportações e conciliações: uma carteira nova e a posição que o
    /// processamento deixaria em DadosRecCalculado.
    /// </summary>
    internal static class DadosExportacao
    {
        /// <summary>
        /// A single shared generator, locked around every use because System.Random is not
        /// thread-safe.
        /// </summary>
        private static readonly Random Sorteio = new Random();

        /// <summary>CNPJ válido (14 algarismos, com os dígitos verificadores).</summary>
        public static string NovoCnpj()
        {
            int[] numeros;
            // Eight random base digits are followed by 0001. The result is 12 digits, to which the
            // two check digits are appended.
            lock (Sorteio) numeros = Enumerable.Range(0, 8).Select(_ => Sorteio.Next(10)).Concat(new[] { 0, 0, 0, 1 }).ToArray();
            // Takes the weighted sum mod 11. A remainder below 2 gives digit 0, otherwise 11 minus
            // the remainder; remainder 7 gives 4 and remainder 1 gives 0.
            int Digito(int[] n, int[] pesos) { var r = n.Zip(pesos, (a, b) => a * b).Sum() % 11; return r < 2 ? 0 : 11 - r; }
            var d1 = Digito(numeros, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
            // The second check digit weighs 13 digits, with the first check digit appended as the
            // last one.
            var d2 = Digito(numeros.Concat(new[] { d1 }).ToArray(), new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 });
            return string.Concat(numeros) + d1 + d2;
        }

        /// <summary>A requisição do administrador do seed, com o cookie que o login grava.</summary>
        private static HttpContext ContextoAdmin(string url)
        {
            Usuario admin;
            using (var repositorio = new Repositorio<Usuario>())
                admin = repositorio.GetTodos().First(x => x.Login == "admin");
            return ContextoWeb.Novo("http://localhost/" + url, admin);
        }

        public static T Tela<T>(T controller, string url) where T : Controller => ContextoWeb.Preparar(controller, ContextoAdmin(url));

        /// <summary>Arquivo enviado por um formulário da tela.</summary>
        public class ArquivoEnviado : HttpPostedFileBase
        {
            private readonly byte[] conteudo;
            public ArquivoEnviado(byte[] conteudo, string nome, string tipo) { this.conteudo = conteudo; FileName = nome; ContentType = tipo; }
            /// <summary>
            /// Returns a new stream on every access, so each reader starts at position 0 and sees
            /// the whole content.
            /// </summary>
            public override Stream InputStream => new MemoryStream(conteudo);
            public override int ContentLength => conteudo.Length;
            public override string FileName { get; }
            public override string ContentType { get; }
        }

        private class Arquivos : HttpFileCollectionBase
        {
            private readonly List<HttpPostedFileBase> lista;
            public Arquivos(IEnumerable<HttpPostedFileBase> arquivos) { lista = arquivos.ToList(); }
            public override int Count => lista.Count;
            public override HttpPostedFileBase this[int index] => lista[index];
            public override HttpPostedFileBase Get(int index) => lista[index];
            /// <summary>
            /// Every file in the collection reports the same key, "ArquivoList".
            /// </summary>
            public override string[] AllKeys => lista.Select((_, i) => "ArquivoList").ToArray();
        }

        /// <summary>
        /// Only Files is overridden; all other request members come from the wrapped real request.
        /// </summary>
        private class RequisicaoComArquivos : HttpRequestWrapper
        {
            private readonly HttpFileCollectionBase arquivos;
            public RequisicaoComArquivos(HttpRequest requisicao, HttpFileCollectionBase arquivos) : base(requisicao) { this.arquivos = arquivos; }
            public override HttpFileCollectionBase Files => arquivos;
        }

        private class ContextoComArquivos : HttpContextWrapper
        {
            private readonly HttpRequestBase requisicao;
            /// <summary>
            /// The replacement request is built once, so every access to Request returns the same
            /// instance.
            /// </summary>
            public ContextoComArquivos(HttpContext contexto, HttpFileCollectionBase arquivos) : base(contexto) { requisicao = new RequisicaoComArquivos(contexto.Request, arquivos); }
            public override HttpRequestBase Request => requisicao;
        }

        /// <summary>O controller com a requisição do administrador que envia os arquivos (Request.Files).</summary>
        public static T TelaComArquivos<T>(T controller, string url, params HttpPostedFileBase[] arquivos) where T : Controller
        {
            // Unlike Tela, this path sets ControllerContext directly, with empty route data and
            // the file-carrying context.
            controller.ControllerContext = new ControllerContext(new ContextoComArquivos(ContextoAdmin(url), new Arquivos(arquivos)), new RouteData(), controller);
            return controller;
        }

        /// <summary>Espera (até 60 s) o que a tela gera em segundo plano.</summary>
        public static T Aguardar<T>(Func<T> consulta) where T : class
        {
            // 240 attempts spaced by 250 ms sleeps total about 60 s of waiting, plus the time
            // consulta itself takes. The first non-null result ends the wait.
            for (var i = 0; i < 240; i++)
            {
                var resultado = consulta();
                if (resultado != null) return resultado;
                Thread.Sleep(250);
            }
            throw new TimeoutException("A geração em segundo plano não terminou.");
        }

        /// <summary>Um campo da resposta JSON de uma action (objeto anônimo do portal).</summary>
        public static object Campo(JsonResult resposta, string campo) => resposta.Data.GetType().GetProperty(campo)?.GetValue(resposta.Data);

        /// <summary>
        /// The prefix plus 8 hex characters of a new Guid, for example "S" followed by eight
        /// characters.
        /// </summary>
        public static string Unico(string prefixo) => prefixo + Guid.NewGuid().ToString("N").Substring(0, 8);

        public static CarteiraModel NovaCarteira()
        {
            int codigoPas;
            // Next excludes its upper bound, so the code falls between 100000 and 999999998.
            lock (Sorteio) codigoPas = Sorteio.Next(100000, 999999999);
            var carteira = new CarteiraModel
            {
                Guid = Guid.NewGuid(), CodigoPas = codigoPas, Nome = Unico("Fundo "), Cnpj = NovoCnpj(), Ativo = true,
                DataInicio = new DateTime(2020, 1, 1), DataTransferencia = new DateTime(2020, 1, 1), TipoCarteira = 1, TipoFundoBC = 1,
                MetodologiaApuracaoPerdas = 1
            };
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(carteira);
                repositorio.Commit();
            }
            // Como CarteiraNegocio.Criar: a carteira nova fica liberada aos administradores.
            using (var usuarioCarteira = new EvraTix.UsuarioCarteiraNegocio())
                usuarioCarteira.CriarNovaCarteira(carteira.Id);
            return carteira;
        }

        /// <summary>Um título em aberto na posição da carteira na data.</summary>
        public static DadosRecCalculadoModel NovaPosicao(int idCarteira, DateTime dataPos, string cnpjSacado, string tipoTitulo, decimal valorPresente, DateTime vencimento, decimal valorPdd = 0, DateTime? aquisicao = null)
        {
            // Values derive from valorPresente: 1000 gives nominal 1100 and acquisition 900. The
            // status is "Vencidos" only when the due date is strictly before dataPos, so the same
            // day stays "A vencer". Without aquisicao, the acquisition date is 29 days before
            // dataPos.
            var titulo = new DadosRecCalculadoModel
            {
                DataPos = dataPos, IdCarteira = idCarteira, CpfCnpjCedente = NovoCnpj(), NomeCedente = "Cedente teste",
                CpfCnpjSacado = cnpjSacado, NomeSacado = "Sacado teste", SeuNumero = Unico("S"), NumeroDocumento = Unico("D"),
                CEP = "01310-100", TipoTitulo = tipoTitulo, Coobrigacao = "N", DataEmissaoTitulo = dataPos.AddDays(-30),
                DataAquisicaoTitulo = aquisicao ?? dataPos.AddDays(-29), DataVencimento = vencimento, ValorNominal = valorPresente + 100,
                ValorAquisicao = valorPresente - 100, ValorPresente = valorPresente, ValorPresenteAtualizado = valorPresente,
                TaxaAARecebivel = 24.5m, TaxaPeriodo = 2m, ValorPDD = valorPdd, FaixaPDD = 0, StatusRecebivel = vencimento < dataPos ? "Vencidos" : "A vencer"
            };
            // Each title is committed on its own before the object is handed back.
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                repositorio.Adicionar(titulo);
                repositorio.Commit();
            }
            return titulo;
        }

        /// <summary>Os parâmetros do informe 3040, quando ainda não cadastrados.</summary>
        public static void GarantirConfiguracao3040()
        {
            using (var repositorio = new Repositorio<ConfiguracaoInforme3040>())
            {
                // Any existing configuration, whatever its values, is left unchanged and nothing
                // is added.
                if (repositorio.GetTodos().Any()) return;
                repositorio.Adicionar(new ConfiguracaoInforme3040
                {
                    Cnpj = NovoCnpj(), Nome = "Responsável 3040", Email = "bc3040@teste.local", Telefone = "(11) 3333-4444",
                    AutorizacaoConsulta = "S", PorteCliente = "2", TipoControle = "01", FaturamentoAnual = "1000000", Cosif = "1",
                    OrigemRecurso = "0199", Indexador = "011", PercentualIndex = "100", VariacaoCambial = "790", NaturezaOperacao = "01", TipoEmissor = 1
                });
                repositorio.Commit();
            }
        }

        /// <summary>O usuário com que o REC chama os serviços do PAS (parâmetros da empresa).</summary>
        public static void GarantirUsuarioIntegracao()
        {
            using (var repositorio = new Repositorio<DadosParametros>())
            {
                // Takes the parameters row with the lowest Id; First throws when the table is
                // empty.
                var parametros = repositorio.GetTodos().OrderBy(x => x.Id).First();
                // A user already filled in is kept; the integration user and its password are
                // written only when UsuarioIntegracao is empty.
                if (!string.IsNullOrEmpty(parametros.UsuarioIntegracao)) return;
                parametros.UsuarioIntegracao = "integracao.rec";
                parametros.PsIntegracao = "Integracao@2026";
                repositorio.Atualizar(parametros);
                repositorio.Commit();
            }
        }

        public static void NovoDeParaTipoTitulo(string tipoTitulo, string codigo)
        {
            using (var repositorio = new Repositorio<DeParaTipoTitulo>())
            {
                // Each call adds a new mapping row from the given title type to the code.
                repositorio.Adicionar(new DeParaTipoTitulo { Guid = Guid.NewGuid(), TipoTitulo = tipoTitulo, Codigo = codigo });
                repositorio.Commit();
            }
        }

        /// <summary>Comando no banco do PAS (o sistema de administração de fundos).</summary>
        public static void ExecutarPas(string comando, params (string Nome, object Valor)[] parametros)
        {
            // Each call opens its own connection to the PAS database and disposes it after a
            // single ExecuteNonQuery.
            using (var conexao = new SqlConnection(ConnectionStringHelper.GetAtlasPASConnectionString()))
            using (var sql = new SqlCommand(comando, conexao))
            {
                // Names must match the placeholders in the SQL text, as in ("@d", data) for @d.
                foreach (var p in parametros) sql.Parameters.AddWithValue(p.Nome, p.Valor);
                conexao.Open();
                sql.ExecuteNonQuery();
            }
        }
    }
}
