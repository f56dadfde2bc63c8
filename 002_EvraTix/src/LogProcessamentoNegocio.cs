using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Log de cada processamento de carteira (período, início/fim da execução e status).
    /// </summary>
    public class LogProcessamentoNegocio : IDisposable
    {
        private readonly Repositorio<LogProcessamento> _repositorio;

        public LogProcessamentoNegocio()
        {
            _repositorio = new Repositorio<LogProcessamento>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Grava o log: inclui quando ainda não tem Id, senão atualiza o existente.
        /// </summary>
        public LogProcessamento Criar(LogProcessamento model)
        {
            if (model.Id == 0)
            {
                if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();
                _repositorio.Adicionar(model, false);
            }
            else
            {
                _repositorio.Atualizar(model);
            }
            _repositorio.Commit();
            return model;
        }

        public LogProcessamento ListarPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        /// <summary>
        /// Logs da carteira; com data, só os ainda não iniciados e os iniciados a partir dela.
        /// </summary>
        public List<LogProcessamento> ListarPorIdCarteira(int idCarteira, DateTime? data = null)
        {
            var consulta = _repositorio.Get(x => x.IdCarteira == idCarteira);
            if (data.HasValue)
            {
                var inicio = data.Value.Date;
                consulta = consulta.Where(x => x.DataInicioProcessamento == null || x.DataInicioProcessamento >= inicio);
            }
            return consulta.OrderBy(x => x.Id).ToList();
        }

        /// <summary>
        /// Todos os logs da carteira, mais recentes primeiro.
        /// </summary>
        public List<LogProcessamento> ListarTodosPorIdCarteira(int idCarteira)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira).OrderByDescending(x => x.Id).ToList();
        }
    }
}
