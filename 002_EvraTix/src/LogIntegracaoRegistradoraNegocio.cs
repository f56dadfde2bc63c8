/*
 * Writes one log row per call to a registering service. The constructor opens a repository that
 * lives until Dispose, and Criar fills an empty Guid, adds the row and commits it straight away.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;

namespace EvraTix
{
    /// <summary>
    /// Log das chamadas às registradoras (CERC, Grafeno...).
    /// </summary>
    public class LogIntegracaoRegistradoraNegocio : IDisposable
    {
        private readonly Repositorio<LogIntegracaoRegistradora> _repositorio;

        public LogIntegracaoRegistradoraNegocio()
        {
            _repositorio = new Repositorio<LogIntegracaoRegistradora>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public void Criar(LogIntegracaoRegistradora model)
        {
            // A Guid already set by the caller is kept.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
        }
    }
}
