/*
 * Drives TitulosController on a written-off title of a CarteiraConsultas: finding and viewing it,
 * then the manual entries liquidar, repactuar and retirar. A successful entry returns JSON data
 * true and writes an InclusaoManual row of a given TipoRegistro. A refused entry re-renders its
 * modal with a ModelState error under the empty key and writes nothing. The tests also cover the
 * title's expenses and documents. Finally they check that a profile holding only the Titulos read
 * permission can open the liquidation modal but is redirected to Unauthorized on each entry
 * action, while the user from Admin.Administrador() is let through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.ViewModel.TelaDocumentos;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Administracao;
using ALROREN.Tests.Portal;
using Atlas.Rec.Utils;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Consultas
{
    [Collection("Consultas")]
    public class TitulosTests
    {
        private static readonly DateTime Data = new DateTime(2026, 3, 16);

        private static TitulosController Controller() => CarteiraConsultas.Controller(new TitulosController(), "Titulos/Index");

        /// <summary>
        /// Reads the manual entries of the test's carteira straight from the repository, so
        /// assertions see what was committed rather than what the controller returned.
        /// </summary>
        private static List<InclusaoManual> Inclusoes(CarteiraConsultas c) =>
            new Repositorio<InclusaoManual>().Get(x => x.IdCarteira == c.Carteira.Id).ToList();

        [Fact]
        public void Titulo_baixado_e_encontrado_visualizado_e_liquidado_como_inclusao_manual()
        {
            var c = new CarteiraConsultas(Data);
            var filtro = new FiltroDocumentosBaixadosVM { IdCarteira = c.Carteira.Id, NumeroDocumento = c.Baixado.NumeroDocumento };

            // The Id of the title found in the grid is what both Visualizar and Liquidar take.
            var achado = Assert.Single((List<DadosDocumentosBaixadosVM>)((PartialViewResult)Controller().ConsultaGridDadosBaixados(filtro)).Model);
            var tela = (ViewResult)Controller().Visualizar(achado.Id);
            Assert.Equal(c.Baixado.NumeroDocumento, ((CaracteristicasDocumentosBaixadosVM)tela.Model).NumeroDocumento);

            // TipoLiquidacao 3 with a renegotiated value of 200 is expected to be stored as
            // TipoRegistro 3 with ValorPago 200, not the 500 given as Valor.
            var resposta = Controller().Liquidar(new LiquidarVM
            {
                IdBaixado = achado.Id, Valor = 500m, DataMovimentacao = Data, TipoLiquidacao = 3, IdentificacaoAdicional = "LP-1", ValorRenegociado = 200m
            });
            Assert.Equal(true, CarteiraConsultas.Json(resposta)["data"]);
            var inclusao = Assert.Single(Inclusoes(c));
            Assert.Equal(3, inclusao.TipoRegistro);
            Assert.Equal(200m, inclusao.ValorPago);
            Assert.Equal(c.Baixado.NumeroDocumento, inclusao.NumeroTitulo);

            var movimentos = (List<MovimentacaoDocumentosBaixadosVM>)((PartialViewResult)Controller().ConsultaMovimentosBaixados(filtro)).Model;
            // The movement grid flags manual entries, so the partial liquidation shows up with
            // InclusaoManual set.
            Assert.Contains(movimentos, x => x.InclusaoManual && x.TipoMovimento == "Liquidação Parcial");

            // Deleting by the inclusion's Id must leave the carteira with no manual entries.
            Controller().DeletarInclusaoManual(inclusao.Id);
            Assert.Empty(Inclusoes(c));
        }

        [Fact]
        public void Repactuacao_exige_vencimento_posterior_ou_valor_maior_que_o_original()
        {
            var c = new CarteiraConsultas(Data);
            // The same view model is reused and changed between calls, so each step differs from
            // the previous one only in the fields it sets.
            var repactuacao = new RepactuacaoVM { IdBaixado = c.Baixado.Id, DataRepactuacao = Data, IdentificacaoAdicional = "R-1" };

            var semNada = (PartialViewResult)Controller().Repactuar(repactuacao);
            Assert.Equal("_ModalRepactuar", semNada.ViewName);
            // With neither a due date nor a value, the action re-renders _ModalRepactuar with a
            // model-wide error.
            Assert.Contains("Por favor, informar uma Data de Vencimento e/ou Valor Nominal", semNada.ViewData.ModelState[""].Errors.Select(x => x.ErrorMessage));

            // 400 is below the original nominal of 500, which the successful case later keeps, so
            // the repactuation is refused and nothing is written.
            repactuacao.Valor = 400m;
            var menor = (PartialViewResult)Controller().Repactuar(repactuacao);
            Assert.Contains("Por favor, informar uma Data de Vencimento ou Valor Nominal maior que o original.", menor.ViewData.ModelState[""].Errors.Select(x => x.ErrorMessage));
            Assert.Empty(Inclusoes(c));

            // Valor is cleared so that the later due date alone, 30 days after Data, decides
            // acceptance. The resulting entry keeps ValorNominal 500 and has TipoRegistro 7.
            repactuacao.Valor = null;
            repactuacao.DataVencimento = Data.AddDays(30);
            repactuacao.Juros = 10m;
            Assert.Equal(true, CarteiraConsultas.Json(Controller().Repactuar(repactuacao))["data"]);
            var inclusao = Assert.Single(Inclusoes(c));
            Assert.Equal(7, inclusao.TipoRegistro);
            Assert.Equal(Data.AddDays(30), inclusao.DataVencimento);
            Assert.Equal(500m, inclusao.ValorNominal);
        }

        [Fact]
        public void Retirada_de_titulo_sem_tipo_pede_a_atualizacao_do_tipo_pela_modalidade()
        {
            var c = new CarteiraConsultas(Data);
            using (var repositorio = new Repositorio<DadosRecCalculadoBaixados>())
            {
                var baixado = repositorio.First(x => x.Id == c.Baixado.Id);
                // Clearing TipoTitulo on the baixado row sets up the refusal: Retirar must ask for
                // the type to be updated before writing anything.
                baixado.TipoTitulo = null;
                repositorio.Atualizar(baixado);
                repositorio.Commit();
            }

            var resposta = (PartialViewResult)Controller().Retirar(new RetirarVM { IdBaixado = c.Baixado.Id, Valor = 100m, DataRetirada = Data, IdentificacaoAdicional = "X" });
            Assert.Equal("_ModalRetirar", resposta.ViewName);
            Assert.Contains("Por favor, atualizar o Tipo Título", resposta.ViewData.ModelState[""].Errors.Select(x => x.ErrorMessage));
            Assert.Empty(Inclusoes(c));

            // A new modality is created whose DescSub carries the fixture's Sufixo.
            // AtualizarTipoTitulo is expected to copy that DescSub into the title's TipoTitulo.
            var modalidade = new ModOperacao { CodConcac = 301, Dominio = 3, DescDominio = "Direitos creditórios", Sub = 1, DescSub = "Duplicata " + c.Sufixo };
            using (var repositorio = new Repositorio<ModOperacao>())
            {
                repositorio.Adicionar(modalidade);
                repositorio.Commit();
            }
            Controller().AtualizarTipoTitulo(modalidade.Id, c.Baixado.Id);
            Assert.Equal("Duplicata " + c.Sufixo, new DadosRecCalculadoBaixadosNegocio().ListarPorId(c.Baixado.Id).TipoTitulo);

            // Once the title has a type, the same withdrawal succeeds and writes one entry of
            // TipoRegistro 6.
            Assert.Equal(true, CarteiraConsultas.Json(Controller().Retirar(new RetirarVM { IdBaixado = c.Baixado.Id, Valor = 100m, DataRetirada = Data, IdentificacaoAdicional = "X" }))["data"]);
            Assert.Equal(6, Assert.Single(Inclusoes(c)).TipoRegistro);
        }

        [Fact]
        public void Despesas_e_documentos_do_titulo_sao_gravados_listados_e_excluidos()
        {
            var c = new CarteiraConsultas(Data);

            // An expense is created, listed with its value of 35.5 and deleted by its Id, after
            // which the list must be empty.
            Controller().CriarDespesa(new DespesaDadosRecCalculadoBaixados { IdDadosRecCalculado = c.Baixado.Id, Data = Data, Tipo = "Cartório", Descricao = "Protesto", Valor = 35.5m });
            var despesa = Assert.Single((List<DespesaDadosRecCalculadoBaixados>)((PartialViewResult)Controller().ConsultaDespesas(c.Baixado.Id)).Model);
            Assert.Equal(35.5m, despesa.Valor);
            Controller().ExcluirDespesa(despesa.Id);
            Assert.Empty((List<DespesaDadosRecCalculadoBaixados>)((PartialViewResult)Controller().ConsultaDespesas(c.Baixado.Id)).Model);

            // An upload with no file re-renders _ModalDocumentos and stores no document.
            var semArquivo = (PartialViewResult)Controller().UploadDocumento(new UploadDocumentoBaixadoVM { IdBaixado = c.Baixado.Id, Descricao = "Nota" });
            Assert.Equal("_ModalDocumentos", semArquivo.ViewName);
            Assert.Empty((List<DocumentoDadosRecCalculadoBaixados>)((PartialViewResult)Controller().ConsultaDocumentos(c.Baixado.Id)).Model);
        }

        [Fact]
        public void Liquidacao_e_os_outros_lancamentos_do_titulo_pedem_mais_que_a_consulta_de_Titulos()
        {
            int consulta;
            // The Id of the Titulos screen's read permission becomes the only permission of a new
            // profile; PerfilNegocio.Criar takes the Ids as a string.
            using (var repositorio = new Repositorio<Permissao>())
                consulta = repositorio.Get(x => x.Tela == "Titulos" && x.Acesso == (int)PermissionType.Read).First().Id;
            int perfilId;
            using (var negocio = new PerfilNegocio())
            {
                negocio.Criar(new Perfil { Nome = "Só consulta de títulos", Descricao = "teste" }, consulta.ToString());
                // The profile just created is taken to be the one with the highest Id.
                perfilId = negocio.Listar().OrderByDescending(x => x.Id).First().Id;
            }
            var soConsulta = new Usuario { Id = -1, Login = "soconsulta", Nome = "Só consulta", PerfilId = perfilId };

            // Autorizar returns null when the action is allowed and a redirect result when it is
            // denied. Opening ModalLiquidar needs only read access.
            Assert.Null(ContextoWeb.Autorizar(typeof(TitulosController), "ModalLiquidar", soConsulta));
            // Each entry action must redirect the read-only user to the Unauthorized action and
            // let the administrator through.
            foreach (var acao in new[] { "Liquidar", "Retirar", "Recomprar", "Repactuar", "CriarDespesa", "UploadDocumento", "AtualizarTipoTitulo" })
            {
                var negada = ContextoWeb.Autorizar(typeof(TitulosController), acao, soConsulta);
                Assert.Equal("Unauthorized", Assert.IsType<RedirectToRouteResult>(negada).RouteValues["action"]);
                Assert.Null(ContextoWeb.Autorizar(typeof(TitulosController), acao, Admin.Administrador()));
            }
        }
    }
}
