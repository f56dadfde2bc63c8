using System;
using System.IO;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Tests.Portal;
using EvraTix;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALROREN.Tests.Cadastros
{
    /// <summary>
    /// As telas de cadastro chamadas como o MVC as chama: um usuário SAT e interno no cookie (vê todas
    /// as carteiras), o model validado como o model binder valida e a resposta JSON lida como o browser.
    /// </summary>
    internal static class Tela
    {
        public static T Controller<T>(T controller, string url) where T : Controller
        {
            var usuario = new Usuario { Id = -1, Login = "cadastros", Nome = "Cadastros teste", UserSat = true, AcessoUsuario = (int)TipoAcessoUsuarioEnum.INTERNO };
            HttpContext.Current = null;
            var contexto = ContextoWeb.Novo("http://localhost/" + url, usuario);
            HttpContext.Current = contexto;
            return ContextoWeb.Preparar(controller, contexto);
        }

        /// <summary>Os erros dos atributos do model, como o model binder os põe no ModelState.</summary>
        public static T Validar<T>(Controller controller, T model)
        {
            var metadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, typeof(T));
            foreach (var erro in ModelValidator.GetModelValidator(metadata, controller.ControllerContext).Validate(null))
                controller.ModelState.AddModelError(erro.MemberName, erro.Message);
            return model;
        }

        public static JObject Json(ActionResult resultado)
        {
            return JObject.FromObject(Assert.IsType<JsonResult>(resultado).Data);
        }

        public static string Nome(string prefixo)
        {
            return prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        private static readonly Random Sorteio = new Random();

        /// <summary>Carteira gravada como a tela de criação grava, com um código PAS só dela.</summary>
        public static CarteiraModel NovaCarteira()
        {
            ContextoWeb.ManterAppConfig();
            var carteira = new CarteiraModel
            {
                Guid = Guid.NewGuid(), CodigoPas = Sorteio.Next(100000, 999999), Nome = Nome("Carteira"), Cnpj = "11222333000181",
                Ativo = true, TipoCarteira = 1, TipoCalculoPdd = 1, TipoCarteiraBc = 0, MetodologiaApuracaoPerdas = 1, StopAccrual = 1,
                DataInicio = DateTime.Today, DataTransferencia = DateTime.Today
            };
            using (var negocio = new CarteiraNegocio())
                negocio.Criar(carteira);
            return carteira;
        }
    }

    /// <summary>Um arquivo enviado pelo formulário (input file).</summary>
    internal class ArquivoEnviado : HttpPostedFileBase
    {
        private readonly byte[] conteudo;
        private readonly string nome;

        public ArquivoEnviado(string nome, byte[] conteudo)
        {
            this.nome = nome;
            this.conteudo = conteudo;
        }

        public override string FileName => nome;
        public override int ContentLength => conteudo.Length;
        public override Stream InputStream => new MemoryStream(conteudo);
    }
}
