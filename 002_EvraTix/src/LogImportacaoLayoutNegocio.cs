/*
 * Writes one import or deletion log row per call. The constructor opens a repository that lives
 * until Dispose, and Criar fills an empty Guid, adds the row and commits it straight away.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;

namespace EvraTix
{
    /// <summary>
    /// Log das importações e exclusões de arquivos por layout.
    /// </summary>
    public class LogImportacaoLayoutNegocio : IDisposable
    {
        private readonly Repositorio<LogImportacaoLayout> _repositorio;

        public LogImportacaoLayoutNegocio()
        {
            _repositorio = new Repositorio<LogImportacaoLayout>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public void Criar(LogImportacaoLayout model)
        {
            // A Guid already set by the caller is kept.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
        }
    }
}
