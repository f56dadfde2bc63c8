/*
 * Imports legacy portfolio rows for one portfolio and base date from the PAS database into the
 * local repository, and offers simple reads of the stored rows. IntegrarDadosLegado builds a
 * comma-separated list of PAS codes from the main portfolio and its related portfolios. It formats
 * that list into a named query and reads the rows through SATDao. It then replaces the stored data
 * by deleting each distinct key found in the fetched rows and inserting every fetched row. The
 * repository is created in the constructor and released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using EvraTix.Repositorio;
using ALROREN.Model.Dashboards;
using EvraTix.Dados;
using EvraTix.Helpers;
using ALROREN.Model;
using System.Net.Http;

namespace EvraTix
{
    public class DadosCarteiraLegadoNegocio : IDisposable
    {
        private readonly Repositorio<DadosCarteiraLegado> _repositorio;
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
        private readonly string connStrPAS = ConnectionStringHelper.GetAtlasPASConnectionString();

        public DadosCarteiraLegadoNegocio()
        {
            _repositorio = new Repositorio<DadosCarteiraLegado>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<DadosCarteiraLegado> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public DadosCarteiraLegado ListarPorCarteiraData(int idCarteira, DateTime data)
        {
            // Matches on both the portfolio id and the exact DateTime value, so a date carrying a
            // time component will not match a row stored at midnight.
            return _repositorio.First(x => x.IdCarteiraRec == idCarteira && x.DataDados == data);
        }

        public void Criar(DadosCarteiraLegado model)
        {
        }

        public void Atualizar(DadosCarteiraLegado model)
        {
        }

        public void Excluir(DadosCarteiraLegado model)
        {
        }


        public void IntegrarDadosLegado(int idCarteira, DateTime dataBase)
        {
            try
            {
                // The main portfolio's PAS code starts the list; if GetCarteiraById returns null,
                // the dereference throws and the catch below wraps the error.
                var CNPJ = new CarteiraNegocio().GetCarteiraById(idCarteira).CodigoPas.ToString();
                List<DemaisCarteiraModel> cart = new DemaisCarteiraNegocio().ListarCarteirasByIdCarteira(idCarteira);
                var codigosCarteiras = CNPJ;
                // With main code 10 and related codes 20 and 30 the list becomes "10,20,30"; with
                // no related portfolios it holds only the main code.
                foreach (var item in cart)
                {
                    codigosCarteiras += ("," + item.CodigoPas.ToString());
                }

                // Placeholder order is {0} portfolio id, {1} code list and {2} base date as an
                // eight-digit year-month-day string.
                var sql = string.Format(SqlQuery.GetQuery("BuscarDadosCarteiraLegado"), idCarteira, codigosCarteiras,  dataBase.ToString("yyyyMMdd"));

                List<DadosCarteiraLegado> dados = new List<DadosCarteiraLegado>();

                // The query runs against the PAS connection, and the DAO is disposed as soon as
                // the rows are read.
                using (SATDao dao = new SATDao(connStrPAS))
                {
                    dados = dao.ConsultaListaGenerica<DadosCarteiraLegado>(sql);
                }
                
                // Agrupa os dados pela chave primária composta e pega cada par de datas uma unica vez
                var distinctKeys = dados.GroupBy(a => new { a.DataDados, a.IdCarteiraLegado , a.IdCarteiraRec })
                                      .Select(g => new {g.Key.DataDados,g.Key.IdCarteiraRec,g.Key.IdCarteiraLegado  });
                
                // Primeiro deleta os registros antigos de cada combinação única
                foreach (var item in distinctKeys)
                {
                    // Deleting before inserting makes a rerun for the same date replace rows
                    // instead of duplicating them; stored rows whose keys are absent from the
                    // fetched set stay untouched, and an empty result deletes nothing.
                    _repositorio.Deletar(x => x.IdCarteiraLegado == item.IdCarteiraLegado && x.IdCarteiraRec == item.IdCarteiraRec && x.DataDados == item.DataDados);
                }

                // Depois insere os novos registros
                foreach (var item in dados)
                {
                    _repositorio.Adicionar(item);
                }
                
            }
            catch (Exception ex)
            {
                // Any failure becomes a plain Exception with this prefix, and only the original
                // message text is carried over.
                throw new Exception("Erro ao processar integração dos dados do legados: " + ex.Message );
            }
        }

    }
}
