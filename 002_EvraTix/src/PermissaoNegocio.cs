/*
 * Manages permissions and their direct links to users. It holds two repositories, one for
 * permissions and one for user links, and releases both in Dispose. Profile links and users are
 * read through repositories opened and disposed inside the methods that need them. Link lists are
 * filled in memory by Preencher, and a user's links are appended or replaced as whole sets built
 * by Vincular, with each step committed separately.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Permissões (tela + nível de acesso) e as permissões dadas diretamente a cada usuário
    /// (UsuarioPermissao), além das que vêm do perfil.
    /// </summary>
    public class PermissaoNegocio : IDisposable
    {
        private readonly Repositorio<Permissao> _repositorio;
        private readonly Repositorio<UsuarioPermissao> _repositorioUsuarioPermissao;

        public PermissaoNegocio()
        {
            _repositorio = new Repositorio<Permissao>();
            _repositorioUsuarioPermissao = new Repositorio<UsuarioPermissao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
            _repositorioUsuarioPermissao.Dispose();
        }

        #region Permissao

        public List<Permissao> ListarTodasPermissoes()
        {
            return _repositorio.GetTodos().OrderBy(x => x.Tela).ThenBy(x => x.Acesso).ToList();
        }

        public Permissao ListarPermissaoPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        /// <summary>
        /// Grava e retorna vazio.
        /// </summary>
        public string CriarPermissao(Permissao model)
        {
            // The model is saved as given. Nothing here returns an error message, so the empty
            // string is the only possible result.
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return string.Empty;
        }

        public string AtualizarPermisssao(Permissao model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return string.Empty;
        }

        /// <summary>
        /// Exclui a permissão e os vínculos dela com usuários e perfis.
        /// </summary>
        public void DeletarPermissaoPorId(int id)
        {
            // Links to users are removed first, then links to profiles, and the permission last,
            // so no link is left pointing at a deleted permission. Each delete commits on its own.
            _repositorioUsuarioPermissao.Deletar(x => x.PermissaoId == id);
            _repositorioUsuarioPermissao.Commit();

            using (var repositorioPerfilPermissao = new Repositorio<PerfilPermissao>())
            {
                repositorioPerfilPermissao.Deletar(x => x.PermissaoId == id);
                repositorioPerfilPermissao.Commit();
            }

            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }

        #endregion

        #region UsuarioPermissao

        public List<Usuario> ListarUsuarios()
        {
            using (var repositorioUsuario = new Repositorio<Usuario>())
            {
                // ToList runs inside the using block, so the rows are loaded before the repository
                // is disposed.
                return repositorioUsuario.GetTodos().OrderBy(x => x.Nome).ToList();
            }
        }

        /// <summary>
        /// Todos os vínculos, com Usuario e Permissao preenchidos (o mesmo objeto Usuario para os
        /// vínculos do mesmo usuário).
        /// </summary>
        public List<UsuarioPermissao> ConsultaTodasUsuarioPermissao()
        {
            return Preencher(_repositorioUsuarioPermissao.GetTodos().ToList());
        }

        public List<UsuarioPermissao> ListarUsuariosPermissaoPorUsuarioId(int usuarioId)
        {
            return Preencher(_repositorioUsuarioPermissao.Get(x => x.UsuarioId == usuarioId).ToList());
        }

        /// <summary>
        /// Loads the users and permissions for all links in two queries rather than one query per
        /// link, then matches them in memory.
        /// </summary>
        private List<UsuarioPermissao> Preencher(List<UsuarioPermissao> vinculos)
        {
            var idsUsuario = vinculos.Select(x => x.UsuarioId).Distinct().ToList();
            var idsPermissao = vinculos.Select(x => x.PermissaoId).Distinct().ToList();

            List<Usuario> usuarios;
            using (var repositorioUsuario = new Repositorio<Usuario>())
            {
                usuarios = repositorioUsuario.Get(x => idsUsuario.Contains(x.Id)).ToList();
            }
            var permissoes = _repositorio.Get(x => idsPermissao.Contains(x.Id)).ToList();

            foreach (var vinculo in vinculos)
            {
                vinculo.Usuario = usuarios.FirstOrDefault(x => x.Id == vinculo.UsuarioId);
                vinculo.Permissao = permissoes.FirstOrDefault(x => x.Id == vinculo.PermissaoId);
            }
            // Links whose user was not found are dropped. A missing permission only leaves
            // Permissao null.
            return vinculos.Where(x => x.Usuario != null).ToList();
        }

        /// <summary>
        /// Vincula ao usuário as permissões de PermissoesId e retorna vazio.
        /// </summary>
        public string CriarUsuarioPermissao(UsuarioPermissao model)
        {
            // With no id list nothing is written, and the result is still empty.
            if (model.PermissoesId != null)
                Vincular(model.UsuarioId, model.PermissoesId);
            return string.Empty;
        }

        /// <summary>
        /// Troca as permissões do usuário pelas de PermissoesId.
        /// </summary>
        public void AtualizarUsuarioPermissao(UsuarioPermissao model)
        {
            // Deleting before adding makes this a full replacement. A null list leaves the user
            // with no direct permissions.
            DeletarUsuarioPermissaoPorUsuarioId(model.UsuarioId);
            if (model.PermissoesId != null)
                Vincular(model.UsuarioId, model.PermissoesId);
        }

        public void DeletarUsuarioPermissaoPorUsuarioId(int usuarioId)
        {
            _repositorioUsuarioPermissao.Deletar(x => x.UsuarioId == usuarioId);
            _repositorioUsuarioPermissao.Commit();
        }

        private void Vincular(int usuarioId, IEnumerable<int> permissoes)
        {
            // Repeated ids are merged, so [3, 3, 5] creates two links. All the new links are
            // committed together.
            _repositorioUsuarioPermissao.AdicionarLista(permissoes.Distinct().Select(id => new UsuarioPermissao { UsuarioId = usuarioId, PermissaoId = id }).ToList(), true);
            _repositorioUsuarioPermissao.Commit();
        }

        #endregion
    }
}
