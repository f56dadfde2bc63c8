/*
 * Stores, fetches and deletes the documents attached to an imported file. A file is identified by
 * its header id and its layout together. The listing returns only metadata fields in
 * DocumentosHeaderVM, while ListarPorId returns the whole entity. Each write commits at once
 * through one repository that the instance owns and releases in Dispose.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Documentos anexados a um arquivo importado (header + layout).
    /// </summary>
    public class DocumentosHeaderNegocio : IDisposable
    {
        private readonly Repositorio<DocumentosHeader> _repositorio;

        public DocumentosHeaderNegocio()
        {
            _repositorio = new Repositorio<DocumentosHeader>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public void Criar(DocumentosHeader model)
        {
            // Only an empty Guid is replaced, and a Guid set by the caller is kept.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public DocumentosHeader ListarPorId(int id)
        {
            // Returns the full entity, unlike the projected listing below.
            return _repositorio.First(x => x.Id == id);
        }

        public void Excluir(int id)
        {
            // Deletes by id alone and commits at once; the header and layout are not checked.
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }

        /// <summary>
        /// Os documentos do arquivo, sem o conteúdo.
        /// </summary>
        public List<DocumentosHeaderVM> ListarTodosPorIdHeader(int idHeader, string layout)
        {
            // Both the header id and the layout must match, so the same header id under another
            // layout gives an empty list; the rows are ordered by upload date.
            return _repositorio.Get(x => x.IdHeader == idHeader && x.Layout == layout)
                               .OrderBy(x => x.DataUpload)
                               .Select(x => new DocumentosHeaderVM
                               {
                                   Id = x.Id,
                                   Guid = x.Guid,
                                   IdHeader = x.IdHeader,
                                   Layout = x.Layout,
                                   NomeArquivo = x.NomeArquivo,
                                   DataUpload = x.DataUpload,
                                   Usuario = x.Usuario
                               }).ToList();
        }
    }
}
