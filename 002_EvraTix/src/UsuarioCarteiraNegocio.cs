/*
 * Maintains the user-to-portfolio links in UsuarioCarteira. It lists them, links a set of
 * portfolio Ids, replaces a user's links, grants a new portfolio to every administrator-profile
 * user, and deletes links by user or by portfolio. Each write commits at once, so Atualizar is a
 * delete commit followed by a separate insert commit. The Perfil and Usuario repositories are
 * opened only inside CriarNovaCarteira and are disposed there.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Carteiras que cada usuário pode ver (UsuarioCarteira: IdUsuario, IdCarteira).
    /// </summary>
    public class UsuarioCarteiraNegocio : IDisposable
    {
        private readonly Repositorio<UsuarioCarteira> _repositorio;

        public UsuarioCarteiraNegocio()
        {
            _repositorio = new Repositorio<UsuarioCarteira>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<UsuarioCarteira> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public List<UsuarioCarteira> ListarPorIdUsuario(int idUsuario)
        {
            return _repositorio.Get(x => x.IdUsuario == idUsuario).ToList();
        }

        /// <summary>
        /// Ids das carteiras liberadas ao usuário.
        /// </summary>
        public List<int> ConsultaCarteirasUsuario(int idUsuario)
        {
            // Distinct keeps each portfolio Id once even if the same pair is stored twice.
            return _repositorio.Get(x => x.IdUsuario == idUsuario).Select(x => x.IdCarteira).Distinct().ToList();
        }

        /// <summary>
        /// Vincula as carteiras ao usuário e retorna vazio.
        /// </summary>
        public string Criar(int idUsuario, int[] idCarteiras)
        {
            if (idCarteiras != null)
                Vincular(idUsuario, idCarteiras);
            return string.Empty;
        }

        /// <summary>
        /// Troca os vínculos do usuário pelos informados.
        /// </summary>
        public string Atualizar(int idUsuario, int[] idCarteiras)
        {
            // The delete runs even when idCarteiras is null, so null or an empty array leaves the
            // user with no portfolios. If Vincular then throws, the old links are already gone.
            DeletarPorIdUsuario(idUsuario);
            if (idCarteiras != null)
                Vincular(idUsuario, idCarteiras);
            return string.Empty;
        }

        /// <summary>
        /// Uma carteira nova fica liberada aos usuários de perfil administrador.
        /// </summary>
        public void CriarNovaCarteira(int idCarteira)
        {
            List<int> administradores;
            using (var repositorioPerfil = new Repositorio<Perfil>())
            using (var repositorioUsuario = new Repositorio<Usuario>())
            {
                // Profile Ids are materialized first so the user query can test membership with
                // Contains.
                var perfis = repositorioPerfil.Get(x => x.Administrador).Select(x => x.Id).ToList();
                // Users with no PerfilId are never counted as administrators.
                administradores = repositorioUsuario.Get(x => x.PerfilId.HasValue && perfis.Contains(x.PerfilId.Value)).Select(x => x.Id).ToList();
            }

            var vinculados = _repositorio.Get(x => x.IdCarteira == idCarteira).Select(x => x.IdUsuario).ToList();
            // Except drops administrators already linked. With admins {1,2,3} and user 2 already
            // linked, rows are added for 1 and 3, and a second call adds nothing.
            var novos = administradores.Except(vinculados).Select(idUsuario => new UsuarioCarteira { IdUsuario = idUsuario, IdCarteira = idCarteira }).ToList();
            // Returning early skips AdicionarLista and Commit when nobody needs a link.
            if (!novos.Any()) return;

            _repositorio.AdicionarLista(novos, true);
            _repositorio.Commit();
        }

        public void DeletarPorIdUsuario(int idUsuario)
        {
            _repositorio.Deletar(x => x.IdUsuario == idUsuario);
            _repositorio.Commit();
        }

        public void DeletarPorIdCarteira(int idCarteira)
        {
            _repositorio.Deletar(x => x.IdCarteira == idCarteira);
            _repositorio.Commit();
        }

        private void Vincular(int idUsuario, IEnumerable<int> idCarteiras)
        {
            // Only repeats within the input are removed, so [5,5,7] gives two rows. Links already
            // stored are not consulted.
            _repositorio.AdicionarLista(idCarteiras.Distinct().Select(idCarteira => new UsuarioCarteira { IdUsuario = idUsuario, IdCarteira = idCarteira }).ToList(), true);
            _repositorio.Commit();
        }
    }
}
