/*
 * Exercises the PDD band screens of CadastroController end to end against the database.
 * Per-portfolio bands are created, listed, edited and filtered by rating, and overlapping,
 * inverted or second open-ended bands are refused. Global bands go through create, list, edit and
 * delete. Each action runs on a freshly prepared controller. JSON answers are read through
 * Tela.Json, and what was stored is checked back through the Negocio classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using EvraTix;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALROREN.Tests.Cadastros
{
    public class FaixaPDDTests
    {
        private static CadastroController Cadastro()
        {
            // A new controller per call gives each action its own ModelState and request context,
            // all under the portfolio edit URL.
            return Tela.Controller(new CadastroController(), "Cadastro/EditarCarteira");
        }

        private static FaixaPDDModel Faixa(CarteiraModel carteira, int de, int ate, decimal percentual, string rating = null)
        {
            // A null carteira gives a global band, with IdCarteira null and IsGlobal true;
            // otherwise the band belongs to carteira.Id. TipoCalculoPdd 2 is the value the first
            // test later expects to find on the portfolio.
            return new FaixaPDDModel { IdCarteira = carteira == null ? (int?)null : carteira.Id, IsGlobal = carteira == null, De = de, Ate = ate, Percentual = percentual, Rating = rating, EfeitoVagaoFaixa = 1, TipoCalculoPdd = 2, Ativo = true };
        }

        [Fact]
        public void Faixas_da_carteira_criadas_listadas_editadas_e_filtradas_por_rating()
        {
            var carteira = Tela.NovaCarteira();

            // An empty error field means success, and the returned guid is used further down to
            // open the edit form.
            var criada = Tela.Json(Cadastro().CarteiraCriarFaixaPDD(Faixa(carteira, 0, 30, 1.5m, "A")));
            Assert.Empty(criada["error"]);
            // De 31 with Ate 0 is accepted, while De 50 with Ate 40 is refused in the next test,
            // so Ate 0 is not treated as De above Ate and works as an open top end.
            Tela.Json(Cadastro().CarteiraCriarFaixaPDD(Faixa(carteira, 31, 0, 10m, "B")));
            // a criação grava o tipo de cálculo da PDD na carteira
            Assert.Equal(2, new CarteiraNegocio().GetCarteiraById(carteira.Id).TipoCalculoPdd);

            // The grid is looked up by the portfolio Guid string, and the sequence check needs the
            // bands in De order: 0, then 31.
            var grade = (IEnumerable<FaixaPDDModel>)Assert.IsType<ViewResult>(Cadastro().ConsultaGridFaixaPDD(carteira.Guid.ToString())).Model;
            Assert.Equal(new[] { 0, 31 }, grade.Select(x => x.De));

            // The GET overload returns the stored band; it is changed and posted back through the
            // overload that takes the model.
            var editar = (FaixaPDDModel)Assert.IsType<ViewResult>(Cadastro().CarteiraEditarFaixaPDD((string)criada["guid"])).Model;
            editar.Percentual = 2m;
            Assert.Empty(Tela.Json(Cadastro().CarteiraEditarFaixaPDD(editar))["error"]);
            Assert.Equal(2m, new FaixaPDDNegocio().GetFaixasPorId((string)criada["guid"]).Percentual);

            // Passing rating B narrows the portfolio's FaixaPDD list to the single band created
            // with rating B, whose De is 31.
            var tela = (CarteiraModel)Assert.IsType<ViewResult>(Cadastro().EditarCarteira(carteira.Guid.ToString(), rating: "B")).Model;
            Assert.Equal(31, tela.FaixaPDD.Single().De);
        }

        [Fact]
        public void Faixa_que_cruza_outra_ou_de_maior_que_ate_ou_segunda_sem_limite_e_recusada()
        {
            var carteira = Tela.NovaCarteira();
            Tela.Json(Cadastro().CarteiraCriarFaixaPDD(Faixa(carteira, 0, 30, 1m)));
            Tela.Json(Cadastro().CarteiraCriarFaixaPDD(Faixa(carteira, 61, 0, 5m)));

            // 20 to 40 overlaps the existing 0 to 30 band.
            Assert.Equal("Faixa Inválida", (string)Tela.Json(Cadastro().CarteiraCriarFaixaPDD(Faixa(carteira, 20, 40, 2m)))["error"]);
            Assert.Equal("De não pode ser maior que Até", (string)Tela.Json(Cadastro().CarteiraCriarFaixaPDD(Faixa(carteira, 50, 40, 2m)))["error"]);
            // 90 to 0 would be a second open-ended band beside 61 to 0, and it gets the same
            // message as an overlap.
            Assert.Equal("Faixa Inválida", (string)Tela.Json(Cadastro().CarteiraCriarFaixaPDD(Faixa(carteira, 90, 0, 2m)))["error"]);
            // Only the two bands created at the start remain, so none of the refused attempts was
            // stored.
            Assert.Equal(2, new FaixaPDDNegocio().ListarFaixasPorCarteira(carteira.Id).Count);
        }

        [Fact]
        public void Faixa_global_criada_listada_editada_e_excluida()
        {
            var controller = Tela.Controller(new CadastroController(), "Cadastro/CriarFaixaPDD");
            // CriarFaixaPDD with the empty Guid string opens the create form, whose model comes
            // out as a global band.
            var formulario = (FaixaPDDModel)Assert.IsType<ViewResult>(controller.CriarFaixaPDD(Guid.Empty.ToString())).Model;
            Assert.True(formulario.IsGlobal);

            // The global create returns its key under "Guid" with a capital G, unlike the
            // portfolio action's "guid"; JObject lookups are case-sensitive.
            var guid = (string)Tela.Json(Cadastro().CriarFaixaPDD(Faixa(null, 0, 90, 12.5m)))["Guid"];
            var lista = (List<FaixaPDDModel>)Assert.IsType<ViewResult>(Cadastro().FaixaPDD()).Model;
            Assert.Contains(lista, x => x.Guid.ToString() == guid && x.Percentual == 12.5m);

            var editar = (FaixaPDDModel)Assert.IsType<ViewResult>(Cadastro().EditarFaixaPDD(guid)).Model;
            editar.Percentual = 15m;
            // The global edit reports failures under ModelErrors rather than error.
            Assert.Empty(Tela.Json(Cadastro().EditarFaixaPDD(editar))["ModelErrors"]);
            Assert.Equal(15m, new FaixaPDDNegocio().GetFaixasPorId(guid).Percentual);

            // The delete result is ignored; only the absence from ListaFaixasGlobais is checked.
            Cadastro().DeletarFaixaPDD(guid);
            Assert.DoesNotContain(new FaixaPDDNegocio().ListaFaixasGlobais(), x => x.Guid.ToString() == guid);
        }
    }
}
