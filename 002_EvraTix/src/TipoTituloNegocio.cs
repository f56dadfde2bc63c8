using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Tipos de título (espécie CNAB, modalidades BC/CVM e forma de correção). Criar e Atualizar
    /// retornam vazio; Excluir, a mensagem do erro, ou vazio.
    /// </summary>
    public class TipoTituloNegocio : IDisposable
    {
        private readonly Repositorio<TipoTituloModel> _repositorio;

        public TipoTituloNegocio()
        {
            _repositorio = new Repositorio<TipoTituloModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<TipoTituloModel> ListarTodos()
        {
            return _repositorio.GetTodos().OrderBy(x => x.Descricao).ToList();
        }

        /// <summary>
        /// Pelo Guid (texto) ou, se o texto for um número, pelo Id.
        /// </summary>
        public TipoTituloModel ListarPorId(string id)
        {
            if (Guid.TryParse(id, out var guid))
                return _repositorio.First(x => x.Guid == guid);

            int.TryParse(id, out var idInt);
            return _repositorio.First(x => x.Id == idInt);
        }

        public string Criar(TipoTituloModel model)
        {
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return string.Empty;
        }

        public string Atualizar(TipoTituloModel model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return string.Empty;
        }

        public string Excluir(int id)
        {
            try
            {
                _repositorio.Deletar(x => x.Id == id);
                _repositorio.Commit();
                return string.Empty;
            }
            catch (Exception ex)
            {
                return "Erro ao excluir o tipo de título: " + ex.Message;
            }
        }
    }
}
