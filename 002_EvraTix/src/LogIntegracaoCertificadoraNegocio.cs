/*
 * Writes one log row per call to a certifying service. The constructor opens a repository that
 * lives until Dispose, and Criar fills an empty Guid, adds the row and commits it straight away.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;

namespace EvraTix
{
    /// <summary>
    /// Log das chamadas às certificadoras.
    /// </summary>
    public class LogIntegracaoCertificadoraNegocio : IDisposable
    {
        private readonly Repositorio<LogIntegracaoCertificadora> _repositorio;

        public LogIntegracaoCertificadoraNegocio()
        {
            _repositorio = new Repositorio<LogIntegracaoCertificadora>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public void Criar(LogIntegracaoCertificadora model)
        {
            // A Guid already set by the caller is kept.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
        }
    }
}
