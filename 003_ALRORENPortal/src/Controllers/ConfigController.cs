using ALROREN.Model;

using System;



using System.Web;

using System.Web.Mvc;



namespace ALROREN.Portal.Controllers

{
    /// <summary>
    /// Screen for the two encrypted connection values and the three plain-text settings, all read
    /// through Util.
    /// </summary>
    public class ConfigController : Controller

    {

        //carrega tela inicial e faz a leitura do arquivo de mapeamentos

        public ActionResult Index() 

        {

            //testa sessao do usuario

            if (Session["nomeUsuarioLogado"] == null)

            {

                return RedirectToAction("Login", "Login");

            }



            ConfigModel model = new ConfigModel();



            Util u = new Util();

            string config = u.LerConfig();



            // se o arquivo de configuracao existe, entao ele eh lido e setado nas propriedades

            if (!string.IsNullOrEmpty(config))

            {

                // The config file holds two encrypted segments separated by '|'. A file with only
                // one segment throws on index 1, which has no catch.
                model.ValorPAS = EvraTix.Criptografia.Decrypt(config.Split('|')[0]);

                model.ValorBSMapping = EvraTix.Criptografia.Decrypt(config.Split('|')[1]);

            }



            // Each optional setting has its own empty catch, so a failed read leaves that property
            // at its default and the page still renders.
            try

            {

                model.ArquivoTXTCotista = u.LerConfig(1);

            }

            catch

            {



            }

            try

            {

                model.ExportacaoPosicaoMovimento = u.LerConfig(2);

            }

            catch 

            { }

            try

            {

                model.ExportacaoCadastroBradesco = u.LerConfig(3);

            }

            catch

            { }



            return View(model);

        }



        //metodo que grava os novos mapeamentos de BK

        [HttpPost]

        public ActionResult Index(ConfigModel model)

        {

            //testa sessao do usuario

            if (Session["nomeUsuarioLogado"] == null)

            {

                return RedirectToAction("Login", "Login");

            }

            // Only these two values are encrypted before saving. The other three settings are
            // stored as typed.
            string enPAS = EvraTix.Criptografia.Encrypt(model.ValorPAS);

            string enBSMapping = EvraTix.Criptografia.Encrypt(model.ValorBSMapping);        

            Util u = new Util();            

            u.AtualizarConfig(enPAS, enBSMapping, model.ArquivoTXTCotista, model.ExportacaoPosicaoMovimento, model.ExportacaoCadastroBradesco);

            // Redirecting back to GET reloads the values from the file just written.
            return RedirectToAction("Index");

        }

    }

}
