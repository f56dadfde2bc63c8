/*
 * Tests the integrations with the certifiers. Helpers write remittance headers and titles
 * (Ralrotro, CNAB 2000 with CNAB 900 details, and CNAB 500), participants, cedentes and
 * representatives straight through Repositorio. The tests then call the integration business
 * classes, which must return an empty string on success. What was actually sent is read back from
 * LogIntegracaoCertificadora by Enviado and inspected as JSON. Other tests cover the log consult
 * screen with its required filters and the status update written to a CNAB 900 header by termo de
 * cessão.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Importacao;
using ALROREN.Model.Sacado;
using Atlas.Rec.Utils.Utils;
using Atlas.Rec.Utils.Enums;
using AtlasRec.Portal.Controllers;
using EvraTix;
using EvraTix.Repositorio;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALROREN.Tests.Exportacoes
{
    [Collection("Exportacoes")]
    public class IntegracoesTests
    {
        /// <summary>
        /// Creates a Ralrotro remittance header, already approved by the manager, and returns the
        /// Id it has after Commit.
        /// </summary>
        private static int NovaRemessa(int idCarteira)
        {
            var cabecalho = new ArquivoHeaderRemessaRalrotro
            {
                Guid = Guid.NewGuid(), IdRegistro = 0, IdCarteira = idCarteira, IdArquivoRemessa = 1, DataGravacaoArquivo = DateTime.Today,
                NomeArquivo = DadosExportacao.Unico("remessa-") + ".txt", StatusAprovacaoGestor = "Aprovado"
            };
            using (var repositorio = new Repositorio<ArquivoHeaderRemessaRalrotro>())
            {
                repositorio.Adicionar(cabecalho);
                repositorio.Commit();
            }
            return cabecalho.Id;
        }

        /// <summary>
        /// Adds without the repository's second option, commits, and returns the same instance.
        /// Callers read its Id after the commit and use it, or the Guid they set, as a foreign key.
        /// </summary>
        private static T Gravar<T>(T registro) where T : BaseModel
        {
            using (var repositorio = new Repositorio<T>())
            {
                repositorio.Adicionar(registro, false);
                repositorio.Commit();
            }
            return registro;
        }

        /// <summary>Consultor, administrador ou custodiante, com um representante.</summary>
        private static int NovoParticipante(DemaisParticipantesDto.DemaisParticipantes tipo, bool? assinaSozinho = true)
        {
            // A legal-entity participant (TipoPessoa 2) with a formatted CNPJ. Its Guid, not its
            // Id, links the representative below.
            var participante = Gravar(new DemaisParticipantesModel
            {
                Guid = Guid.NewGuid(), Nome = DadosExportacao.Unico("Participante "), TipoPessoa = 2, TipoParticipante = (int)tipo,
                CpfCnpj = DadosExportacao.NovoCnpj().FormatCnpj(), CodigoOriginador = DadosExportacao.Unico(""), DataConstituicao = new DateTime(2015, 1, 1), DataCadastro = DateTime.Today, Status = 2
            });
            // assinaSozinho is stored as given, so null reaches the request-building code as a
            // representative without the sign-alone mark.
            Gravar(new RepresentanteDemaisParticipantesModel
            {
                Guid = Guid.NewGuid(), Nome = "Representante " + tipo, Cpf = "529.982.247-25", Email = "rep@teste.local", Tipo = 2,
                AssinaSozinho = assinaSozinho, DemaisParticipantesId = participante.Guid
            });
            return participante.Id;
        }

        /// <summary>Carteira com os participantes da certificadora e os cedentes aprovados (nome, CNPJ).</summary>
        private static (CarteiraModel Carteira, List<(string Nome, string Cnpj)> Cedentes) NovaCarteiraCertificadora(int cedentes, bool comConsultor = true, bool? assinaSozinho = true)
        {
            var carteira = DadosExportacao.NovaCarteira();
            // Without a consultant, IdConsultor stays null. The updated participant ids are then
            // saved onto the portfolio.
            carteira.IdConsultor = comConsultor ? NovoParticipante(DemaisParticipantesDto.DemaisParticipantes.Consultor) : (int?)null;
            carteira.IdAdministrador = NovoParticipante(DemaisParticipantesDto.DemaisParticipantes.Administrador, assinaSozinho);
            carteira.IdCustodiante = NovoParticipante(DemaisParticipantesDto.DemaisParticipantes.Custodiante);
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Atualizar(carteira);
                repositorio.Commit();
            }
            var lista = new List<(string Nome, string Cnpj)>();
            for (var i = 0; i < cedentes; i++)
            {
                // Each cedente is approved, belongs to the portfolio, and has one representative
                // who signs alone.
                var cedente = Gravar(new CedenteModel
                {
                    Guid = Guid.NewGuid(), Nome = DadosExportacao.Unico("CEDENTE "), TipoPessoa = 2, CpfCnpj = DadosExportacao.NovoCnpj().FormatCnpj(),
                    DataConstituicao = new DateTime(2015, 1, 1), DataCadastro = DateTime.Today, Status = EStatusCedente.Aprovado, IdCarteira = carteira.Id
                });
                Gravar(new RepresentanteCedenteModel { Guid = Guid.NewGuid(), Nome = "Sócio " + cedente.Nome, Cpf = "529.982.247-25", Tipo = 1, AssinaSozinho = true, CedenteId = cedente.Guid });
                // The CNPJ is kept without formatting because the remittance's Cedente field
                // appends it as raw text.
                lista.Add((cedente.Nome, cedente.CpfCnpj.LimparCnpj()));
            }
            return (carteira, lista);
        }

        /// <summary>Remessa CNAB 2000 (detalhes CNAB 900) com um título de cada cedente.</summary>
        private static int NovaRemessaCnab2000(CarteiraModel carteira, IEnumerable<(string Nome, string Cnpj)> cedentes, string termo)
        {
            var cabecalho = Gravar(new ArquivoHeaderCnab900Remessa { Guid = Guid.NewGuid(), IdCarteira = carteira.Id, DataImportacao = DateTime.Today, DataGravacaoArquivo = DateTime.Today });
            // One title per cedente. Cedente is a fixed-width field: the name padded to 46
            // characters, followed by the CNPJ. The sacado name "SACADO " + the cedente's name
            // lets Sacados match titles to cedentes.
            foreach (var (nome, cnpj) in cedentes)
                Gravar(new ArquivoCnab900Remessa
                {
                    Guid = Guid.NewGuid(), IdHeader = cabecalho.Id, IdCarteira = carteira.Id, NumeroTermoCessao = termo, TipoPessoaCedente = "02",
                    Cedente = nome.PadRight(46) + cnpj, Coobrigacao = "N", NomeSacado = "SACADO " + nome, IdTipoInscricaoSacado = "02", NumeroInscricaoSacado = DadosExportacao.NovoCnpj(),
                    NumeroDocumento = DadosExportacao.Unico("D"), NumeroControleParticipante = DadosExportacao.Unico("C"), ValorTitulo = 1000m, ValorPago = 950m, ValorPresenteParcela = 950m,
                    DataCarencia = DateTime.Today, DataLiquidacao = DateTime.Today, DataEmissaoTitulo = DateTime.Today, DataVencimentoTitulo = DateTime.Today.AddDays(30)
                });
            return cabecalho.Id;
        }

        /// <summary>Remessa CNAB 500 com um título de cada cedente.</summary>
        private static int NovaRemessaCnab500(CarteiraModel carteira, IEnumerable<(string Nome, string Cnpj)> cedentes, string termo)
        {
            // The CNAB 500 header and titles carry the same data as the CNAB 2000 ones, plus
            // modality and title type.
            var cabecalho = Gravar(new ArquivoHeaderCnab500RemessaRalrotro { Guid = Guid.NewGuid(), IdCarteira = carteira.Id, DataImportacao = DateTime.Today, DataGravacaoArquivo = DateTime.Today });
            foreach (var (nome, cnpj) in cedentes)
                Gravar(new ArquivoCnab500RemessaRalrotro
                {
                    Guid = Guid.NewGuid(), IdHeader = cabecalho.Id, IdCarteira = carteira.Id, NumeroTermoCessao = termo, TipoPessoaCedente = "02",
                    Cedente = nome.PadRight(46) + cnpj, Coobrigacao = "N", ModalidadeOperacao = "0301", EspecieTitulo = "DUPLICATA", NomeSacado = "SACADO " + nome,
                    IdTipoInscricaoSacado = "02", NumeroInscricaoSacado = DadosExportacao.NovoCnpj(), NumeroDocumento = DadosExportacao.Unico("D"),
                    NumeroControleParticipante = DadosExportacao.Unico("C"), ValorTitulo = 1000m, ValorPago = 950m, ValorPresenteParcela = 950m,
                    DataCarencia = DateTime.Today, DataLiquidacao = DateTime.Today, DataEmissaoTitulo = DateTime.Today, DataVencimentoTitulo = DateTime.Today.AddDays(30)
                });
            return cabecalho.Id;
        }

        /// <summary>
        /// O pedido que a remessa do termo levou à certificadora, como o log de integrações o guardou. O envio sai
        /// do log: a consulta do log lê o IdHeader (de um header CNAB 900 ou 500) também como o de uma remessa Ralrotro.
        /// </summary>
        private static JObject Enviado(int idHeader, string termo, Certificadora certificadora)
        {
            // The log stores the certifier as text, so the enum value is turned into its name.
            var nome = Enum.GetName(typeof(Certificadora), certificadora);
            using (var repositorio = new Repositorio<LogIntegracaoCertificadora>())
            {
                // The rows are materialized first. Last then picks, in memory, the most recent
                // start-of-send row whose payload contains the termo.
                var dados = repositorio.Get(x => x.IdHeader == idHeader && x.Certificadora == nome && x.Metodo == "EnviarCertificadora - Início envio").ToList()
                    .Last(x => x.Dados.Contains(termo)).Dados;
                // The rows just read, and the response rows for the same header and certifier, are
                // deleted before the payload is parsed.
                repositorio.Deletar(x => x.IdHeader == idHeader && x.Certificadora == nome && (x.Dados.Contains(termo) || x.Metodo == "EnviarCertificadora - Resposta"));
                repositorio.Commit();
                return JObject.Parse(dados);
            }
        }

        /// <summary>Os sacados dos títulos do cedente do pedido, e os que a remessa dos cedentes tem.</summary>
        private static List<string> Sacados(JToken cedente) => cedente["titulos"]["titulo"].Select(t => (string)t["sacado"]["nome"]).OrderBy(x => x).ToList();
        private static List<string> Sacados(IEnumerable<(string Nome, string Cnpj)> cedentes) => cedentes.Select(c => "SACADO " + c.Nome).OrderBy(x => x).ToList();

        private static IntegracoesController Tela() => DadosExportacao.Tela(new IntegracoesController(), "Integracoes/Index");

        [Fact]
        public void Remessa_enviada_a_certificadora_aparece_no_log_de_integracoes_com_a_resposta_dela()
        {
            var carteira = DadosExportacao.NovaCarteira();
            var outra = DadosExportacao.NovaCarteira();
            // A second send for another portfolio's remittance must not show up in this
            // portfolio's log.
            var remessa = NovaRemessa(carteira.Id);
            var integracao = new IntegracaoNegocioCertificadora();

            var retorno = integracao.EnviarIntegracao(new { NumeroRemessa = remessa, Titulos = new[] { "D1", "D2" } }, remessa.ToString(), Certificadora.QCertifica, "Ralrotro");
            integracao.EnviarIntegracao(new { NumeroRemessa = 1 }, NovaRemessa(outra.Id).ToString(), Certificadora.QCertifica, "Ralrotro");

            // An empty string means the send succeeded.
            Assert.Equal("", retorno);
            var tela = Assert.IsType<ViewResult>(Tela().Index(new IntegracoesViewModel { IdCarteira = carteira.Id, DataDe = DateTime.Today, DataAte = DateTime.Today }));
            Assert.Equal("~/Views/Consulta/Integracoes.cshtml", tela.ViewName);
            var log = Assert.IsType<IntegracoesViewModel>(tela.Model).Resultados;
            // Two log rows, the start of the send and the response, both recorded under the
            // remittance id as IdHeader.
            Assert.Equal(2, log.Count);
            Assert.All(log, x => Assert.Equal(remessa, x.IdHeader));
            Assert.Contains("D2", log.Single(x => x.Metodo == "EnviarCertificadora - Início envio").Dados);
            var resposta = log.Single(x => x.Metodo == "EnviarCertificadora - Resposta");
            Assert.Contains("QCertifica success", resposta.Dados);
            // The response row carries a remittance number taken from the certifier's reply.
            Assert.True(resposta.NrRemessa > 0);
        }

        [Fact]
        public void Consulta_do_log_sem_todos_os_filtros_volta_com_a_mensagem()
        {
            var controller = Tela();

            // Without IdCarteira the search is not run. The error goes into ModelState under the
            // empty key and Resultados stays null.
            var tela = Assert.IsType<ViewResult>(controller.Index(new IntegracoesViewModel { DataDe = DateTime.Today, DataAte = DateTime.Today }));

            Assert.Null(((IntegracoesViewModel)tela.Model).Resultados);
            Assert.Equal("Todos os filtros são obrigatórios.", controller.ModelState[string.Empty].Errors.Single().ErrorMessage);
        }

        [Fact]
        public void Status_pedido_para_o_termo_de_cessao_e_gravado_no_cabecalho_da_remessa()
        {
            var carteira = DadosExportacao.NovaCarteira();
            var termo = DadosExportacao.Unico("TC-");
            // The header has no termo. The only CNAB 900 detail under it carries the termo, so the
            // status update has to find the header through that detail.
            var cabecalho = new ArquivoHeaderCnab900Remessa { Guid = Guid.NewGuid(), IdCarteira = carteira.Id, DataImportacao = DateTime.Today, DataGravacaoArquivo = DateTime.Today };
            using (var repositorio = new Repositorio<ArquivoHeaderCnab900Remessa>())
            {
                repositorio.Adicionar(cabecalho);
                repositorio.Commit();
            }
            using (var repositorio = new Repositorio<ArquivoCnab900Remessa>())
            {
                repositorio.Adicionar(new ArquivoCnab900Remessa
                {
                    Guid = Guid.NewGuid(), IdHeader = cabecalho.Id, IdCarteira = carteira.Id, NumeroTermoCessao = termo, DataCarencia = DateTime.Today,
                    DataLiquidacao = DateTime.Today, DataVencimentoTitulo = DateTime.Today, DataEmissaoTitulo = DateTime.Today
                });
                repositorio.Commit();
            }

            // The portfolio id is passed as a string. A return of true means a header was updated.
            Assert.True(new IntegracaoNegocio().AtualizarStatus(carteira.Id.ToString(), termo, "Parcialmente Assinado", DateTime.Today));

            using (var repositorio = new Repositorio<ArquivoHeaderCnab900Remessa>())
                Assert.Equal("Parcialmente Assinado", repositorio.Get(x => x.Id == cabecalho.Id).Single().StatusIntegracao);
        }

        [Fact]
        public void Remessa_CNAB_2000_de_dois_cedentes_leva_a_CRDC_e_a_FinanBlue_os_titulos_de_ambos()
        {
            var (carteira, cedentes) = NovaCarteiraCertificadora(2);
            var termo = DadosExportacao.Unico("TC-");
            var remessa = NovaRemessaCnab2000(carteira, cedentes, termo);
            var negocio = new IntegracaoCnab2000Negocio();

            // The same remittance is sent to both certifiers, and each call must return an empty
            // string.
            Assert.Equal("", negocio.Integracao2000(remessa, "admin", Certificadora.Crdc));
            Assert.Equal("", negocio.Integracao2000(remessa, "admin", Certificadora.FinanBlue));

            var (crdc, finanBlue) = (Enviado(remessa, termo, Certificadora.Crdc), Enviado(remessa, termo, Certificadora.FinanBlue));
            // The request for Certificadora.Crdc nests the cedente under requisicaoCertificado,
            // while the one for Certificadora.FinanBlue has it at the root. Both must hold both
            // cedentes' titles.
            Assert.Equal(Sacados(cedentes), Sacados(crdc["requisicaoCertificado"]["cedente"]));
            Assert.Equal(Sacados(cedentes), Sacados(finanBlue["cedente"]));
        }

        [Fact]
        public void Remessa_CNAB_500_de_dois_cedentes_leva_a_CRDC_e_a_FinanBlue_os_titulos_de_ambos()
        {
            var (carteira, cedentes) = NovaCarteiraCertificadora(2);
            var termo = DadosExportacao.Unico("TC-");
            var remessa = NovaRemessaCnab500(carteira, cedentes, termo);
            var negocio = new IntegracaoCnab500Negocio();

            Assert.Equal("", negocio.Integracao500(remessa, "admin", Certificadora.Crdc));
            Assert.Equal("", negocio.Integracao500(remessa, "admin", Certificadora.FinanBlue));

            var (crdc, finanBlue) = (Enviado(remessa, termo, Certificadora.Crdc), Enviado(remessa, termo, Certificadora.FinanBlue));
            Assert.Equal(Sacados(cedentes), Sacados(crdc["requisicaoCertificado"]["cedente"]));
            Assert.Equal(Sacados(cedentes), Sacados(finanBlue["cedente"]));
        }

        [Fact]
        public void Remessa_CNAB_2000_de_carteira_sem_consultor_vai_a_CRDC_sem_consultoria()
        {
            var (carteira, cedentes) = NovaCarteiraCertificadora(1, comConsultor: false);
            var termo = DadosExportacao.Unico("TC-");
            var remessa = NovaRemessaCnab2000(carteira, cedentes, termo);

            Assert.Equal("", new IntegracaoCnab2000Negocio().Integracao2000(remessa, "admin", Certificadora.Crdc));

            // Without a consultant, the consultancy block is still sent, with a null name and an
            // empty parts list.
            var consultoria = Enviado(remessa, termo, Certificadora.Crdc)["requisicaoCertificado"]["consultoria"];
            Assert.Equal(JTokenType.Null, consultoria["nomeConsultoria"].Type);
            Assert.Empty(consultoria["partes"]["parte"]);
        }

        [Fact]
        public void Representante_sem_a_marca_de_assinar_sozinho_vai_a_CRDC_como_assinatura_em_conjunto()
        {
            // Only the administrator's representative lacks the sign-alone mark. Every other
            // representative has it set to true.
            var (carteira, cedentes) = NovaCarteiraCertificadora(1, assinaSozinho: null);
            var (termo2000, termo500) = (DadosExportacao.Unico("TC-"), DadosExportacao.Unico("TC-"));
            var remessa2000 = NovaRemessaCnab2000(carteira, cedentes, termo2000);
            var remessa500 = NovaRemessaCnab500(carteira, cedentes, termo500);

            Assert.Equal("", new IntegracaoCnab2000Negocio().Integracao2000(remessa2000, "admin", Certificadora.Crdc));
            Assert.Equal("", new IntegracaoCnab500Negocio().Integracao500(remessa500, "admin", Certificadora.Crdc));

            foreach (var pedido in new[] { Enviado(remessa2000, termo2000, Certificadora.Crdc), Enviado(remessa500, termo500, Certificadora.Crdc) })
                Assert.Equal("CONJUNTO", (string)pedido["requisicaoCertificado"]["fundo"]["partes"]["parte"].Single()["tipo"]);
        }

        [Fact]
        public void Sacado_cadastrado_sem_CEP_vai_a_CRDC_na_remessa_CNAB_2000()
        {
            var (carteira, cedentes) = NovaCarteiraCertificadora(1);
            var termo = DadosExportacao.Unico("TC-");
            var remessa = NovaRemessaCnab2000(carteira, cedentes, termo);
            var cnpjSacado = DadosExportacao.NovoCnpj();
            // A sacado registered under the title's sacado name, with no CEP. Its CNPJ differs
            // from the inscription number written on the title.
            Gravar(new SacadoModel { Guid = Guid.NewGuid(), Nome = "SACADO " + cedentes[0].Nome, TipoPessoa = 2, CpfCnpj = cnpjSacado.FormatCnpj(), DataConstituicao = new DateTime(2015, 1, 1), DataCadastro = DateTime.Today, Status = 2 });

            Assert.Equal("", new IntegracaoCnab2000Negocio().Integracao2000(remessa, "admin", Certificadora.Crdc));

            var sacado = Enviado(remessa, termo, Certificadora.Crdc)["requisicaoCertificado"]["cedente"]["titulos"]["titulo"].Single()["sacado"];
            // The cpf sent is the registered sacado's CNPJ and not the number on the title, so the
            // sacado data comes from the registration.
            Assert.Equal(cnpjSacado, (string)sacado["cpf"]);
            // The missing CEP is sent as a JSON null.
            Assert.Equal(JTokenType.Null, sacado["cep"].Type);
        }
    }
}
