/*
 * Gives access to main-debtor risk rows of a portfolio through a repository held until Dispose,
 * and triggers their computation by running the GravarRiscoDevedoresPrincipais template over the
 * SAT connection.
 */
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Repositorio;
using EvraTix.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public class RiscoDevedoresPrincipaisNegocio : IDisposable
    {
        private readonly Repositorio<RiscoDevedoresPrincipais> _repositorio;
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public RiscoDevedoresPrincipaisNegocio()
        {
            _repositorio = new Repositorio<RiscoDevedoresPrincipais>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoDevedoresPrincipais> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        /// <summary>
        /// Unlike the single-row lookups of the other risk classes, returns every matching row as a
        /// materialized list, which is empty when none match.
        /// </summary>
        public IEnumerable<RiscoDevedoresPrincipais> ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataBase == data).ToList();
        }

        public void Criar(RiscoDevedoresPrincipais model)
        {
            model.Guid = Guid.NewGuid();
        }

        public void Atualizar(RiscoDevedoresPrincipais model)
        {
        }

        public void Excluir(RiscoDevedoresPrincipais model)
        {
        }
        public void ProcessarDevedoresPrincipais(int idCarteira, DateTime dataBase, int tipoProc, decimal VN)
        {
            try
            {
                // Placeholders receive the portfolio id, the yyyyMMdd date, tipoProc and VN. VN's
                // comma decimal separator is turned into a dot, so the SQL reads, for instance,
                // 5000.75.
                string sqlQuery = string.Format(SqlQuery.GetQuery("GravarRiscoDevedoresPrincipais"), idCarteira, dataBase.ToString("yyyyMMdd"), tipoProc.ToString(), VN.ToString().Replace(',', '.')); 
                using (var satDao = new SATDao(ConnectionStringSat))
                {
                    satDao.Executar(sqlQuery, ConnectionStringSat);
                }
            }
            catch (Exception ex)
            {
                // Failures become a new Exception holding only the original message.
                throw new Exception("Erro ao processar devedores principais: " + ex.Message);
            }
        }
    }
}
