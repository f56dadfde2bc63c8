/*
 * Keeps the table that maps a title's kind to its modality code, listed in order of kind. Rows are
 * created with a new Guid and read by that Guid, while deletion goes by numeric Id. Every write
 * commits at once, and any failure is thrown to the caller.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// De-para da espécie do título (TipoTitulo) para o código de modalidade.
    /// </summary>
    public class DeParaTipoTituloNegocio : IDisposable
    {
        private readonly Repositorio<DeParaTipoTitulo> _repositorio;

        public DeParaTipoTituloNegocio()
        {
            _repositorio = new Repositorio<DeParaTipoTitulo>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<DeParaTipoTitulo> ListarTodos()
        {
            return _repositorio.GetTodos().OrderBy(x => x.TipoTitulo).ToList();
        }

        public DeParaTipoTitulo ListarPorId(string guid)
        {
            var id = Guid.Parse(guid);
            // Throws on a malformed or null Guid string before querying.
            return _repositorio.First(x => x.Guid == id);
        }

        public void Criar(DeParaTipoTitulo model)
        {
            // Replaces any Guid the caller supplied.
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public void Atualizar(DeParaTipoTitulo model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public void Excluir(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }
    }
}
