/*
 * Rebuilds and reads the stored liquidity-projection dashboard rows for one carteira and date.
 * Processar first deletes that pair's rows with raw SQL on a separate connection. It then looks up
 * the carteira, queries projection data for it and inserts one row per result through the generic
 * repository. Criar and Atualizar report failures as returned message text, which Processar turns
 * into exceptions.
 */
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Repositorio;
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTix
{
    public class DashBoardLiquidezFuturoNegocio : IDisposable
    {
        /// <summary>
        /// Created per instance and released in Dispose, so callers should dispose this class after
        /// use.
        /// </summary>
        private readonly Repositorio<DashBoardLiquidezFuturo> _repositorio;
        /// <summary>
        /// Used only by Deletar, which runs its SQL through its own SATDao connection rather than
        /// through the repository.
        /// </summary>
        private readonly string ConnectionStringSat = Helpers.ConnectionStringHelper.GetAtlasRecConnectionString();

        public DashBoardLiquidezFuturoNegocio()
        {
            _repositorio = new Repositorio<DashBoardLiquidezFuturo>();
        }
        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<DashBoardLiquidezFuturo> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        /// <summary>
        /// Data is matched by exact DateTime equality, so a value with a time of day only finds
        /// rows stored with that same time.
        /// </summary>
        public IEnumerable<DashBoardLiquidezFuturo> ListarPorData(DateTime data)
        {
            return _repositorio.Get(x => x.Data == data);
        }

        public IEnumerable<DashBoardLiquidezFuturo> ListarPorIdCarteiraData(int idCarteira, DateTime data)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.Data == data);
        }

        /// <summary>
        /// Both date bounds are inclusive.
        /// </summary>
        public IEnumerable<DashBoardLiquidezFuturo> ListarPorIdCarteiraData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.Data >= dataInicio && x.Data <= dataFim).ToList();
        }

        public async Task Processar(int Carteira, DateTime data)
        {
            try
            {
                // Deleting first makes reprocessing the same carteira and date replace the rows
                // instead of duplicating them. The delete is not undone if a later step fails.
                Deletar(Carteira, data);

                var carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(Carteira);
                // Rows are stored under the Id returned by the lookup, and the projection query
                // receives that Id as a string.
                var idCarteira = carteira.Id.ToString();
                var dados = new DashBoardNegocio().ConsultaLiquidezFuturo(data, idCarteira);

                foreach (var item in dados)
                {
                    // Ordem is copied from the query result, not renumbered here.
                    var itemInserir = new DashBoardLiquidezFuturo()
                    {
                        Data = data,
                        IdCarteira = carteira.Id,
                        Descricao = item.Descricao,
                        Percentual = item.Percentual,
                        Valor = item.Valor,
                        Ordem = item.Ordem

                    };
                    // Each insert commits on its own, so an error stops the loop with the earlier
                    // rows already saved.
                    var erro = Criar(itemInserir);
                    if (!string.IsNullOrEmpty(erro))
                        throw new Exception(erro);
                }
            }

            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Assigns a new Guid and commits at once. An empty string means success, and any caught
        /// exception comes back as its message.
        /// </summary>
        public string Criar(DashBoardLiquidezFuturo model)
        {
            try
            {
                model.Guid = Guid.NewGuid();
                _repositorio.Adicionar(model, true);
                _repositorio.Commit();

                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public string Atualizar(DashBoardLiquidezFuturo model)
        {

            try
            {
                _repositorio.Atualizar(model);
                _repositorio.Commit();

                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public void Deletar(int idCarteira, DateTime data)
        {

            using (var sql = new SATDao(this.ConnectionStringSat))
            {
                var queryDeletar = string.Format("delete from DashBoardLiquidezFuturo where IdCarteira = {0} and Data = '{1}'", idCarteira, Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(data));

                sql.Executar(queryDeletar, this.ConnectionStringSat);
            }

        }
    }
}
