using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Períodos de monitoramento (limites de DC, PDD, concentração e prazo) de uma carteira.
    /// </summary>
    public class MonitoramentoPeriodoNegocio : IDisposable
    {
        private readonly Repositorio<MonitoramentoPeriodoModel> _repositorio;

        public MonitoramentoPeriodoNegocio()
        {
            _repositorio = new Repositorio<MonitoramentoPeriodoModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<MonitoramentoPeriodoModel> ListarPorIdCarteira(int idCarteira)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira).OrderBy(x => x.DataInicio).ToList();
        }

        /// <summary>
        /// Busca pelo Guid (texto) ou, se o texto for um número, pelo Id.
        /// </summary>
        public MonitoramentoPeriodoModel ListarPorId(string id)
        {
            if (Guid.TryParse(id, out var guid))
                return _repositorio.First(x => x.Guid == guid);

            int.TryParse(id, out var idInt);
            return _repositorio.First(x => x.Id == idInt);
        }

        /// <summary>
        /// Retorna a mensagem de erro, ou vazio quando gravou.
        /// </summary>
        public string Criar(MonitoramentoPeriodoModel model)
        {
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return string.Empty;
        }

        public string Atualizar(MonitoramentoPeriodoModel model)
        {
            var atual = _repositorio.First(x => x.Id == model.Id || x.Guid == model.Guid);
            if (atual == null) return "Monitoramento não encontrado.";

            model.Id = atual.Id;
            model.Guid = atual.Guid;
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return string.Empty;
        }

        public void Excluir(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }
    }
}
