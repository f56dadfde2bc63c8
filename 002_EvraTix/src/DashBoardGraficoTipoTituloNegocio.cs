/*
 * Rebuilds and reads the dashboard chart rows that hold the present value per title for a wallet
 * on a position date. Processar first deletes the rows for the wallet and date. ProcessarTitulos
 * then asks DashBoardNegocio for the present values and inserts one row per title, committing each
 * row on its own. A wallet id of zero or less means every wallet listed by CarteiraNegocio. The
 * List methods materialise repository queries filtered by wallet and date, comparing DataPosicao
 * either by equality or against an inclusive range.
 */
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Atlas.Rec.Utils.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTix
{
    public class DashBoardGraficoTipoTituloNegocio : IDisposable
    {
        private readonly Repositorio<DashBoardGraficoTipoTitulo> _repositorio;

        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public DashBoardGraficoTipoTituloNegocio()
        {
            _repositorio = new Repositorio<DashBoardGraficoTipoTitulo>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<DashBoardGraficoTipoTitulo> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public IEnumerable<DashBoardGraficoTipoTitulo> ListarPorData(DateTime data)
        {
            return _repositorio.Get(x => x.DataPosicao == data).ToList();
        }

        public IEnumerable<DashBoardGraficoTipoTitulo> ListarPorIdCarteiraData(int idCarteira, DateTime data)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPosicao == data).ToList();
        }

        public IEnumerable<DashBoardGraficoTipoTitulo> ListarPorIdCarteiraData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            // Both bounds are inclusive, so rows dated exactly on dataInicio or dataFim are
            // returned.
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPosicao >= dataInicio && x.DataPosicao <= dataFim).ToList();
        }

        /// <summary>
        /// Order matters: deleting first keeps a rerun for the same wallet and date from adding a
        /// second set of rows. The method has no await, so all of its work runs synchronously
        /// before the returned task completes.
        /// </summary>
        public async Task Processar(int carteira, DateTime data)
        {
            Deletar(carteira, data);
            ProcessarTitulos(carteira, data);
        }

        public void ProcessarTitulos(int carteira, DateTime data)
        {
            // Zero or negative means all wallets: the combo list supplies the ids, and each id
            // goes through the same steps as the single-wallet path below.
            if (carteira <= 0)
            {
                var idsCarteiras = new CarteiraNegocio().ListarCarteirasCombo().Select(x => x.Id);

                foreach (var idCarteira in idsCarteiras)
                {
                    var lstTitulosCarteira = new DashBoardNegocio()
                        .ConsultaValorPresentePorTitulo(idCarteira.ToString(), data);

                    foreach (var titulo in lstTitulosCarteira)
                    {
                        var model = new DashBoardGraficoTipoTitulo
                        {
                            DataPosicao = data,
                            IdCarteira = idCarteira,
                            Valor = titulo.Valor,
                            Titulo = titulo.Titulo
                        };

                        // Criar returns an error message instead of throwing, so a non-empty
                        // message is raised here.
                        var erro = Criar(model);
                        if (!string.IsNullOrEmpty(erro))
                            throw new InvalidOperationException(erro);
                    }
                }

                // Returning here keeps the single-wallet path from also running with the
                // non-positive id.
                return;
            }

            var lstTitulos = new DashBoardNegocio()
                .ConsultaValorPresentePorTitulo(carteira.ToString(), data);

            foreach (var titulo in lstTitulos)
            {
                var model = new DashBoardGraficoTipoTitulo
                {
                    DataPosicao = data,
                    IdCarteira = carteira,
                    Valor = titulo.Valor,
                    Titulo = titulo.Titulo
                };

                // Each Criar commits on its own, so when a later title fails, the rows already
                // inserted stay and the exception stops the loop.
                var erro = Criar(model);
                if (!string.IsNullOrEmpty(erro))
                    throw new InvalidOperationException(erro);
            }

        }

        /// <summary>
        /// Assigns a new Guid and commits immediately. Errors become the returned message, and an
        /// empty string means success.
        /// </summary>
        public string Criar(DashBoardGraficoTipoTitulo model)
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

        /// <summary>
        /// Same contract as Criar (empty string on success, exception message otherwise), but the
        /// model keeps its existing Guid.
        /// </summary>
        public string Atualizar(DashBoardGraficoTipoTitulo model)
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
            // With a non-positive id, every row of that date is removed first; the per-wallet
            // delete below still runs afterwards with the same id.
            if (idCarteira <= 0)
            {
                using (var dao = new SATDao(ConnectionStringSat))
                {
                    var queryTodas = $"delete from DashBoardGraficoTipoTitulo where DataPosicao = '{DateTimeUtils.ConvertDateSQL(data)}'";
                    dao.Executar(queryTodas, ConnectionStringSat);
                }
            }

            // The date goes through ConvertDateSQL and is compared by equality, so it must match
            // the stored DataPosicao for the row to be deleted.
            var query = $"delete from DashBoardGraficoTipoTitulo where IdCarteira = {idCarteira} and DataPosicao = '{DateTimeUtils.ConvertDateSQL(data)}'";

            using (var dao = new SATDao(ConnectionStringSat))
            {
                dao.Executar(query, ConnectionStringSat);
            }
        }
    }
}
