/*
 * Stores and reads average-term risk figures for a portfolio. ProcessarPrazoMedio writes four
 * decimal inputs into the named write query, using a dot as the decimal separator, and executes it
 * on the Rec database. ObterHistorico reads history rows for one risk record and collapses them
 * into one averaged entry per calendar month, oldest first. Reads go through a repository that is
 * created in the constructor and released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using ALROREN.Model.Dashboards;
using ALROREN.Model;

namespace EvraTix
{
    public class RiscoPrazoMedioNegocio : IDisposable
    {
        private readonly Repositorio<RiscoPrazoMedio> _repositorio;
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public RiscoPrazoMedioNegocio()
        {
            _repositorio = new Repositorio<RiscoPrazoMedio>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoPrazoMedio> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public RiscoPrazoMedio ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            // Exact DateTime equality, so the time part of data must match the stored value.
            return _repositorio.First(x => x.IdCarteira == idCarteira && x.DataBase == data);
        }

        /// <summary>
        /// Builds a month-by-month history of the risk record guidRisco ending at dataBase; returns
        /// an empty list on any error instead of throwing.
        /// </summary>
        public IEnumerable<RiscoPrazoMedioHistorico> ObterHistorico(Guid guidRisco, DateTime dataBase)
        {
            try
            {
                var repositorioHistorico = new Repositorio<RiscoPrazoMedioHistorico>();
                // AddMonths keeps the day and clamps it to the target month's length; the window
                // is inclusive at both ends.
                DateTime dataInicio = dataBase.AddMonths(-12);
                
                var historico = repositorioHistorico.GetTodos()
                    .Where(h => h.IdRiscoPrazoMedio == guidRisco &&
                               h.DataReferencia >= dataInicio && 
                               h.DataReferencia <= dataBase)
                    .ToList();
                
                // If the twelve-month window is empty, every row up to dataBase is taken, so the
                // result can include months older than a year.
                if (!historico.Any())
                {
                    // Tenta buscar sem filtro de data inicial
                    historico = repositorioHistorico.GetTodos()
                        .Where(h => h.IdRiscoPrazoMedio == guidRisco && h.DataReferencia <= dataBase)
                        .ToList();
                }

                if (!historico.Any())
                {
                    return new List<RiscoPrazoMedioHistorico>();
                }

                // Agrupa por mês e aplica valores mensais
                var resultado = historico
                    .GroupBy(h => new { h.DataReferencia.Year, h.DataReferencia.Month })
                    .Select(g => new RiscoPrazoMedioHistorico
                    {
                        IdRiscoPrazoMedio = g.First().IdRiscoPrazoMedio,
                        DataReferencia = new DateTime(g.Key.Year, g.Key.Month, 1),
                        Periodo = g.First().Periodo,
                        PrazoMedio = g.Average(h => h.PrazoMedio),
                        Duration = g.Average(h => h.Duration),
                        DataCriacao = g.Max(h => h.DataCriacao)
                    })
                    .OrderBy(h => h.DataReferencia)
                    .ToList();

                // Each calendar month yields one entry dated the first of that month, with
                // PrazoMedio and Duration as plain unweighted averages, Periodo taken from the
                // group's first row and the latest DataCriacao; for example, two rows with
                // PrazoMedio 30 and 50 give 40.
                return resultado;
            }
            catch (Exception ex)
            {
                return new List<RiscoPrazoMedioHistorico>();
            }
        }

        public void Criar(RiscoPrazoMedio model)
        {
            // The new identifier is assigned on the caller's own instance.
            model.Guid = Guid.NewGuid();
        }

        public void Atualizar(RiscoPrazoMedio model)
        {
        }

        public void Excluir(RiscoPrazoMedio model)
        {
        }

        public void ProcessarPrazoMedio(int idCarteira, DateTime dataBase, decimal VN, decimal VP, decimal PM, decimal DU)
        {
            try
            {
                // decimal.ToString uses the current culture, so under a comma-decimal culture
                // 1234,56 becomes 1234.56; placeholders are {0} id, {1} date as yyyyMMdd, then VN,
                // VP, PM and DU.
                var parametrosGravar = string.Format(SqlQuery.GetQuery("GravarRiscoPrazoMedio"),
                    idCarteira, dataBase.ToString("yyyyMMdd"), 
                    VN.ToString().Replace(',', '.'), 
                    VP.ToString().Replace(',', '.'), 
                    PM.ToString().Replace(',', '.'),
                    DU.ToString().Replace(',', '.')
                );

                // The Rec connection string is used both to build the DAO and again in the
                // Executar call.
                using (SATDao dao = new SATDao(ConnectionStringSat))
                {
                    dao.Executar(parametrosGravar, ConnectionStringSat);
                }
            }
            catch (Exception ex)
            {
                // Only the original message text is kept in the rethrown exception.
                throw new Exception("Erro ao processar prazo médio: " + ex.Message);
            }
        }

        private void CalcularPrazoMedio(RiscoPrazoMedio prazoMedio, int idCarteira, DateTime dataBase)
        {
        }
    }
}
