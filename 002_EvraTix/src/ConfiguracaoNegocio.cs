/*
 * Reads and writes key/value Configuracao rows scoped by a client Guid. Methods without a client
 * argument use the Guid parsed from the ClienteControle app setting, which is read when the
 * instance is created. Methods that take a client string parse it the same way. Layout rows are
 * told apart from parameter rows only by Chave being equal to ChaveLayout.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Configurações chave/valor por cliente (GuidCliente = appSetting ClienteControle). As linhas
    /// de chave "Layout" guardam no Valor o Guid de um layout liberado; as demais são parâmetros.
    /// </summary>
    public class ConfiguracaoNegocio : IDisposable
    {
        private const string ChaveLayout = "Layout";
        private readonly Repositorio<Configuracao> _repositorio;
        private readonly string guidCliente = AtlasRec.Negocio.Helpers.AppSettingsProvider.Get("ClienteControle");

        public ConfiguracaoNegocio()
        {
            _repositorio = new Repositorio<Configuracao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<Configuracao> Listar()
        {
            var cliente = GuidCliente(guidCliente);
            return _repositorio.Get(x => x.GuidCliente == cliente).ToList();
        }

        public List<Configuracao> ListarTodosLayoutsPorCliente(string cliente)
        {
            var guid = GuidCliente(cliente);
            return _repositorio.Get(x => x.GuidCliente == guid && x.Chave == ChaveLayout).ToList();
        }

        public List<Configuracao> ListarTodosNaoLayoutsPorCliente(string cliente)
        {
            var guid = GuidCliente(cliente);
            // Non-layout rows come back sorted by Chave; the layout listing applies no ordering.
            return _repositorio.Get(x => x.GuidCliente == guid && x.Chave != ChaveLayout).OrderBy(x => x.Chave).ToList();
        }

        public Configuracao ListarPorGuid(string guid)
        {
            // Guid.Parse throws FormatException for text that is not a Guid.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        public Configuracao ListarSequencialCnab()
        {
            // Returns the row for the application's client, or null when that key does not exist.
            return ListarPorChave("SequencialCnab");
        }

        public Configuracao ListarSequencialCnabQITech()
        {
            return ListarPorChave("SequencialCnabQITech");
        }

        /// <summary>
        /// Grava com um Guid novo; sem cliente informado, a linha fica com o cliente da aplicação.
        /// </summary>
        public Configuracao Inserir(Configuracao model)
        {
            // Any Guid already on the model is replaced.
            model.Guid = Guid.NewGuid();
            if (model.GuidCliente == Guid.Empty)
                model.GuidCliente = GuidCliente(guidCliente);

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return model;
        }

        public Configuracao Atualizar(Configuracao model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return model;
        }

        public void Deletar(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }

        private Configuracao ListarPorChave(string chave)
        {
            var cliente = GuidCliente(guidCliente);
            return _repositorio.Get(x => x.GuidCliente == cliente && x.Chave == chave).FirstOrDefault();
        }

        private static Guid GuidCliente(string cliente)
        {
            // TryParse leaves Guid.Empty on failure, so a missing or malformed client value does
            // not throw. Instead, it queries and writes rows with Guid.Empty as the client.
            Guid.TryParse(cliente, out var guid);
            return guid;
        }
    }
}
