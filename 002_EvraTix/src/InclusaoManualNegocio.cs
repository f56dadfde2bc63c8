/*
 * Reads and writes manually entered movements through one repository that the instance owns and
 * releases in Dispose. Queries filter by any predicate, by Guid, or by wallet and an inclusive
 * range of days. Every write is followed by Commit, so each call persists on its own. Deletion
 * works by either the Guid string or the numeric Id.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace EvraTix
{
    /// <summary>
    /// Movimentos incluídos à mão (aquisições, liquidações, despesas) por carteira e data de
    /// operação, com comprovante opcional.
    /// </summary>
    public class InclusaoManualNegocio : IDisposable
    {
        private readonly Repositorio<InclusaoManual> _repositorio;

        public InclusaoManualNegocio()
        {
            _repositorio = new Repositorio<InclusaoManual>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<InclusaoManual> ListarPor(Expression<Func<InclusaoManual, bool>> predicate)
        {
            return _repositorio.Get(predicate).ToList();
        }

        public InclusaoManual ListarPorGuid(string guid)
        {
            // Guid.Parse throws on null or malformed input before any query runs.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        /// <summary>
        /// Inclusões da carteira com data de operação entre as datas (dias inteiros).
        /// </summary>
        public IEnumerable<InclusaoManual> ListarPorIdCarteiraDatas(int idCarteira, DateTime dataInicial, DateTime dataFinal)
        {
            var inicio = dataInicial.Date;
            // The upper bound is the midnight after dataFinal and is excluded, so any time on the
            // last day still counts. For example, 01/03 to 05/03 keeps operations from 01/03 00:00
            // up to, but not including, 06/03 00:00.
            var fim = dataFinal.Date.AddDays(1);
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataOperacao >= inicio && x.DataOperacao < fim)
                               .OrderBy(x => x.DataOperacao).ToList();
        }

        public InclusaoManual Inserir(InclusaoManual model)
        {
            // A Guid supplied by the caller is kept; only an empty Guid is replaced.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return model;
        }

        public InclusaoManual Atualizar(InclusaoManual model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return model;
        }

        public void Deletar(string guid)
        {
            var id = Guid.Parse(guid);
            // Guid.Parse throws on null or malformed input, so nothing is deleted in that case.
            _repositorio.Deletar(x => x.Guid == id);
            _repositorio.Commit();
        }

        public void Deletar(int id)
        {
            _repositorio.Deletar(x => x.Id == id);
            _repositorio.Commit();
        }
    }
}
