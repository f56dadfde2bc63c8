/*
 * Maintains the cession term templates. It lists them by name, fetches one by Id or the one
 * flagged Padrao, and saves or deletes with an immediate commit. All of this runs on a repository
 * the instance owns until Dispose.
 */
using ALROREN.Model.TermoCessao;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Modelos do termo de cessão (logo, cláusulas, signatários). O termo Padrao vale para as
    /// carteiras sem termo próprio.
    /// </summary>
    public class DadosTermoCessaoNegocio : IDisposable
    {
        private readonly Repositorio<DadosTermoCessao> _repositorio;

        public DadosTermoCessaoNegocio()
        {
            _repositorio = new Repositorio<DadosTermoCessao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<DadosTermoCessao> ListarView()
        {
            return _repositorio.GetTodos().OrderBy(x => x.Nome).ToList();
        }

        public DadosTermoCessao ListarPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        public DadosTermoCessao ListarPadrao()
        {
            // Finds the default by its flag alone, not by Id or name, with no ordering applied.
            return _repositorio.First(x => x.Padrao);
        }

        /// <summary>
        /// Grava e retorna vazio.
        /// </summary>
        public string Criar(DadosTermoCessao model)
        {
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            // The empty string is the success result; an error from Adicionar or Commit reaches
            // the caller as an exception, not as text.
            return string.Empty;
        }

        public string Atualizar(DadosTermoCessao model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            // Returns empty on success as well; failures are thrown.
            return string.Empty;
        }

        public void Deletar(int id)
        {
            // Deletes the rows matching the Id and commits at once.
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }
    }
}
