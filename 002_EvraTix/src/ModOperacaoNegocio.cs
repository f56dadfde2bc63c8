/*
 * Gives read-only access to operation modalities. Listar returns every row sorted by Dominio and
 * then Sub, and ListarPorId looks up one row by Id through the repository's First.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Modalidades de operação (domínio/subdomínio) usadas como tipo de título.
    /// </summary>
    public class ModOperacaoNegocio : IDisposable
    {
        private readonly Repositorio<ModOperacao> _repositorio;

        public ModOperacaoNegocio()
        {
            _repositorio = new Repositorio<ModOperacao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<ModOperacao> Listar()
        {
            // Sorting by Sub breaks ties between rows with the same Dominio.
            return _repositorio.GetTodos().OrderBy(x => x.Dominio).ThenBy(x => x.Sub).ToList();
        }

        public ModOperacao ListarPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }
    }
}
