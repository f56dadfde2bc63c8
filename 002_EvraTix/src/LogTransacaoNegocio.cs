using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Consulta da trilha de auditoria (LogTransacao) que o Repositorio grava em cada inclusão,
    /// alteração e exclusão.
    /// </summary>
    public class LogTransacaoNegocio : IDisposable
    {
        private readonly Repositorio<LogTransacao> _repositorio;

        public LogTransacaoNegocio()
        {
            _repositorio = new Repositorio<LogTransacao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Logs entre as datas (dias inteiros, ambos inclusive), mais recentes primeiro.
        /// </summary>
        public List<LogTransacao> ConsultaPorData(DateTime dataInicial, DateTime dataFinal)
        {
            var inicio = dataInicial.Date;
            var fim = dataFinal.Date.AddDays(1);
            return _repositorio.Get(x => x.InsertDate >= inicio && x.InsertDate < fim).OrderByDescending(x => x.InsertDate).ToList();
        }

        public LogTransacao ListarPorGuid(string guid)
        {
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }
    }
}
