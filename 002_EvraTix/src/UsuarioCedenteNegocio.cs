/*
 * Keeps the user-to-cedente links in UsuarioCedente. It lists them, links a set of cedente Ids,
 * replaces a user's links, and deletes links by user or by cedente. Each write is committed at
 * once on the repository the instance owns until Dispose.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Cedentes de cada usuário de cedente (UsuarioCedente: IdUsuario, IdCedente).
    /// </summary>
    public class UsuarioCedenteNegocio : IDisposable
    {
        private readonly Repositorio<UsuarioCedente> _repositorio;

        public UsuarioCedenteNegocio()
        {
            _repositorio = new Repositorio<UsuarioCedente>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<UsuarioCedente> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public List<UsuarioCedente> ListarPorIdUsuario(int idUsuario)
        {
            return _repositorio.Get(x => x.IdUsuario == idUsuario).ToList();
        }

        /// <summary>
        /// Vincula os cedentes ao usuário e retorna vazio.
        /// </summary>
        public string Criar(int idUsuario, int[] idCedentes)
        {
            // A null array links nothing, and the method still returns an empty string.
            if (idCedentes != null)
                Vincular(idUsuario, idCedentes);
            return string.Empty;
        }

        /// <summary>
        /// Troca os vínculos do usuário pelos informados.
        /// </summary>
        public string Atualizar(int idUsuario, int[] idCedentes)
        {
            // Delete and insert commit separately. A null or empty array leaves the user with no
            // cedentes, and so does a failure inside Vincular after the delete.
            DeletarPorIdUsuario(idUsuario);
            if (idCedentes != null)
                Vincular(idUsuario, idCedentes);
            return string.Empty;
        }

        public void DeletarPorIdUsuario(int idUsuario)
        {
            _repositorio.Deletar(x => x.IdUsuario == idUsuario);
            _repositorio.Commit();
        }

        public void DeletarPorIdCedente(int idCedente)
        {
            // Removes the cedente from every user at once.
            _repositorio.Deletar(x => x.IdCedente == idCedente);
            _repositorio.Commit();
        }

        private void Vincular(int idUsuario, IEnumerable<int> idCedentes)
        {
            // Distinct removes repeated Ids, so [3,3,4] yields rows for 3 and 4 only. Pairs
            // already stored are not checked.
            _repositorio.AdicionarLista(idCedentes.Distinct().Select(idCedente => new UsuarioCedente { IdUsuario = idUsuario, IdCedente = idCedente }).ToList(), true);
            _repositorio.Commit();
        }
    }
}
