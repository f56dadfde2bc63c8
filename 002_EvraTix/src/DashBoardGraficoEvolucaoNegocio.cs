/*
 * Stores and reads dashboard evolution series (DashBoardGraficoEvolucao), one row per point, with
 * Tipo separating the Inadimplencia series from the PDD series. Processar clears every row for the
 * portfolio and position date, then rebuilds both series from DashBoardNegocio queries. Each point
 * is written through Criar, and an InvalidOperationException is thrown on the first error message
 * it returns.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTix
{
    public class DashBoardGraficoEvolucaoNegocio : IDisposable
    {
        /// <summary>
        /// Used only by Deletar.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
        private readonly Repositorio<DashBoardGraficoEvolucao> _repositorio;

        public DashBoardGraficoEvolucaoNegocio()
        {
            _repositorio = new Repositorio<DashBoardGraficoEvolucao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<DashBoardGraficoEvolucao> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public IEnumerable<DashBoardGraficoEvolucao> ListarPorData(DateTime data, int tipo)
        {
            // Exact equality on DataPosicao, so the date passed must match the stored position
            // date, time part included.
            return _repositorio.Get(x => x.DataPosicao == data && x.Tipo == tipo);
        }

        public IEnumerable<DashBoardGraficoEvolucao> ListarPorIdCarteiraData(int idCarteira, DateTime data, int tipo)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPosicao == data && x.Tipo == tipo);
        }

        public IEnumerable<DashBoardGraficoEvolucao> ListarPorIdCarteiraData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            // Unlike the other overloads, this one ignores Tipo and returns both series in the
            // inclusive date range.
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataPosicao >= dataInicio && x.DataPosicao <= dataFim).ToList();
        }

        public async Task Processar(int carteira, DateTime data)
        {
            try
            {
                // Deletar removes both Tipo values for this date, so it must run before either
                // series is written, or a rerun would duplicate points.
                Deletar(carteira, data);
                ProcessarInadimplencia(carteira, data);
                ProcessarPdd(carteira, data);
            }
            catch (Exception)
            {
                throw;
            }            
        }

        public void ProcessarInadimplencia(int carteira, DateTime data)
        {
            var result = new DashBoardNegocio().ConsultaEvolucaoInadimplencia(carteira.ToString(), data);
            foreach (var item in result)
            {
                // Each point is stored under the position date of the series, with its own date in
                // DataReferencia.
                var DashBoardGraficoEvolucao = new DashBoardGraficoEvolucao
                {
                    DataPosicao = data,
                    DataReferencia = item.DataPosicao,
                    IdCarteira = carteira,
                    Valor = item.Valor,
                    Tipo = (int)TipoGraficoDashBoardEvolucaoEnum.Inadimplencia                    
                };

                // Each point commits on its own, so a failure leaves earlier points stored and
                // stops the rest, including ProcessarPdd when called from Processar.
                var erro = Criar(DashBoardGraficoEvolucao);
                if (!string.IsNullOrEmpty(erro))
                    throw new InvalidOperationException(erro);
            }
        }

        public void ProcessarPdd(int carteira, DateTime data)
        {
            var result = new DashBoardNegocio().ConsultaEvolucaoPDD(carteira.ToString(), data);
            foreach (var item in result)
            {
                var DashBoardGraficoEvolucao = new DashBoardGraficoEvolucao
                {
                    DataPosicao = data,
                    DataReferencia = item.DataPosicao,
                    IdCarteira = carteira,
                    Valor = item.Valor,
                    Tipo = (int)TipoGraficoDashBoardEvolucaoEnum.PDD
                };

                var erro = Criar(DashBoardGraficoEvolucao);
                if (!string.IsNullOrEmpty(erro))
                    throw new InvalidOperationException(erro);
            }
        }

        public string Criar(DashBoardGraficoEvolucao model)
        {
            try
            {
                // Any existing Guid is replaced, and an error comes back as the exception message
                // instead of being thrown.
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

        public string Atualizar(DashBoardGraficoEvolucao model)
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
            using (var dao = new SATDao(ConnectionStringSat))
            {
                // No Tipo filter, so both series for this portfolio and date are removed at once.
                string sql = string.Format(@"delete from DashBoardGraficoEvolucao where IdCarteira = {0} and DataPosicao = '{1}'", idCarteira, data.ConvertDateSQL());
                dao.Executar(sql, ConnectionStringSat);
            }
        }
    }
}
