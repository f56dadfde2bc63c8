/*
 * Maintains the mapping from a carteira's title type to the CVM report code, listed by carteira
 * and then by type. New rows get a fresh Guid, which ListarPorId takes as a string, while Excluir
 * works by the numeric Id. The save methods let exceptions propagate, but Excluir catches them and
 * returns them as text.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// De-para do tipo de título (ou de um documento) da carteira para o código do informe CVM.
    /// Criar e Atualizar retornam vazio; Excluir, a mensagem do erro, ou vazio.
    /// </summary>
    public class DeParaTipoTituloCvmNegocio : IDisposable
    {
        private readonly Repositorio<DeParaTipoTituloCvm> _repositorio;

        public DeParaTipoTituloCvmNegocio()
        {
            _repositorio = new Repositorio<DeParaTipoTituloCvm>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<DeParaTipoTituloCvm> ListarTodos()
        {
            return _repositorio.GetTodos().OrderBy(x => x.IdCarteira).ThenBy(x => x.TipoTitulo).ToList();
        }

        public DeParaTipoTituloCvm ListarPorId(string guid)
        {
            // A malformed Guid throws here instead of returning null.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        public string Criar(DeParaTipoTituloCvm model)
        {
            // Any Guid the caller supplied is replaced.
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return string.Empty;
        }

        public string Atualizar(DeParaTipoTituloCvm model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return string.Empty;
        }

        public string Excluir(int id)
        {
            // Both the delete and the commit sit inside the try. A failure at either step comes
            // back as "Erro ao excluir o de-para: " followed by the exception message, instead of
            // being thrown.
            try
            {
                _repositorio.Deletar(x => x.Id == id);
                _repositorio.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro ao excluir o de-para: " + ex.Message;
            }
        }
    }
}
