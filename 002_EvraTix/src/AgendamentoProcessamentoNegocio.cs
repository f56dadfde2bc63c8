/*
 * Gives create, read, update and delete access to the AgendamentoProcessamento records through one
 * generic repository owned by this class. Each write commits at once, and disposing the class
 * disposes the repository.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Agendamentos diários do processamento de carteiras (horário e data fim D0, D-1 ou D-2).
    /// </summary>
    public class AgendamentoProcessamentoNegocio : IDisposable
    {
        private readonly Repositorio<AgendamentoProcessamento> _repositorio;

        public AgendamentoProcessamentoNegocio()
        {
            _repositorio = new Repositorio<AgendamentoProcessamento>();
        }

        /// <summary>
        /// Call this when done, usually through a using block, so the repository is released.
        /// </summary>
        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<AgendamentoProcessamento> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public AgendamentoProcessamento ListarPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        public void Criar(AgendamentoProcessamento model)
        {
            _repositorio.Adicionar(model, true);
            // Commits right after each write, so every call is saved on its own and callers can't
            // group several writes into one commit here.
            _repositorio.Commit();
        }

        public void Atualizar(AgendamentoProcessamento model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public void Deletar(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }
    }
}
