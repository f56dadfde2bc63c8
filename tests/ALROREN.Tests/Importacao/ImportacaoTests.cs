/*
 * Exercises the import controller's actions on a CNAB 444 remittance file that Importar builds in
 * memory with two detail records. Two more tests cover a standard Rec settlement header and a
 * Banco do Brasil settlement header, which are created directly through ImportacaoNegocio. Each
 * test makes its own Carga, imports the file, calls ImportacaoController actions and then reads
 * back the stored header, details, documents or settlement dates through the business classes.
 * Some tests first change carteira flags such as the certifier, the approval workflow or the
 * mandatory attachment, and save them with Repositorio before importing. The certifier test polls
 * the header because the send runs in the background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using EvraTix;
using EvraTix.Repositorio;
using Xunit;

namespace ALROREN.Tests.Importacao
{
    /// <summary>As ações da Carga sobre um arquivo CNAB 444 importado (dois títulos).</summary>
    // Uma classe por vez: as importações em segundo plano gravam nas mesmas tabelas.
    [Collection("Importacao")]
    public class ImportacaoTests
    {
        /// <summary>
        /// Layout identifier of the CNAB 444 remittance. Importar uses it as the prefix of the
        /// layout key, and the controller actions take it as their layout argument.
        /// </summary>
        private const string Cnab444 = "71f94251-425f-4dce-b631-c695224001a4";
        /// <summary>
        /// Three days before today, fixed once per run. It is the date of the generated file and
        /// the date passed to the settlement actions.
        /// </summary>
        private static readonly DateTime DataArquivo = DateTime.Today.AddDays(-3);

        /// <summary>
        /// Writes a header, two details for the same cedente (DOC-1 and DOC-2) and a trailer line
        /// "9", imports them for the carga and returns the carteira's one header. Single() throws
        /// if the carteira ends up with no header or with several, so call it once per Carga.
        /// </summary>
        private static ArquivoHeaderRemessaRalrotro Importar(Carga carga)
        {
            var arquivo = new ArquivoLayout(Cnab444, DataArquivo)
                .Registro<ArquivoHeaderRemessaRalrotro>("HEADER", "0")
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", new Dictionary<string, string> { { "NumeroDocumento", "DOC-1" }, { "Cedente", "11222333000181" }, { "TipoPessoaCedente", "02" } })
                .Registro<ArquivoRemessaRalrotro>("DETAIL", "1", new Dictionary<string, string> { { "NumeroDocumento", "DOC-2" }, { "Cedente", "11222333000181" }, { "TipoPessoaCedente", "02" } })
                .Linha("9");
            // An empty string back from Importar means success, and any message fails the test
            // with that text shown. The layout key here is the identifier followed by "|Remessa".
            // The random name gives each run a different file.
            Assert.Equal("", carga.Importar(Cnab444 + "|Remessa", "cnab444-" + Guid.NewGuid().ToString("N") + ".txt", arquivo.Bytes));
            return new ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id).Single();
        }

        [Fact]
        public void Aprovacao_da_elegibilidade_por_papel_e_em_lote_grava_o_status_de_cada_papel()
        {
            var carga = new Carga();
            var header = Importar(carga);
            var controller = carga.Controller(new ImportacaoController());

            // Approves one header at level 1, which the asserts read back as
            // StatusAprovacaoGestor. Then it rejects at level 2 through the lot action, whose key
            // is the header id and the layout joined by "$", which ends up in
            // StatusAprovacaoAdministrador.
            var gestor = (JsonResult)controller.AprovarReprovarStatusElegibilidade(header.Id, 1, true, Cnab444, carga.Carteira.Id.ToString());
            var lote = (JsonResult)controller.AprovarReprovarStatusElegibilidadeLote(header.Id + "$" + Cnab444, 2, false);

            Assert.Equal(true, Carga.Campo(gestor, "success"));
            Assert.Equal(true, Carga.Campo(lote, "success"));
            var gravado = new ImportacaoNegocio().GetHeaderRemessaRalrotroById(header.Id);
            Assert.Equal("Aprovado", gravado.StatusAprovacaoGestor);
            Assert.Equal(carga.Usuario.Nome, gravado.UsuarioGestor);
            Assert.Equal("Reprovado", gravado.StatusAprovacaoAdministrador);
            // Only the two levels that were called are written, so the consultor status stays
            // null.
            Assert.Null(gravado.StatusAprovacaoConsultor);
        }

        [Fact]
        public void Ultima_aprovacao_pedida_pela_carteira_envia_a_remessa_a_certificadora_e_grava_o_envio_no_arquivo()
        {
            var carga = new Carga();
            carga.Carteira.HabilitarCertificadora = true;
            carga.Carteira.HabilitarCertificadoraAutomatica = true;
            carga.Carteira.HabilitarWorkFlowAprovacao = true;
            carga.Carteira.HabilitarAprovacaoGestor = true;
            carga.Carteira.Certificadora = (int)Atlas.Rec.Utils.Enums.Certificadora.AssinePelaInternet;
            // The flags are saved before the import so that the stored carteira already carries
            // them when the approval runs.
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Atualizar(carga.Carteira);
                repositorio.Commit();
            }
            // An approved cedente whose CNPJ is the formatted form of the 11222333000181 that both
            // detail records carry.
            using (var repositorio = new Repositorio<ALROREN.Model.Cedente.CedenteModel>())
            {
                repositorio.Adicionar(new ALROREN.Model.Cedente.CedenteModel
                {
                    Guid = Guid.NewGuid(), Nome = "Cedente Certificado", CpfCnpj = "11.222.333/0001-81", TipoPessoa = 2,
                    Status = EStatusCedente.Aprovado, DataConstituicao = DateTime.Today.AddYears(-5), DataCadastro = DateTime.Today
                });
                repositorio.Commit();
            }
            var header = Importar(carga);
            var controller = carga.Controller(new ImportacaoController());

            // The send to the certifier follows this gestor approval in the background, so the
            // result is not read and the header is polled instead.
            controller.AprovarReprovarStatusElegibilidade(header.Id, 1, true, Cnab444, carga.Carteira.Id.ToString());
            ArquivoHeaderRemessaRalrotro enviado = null;
            // Up to 120 reads, 250 ms apart (about 30 s), while the header has no StatusIntegracao
            // or is still "Enviando". Any other status ends the loop and is checked against
            // "Enviado" below.
            for (var i = 0; i < 120 && (enviado == null || enviado.StatusIntegracao == null || enviado.StatusIntegracao == "Enviando"); i++)
            {
                System.Threading.Thread.Sleep(250);
                enviado = new ImportacaoNegocio().GetHeaderRemessaRalrotroById(header.Id);
            }

            Assert.Equal("Enviado", enviado.StatusIntegracao);
            Assert.Equal(carga.Usuario.Login, enviado.UsuarioIntegracao);
            Assert.NotNull(enviado.DataIntegracao);
        }

        [Fact]
        public void Carteira_que_exige_anexo_nao_aprova_sem_documento_e_aprova_com_o_documento_anexado()
        {
            var carga = new Carga();
            carga.Carteira.ValidarAnexoIntegracao = true;
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Atualizar(carga.Carteira);
                repositorio.Commit();
            }
            var header = Importar(carga);
            var controller = carga.Controller(new ImportacaoController());

            // The first approval runs with no document attached. It must come back with success
            // false and the attachment message.
            var semAnexo = (JsonResult)controller.AprovarReprovarStatusElegibilidade(header.Id, 1, true, Cnab444, carga.Carteira.Id.ToString());
            // Como ImportarUploadRemessa grava cada arquivo enviado.
            new DocumentosHeaderNegocio().Criar(new DocumentosHeader
            {
                IdHeader = header.Id, Layout = Cnab444, NomeArquivo = "termo.pdf", DataUpload = DateTime.Now, FileBytes = new byte[] { 1, 2, 3 }, Usuario = carga.Usuario.Nome
            });
            // The modal lists the header's documents, and its model is read right away. Each later
            // assert on documentos uses this snapshot.
            var documentos = (PartialViewResult)controller.ModalUploadRemessa(header.Id, Cnab444, carga.Carteira.Id);
            var comAnexo = (JsonResult)controller.AprovarReprovarStatusElegibilidade(header.Id, 1, true, Cnab444, carga.Carteira.Id.ToString());

            Assert.Equal(false, Carga.Campo(semAnexo, "success"));
            Assert.Equal("Anexo obrigatório não está preenchido", Carga.Campo(semAnexo, "message"));
            var documento = Assert.Single((IEnumerable<DocumentosHeaderVM>)documentos.Model);
            // The download, looked up by the listed document's id, returns exactly the bytes that
            // were stored.
            Assert.Equal(new byte[] { 1, 2, 3 }, ((FileContentResult)controller.DownloadArquivoUploadRemessa(documento.Id)).FileContents);
            Assert.Equal(true, Carga.Campo(comAnexo, "success"));
            Assert.Equal("Aprovado", new ImportacaoNegocio().GetHeaderRemessaRalrotroById(header.Id).StatusAprovacaoGestor);
        }

        [Fact]
        public void Documento_de_carteira_com_workflow_de_aprovacao_so_e_excluido_pelo_administrador()
        {
            // The workflow flag is set through the Carga constructor's configurar delegate instead
            // of a separate save.
            var carga = new Carga(configurar: c => c.HabilitarWorkFlowAprovacao = true);
            var header = Importar(carga);
            new DocumentosHeaderNegocio().Criar(new DocumentosHeader
            {
                IdHeader = header.Id, Layout = Cnab444, NomeArquivo = "termo.pdf", DataUpload = DateTime.Now, FileBytes = new byte[] { 1 }, Usuario = carga.Usuario.Nome
            });
            var id = new DocumentosHeaderNegocio().ListarTodosPorIdHeader(header.Id, Cnab444).Single().Id;
            // A second controller whose context holds a GESTOR user with Id -1. That user is built
            // here only for the request.
            var gestor = ContextoWeb.Preparar(new ImportacaoController(), ContextoWeb.Novo("http://localhost/Importacao/Carga",
                new Usuario { Id = -1, Login = "gestor", Nome = "Gestor", TipoUsuario = (int)TipoUsuarioEnum.GESTOR }));

            // The gestor gets 403 and the document stays. The Carga's own user, on the next line,
            // deletes it and the list comes back empty.
            Assert.Equal(403, Assert.IsType<HttpStatusCodeResult>(gestor.ExcluirUploadRemessa(id, carga.Carteira.Id)).StatusCode);
            Assert.Single(new DocumentosHeaderNegocio().ListarTodosPorIdHeader(header.Id, Cnab444));
            carga.Controller(new ImportacaoController()).ExcluirUploadRemessa(id, carga.Carteira.Id);
            Assert.Empty(new DocumentosHeaderNegocio().ListarTodosPorIdHeader(header.Id, Cnab444));
        }

        [Fact]
        public void Aprovacao_de_uma_baixa_rec_padrao_mantem_o_guid_do_cabecalho()
        {
            // Layout identifier of the standard Rec settlement. It is passed to the same approval
            // action instead of Cnab444.
            const string BaixaRecPadrao = "773bc88c-8c84-48d9-8da5-575281fb186c";
            var carga = new Carga();
            // The header is created directly with a random file name, and no file is imported.
            var header = new ImportacaoNegocio().CriarHeaderBaixaRecPadrao(new ArquivoHeaderBaixaPadraoRec { IdCarteira = carga.Carteira.Id, DataImportacao = DataArquivo, NomeArquivo = "baixa-" + Guid.NewGuid().ToString("N") + ".txt" });

            carga.Controller(new ImportacaoController()).AprovarReprovarStatusElegibilidade(header.Id, 1, true, BaixaRecPadrao, carga.Carteira.Id.ToString());

            // The lookup is by the header's Guid. Finding the same Id with the gestor status set
            // shows that the approval kept that Guid.
            var gravado = new ImportacaoNegocio().ListarHeaderBaixaRecPadraoPorGuid(header.Guid.ToString());
            Assert.Equal(header.Id, gravado.Id);
            Assert.Equal("Aprovado", gravado.StatusAprovacaoGestor);
        }

        [Fact]
        public void Exclusao_de_um_registro_o_marca_e_a_reversao_o_devolve_e_a_exclusao_da_importacao_apaga_o_arquivo()
        {
            var carga = new Carga();
            var header = Importar(carga);
            var controller = carga.Controller(new ImportacaoController());
            // DOC-1 is one of the two details that Importar writes, and the match trims the stored
            // document number first.
            var registro = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(header.Id).First(x => x.NumeroDocumento.Trim() == "DOC-1");

            // With the fourth argument false, the row is marked with DataExclusao and the
            // justification. With true, on the next call, the mark is undone. Each state is read
            // right after its call.
            controller.ExcluirRegistro(registro.Id, Cnab444, "título em duplicidade", false, header.Id);
            var excluido = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(header.Id).Single(x => x.Id == registro.Id);
            controller.ExcluirRegistro(registro.Id, Cnab444, "exclusão indevida", true, header.Id);
            var revertido = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(header.Id).Single(x => x.Id == registro.Id);
            // Deleting the whole import removes the header and every detail row, as the two last
            // asserts check.
            controller.ExcluirImportacao(Cnab444, header.Id, carga.Carteira.Id, header.NomeArquivo);

            Assert.NotNull(excluido.DataExclusao);
            Assert.Equal("título em duplicidade", excluido.JustificativaExclusao);
            Assert.Null(revertido.DataExclusao);
            Assert.Empty(new ImportacaoNegocio().GetHeaderRemessaRalrotroByCarteira(carga.Carteira.Id));
            Assert.Empty(new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(header.Id));
        }

        [Fact]
        public void Datas_de_liquidacao_criadas_no_modal_ficam_no_arquivo_ao_salvar()
        {
            var carga = new Carga();
            var header = Importar(carga);
            var controller = carga.Controller(new ImportacaoController());

            // The total arrives as pt-BR text, "2.000,00", and is read back as TotalPago 2000. The
            // modal puts a temporary hash in the ViewBag that ties the dates created next to the
            // save.
            var modal = (PartialViewResult)controller.ModalDataLiquidacao(header.Id, Cnab444, "2.000,00", carga.Carteira.Id, DataArquivo.ToString("dd/MM/yyyy"));
            string hash = modal.ViewBag.HashTemporario;
            // One date, ten days ahead, for 1500 under that hash.
            // SalvarFinalizacaoLiquidacao(hash) then stores it, so exactly one liquidation is
            // listed for the header.
            var criada = (JsonResult)controller.CriarDataLiquidacao(DateTime.Today.AddDays(10), 1500m, header.Id, Cnab444, hash, carga.Carteira.Id, DataArquivo, "11222333000181");
            var salva = (JsonResult)controller.SalvarFinalizacaoLiquidacao(hash);

            Assert.Equal(2000m, (decimal)modal.ViewBag.TotalPago);
            Assert.Equal(true, Carga.Campo(criada, "Success"));
            Assert.Equal(true, Carga.Campo(salva, "Success"));
            var liquidacao = Assert.Single(new LiquidacaoArquivoNegocio().ListarPorIdHeader(header.Id, Cnab444, carga.Carteira.Id));
            Assert.Equal(DateTime.Today.AddDays(10), liquidacao.DataLiquidacao);
            Assert.Equal(1500m, liquidacao.Valor);
        }

        [Fact]
        public void Exclusao_da_importacao_de_baixa_banco_do_brasil_apaga_o_cabecalho_e_os_detalhes()
        {
            var carga = new Carga();
            var negocio = new ImportacaoNegocio();
            // The create call returns the header's guid. The header is then read by that guid to
            // get the Id that the details and the deletion need.
            var guid = negocio.CriarHeaderBaixaBancoBrasil(new ArquivoHeaderBaixaBancoBrasil { IdCarteira = carga.Carteira.Id, DataGravacao = DataArquivo, NomeArquivo = "bb-" + Guid.NewGuid().ToString("N") + ".ret" });
            var header = negocio.ListarHeaderBaixaBancoBrasil(guid).Single();
            // One detail with all its dates set to the file date. The create must return true.
            Assert.True(negocio.CriarDetalhesBaixaBancoBrasil(new[] { new ArquivoBaixaBancoBrasil { IdHeaderRemessa = header.Id, DataLiquidacao = DataArquivo, DataVencimento = DataArquivo, DataCredito = DataArquivo } }));

            // Layout identifier of the Banco do Brasil settlement. Deleting with it must remove
            // both the header and its details.
            carga.Controller(new ImportacaoController()).ExcluirImportacao("5e869a89-f161-4281-a161-36e485c70002", header.Id, carga.Carteira.Id, header.NomeArquivo);

            Assert.Empty(new ImportacaoNegocio().ListarHeaderBaixaBancoBrasil(guid));
            Assert.Empty(new ImportacaoNegocio().ListarDetalhesBaixaBancoBrasilPorIdHeader(header.Id));
        }
    }
}
