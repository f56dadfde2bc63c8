/*
 * Manages the extra carteiras attached to a parent carteira through CarteiraId, listed by name for
 * one parent. Rows are read and deleted by Guid string. All writes go through one repository that
 * commits each change and is released by Dispose.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Demais carteiras (outras classes/cotistas) ligadas a uma carteira pelo CarteiraId.
    /// </summary>
    public class DemaisCarteiraNegocio : IDisposable
    {
        private readonly Repositorio<DemaisCarteiraModel> _repositorio;

        public DemaisCarteiraNegocio()
        {
            _repositorio = new Repositorio<DemaisCarteiraModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<DemaisCarteiraModel> ListarCarteirasByIdCarteira(int idCarteira)
        {
            return _repositorio.Get(x => x.CarteiraId == idCarteira).OrderBy(x => x.Nome).ToList();
        }

        public DemaisCarteiraModel GetById(string guid)
        {
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        public void Criar(DemaisCarteiraModel model)
        {
            // Unlike the other Criar methods here, a Guid set by the caller is kept; only the
            // empty Guid is replaced.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public void Atualizar(DemaisCarteiraModel model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public void Deletar(string guid)
        {
            // Guid.Parse throws on a malformed or null string before anything is deleted.
            var id = Guid.Parse(guid);
            _repositorio.Deletar(x => x.Guid == id);
            _repositorio.Commit();
        }
    }
}
