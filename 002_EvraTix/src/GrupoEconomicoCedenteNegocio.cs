/*
 * Wraps one repository of economic groups of assignors and exposes listing, lookup by Guid,
 * creation, update and deletion by Id. Each write is committed straight away. The repository is
 * created in the constructor and released in Dispose, so an instance belongs in a using block.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Grupos econômicos dos cedentes (Codigo, Nome).
    /// </summary>
    public class GrupoEconomicoCedenteNegocio : IDisposable
    {
        private readonly Repositorio<GrupoEconomicoCedente> _repositorio;

        public GrupoEconomicoCedenteNegocio()
        {
            _repositorio = new Repositorio<GrupoEconomicoCedente>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<GrupoEconomicoCedente> ListarTodos()
        {
            // Results come back ordered by Codigo, ascending.
            return _repositorio.GetTodos().OrderBy(x => x.Codigo).ToList();
        }

        public GrupoEconomicoCedente ListarPorId(string guid)
        {
            // Guid.Parse throws on a null or malformed string, so a bad guid fails before the
            // repository is queried.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        /// <summary>
        /// Grava e retorna vazio (o Guid novo fica no model).
        /// </summary>
        public string Criar(GrupoEconomicoCedente model)
        {
            // A new Guid is assigned on every call and replaces any Guid the caller set. The
            // return value is always empty, so callers read the new Guid back from the model.
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return string.Empty;
        }

        public string Atualizar(GrupoEconomicoCedente model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return string.Empty;
        }

        public void Deletar(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }
    }
}
