/*
 * Stores, removes and lists the documents attached to a settled title, committing each write
 * immediately through one repository that the instance owns and releases in Dispose.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Documentos anexados a um título baixado (IdDadosRecCalculado).
    /// </summary>
    public class DocumentoDadosRecCalculadoBaixadosNegocio : IDisposable
    {
        private readonly Repositorio<DocumentoDadosRecCalculadoBaixados> _repositorio;

        public DocumentoDadosRecCalculadoBaixadosNegocio()
        {
            _repositorio = new Repositorio<DocumentoDadosRecCalculadoBaixados>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public void Criar(DocumentoDadosRecCalculadoBaixados model)
        {
            // Only an empty Guid is replaced, so ListarPorGuid can locate the document afterwards.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public void DeletarPorId(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }

        public DocumentoDadosRecCalculadoBaixados ListarPorGuid(string guid)
        {
            // A malformed string makes Guid.Parse throw before the lookup.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        public List<DocumentoDadosRecCalculadoBaixados> ListarPorIdDadosRecBaixados(int idDadosRecCalculado)
        {
            // The documents come back oldest upload first.
            return _repositorio.Get(x => x.IdDadosRecCalculado == idDadosRecCalculado).OrderBy(x => x.DataUpload).ToList();
        }
    }
}
