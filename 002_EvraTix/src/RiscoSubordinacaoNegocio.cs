/*
 * Triggers the subordination risk calculation for a portfolio and base date. It formats the named
 * write query with the portfolio id and a yyyyMMdd date, then executes it on the Rec database. It
 * also reads stored results through a repository that is created in the constructor and released
 * by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using EvraTix.Repositorio;
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Helpers;

namespace EvraTix
{
    public class RiscoSubordinacaoNegocio : IDisposable
    {
        private readonly Repositorio<RiscoSubordinacao> _repositorio;
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();

        public RiscoSubordinacaoNegocio()
        {
            _repositorio = new Repositorio<RiscoSubordinacao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<RiscoSubordinacao> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public RiscoSubordinacao ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            // Matches the exact DateTime, including any time component.
            return _repositorio.First(x => x.IdCarteira == idCarteira && x.DataBase == data);
        }

        public void Criar(RiscoSubordinacao model)
        {
            // Only the passed instance receives the new Guid.
            model.Guid = Guid.NewGuid();
        }

        public void Atualizar(RiscoSubordinacao model)
        {
        }

        public void Excluir(RiscoSubordinacao model)
        {
        }

        public void ProcessarSubordinacao(int idCarteira, DateTime dataBase)
        {
            try
            {
                // Monto os parâmetros do SP
                var parametrosGravar = string.Format(SqlQuery.GetQuery("GravarRiscoSubordinacao"),
                    idCarteira, dataBase.ToString("yyyyMMdd")
                );

                using (SATDao dao = new SATDao(ConnectionStringSat))
                {
                    // Executo o SP de gravação do risco
                    dao.Executar(parametrosGravar, ConnectionStringSat);
                }
            }
            catch (Exception ex)
            {
                // The wrapper keeps only the original message text, prefixed with the
                // subordination context.
                throw new Exception("Erro ao processar subordinação: " + ex.Message);
            }
        }
    }
}
