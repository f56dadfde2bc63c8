/*
 * Builds a user's shortcut menu list. The user's shortcut links are read through a short-lived
 * UsuarioMenu repository, then the matching Menu rows are fetched in one query and returned in the
 * order of the links.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Menus do sistema (MenuPrincipal, SubMenu, Path).
    /// </summary>
    public class MenuNegocio : IDisposable
    {
        private readonly Repositorio<Menu> _repositorio;

        public MenuNegocio()
        {
            _repositorio = new Repositorio<Menu>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Os menus fixados pelo usuário como atalho, o mais recente primeiro.
        /// </summary>
        public List<Menu> ListarAtalhosMenus(string idUsuario)
        {
            // A user id that is not numeric yields an empty list instead of an exception.
            if (!int.TryParse(idUsuario, out var usuarioId)) return new List<Menu>();

            List<UsuarioMenu> atalhos;
            using (var repositorioUsuarioMenu = new Repositorio<UsuarioMenu>())
            {
                atalhos = repositorioUsuarioMenu.Get(x => x.UsuarioId == usuarioId).ToList();
            }
            var ids = atalhos.Select(x => x.MenuId).ToList();
            var menus = _repositorio.Get(x => ids.Contains(x.Id)).ToList();

            // The order comes from the link date, not the menu. Links whose menu no longer exists
            // are dropped, and a menu linked twice appears twice.
            return atalhos.OrderByDescending(x => x.Data)
                          .Select(a => menus.FirstOrDefault(m => m.Id == a.MenuId))
                          .Where(m => m != null).ToList();
        }
    }
}
