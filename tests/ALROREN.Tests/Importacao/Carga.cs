/*
 * A test helper that creates a new portfolio and a SAT administrator user sharing one random
 * suffix, so the import queue and the Carga grids show only what the test sent. Controllers get a
 * web context whose cookie carries that user. Imports go through CargaArquivosNegocio, and
 * AguardarFila polls the queue by file name and portfolio until processing leaves "Iniciado".
 * ArquivoEnviado is an in-memory posted file for the controllers' upload actions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Portal.Controllers;
using ALROREN.Tests.Portal;
using EvraTix;
using EvraTix.Repositorio;

namespace ALROREN.Tests.Importacao
{
    /// <summary>
    /// Uma carteira nova e um usuário SAT (vê todas as carteiras) com nome próprio, para que a fila
    /// de importação e as grades da Carga mostrem só o que o teste enviou.
    /// </summary>
    internal class Carga
    {
        public CarteiraModel Carteira { get; }
        public Usuario Usuario { get; }

        public Carga(bool elegibilidade = false, Action<CarteiraModel> configurar = null)
        {
            // Ten hex characters from a new Guid, used in the portfolio name and in the user's
            // name and login.
            var sufixo = Guid.NewGuid().ToString("N").Substring(0, 10);
            Carteira = new CarteiraModel
            {
                Guid = Guid.NewGuid(), Nome = "Carga " + sufixo, Cnpj = "11222333000181", Ativo = true, TipoCarteira = 1,
                DataInicio = DateTime.Today.AddYears(-1), DataTransferencia = DateTime.Today.AddYears(-1), DataPosicao = DateTime.Today,
                HabilitarCriterioElegibilidade = elegibilidade
            };
            // Runs before the insert, so whatever the test changes on the portfolio gets saved.
            configurar?.Invoke(Carteira);
            using (var repositorio = new Repositorio<CarteiraModel>())
            {
                repositorio.Adicionar(Carteira);
                repositorio.Commit();
            }
            // The user is never saved; it exists only in the request cookie built by
            // ContextoWeb.Novo.
            Usuario = new Usuario { Nome = "Importação " + sufixo, Login = "imp" + sufixo, UserSat = true, TipoUsuario = (int)TipoUsuarioEnum.ADMINISTRADOR };
        }

        public T Controller<T>(T controller) where T : Controller =>
            ContextoWeb.Preparar(controller, ContextoWeb.Novo("http://localhost/Importacao/Carga", Usuario));

        /// <summary>O registro da fila do arquivo, quando a importação em segundo plano termina.</summary>
        public ControleImportacao AguardarFila(string nomeArquivo)
        {
            // 240 tries of 250 ms each, so the wait gives up after about 60 seconds with a
            // TimeoutException.
            for (var i = 0; i < 240; i++)
            {
                var controle = new ControleImportacaoNegocio().ConsultaNomeArquivo(nomeArquivo, Carteira.Id).FirstOrDefault();
                if (controle != null && controle.Status != "Iniciado")
                    return controle;
                Thread.Sleep(250);
            }
            throw new TimeoutException("Importação de " + nomeArquivo + " não terminou");
        }

        public string Importar(string tipo, string nomeArquivo, byte[] conteudo) =>
            new CargaArquivosNegocio().RealizarImportacoes(new[]
            {
                new ImportacaoDTO { Tipo = tipo, Arquivo = new MemoryStream(conteudo), IdCarteira = Carteira.Id, Usuario = Usuario.Nome, NomeArquivo = nomeArquivo }
            });

        /// <summary>
        /// Reads a property of the anonymous object in JsonResult.Data by reflection; a missing
        /// name makes GetProperty return null, and the call then throws NullReferenceException.
        /// </summary>
        public static object Campo(JsonResult resultado, string nome) => resultado.Data.GetType().GetProperty(nome).GetValue(resultado.Data);
    }

    internal class ArquivoEnviado : HttpPostedFileBase
    {
        private readonly byte[] _conteudo;
        private readonly string _nome;

        public ArquivoEnviado(string nome, byte[] conteudo)
        {
            _nome = nome;
            _conteudo = conteudo;
        }

        public override string FileName => _nome;
        public override int ContentLength => _conteudo.Length;
        /// <summary>
        /// A new stream on every read, so each reader starts at position 0.
        /// </summary>
        public override Stream InputStream => new MemoryStream(_conteudo);
    }
}
