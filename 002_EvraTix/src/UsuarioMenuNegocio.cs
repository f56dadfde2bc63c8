using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Atalhos de menu fixados por cada usuário (UsuarioMenu: UsuarioId, MenuId, Data).
    /// </summary>
    public class UsuarioMenuNegocio : IDisposable
    {
        private readonly Repositorio<UsuarioMenu> _repositorio;

        public UsuarioMenuNegocio()
        {
            _repositorio = new Repositorio<UsuarioMenu>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Fixa o menu do Path informado (ou do MenuId) para o usuário; um menu já fixado só tem
        /// a data renovada. Path sem menu cadastrado não grava nada.
        /// </summary>
        public void Criar(UsuarioMenu model)
        {
            if (model.MenuId == 0 && !string.IsNullOrWhiteSpace(model.Path))
            {
                var path = model.Path.Trim().TrimStart('/');
                using (var repositorioMenu = new Repositorio<Menu>())
                {
                    var menu = repositorioMenu.GetTodos().ToList()
                                              .FirstOrDefault(x => string.Equals((x.Path ?? "").Trim().TrimStart('/'), path, StringComparison.OrdinalIgnoreCase));
                    if (menu == null) return;
                    model.MenuId = menu.Id;
                }
            }
            if (model.MenuId == 0) return;

            var existente = _repositorio.First(x => x.UsuarioId == model.UsuarioId && x.MenuId == model.MenuId);
            if (existente != null)
            {
                existente.Data = model.Data;
                _repositorio.Atualizar(existente);
            }
            else
            {
                _repositorio.Adicionar(model, true);
            }
            _repositorio.Commit();
        }

        public void DeletarPorUsuarioId(int usuarioId)
        {
            _repositorio.Deletar(x => x.UsuarioId == usuarioId);
            _repositorio.Commit();
        }
    }
}
