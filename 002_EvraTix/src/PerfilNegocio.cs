/*
 * Manages access profiles and the permission links attached to them, using separate repositories
 * for profiles, profile-permission links and users. Permission ids arrive as a comma-separated
 * string and are stored as one link row each. Updates and deletions remove a profile's existing
 * links before changing or removing the profile.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public class PerfilNegocio : IDisposable
    {
        private readonly Repositorio<Perfil> _repositorio;
        private readonly Repositorio<PerfilPermissao> _repositorioPerfilPermissao;
        private readonly Repositorio<Usuario> _repositorioUsuario;

        public PerfilNegocio()
        {
            _repositorio = new Repositorio<Perfil>();
            _repositorioPerfilPermissao = new Repositorio<PerfilPermissao>();
            _repositorioUsuario = new Repositorio<Usuario>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<Perfil> Listar()
        {
            return _repositorio.GetTodos().ToList();
        }

        public Perfil ListarPorId(int id)
        {
            // An id of zero returns null without querying.
            if (id == 0) return null;

            var record = _repositorio.Context.Perfil.FirstOrDefault(x => x.Id == id);
            if (record == null) return null;
            // The link rows are loaded with their Permissao navigation, so the next line can
            // project the permissions themselves from them.
            record.PerfilPermissao = _repositorioPerfilPermissao.Context.PerfilPermissao.Include("Permissao").Where(x => x.PerfilId == id).ToList();
            record.Permissao = record.PerfilPermissao.Select(x => x.Permissao);
            return record;
        }

        public bool Criar(Perfil model, string idPermissoes)
        {
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();

            if (idPermissoes != "")
            {
                // After the commit, the new profile's id is taken as the highest Id among all
                // profiles.
                var PerfilId = _repositorio.GetTodos().OrderByDescending(x => x.Id).FirstOrDefault().Id;
                // For example, "3,7" creates two links. int.Parse throws on any non-numeric piece,
                // such as one left by a trailing comma. Each link is committed on its own, so
                // links saved before a failure stay saved.
                var idPer = idPermissoes.Split(',').ToList();

                foreach (var idPerm in idPer)
                {
                    var PerfilPerm = new PerfilPermissao()
                    {
                        PerfilId = PerfilId,
                        PermissaoId = int.Parse(idPerm)
                    };

                    _repositorioPerfilPermissao.Adicionar(PerfilPerm, true);
                    _repositorioPerfilPermissao.Commit();
                }
            }

            return true;
        }

        public void Atualizar(Perfil model, string idPermissoes)
        {
            // The old links are deleted and committed first, so passing an empty string leaves the
            // profile with no permissions.
            DeletarPerfilPermissaoPorId(model.Id);

            if (idPermissoes != "")
            {
                model.PerfilPermissao = new List<PerfilPermissao>();
                var idPer = idPermissoes.Split(',').ToList();
                foreach (var idPerm in idPer)
                {
                    var PerfilPerm = new PerfilPermissao()
                    {
                        PerfilId = model.Id,
                        PermissaoId = int.Parse(idPerm)
                    };

                    _repositorioPerfilPermissao.Adicionar(PerfilPerm, true);
                    _repositorioPerfilPermissao.Commit();
                }
            }

            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public string Deletar(int id)
        {
            // Deletion is refused while any user has this profile, with a singular or plural
            // message; an empty return string means the profile was deleted.
            var usuarios = _repositorioUsuario.Get(x => x.PerfilId == id).Count();
            if (usuarios == 1) return "Existe um usuário com o Perfil informado!";
            else if (usuarios > 1) return "Existem usuários com o Perfil informado!";

            // The links are removed before the profile they refer to.
            DeletarPerfilPermissaoPorId(id);
            _repositorio.Deletar(a => a.Id == id);
            _repositorio.Commit();
            return string.Empty;
        }

        public void DeletarPerfilPermissaoPorId(int id)
        {
            // Removes every link for the given profile and commits immediately.
            _repositorioPerfilPermissao.Deletar(a => a.PerfilId == id);
            _repositorioPerfilPermissao.Commit();
        }


    }
}
