using ALROREN.Model;
using ALROREN.Model.ViewModels;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Log de erros e eventos das telas e processos.
    /// </summary>
    public class LogSistemaNegocio : IDisposable
    {
        private readonly Repositorio<LogSistema> _repositorio;

        public LogSistemaNegocio()
        {
            _repositorio = new Repositorio<LogSistema>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Grava o log; Guid e data de inserção são preenchidos quando vierem vazios.
        /// </summary>
        public void Criar(LogSistema model)
        {
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();
            if (model.InsertDate == default(DateTime)) model.InsertDate = DateTime.Now;

            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
        }

        public LogSistema ListarPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        public LogSistema ListarPorGuid(string guid)
        {
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        /// <summary>
        /// Logs entre as datas do filtro (dias inteiros, ambos inclusive), mais recentes primeiro.
        /// </summary>
        public List<LogSistema> ConsultarComFiltros(LogSistemaFiltroViewModel filtro)
        {
            DateTime? dataInicial = filtro?.DataInicial;
            DateTime? dataFinal = filtro?.DataFinal;

            var consulta = _repositorio.GetTodos();
            if (dataInicial.HasValue && dataInicial.Value != default(DateTime))
            {
                var inicio = dataInicial.Value.Date;
                consulta = consulta.Where(x => x.InsertDate >= inicio);
            }
            if (dataFinal.HasValue && dataFinal.Value != default(DateTime))
            {
                var fim = dataFinal.Value.Date.AddDays(1);
                consulta = consulta.Where(x => x.InsertDate < fim);
            }
            return consulta.OrderByDescending(x => x.InsertDate).ToList();
        }
    }
}
