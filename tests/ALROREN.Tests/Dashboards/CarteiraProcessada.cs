using System;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using EvraTix.Repositorio;

namespace ALROREN.Tests.Dashboards
{
    /// <summary>
    /// Uma carteira nova com a posição de uma data como o processamento a deixa em DadosRecCalculado:
    /// três títulos de dois cedentes e três sacados, um deles vencido (com PDD).
    /// </summary>
    internal class CarteiraProcessada
    {
        public CarteiraModel Carteira { get; }
        public DateTime Data { get; }

        // Valor presente atualizado de cada título; o último venceu 10 dias antes da data.
        public const decimal AVencer1 = 1000m, AVencer2 = 3000m, Vencido = 600m, PddVencido = 300m;

        public CarteiraProcessada(DateTime data)
        {
            Data = data;
            var nome = "Dashboard " + Guid.NewGuid().ToString("N").Substring(0, 10);
            Carteira = new CarteiraModel
            {
                Guid = Guid.NewGuid(), Nome = nome, Cnpj = "11222333000181", Ativo = true, TipoCarteira = 1,
                DataInicio = data.AddYears(-1), DataTransferencia = data.AddYears(-1), DataPosicao = data
            };
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(Carteira);
                repositorio.Commit();
            }

            using (var repositorio = new Repositorio<DadosRecCalculadoModel>())
            {
                repositorio.Adicionar(Titulo("1", "Cedente A", "11111111000191", "Sacado X", "22222222000191", "DM", data.AddDays(20), AVencer1, 0));
                repositorio.Adicionar(Titulo("2", "Cedente A", "11111111000191", "Sacado Y", "33333333000191", "DM", data.AddDays(75), AVencer2, 0));
                repositorio.Adicionar(Titulo("3", "Cedente B", "44444444000191", "Sacado Z", "55555555000191", "CCB", data.AddDays(-10), Vencido, PddVencido));
                repositorio.Commit();
            }

            // Faixas de PDD da carteira: em dia (AA, 0%) e de 1 a 30 dias de atraso (B, 50%).
            using (var repositorio = new Repositorio<FaixaPDDModel>())
            {
                repositorio.Adicionar(new FaixaPDDModel { IdCarteira = Carteira.Id, Guid = Guid.NewGuid(), De = 0, Ate = 0, Percentual = 0, Risco = "AA", Ativo = true, TipoCalculoPdd = 1 });
                repositorio.Adicionar(new FaixaPDDModel { IdCarteira = Carteira.Id, Guid = Guid.NewGuid(), De = 1, Ate = 30, Percentual = 50, Risco = "B", Ativo = true, TipoCalculoPdd = 1 });
                repositorio.Commit();
            }
        }

        public decimal Total => AVencer1 + AVencer2 + Vencido;

        private DadosRecCalculadoModel Titulo(string numero, string cedente, string cnpjCedente, string sacado, string cnpjSacado,
            string tipo, DateTime vencimento, decimal valor, decimal pdd)
        {
            return new DadosRecCalculadoModel
            {
                DataPos = Data, IdCarteira = Carteira.Id, Cnpj = Carteira.Cnpj, NumeroDocumento = numero, SeuNumero = numero,
                NomeCedente = cedente, CpfCnpjCedente = cnpjCedente, NomeSacado = sacado, CpfCnpjSacado = cnpjSacado, TipoTitulo = tipo,
                DataEmissaoTitulo = Data.AddDays(-40), DataAquisicaoTitulo = Data.AddDays(-30), DataVencimento = vencimento,
                ValorNominal = valor, ValorAquisicao = valor * 0.9m, ValorPresente = valor, ValorPresenteAtualizado = valor,
                ValorPDD = pdd, FaixaPDD = pdd > 0 ? 1 : 0
            };
        }

        /// <summary>
        /// O controller numa requisição do usuário (só no cookie): SAT e interno, que vê todas as
        /// carteiras, ou, com sat = false, um usuário sem carteiras liberadas.
        /// </summary>
        public static T Controller<T>(T controller, string url, bool sat = true) where T : Controller
        {
            var usuario = new Usuario { Id = -1, Login = "dashboard", Nome = "Dashboard teste", UserSat = sat, AcessoUsuario = (int)TipoAcessoUsuarioEnum.INTERNO };
            var contexto = ContextoWeb.Novo("http://localhost/" + url, usuario);
            ContextoWeb.Preparar(controller, contexto);
            controller.ControllerContext.RouteData.Values["controller"] = url.Split('/')[0];
            return controller;
        }
    }
}
