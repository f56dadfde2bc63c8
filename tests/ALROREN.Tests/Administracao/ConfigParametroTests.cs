/*
 * Tests the configuration screen and the robot screen through their controllers as the seed
 * administrator. Gravar posts a ConfigModel whose two connection values are the AtlasPAS
 * connection string, and the checks then read the PathConfig file and the screen back. The robot
 * test relies on Gravar having run first, and without the login session both screens redirect to
 * Login.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using AtlasRec.Negocio.Helpers;
using Xunit;

namespace ALROREN.Tests.Administracao
{
    /// <summary>
    /// Config grava as conexões do PAS no arquivo do appSetting PathConfig; o robô (Parametro) lê a
    /// conexão desse arquivo.
    /// </summary>
    public class ConfigParametroTests
    {
        public ConfigParametroTests()
        {
            ContextoWeb.ManterAppConfig();
        }

        /// <summary>
        /// Prepares a controller for the seed administrator and also sets the session name key; the
        /// last test builds both controllers with no user and without this key, and expects a
        /// redirect to Login.
        /// </summary>
        private static T NaSessao<T>(T controller) where T : Controller
        {
            controller = Admin.Controller(controller, Admin.Administrador());
            controller.Session["nomeUsuarioLogado"] = "Administrador";
            return controller;
        }

        private static ConfigModel Gravar()
        {
            var modelo = new ConfigModel
            {
                ValorPAS = ConfigurationManager.ConnectionStrings["AtlasPAS"].ConnectionString,
                ValorBSMapping = ConfigurationManager.ConnectionStrings["AtlasPAS"].ConnectionString,
                ArquivoTXTCotista = "/tmp/cotistas.txt",
                ExportacaoPosicaoMovimento = "/tmp/posicao",
                ExportacaoCadastroBradesco = "/tmp/bradesco"
            };
            // Posting the model must redirect to the Index action; any other result fails the test
            // before the model is returned.
            Assert.Equal("Index", Assert.IsType<RedirectToRouteResult>(NaSessao(new ConfigController()).Index(modelo)).RouteValues["action"]);
            return modelo;
        }

        [Fact]
        public void Config_grava_as_conexoes_criptografadas_no_arquivo_e_as_le_de_volta()
        {
            var gravado = Gravar();

            // The file named by PathConfig must not hold the connection string as plain text,
            // while the cotista file path is stored verbatim.
            var conteudo = File.ReadAllText(AppSettingsProvider.Get("PathConfig"));
            Assert.DoesNotContain(gravado.ValorPAS, conteudo);
            Assert.Contains(gravado.ArquivoTXTCotista, conteudo);
            // A fresh controller's GET Index must return every saved value, so the stored
            // connections are turned back into the original strings.
            var lido = (ConfigModel)Assert.IsType<ViewResult>(NaSessao(new ConfigController()).Index()).Model;
            Assert.Equal(gravado.ValorPAS, lido.ValorPAS);
            Assert.Equal(gravado.ValorBSMapping, lido.ValorBSMapping);
            Assert.Equal(gravado.ArquivoTXTCotista, lido.ArquivoTXTCotista);
            Assert.Equal(gravado.ExportacaoPosicaoMovimento, lido.ExportacaoPosicaoMovimento);
            Assert.Equal(gravado.ExportacaoCadastroBradesco, lido.ExportacaoCadastroBradesco);
        }

        [Fact]
        public void Robo_guarda_a_periodicidade_e_os_emails_na_base_do_PAS_da_configuracao()
        {
            // Gravar runs first so the file already holds the PAS connection under which the robot
            // data is kept.
            Gravar();
            var emails = Admin.Unico("robo") + "@teste.local";

            Assert.IsType<RedirectToRouteResult>(NaSessao(new ParametroController()).ExecutarRobo(15, emails, true));

            var robo = (ExecucaoRobo)Assert.IsType<ViewResult>(NaSessao(new ParametroController()).Index()).Model;
            Assert.True(robo.Executar);
            Assert.Equal(15, robo.PeriodicidadeMinutos);
            Assert.Equal(emails, robo.Emails);
        }

        [Fact]
        public void Telas_legadas_sem_a_sessao_do_login_vao_para_o_login()
        {
            var config = Admin.Controller(new ConfigController(), null);
            var parametro = Admin.Controller(new ParametroController(), null);

            Assert.Equal("Login", Assert.IsType<RedirectToRouteResult>(config.Index()).RouteValues["controller"]);
            Assert.Equal("Login", Assert.IsType<RedirectToRouteResult>(parametro.Index()).RouteValues["controller"]);
        }
    }
}
