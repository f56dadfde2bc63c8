/*
 * Builds query test data by writing straight through Repositorio, without going through the
 * Negocio classes. It writes a portfolio and two calculated titles for one DataPos: one due later
 * with no PDD, and one overdue with PDD and band 1. It also writes one settled title to the
 * baixados table. Titulo copies DataPos, IdCarteira and Cnpj from the instance, so the constructor
 * sets Data and Carteira before building titles. The static Controller and Json helpers prepare a
 * controller under a cookie user and read a JsonResult, and the other Consultas tests use them.
 */
using System;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Tests.Portal;
using EvraTix.Repositorio;

namespace ALROREN.Tests.Consultas
{
    /// <summary>
    /// Uma carteira nova com a posição de uma data como o processamento a deixa: dois títulos em
    /// DadosRecCalculado (um vencido, com PDD) e um título baixado em DadosRecCalculadoBaixados.
    /// </summary>
    internal class CarteiraConsultas
    {
        public CarteiraModel Carteira { get; }
        public DateTime Data { get; }
        /// <summary>
        /// Eight hex characters from a new Guid keep names and document numbers apart between
        /// instances and runs.
        /// </summary>
        public string Sufixo { get; } = Guid.NewGuid().ToString("N").Substring(0, 8);
        public DadosRecCalculadoModel AVencer { get; }
        public DadosRecCalculadoModel Vencido { get; }
        public DadosRecCalculadoBaixados Baixado { get; }

        /// <summary>
        /// Cedente A holds both the not-yet-due and the settled title; Cedente B holds only the
        /// overdue one.
        /// </summary>
        public const string CnpjCedenteA = "11111111000191", CnpjCedenteB = "44444444000191";

        public CarteiraConsultas(DateTime data)
        {
            // Titulo reads Data and Carteira, so both are assigned before any title is built.
            Data = data;
            Carteira = NovaCarteira("Consultas " + Sufixo, data);

            // Due 20 days after Data with zero PDD, so Titulo gives it FaixaPDD 0 and status A
            // vencer.
            AVencer = Titulo("A" + Sufixo, "Cedente A", CnpjCedenteA, "Sacado X", "22222222000191", data.AddDays(20), 1000m, 0m);
            // Due 10 days before Data with PDD 300, so Titulo gives it FaixaPDD 1 and status
            // Vencido.
            Vencido = Titulo("V" + Sufixo, "Cedente B", CnpjCedenteB, "Sacado Z", "55555555000191", data.AddDays(-10), 600m, 300m);
            Vencido.Endereco = null; // como o processamento deixa os títulos da inclusão manual
            // Both titles are added before a single Commit.
            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                repositorio.Adicionar(AVencer);
                repositorio.Adicionar(Vencido);
                repositorio.Commit();
            }

            // Settled on Data itself, paid in full at its face value of 500 through a Liquidação
            // Total.
            Baixado = new DadosRecCalculadoBaixados
            {
                DataPos = data, IdCarteira = Carteira.Id, NumeroDocumento = "B" + Sufixo, SeuNumero = "B" + Sufixo,
                NomeCedente = "Cedente A", CpfCnpjCedente = CnpjCedenteA, NomeSacado = "Sacado Y", CpfCnpjSacado = "33333333000191",
                TipoTitulo = "DM", DataEmissaoTitulo = data.AddDays(-40), DataAquisicaoTitulo = data.AddDays(-30), DataVencimento = data,
                DataPagamento = data, ValorNominal = 500m, ValorAquisicao = 450m, ValorPresente = 500m, ValorPresenteAtualizado = 500m,
                ValorPago = 500m, TipoBaixa = "Liquidação Total", StatusRecebivel = "Liquidado"
            };
            using (var repositorio = new Repositorio<DadosRecCalculadoBaixados>())
            {
                repositorio.Adicionar(Baixado);
                repositorio.Commit();
            }
        }

        public static CarteiraModel NovaCarteira(string nome, DateTime data)
        {
            // No CodigoPas is set, which is why the PAS integration test first gets the not-found
            // message with legacy code 0.
            var carteira = new CarteiraModel
            {
                Guid = Guid.NewGuid(), Nome = nome, Cnpj = "11222333000181", Ativo = true, TipoCarteira = 1,
                DataInicio = data.AddYears(-1), DataTransferencia = data.AddYears(-1)
            };
            // Stored directly through the repository, unlike the NovaCarteira helpers in Tela and
            // ProcessamentoTests, which call CarteiraNegocio.Criar.
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(carteira);
                repositorio.Commit();
            }
            return carteira;
        }

        private DadosRecCalculadoModel Titulo(string numero, string cedente, string cnpjCedente, string sacado, string cnpjSacado,
            DateTime vencimento, decimal valor, decimal pdd)
        {
            // ValorAquisicao is 90% of valor, so 1000 gives 900 and 600 gives 540. The present
            // values equal valor. A PDD above zero sets FaixaPDD 1 and status Vencido; otherwise
            // they are 0 and A vencer.
            return new DadosRecCalculadoModel
            {
                DataPos = Data, IdCarteira = Carteira.Id, Cnpj = Carteira.Cnpj, NumeroDocumento = numero, SeuNumero = numero,
                NomeOriginador = cedente, CpfCnpjOriginador = cnpjCedente, NomeCedente = cedente, CpfCnpjCedente = cnpjCedente,
                NomeSacado = sacado, CpfCnpjSacado = cnpjSacado, TipoTitulo = "DM", Endereco = "Rua A, 1", CEP = "01001000",
                DataEmissaoTitulo = Data.AddDays(-40), DataAquisicaoTitulo = Data.AddDays(-30), DataVencimento = vencimento,
                ValorNominal = valor, ValorAquisicao = valor * 0.9m, ValorPresente = valor, ValorPresenteAtualizado = valor,
                TaxaDia = 0.0005m, ValorPDD = pdd, FaixaPDD = pdd > 0 ? 1 : 0, StatusRecebivel = pdd > 0 ? "Vencido" : "A vencer"
            };
        }

        /// <summary>O controller com a requisição de um usuário no cookie (SAT: vê todas as carteiras).</summary>
        public static T Controller<T>(T controller, string url, bool sat = true, int idUsuario = -1) where T : Controller
        {
            // Id defaults to -1; a caller passes int.MaxValue to get a non-SAT user without access
            // to the test portfolio.
            var usuario = new Usuario
            {
                Id = idUsuario, Guid = Guid.NewGuid(), Login = "consultas", Nome = "Consultas teste", UserSat = sat,
                AcessoUsuario = (int)TipoAcessoUsuarioEnum.INTERNO
            };
            // Clearing HttpContext.Current first means ContextoWeb.Novo runs with no ambient
            // context left from an earlier test. The new context is then installed for code that
            // reads HttpContext.Current.
            System.Web.HttpContext.Current = null;
            var contexto = ContextoWeb.Novo("http://localhost/" + url, usuario);
            System.Web.HttpContext.Current = contexto;
            return ContextoWeb.Preparar(controller, contexto);
        }

        /// <summary>As propriedades do objeto anônimo de um JsonResult.</summary>
        public static System.Web.Routing.RouteValueDictionary Json(ActionResult resultado) =>
            new System.Web.Routing.RouteValueDictionary(((JsonResult)resultado).Data);
    }
}
