using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Algoritmos extras de elegibilidade da carteira: uma consulta salva (QueryRec) aplicada a
    /// cada título importado, com duas variáveis próprias da carteira.
    /// </summary>
    public class CarteiraAlgoritmosElegibilidadeNegocio : IDisposable
    {
        private readonly Repositorio<CarteiraAlgoritmosElegibilidade> _repositorio;

        public CarteiraAlgoritmosElegibilidadeNegocio()
        {
            _repositorio = new Repositorio<CarteiraAlgoritmosElegibilidade>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Os algoritmos da carteira com a consulta (Query) preenchida; os de consulta inexistente
        /// ficam de fora.
        /// </summary>
        public List<CarteiraAlgoritmosElegibilidade> ConsultaPorIdCarteira(int idCarteira)
        {
            var algoritmos = _repositorio.Get(x => x.IdCarteira == idCarteira).OrderBy(x => x.Id).ToList();
            if (!algoritmos.Any()) return algoritmos;

            var consultas = new QueryRecNegocio().ListarTodos();
            algoritmos.ForEach(x => x.Query = consultas.FirstOrDefault(q => q.Id == x.IdQuery));
            return algoritmos.Where(x => x.Query != null).ToList();
        }

        /// <summary>
        /// Grava e retorna vazio.
        /// </summary>
        public string Criar(CarteiraAlgoritmosElegibilidade model)
        {
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return string.Empty;
        }
    }
}
