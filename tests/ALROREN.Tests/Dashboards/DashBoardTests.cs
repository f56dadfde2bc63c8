using System;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using Xunit;

namespace ALROREN.Tests.Dashboards
{
    public class DashBoardTests
    {
        public DashBoardTests()
        {
            ContextoWeb.ManterAppConfig();
        }

        private static dynamic Dados(JsonResult json) => new System.Web.Routing.RouteValueDictionary(json.Data);

        [Fact]
        public void Processar_monta_os_quadros_do_portfolio_com_os_valores_da_posicao()
        {
            var posicao = new CarteiraProcessada(new DateTime(2026, 3, 16));
            var controller = CarteiraProcessada.Controller(new DashBoardController(), "DashBoard/ResumoPorftolio");

            var processado = controller.Processar(posicao.Carteira.Id, posicao.Data);
            Assert.Equal(true, new System.Web.Routing.RouteValueDictionary(processado.Data)["success"]);

            var quadros = new System.Web.Routing.RouteValueDictionary(controller.QuadrosIniciais(posicao.Carteira.Guid.ToString(), posicao.Data).Data);
            Assert.Equal(posicao.Total.ToString("N2"), quadros["direitosCreditorios"]);
            Assert.Equal(CarteiraProcessada.Vencido.ToString("N2"), quadros["vencidosNaoPagos"]);
            Assert.Equal(CarteiraProcessada.PddVencido.ToString("N2"), quadros["pdd"]);
        }
    }
}
