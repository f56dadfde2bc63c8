/*
 * Builds and reads six concentration report tables for one portfolio (IdCarteira) at one position
 * date. Each processing path first deletes that table's rows for the portfolio and date with a raw
 * SQL statement. It then runs a named query through SATDao and moves any "Outros" row to the end
 * of the list. Next it maps the DTOs to table entities with AutoMapper, stamps each row with a new
 * Guid, the portfolio id and the date, and saves through a Repositorio followed by Commit.
 * ProcessarTodos does this for all six tables and each ProcessarConcentracao* method does it for
 * one, while the public ConsultaConcentracao* methods read saved rows back by the same portfolio
 * and date through the reverse maps.
 */
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.RelatorioConcentracao.Processamento;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Holds one Repositorio per report table plus the connection string used for the raw deletes
    /// and named queries. Each instance builds its own six repositories in the constructor.
    /// </summary>
    public class RelatorioConcentracaoNegocio
    {
        /// <summary>
        /// Target of the Cedentes step, which ProcessarTodos and ProcessarConcentracaoCedentes fill
        /// from the ConsultaQuadroConcentracaoLiquidezCedente query.
        /// </summary>
        private readonly Repositorio<RelatorioConcentracaoCedentes> _repositorioConcentracaoCedentes;
        /// <summary>
        /// Target of the Sacados step, filled from the ConsultaQuadroConcentracaoLiquidezSacado
        /// query.
        /// </summary>
        private readonly Repositorio<RelatorioConcentracaoSacados> _repositorioConcentracaoSacados;
        /// <summary>
        /// Target of the Liquidez Cedente step, filled from the
        /// ConsultaQuadroConcentracaoInadimplenciaCedente query and QuadroConcentracaoCedentesDTO.
        /// </summary>
        private readonly Repositorio<RelatorioConcentracaoLiquidezCedentes> _repositorioConcentracaoLiquidezCedentes;
        /// <summary>
        /// Target of the Liquidez Sacado step, filled from the
        /// ConsultaQuadroConcentracaoInadimplenciaSacado query and QuadroConcentracaoSacadosDTO.
        /// </summary>
        private readonly Repositorio<RelatorioConcentracaoLiquidezSacados> _repositorioConcentracaoLiquidezSacados;
        /// <summary>
        /// Target of the PDD Cedente step; it shares QuadroConcentracaoPDDDTO with the PDD Sacado
        /// table.
        /// </summary>
        private readonly Repositorio<RelatorioConcentracaoPddCedente> _repositorioConcentracaoPddCedente;
        /// <summary>
        /// Target of the PDD Sacado step, filled from ConsultaQuadroConcentracaoPDDSacado.
        /// </summary>
        private readonly Repositorio<RelatorioConcentracaoPddSacado> _repositorioConcentracaoPddSacado;
        /// <summary>
        /// Read once per instance by the field initializer. Every SATDao in this class is opened
        /// with it, and Executar receives it again as an argument.
        /// </summary>
        private readonly string _connectionStringRec = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// Repositories are created here and kept for the life of the instance, so several
        /// Processar calls on one instance go through the same repository objects.
        /// </summary>
        public RelatorioConcentracaoNegocio()
        {
            _repositorioConcentracaoCedentes = new Repositorio<RelatorioConcentracaoCedentes>();
            _repositorioConcentracaoSacados = new Repositorio<RelatorioConcentracaoSacados>();
            _repositorioConcentracaoLiquidezCedentes = new Repositorio<RelatorioConcentracaoLiquidezCedentes>();
            _repositorioConcentracaoLiquidezSacados = new Repositorio<RelatorioConcentracaoLiquidezSacados>();
            _repositorioConcentracaoPddCedente = new Repositorio<RelatorioConcentracaoPddCedente>();
            _repositorioConcentracaoPddSacado = new Repositorio<RelatorioConcentracaoPddSacado>();
        }

        /// <summary>
        /// Rebuilds all six tables for one portfolio and date. All six deletes run before any query
        /// or insert, then each table is queried, mapped, stamped, added and committed in turn. A
        /// portfolio id of 0 is passed on to the queries, which then take their single-query branch
        /// with "0" as the portfolio argument.
        /// </summary>
        public void ProcessarTodos(int idCarteira, DateTime dataBase)
        {
            // Clearing first means a rerun for the same portfolio and date replaces the earlier
            // rows instead of adding a second copy next to them.
            DeletarTodos(idCarteira, dataBase);

            // MapperConfig builds a new configuration on each access, so the mapper is created
            // once here and reused for all six maps below.
            var mapper = MapperConfig.CreateMapper();

            #region Cedentes

            var handlerCedentes = ConsultaQuadroConcentracaoLiquidezCedente(dataBase, idCarteira);
            // AutoMapper turns the DTO sequence into a new entity list matched by property name;
            // an empty query result gives an empty list.
            var resultCedentes = mapper.Map<List<RelatorioConcentracaoCedentes>>(handlerCedentes);

            // atribui IdCarteira e DataPosicao
            resultCedentes.ForEach(x =>
            {
                // Every row gets its own new Guid here after mapping. IdCarteira and DataPosicao
                // come from the arguments, not from the query rows, so the delete filter and the
                // Consulta readers match exactly these rows on the next run.
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            // Each table is added and committed before the next table's query starts, so the six
            // tables are saved one after another, not as a single unit.
            _repositorioConcentracaoCedentes.AdicionarLista(resultCedentes, true);
            _repositorioConcentracaoCedentes.Commit();

            #endregion Cedentes

            #region Sacados

            // The Sacados table takes its rows from the Liquidez Sacado query, which passes the
            // quantity to the list query too.
            var handlerSacados = ConsultaQuadroConcentracaoLiquidezSacado(dataBase, idCarteira);
            var resultSacados = mapper.Map<List<RelatorioConcentracaoSacados>>(handlerSacados);

            // atribui IdCarteira e DataPosicao
            resultSacados.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoSacados.AdicionarLista(resultSacados, true);
            _repositorioConcentracaoSacados.Commit();

            #endregion Sacados

            #region Liquidez Cedente

            // The Liquidez Cedente table takes its rows from the Inadimplencia Cedente query
            // through the QuadroConcentracaoCedentesDTO map.
            var handlerLiquidezCedente = ConsultaQuadroConcentracaoInadimplenciaCedente(dataBase, idCarteira);
            var resultLiquidezCedente = mapper.Map<List<RelatorioConcentracaoLiquidezCedentes>>(handlerLiquidezCedente);

            // atribui IdCarteira e DataPosicao
            resultLiquidezCedente.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoLiquidezCedentes.AdicionarLista(resultLiquidezCedente, true);
            _repositorioConcentracaoLiquidezCedentes.Commit();

            #endregion Liquidez Cedente

            #region Liquidez Sacado

            // The Liquidez Sacado table takes its rows from the Inadimplencia Sacado query through
            // the QuadroConcentracaoSacadosDTO map.
            var handlerLiquidezSacado = ConsultaQuadroConcentracaoInadimplenciaSacado(dataBase, idCarteira);
            var resultLiquidezSacado = mapper.Map<List<RelatorioConcentracaoLiquidezSacados>>(handlerLiquidezSacado);

            // atribui IdCarteira e DataPosicao
            resultLiquidezSacado.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoLiquidezSacados.AdicionarLista(resultLiquidezSacado, true);
            _repositorioConcentracaoLiquidezSacados.Commit();

            #endregion Liquidez Sacado

            #region PDD Cedente

            // Both PDD tables use QuadroConcentracaoPDDDTO; only the query name and the target
            // entity differ between this step and the next.
            var handlerPDDCedente = ConsultaQuadroConcentracaoPDDCedente(dataBase, idCarteira);
            var resultPDDCedente = mapper.Map<List<RelatorioConcentracaoPddCedente>>(handlerPDDCedente);

            // atribui IdCarteira e DataPosicao
            resultPDDCedente.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoPddCedente.AdicionarLista(resultPDDCedente, true);
            _repositorioConcentracaoPddCedente.Commit();

            #endregion PDD Cedente

            #region PDD Sacado

            // Last step, so the PDD Sacado table is queried only after the other five tables have
            // been committed.
            var handlerPDDSacado = ConsultaQuadroConcentracaoPDDSacado(dataBase, idCarteira);
            var resultPDDSacado = mapper.Map<List<RelatorioConcentracaoPddSacado>>(handlerPDDSacado);

            // atribui IdCarteira e DataPosicao
            resultPDDSacado.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoPddSacado.AdicionarLista(resultPDDSacado, true);
            _repositorioConcentracaoPddSacado.Commit();

            #endregion PDD Sacado
        }

        /// <summary>
        /// Runs six separate DELETE statements, each through its own SATDao disposed at the end of
        /// its using block. The table names written here must stay in step with the entity types
        /// that ProcessarTodos saves afterwards, or stale rows would survive a rerun.
        /// </summary>
        private void DeletarTodos(int idCarteira, DateTime dataBase)
        {
            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                // idCarteira goes into the statement as its integer digits, and the date goes in
                // as the text ConvertDateSQL returns, wrapped in single quotes.
                string sql = $"delete from RelatorioConcentracaoCedentes where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoSacados where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoLiquidezCedentes where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoLiquidezSacados where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoPddCedente where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoPddSacado where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }
        }

        /// <summary>
        /// Single-table version of the Cedentes step of ProcessarTodos: delete, query, map, stamp,
        /// add and commit for RelatorioConcentracaoCedentes only. The other five tables are left
        /// untouched.
        /// </summary>
        public void ProcessarConcentracaoCedentes(int idCarteira, DateTime dataBase)
        {
            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                // Same statement as the first delete in DeletarTodos, so calling this after
                // ProcessarTodos for the same key still leaves one copy of the rows.
                string sql = $"delete from RelatorioConcentracaoCedentes where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            var handlerCedentes = ConsultaQuadroConcentracaoLiquidezCedente(dataBase, idCarteira);

            // The mapper is built after the query here rather than before, as in ProcessarTodos.
            // The order makes no difference because the query does not use it.
            var mapper = MapperConfig.CreateMapper();
            var resultCedentes = mapper.Map<List<RelatorioConcentracaoCedentes>>(handlerCedentes);

            // atribui IdCarteira e DataPosicao
            resultCedentes.ForEach(x =>
            {
                // A new Guid per row means rows from repeated runs never share an id, even though
                // the other fields repeat.
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoCedentes.AdicionarLista(resultCedentes, true);
            _repositorioConcentracaoCedentes.Commit();
        }

        /// <summary>
        /// Single-table version of the Sacados step: it rebuilds RelatorioConcentracaoSacados from
        /// the Liquidez Sacado query.
        /// </summary>
        public void ProcessarConcentracaoSacados(int idCarteira, DateTime dataBase)
        {
            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                // Clears only RelatorioConcentracaoSacados for this portfolio and date before the
                // insert below.
                string sql = $"delete from RelatorioConcentracaoSacados where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            var handlerSacados = ConsultaQuadroConcentracaoLiquidezSacado(dataBase, idCarteira);

            var mapper = MapperConfig.CreateMapper();
            var resultSacados = mapper.Map<List<RelatorioConcentracaoSacados>>(handlerSacados);

            // atribui IdCarteira e DataPosicao
            resultSacados.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoSacados.AdicionarLista(resultSacados, true);
            _repositorioConcentracaoSacados.Commit();
        }

        /// <summary>
        /// Rebuilds RelatorioConcentracaoLiquidezCedentes from the Inadimplencia Cedente query, the
        /// same pairing as the Liquidez Cedente step in ProcessarTodos.
        /// </summary>
        public void ProcessarConcentracaoInadimplenciaCedentes(int idCarteira, DateTime dataBase)
        {
            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoLiquidezCedentes where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            // With idCarteira 0 this takes the single-query branch and passes "0" as the portfolio
            // parameter.
            var handlerLiquidezCedente = ConsultaQuadroConcentracaoInadimplenciaCedente(dataBase, idCarteira);

            var mapper = MapperConfig.CreateMapper();
            var resultLiquidezCedente = mapper.Map<List<RelatorioConcentracaoLiquidezCedentes>>(handlerLiquidezCedente);

            // atribui IdCarteira e DataPosicao
            resultLiquidezCedente.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoLiquidezCedentes.AdicionarLista(resultLiquidezCedente, true);
            _repositorioConcentracaoLiquidezCedentes.Commit();
        }

        /// <summary>
        /// Rebuilds RelatorioConcentracaoLiquidezSacados from the Inadimplencia Sacado query, the
        /// same pairing as the Liquidez Sacado step in ProcessarTodos.
        /// </summary>
        public void ProcessarConcentracaoInadimplenciaSacados(int idCarteira, DateTime dataBase)
        {
            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoLiquidezSacados where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            var handlerLiquidezSacado = ConsultaQuadroConcentracaoInadimplenciaSacado(dataBase, idCarteira);
            var mapper = MapperConfig.CreateMapper();
            var resultLiquidezSacado = mapper.Map<List<RelatorioConcentracaoLiquidezSacados>>(handlerLiquidezSacado);

            // atribui IdCarteira e DataPosicao
            resultLiquidezSacado.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoLiquidezSacados.AdicionarLista(resultLiquidezSacado, true);
            _repositorioConcentracaoLiquidezSacados.Commit();
        }

        /// <summary>
        /// Rebuilds RelatorioConcentracaoPddCedente from the PDD Cedente query for one portfolio
        /// and date.
        /// </summary>
        public void ProcessarConcentracaoPddCedente(int idCarteira, DateTime dataBase)
        {
            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoPddCedente where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            var handlerPDDCedente = ConsultaQuadroConcentracaoPDDCedente(dataBase, idCarteira);
            var mapper = MapperConfig.CreateMapper();
            var resultPDDCedente = mapper.Map<List<RelatorioConcentracaoPddCedente>>(handlerPDDCedente);

            // atribui IdCarteira e DataPosicao
            resultPDDCedente.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoPddCedente.AdicionarLista(resultPDDCedente, true);
            _repositorioConcentracaoPddCedente.Commit();
        }

        /// <summary>
        /// Rebuilds RelatorioConcentracaoPddSacado from the PDD Sacado query. Its name ends in
        /// Sacados while the table and entity are singular.
        /// </summary>
        public void ProcessarConcentracaoPddSacados(int idCarteira, DateTime dataBase)
        {
            using (SATDao satDao = new SATDao(_connectionStringRec))
            {
                string sql = $"delete from RelatorioConcentracaoPddSacado where IdCarteira = {idCarteira} and DataPosicao = '{Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)}'";

                satDao.Executar(sql, _connectionStringRec);
            }

            var handlerPDDSacado = ConsultaQuadroConcentracaoPDDSacado(dataBase, idCarteira);
            var mapper = MapperConfig.CreateMapper();
            var resultPDDSacado = mapper.Map<List<RelatorioConcentracaoPddSacado>>(handlerPDDSacado);

            // atribui IdCarteira e DataPosicao
            resultPDDSacado.ForEach(x =>
            {
                x.Guid = Guid.NewGuid();
                x.IdCarteira = idCarteira;
                x.DataPosicao = dataBase;
            });

            _repositorioConcentracaoPddSacado.AdicionarLista(resultPDDSacado, true);
            _repositorioConcentracaoPddSacado.Commit();
        }

        #region TopCedentes PDD

        /// <summary>
        /// Returns PDD rows by sacado for one date. A portfolio of 0, or one for which
        /// IsCarteiraFilha returns true, runs ConsultaConcentracaoPDDSacado with that single id.
        /// Any other portfolio runs ConsultaSacadoLista over the ids of its linked portfolios.
        /// Callers in this class always use the default quantidade of 20.
        /// </summary>
        private IEnumerable<QuadroConcentracaoPDDDTO> ConsultaQuadroConcentracaoPDDSacado(DateTime dataConsulta, int portfolio, int quantidade = 20)
        {
            // Stays null when portfolio is 0. The else branch is reached only after a portfolio
            // has been loaded, so it never reads a null carteira.
            CarteiraModel carteira = null;
            var consultaTodasCarteiras = true;
            if (portfolio != 0)
            {
                // Loads the portfolio together with its linked portfolios, which the list branch
                // below needs for the id list.
                carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                consultaTodasCarteiras = carteira.IsCarteiraFilha();
            }

            if (consultaTodasCarteiras)
            {
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Parameters are passed as strings in a fixed order: the date from
                    // ConvertDateSQL, the portfolio id, then the quantity.
                    var resultadoBuscaOrdenado = satDao.Consulta<QuadroConcentracaoPDDDTO>("ConsultaConcentracaoPDDSacado",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), portfolio.ToString(), quantidade.ToString() });

                    // A null result becomes an empty list, so the mapping in the Processar methods
                    // always gets a sequence.
                    if (resultadoBuscaOrdenado == null)
                    {
                        return new List<QuadroConcentracaoPDDDTO>();
                    }

                    // Only the first row named exactly "Outros" is kept. If there are duplicates,
                    // the later ones disappear because the Where below drops every row with that
                    // name.
                    var outros = resultadoBuscaOrdenado.FirstOrDefault(x => x.Nome == "Outros");

                    if (outros == null)
                    {
                        // Without an "Outros" row the query's own order is returned unchanged,
                        // with no re-sorting.
                        return resultadoBuscaOrdenado;
                    }

                    // Named rows are sorted by Valor, largest first, and rows with equal Valor by
                    // Nome. For example A 50, Outros 30, B 80 becomes B 80, A 50, followed by
                    // Outros 30.
                    var resultadoApenasPrincipais = resultadoBuscaOrdenado.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                    var resultados = new List<QuadroConcentracaoPDDDTO>();
                    resultados.AddRange(resultadoApenasPrincipais);

                    // An "Outros" row whose Valor is exactly zero is left out, so the list then
                    // holds only the named rows. Any other value, negative included, is appended
                    // last.
                    if (outros.Valor != decimal.Zero) resultados.Add(outros);

                    return resultados;
                }
            }
            else
            {
                // The linked ids are joined with commas. Ids 3, 7 and 12 become "3,7,12".
                // With no linked portfolios the result is empty.
                IEnumerable<string> idsCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
                // Aggregate without a seed throws on an empty sequence, so this guard must stay
                // ahead of it.
                if (!idsCarteiras.Any()) return new List<QuadroConcentracaoPDDDTO>();
                var join = idsCarteiras.Aggregate((i, j) => i + "," + j);

                var resultados = new List<QuadroConcentracaoPDDDTO>();
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // The list query receives the date, the comma-joined ids and the quantity, in
                    // that order.
                    resultados.AddRange(satDao.Consulta<QuadroConcentracaoPDDDTO>("ConsultaSacadoLista",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), join, quantidade.ToString() }));
                }

                // From here the same handling as in the single-portfolio branch applies: named
                // rows sorted by Valor descending then Nome, and Outros last unless its Valor is
                // zero.
                var outros = resultados.FirstOrDefault(x => x.Nome == "Outros");
                if (outros == null)
                {
                    return resultados;
                }

                var resultadoApenasPrincipais = resultados.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                var listaOrdenada = new List<QuadroConcentracaoPDDDTO>();
                listaOrdenada.AddRange(resultadoApenasPrincipais);

                if (outros.Valor != decimal.Zero) listaOrdenada.Add(outros);

                return listaOrdenada;
            }
        }

        /// <summary>
        /// Same flow as the sacado PDD method, but it uses ConsultaConcentracaoPDDCedente for a
        /// single portfolio and ConsultaCedenteLista for linked portfolios.
        /// </summary>
        private IEnumerable<QuadroConcentracaoPDDDTO> ConsultaQuadroConcentracaoPDDCedente(DateTime dataConsulta, int portfolio, int quantidade = 20)
        {
            CarteiraModel carteira = null;
            var consultaTodasCarteiras = true;
            if (portfolio != 0)
            {
                carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                consultaTodasCarteiras = carteira.IsCarteiraFilha();
            }

            if (consultaTodasCarteiras)
            {
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Date, portfolio id and quantity are passed as strings in that order, as in
                    // the other single-portfolio queries.
                    var resultadoBuscaOrdenado = satDao.Consulta<QuadroConcentracaoPDDDTO>("ConsultaConcentracaoPDDCedente",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), portfolio.ToString(), quantidade.ToString() });

                    if (resultadoBuscaOrdenado == null)
                    {
                        return new List<QuadroConcentracaoPDDDTO>();
                    }

                    var outros = resultadoBuscaOrdenado.FirstOrDefault(x => x.Nome == "Outros");

                    if (outros == null)
                    {
                        return resultadoBuscaOrdenado;
                    }

                    var resultadoApenasPrincipais = resultadoBuscaOrdenado.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                    var resultados = new List<QuadroConcentracaoPDDDTO>();
                    resultados.AddRange(resultadoApenasPrincipais);

                    if (outros.Valor != decimal.Zero) resultados.Add(outros);

                    return resultados;
                }
            }
            else
            {
                // Ids of the linked portfolios as strings. The Any check keeps Aggregate from
                // running on an empty sequence, which would throw.
                IEnumerable<string> idsCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
                if (!idsCarteiras.Any()) return new List<QuadroConcentracaoPDDDTO>();
                var join = idsCarteiras.Aggregate((i, j) => i + "," + j);

                var resultados = new List<QuadroConcentracaoPDDDTO>();
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // ConsultaCedenteLista is given only two parameters, the date and the id list,
                    // while the single-portfolio call above also passes quantidade.
                    resultados.AddRange(satDao.Consulta<QuadroConcentracaoPDDDTO>("ConsultaCedenteLista",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), join }));
                }

                // If the list query returns no row named "Outros", its order is kept as it is.
                var outros = resultados.FirstOrDefault(x => x.Nome == "Outros");
                if (outros == null)
                {
                    return resultados;
                }

                var resultadoApenasPrincipais = resultados.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                var listaOrdenada = new List<QuadroConcentracaoPDDDTO>();
                listaOrdenada.AddRange(resultadoApenasPrincipais);

                // A zero-valued Outros is dropped here as well; a non-zero one always ends up as
                // the final element.
                if (outros.Valor != decimal.Zero) listaOrdenada.Add(outros);

                return listaOrdenada;
            }
        }

        #endregion TopCedentes PDD

        #region TopCedentes Liquidez

        /// <summary>
        /// Returns liquidity rows by cedente for one date, choosing between
        /// ConsultaConcentracaoLiquidezCedente for a single portfolio and ConsultaCedenteLista for
        /// linked portfolios, with the same rules as the PDD methods.
        /// </summary>
        private IEnumerable<QuadroConcentracaoLiquidezCedentesDTO> ConsultaQuadroConcentracaoLiquidezCedente(DateTime dataConsulta, int portfolio, int quantidade = 20)
        {
            CarteiraModel carteira = null;
            var consultaTodasCarteiras = true;
            if (portfolio != 0)
            {
                // Only a portfolio for which IsCarteiraFilha returns false switches to the list
                // branch below.
                carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                consultaTodasCarteiras = carteira.IsCarteiraFilha();
            }

            if (consultaTodasCarteiras)
            {
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // The first DTO type read from the named query; it is later mapped into
                    // RelatorioConcentracaoCedentes.
                    var resultadoBuscaOrdenado = satDao.Consulta<QuadroConcentracaoLiquidezCedentesDTO>("ConsultaConcentracaoLiquidezCedente",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), portfolio.ToString(), quantidade.ToString() });

                    if (resultadoBuscaOrdenado == null)
                    {
                        return new List<QuadroConcentracaoLiquidezCedentesDTO>();
                    }

                    var outros = resultadoBuscaOrdenado.FirstOrDefault(x => x.Nome == "Outros");

                    if (outros == null)
                    {
                        return resultadoBuscaOrdenado;
                    }

                    // ThenBy on Nome uses the default string comparer, so names with equal Valor
                    // come out in alphabetical order.
                    var resultadoApenasPrincipais = resultadoBuscaOrdenado.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                    var resultados = new List<QuadroConcentracaoLiquidezCedentesDTO>();
                    resultados.AddRange(resultadoApenasPrincipais);

                    if (outros.Valor != decimal.Zero) resultados.Add(outros);

                    return resultados;
                }
            }
            else
            {
                IEnumerable<string> idsCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
                // No linked portfolios gives an empty list, and no query is run.
                if (!idsCarteiras.Any()) return new List<QuadroConcentracaoLiquidezCedentesDTO>();
                var join = idsCarteiras.Aggregate((i, j) => i + "," + j);

                var resultados = new List<QuadroConcentracaoLiquidezCedentesDTO>();
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Same two-parameter list query as the PDD cedente method, read here into
                    // QuadroConcentracaoLiquidezCedentesDTO.
                    resultados.AddRange(satDao.Consulta<QuadroConcentracaoLiquidezCedentesDTO>("ConsultaCedenteLista",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), join }));
                }

                var outros = resultados.FirstOrDefault(x => x.Nome == "Outros");
                if (outros == null)
                {
                    return resultados;
                }

                // Every row named "Outros" is excluded before sorting, so at most one of them
                // comes back.
                var resultadoApenasPrincipais = resultados.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                var listaOrdenada = new List<QuadroConcentracaoLiquidezCedentesDTO>();
                listaOrdenada.AddRange(resultadoApenasPrincipais);

                if (outros.Valor != decimal.Zero) listaOrdenada.Add(outros);

                return listaOrdenada;
            }
        }

        /// <summary>
        /// Returns liquidity rows by sacado, using ConsultaConcentracaoLiquidezSacado for a single
        /// portfolio and ConsultaSacadoLista for linked portfolios.
        /// </summary>
        private IEnumerable<QuadroConcentracaoLiquidezSacadosDTO> ConsultaQuadroConcentracaoLiquidezSacado(DateTime dataConsulta, int portfolio, int quantidade = 20)
        {
            CarteiraModel carteira = null;
            var consultaTodasCarteiras = true;
            if (portfolio != 0)
            {
                carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                consultaTodasCarteiras = carteira.IsCarteiraFilha();
            }

            if (consultaTodasCarteiras)
            {
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Date, portfolio id and quantity are passed in that order; the quantity is 20
                    // for every call in this class.
                    var resultadoBuscaOrdenado = satDao.Consulta<QuadroConcentracaoLiquidezSacadosDTO>("ConsultaConcentracaoLiquidezSacado",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), portfolio.ToString(), quantidade.ToString() });

                    if (resultadoBuscaOrdenado == null)
                    {
                        return new List<QuadroConcentracaoLiquidezSacadosDTO>();
                    }

                    var outros = resultadoBuscaOrdenado.FirstOrDefault(x => x.Nome == "Outros");

                    if (outros == null)
                    {
                        return resultadoBuscaOrdenado;
                    }

                    var resultadoApenasPrincipais = resultadoBuscaOrdenado.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                    var resultados = new List<QuadroConcentracaoLiquidezSacadosDTO>();
                    resultados.AddRange(resultadoApenasPrincipais);

                    if (outros.Valor != decimal.Zero) resultados.Add(outros);

                    return resultados;
                }
            }
            else
            {
                IEnumerable<string> idsCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
                if (!idsCarteiras.Any()) return new List<QuadroConcentracaoLiquidezSacadosDTO>();
                var join = idsCarteiras.Aggregate((i, j) => i + "," + j);

                var resultados = new List<QuadroConcentracaoLiquidezSacadosDTO>();
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // The sacado list query takes the quantity as a third parameter, unlike
                    // ConsultaCedenteLista.
                    resultados.AddRange(satDao.Consulta<QuadroConcentracaoLiquidezSacadosDTO>("ConsultaSacadoLista",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), join, quantidade.ToString() }));
                }

                var outros = resultados.FirstOrDefault(x => x.Nome == "Outros");
                if (outros == null)
                {
                    return resultados;
                }

                var resultadoApenasPrincipais = resultados.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                var listaOrdenada = new List<QuadroConcentracaoLiquidezSacadosDTO>();
                listaOrdenada.AddRange(resultadoApenasPrincipais);

                // Outros is added after the sorted rows, so it stays last whatever its Valor,
                // unless that Valor is zero.
                if (outros.Valor != decimal.Zero) listaOrdenada.Add(outros);

                return listaOrdenada;
            }
        }

        #endregion TopCedentes Liquidez

        #region TopSacados e TopCedentes Inadimplência

        /// <summary>
        /// Returns rows by cedente from ConsultaConcentracaoInadimplenciaCedente as
        /// QuadroConcentracaoCedentesDTO. The Processar methods save these into the Liquidez
        /// Cedentes table.
        /// </summary>
        private IEnumerable<QuadroConcentracaoCedentesDTO> ConsultaQuadroConcentracaoInadimplenciaCedente(DateTime dataConsulta, int portfolio, int quantidade = 20)
        {
            CarteiraModel carteira = null;
            var consultaTodasCarteiras = true;
            if (portfolio != 0)
            {
                carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                consultaTodasCarteiras = carteira.IsCarteiraFilha();
            }

            if (consultaTodasCarteiras)
            {
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Single-portfolio branch; a null result is turned into an empty list just
                    // below.
                    var resultadoBuscaOrdenado = satDao.Consulta<QuadroConcentracaoCedentesDTO>("ConsultaConcentracaoInadimplenciaCedente",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), portfolio.ToString(), quantidade.ToString() });

                    if (resultadoBuscaOrdenado == null)
                    {
                        return new List<QuadroConcentracaoCedentesDTO>();
                    }

                    var outros = resultadoBuscaOrdenado.FirstOrDefault(x => x.Nome == "Outros");

                    if (outros == null)
                    {
                        return resultadoBuscaOrdenado;
                    }

                    var resultadoApenasPrincipais = resultadoBuscaOrdenado.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                    var resultados = new List<QuadroConcentracaoCedentesDTO>();
                    resultados.AddRange(resultadoApenasPrincipais);

                    if (outros.Valor != decimal.Zero) resultados.Add(outros);

                    return resultados;
                }
            }
            else
            {
                IEnumerable<string> idsCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
                if (!idsCarteiras.Any()) return new List<QuadroConcentracaoCedentesDTO>();
                var join = idsCarteiras.Aggregate((i, j) => i + "," + j);

                var resultados = new List<QuadroConcentracaoCedentesDTO>();
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Linked portfolios reuse ConsultaCedenteLista, the same query the PDD and
                    // Liquidez cedente methods use, here read into QuadroConcentracaoCedentesDTO.
                    resultados.AddRange(satDao.Consulta<QuadroConcentracaoCedentesDTO>("ConsultaCedenteLista",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), join }));
                }

                var outros = resultados.FirstOrDefault(x => x.Nome == "Outros");
                if (outros == null)
                {
                    return resultados;
                }

                var resultadoApenasPrincipais = resultados.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                var listaOrdenada = new List<QuadroConcentracaoCedentesDTO>();
                listaOrdenada.AddRange(resultadoApenasPrincipais);

                // Dropping a zero Outros means a linked-portfolio result can be shorter than what
                // the query returned.
                if (outros.Valor != decimal.Zero) listaOrdenada.Add(outros);

                return listaOrdenada;
            }
        }

        /// <summary>
        /// Returns rows by sacado from ConsultaConcentracaoInadimplenciaSacado as
        /// QuadroConcentracaoSacadosDTO. The Processar methods save these into the Liquidez Sacados
        /// table.
        /// </summary>
        private IEnumerable<QuadroConcentracaoSacadosDTO> ConsultaQuadroConcentracaoInadimplenciaSacado(DateTime dataConsulta, int portfolio, int quantidade = 20)
        {
            CarteiraModel carteira = null;
            var consultaTodasCarteiras = true;
            if (portfolio != 0)
            {
                carteira = new CarteiraNegocio().ConsultaCarteiraByIdComVinculadas(portfolio);
                consultaTodasCarteiras = carteira.IsCarteiraFilha();
            }

            if (consultaTodasCarteiras)
            {
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Date, portfolio id and quantity are passed in that order to the named query.
                    var resultadoBuscaOrdenado = satDao.Consulta<QuadroConcentracaoSacadosDTO>("ConsultaConcentracaoInadimplenciaSacado",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), portfolio.ToString(), quantidade.ToString() });

                    if (resultadoBuscaOrdenado == null)
                    {
                        return new List<QuadroConcentracaoSacadosDTO>();
                    }

                    var outros = resultadoBuscaOrdenado.FirstOrDefault(x => x.Nome == "Outros");

                    if (outros == null)
                    {
                        return resultadoBuscaOrdenado;
                    }

                    var resultadoApenasPrincipais = resultadoBuscaOrdenado.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                    var resultados = new List<QuadroConcentracaoSacadosDTO>();
                    resultados.AddRange(resultadoApenasPrincipais);

                    if (outros.Valor != decimal.Zero) resultados.Add(outros);

                    return resultados;
                }
            }
            else
            {
                IEnumerable<string> idsCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString());
                if (!idsCarteiras.Any()) return new List<QuadroConcentracaoSacadosDTO>();
                var join = idsCarteiras.Aggregate((i, j) => i + "," + j);

                var resultados = new List<QuadroConcentracaoSacadosDTO>();
                using (SATDao satDao = new SATDao(_connectionStringRec))
                {
                    // Linked portfolios reuse ConsultaSacadoLista with the date, the joined ids
                    // and the quantity.
                    resultados.AddRange(satDao.Consulta<QuadroConcentracaoSacadosDTO>("ConsultaSacadoLista",
                                                                new string[] { Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataConsulta), join, quantidade.ToString() }));
                }

                var outros = resultados.FirstOrDefault(x => x.Nome == "Outros");
                if (outros == null)
                {
                    return resultados;
                }

                var resultadoApenasPrincipais = resultados.Where(x => x.Nome != "Outros").OrderByDescending(x => x.Valor).ThenBy(w => w.Nome);

                var listaOrdenada = new List<QuadroConcentracaoSacadosDTO>();
                listaOrdenada.AddRange(resultadoApenasPrincipais);

                // As in the other methods, Outros ends last unless its Valor is zero.
                if (outros.Valor != decimal.Zero) listaOrdenada.Add(outros);

                return listaOrdenada;
            }
        }

        #endregion TopSacados e TopCedentes Inadimplência

        /// <summary>
        /// Expression-bodied property: every read builds a new MapperConfiguration holding twelve
        /// maps. Six go from the query DTOs to the table entities and six go back for the read
        /// methods. Both PDD entities map to and from the same QuadroConcentracaoPDDDTO.
        /// </summary>
        private MapperConfiguration MapperConfig => new MapperConfiguration(cfg =>
        {
            // Members are matched by name. The Processar methods assign Guid on each row after
            // mapping, and that assignment overrides whatever the map leaves in the field.
            cfg.CreateMap<QuadroConcentracaoLiquidezCedentesDTO, RelatorioConcentracaoCedentes>()
                .ForMember(dest => dest.Guid, opt => Guid.NewGuid());

            cfg.CreateMap<QuadroConcentracaoLiquidezSacadosDTO, RelatorioConcentracaoSacados>()
                .ForMember(dest => dest.Guid, opt => Guid.NewGuid());

            cfg.CreateMap<QuadroConcentracaoCedentesDTO, RelatorioConcentracaoLiquidezCedentes>()
                .ForMember(dest => dest.Guid, opt => Guid.NewGuid());

            cfg.CreateMap<QuadroConcentracaoSacadosDTO, RelatorioConcentracaoLiquidezSacados>()
                .ForMember(dest => dest.Guid, opt => Guid.NewGuid());

            cfg.CreateMap<QuadroConcentracaoPDDDTO, RelatorioConcentracaoPddCedente>()
                .ForMember(dest => dest.Guid, opt => Guid.NewGuid());

            cfg.CreateMap<QuadroConcentracaoPDDDTO, RelatorioConcentracaoPddSacado>()
                .ForMember(dest => dest.Guid, opt => Guid.NewGuid());

            // Reverse maps used only by the ConsultaConcentracao* read methods; they have no
            // member rules.
            cfg.CreateMap<RelatorioConcentracaoCedentes, QuadroConcentracaoLiquidezCedentesDTO>();

            cfg.CreateMap<RelatorioConcentracaoSacados, QuadroConcentracaoLiquidezSacadosDTO>();

            cfg.CreateMap<RelatorioConcentracaoLiquidezCedentes, QuadroConcentracaoCedentesDTO>();

            cfg.CreateMap<RelatorioConcentracaoLiquidezSacados, QuadroConcentracaoSacadosDTO>();

            cfg.CreateMap<RelatorioConcentracaoPddCedente, QuadroConcentracaoPDDDTO>();

            cfg.CreateMap<RelatorioConcentracaoPddSacado, QuadroConcentracaoPDDDTO>();
        });

        /// <summary>
        /// Reads saved Cedentes rows for one portfolio and date and maps them to DTOs. DataPosicao
        /// is compared to the full DateTime, so the caller must pass the same value, time part
        /// included, that the Processar methods stored. No ordering is applied here.
        /// </summary>
        public IEnumerable<QuadroConcentracaoLiquidezCedentesDTO> ConsultaConcentracaoCedentes(int idCarteira, DateTime dataBase)
        {
            // ToList runs the repository query before mapping, so the mapper works on loaded
            // entities.
            var repo = _repositorioConcentracaoCedentes
                .Get(x => x.IdCarteira == idCarteira && x.DataPosicao == dataBase).ToList();

            // A new configuration and mapper are built on every call because MapperConfig is not
            // cached.
            var mapper = MapperConfig.CreateMapper();

            var result = mapper.Map<List<QuadroConcentracaoLiquidezCedentesDTO>>(repo);

            return result;
        }

        /// <summary>
        /// Reads saved Sacados rows by portfolio and exact date and maps them back to
        /// QuadroConcentracaoLiquidezSacadosDTO.
        /// </summary>
        public IEnumerable<QuadroConcentracaoLiquidezSacadosDTO> ConsultaConcentracaoSacados(int idCarteira, DateTime dataBase)
        {
            var repo = _repositorioConcentracaoSacados
                .Get(x => x.IdCarteira == idCarteira && x.DataPosicao == dataBase).ToList();

            var mapper = MapperConfig.CreateMapper();

            var result = mapper.Map<List<QuadroConcentracaoLiquidezSacadosDTO>>(repo);

            return result;
        }

        /// <summary>
        /// Reads the Liquidez Cedentes table, whose rows came from the Inadimplencia Cedente query,
        /// and maps them back to QuadroConcentracaoCedentesDTO.
        /// </summary>
        public IEnumerable<QuadroConcentracaoCedentesDTO> ConsultaConcentracaoLiquidezCedentes(int idCarteira, DateTime dataBase)
        {
            var repo = _repositorioConcentracaoLiquidezCedentes
                .Get(x => x.IdCarteira == idCarteira && x.DataPosicao == dataBase).ToList();

            var mapper = MapperConfig.CreateMapper();

            var result = mapper.Map<List<QuadroConcentracaoCedentesDTO>>(repo);

            return result;
        }

        /// <summary>
        /// Reads the Liquidez Sacados table, whose rows came from the Inadimplencia Sacado query,
        /// and maps them back to QuadroConcentracaoSacadosDTO.
        /// </summary>
        public IEnumerable<QuadroConcentracaoSacadosDTO> ConsultaConcentracaoLiquidezSacados(int idCarteira, DateTime dataBase)
        {
            var repo = _repositorioConcentracaoLiquidezSacados
                .Get(x => x.IdCarteira == idCarteira && x.DataPosicao == dataBase).ToList();

            var mapper = MapperConfig.CreateMapper();

            var result = mapper.Map<List<QuadroConcentracaoSacadosDTO>>(repo);

            return result;
        }

        /// <summary>
        /// Reads saved PDD cedente rows; an empty table for the key gives an empty list.
        /// </summary>
        public IEnumerable<QuadroConcentracaoPDDDTO> ConsultaConcentracaoPddCedentes(int idCarteira, DateTime dataBase)
        {
            var repo = _repositorioConcentracaoPddCedente
                .Get(x => x.IdCarteira == idCarteira && x.DataPosicao == dataBase).ToList();

            var mapper = MapperConfig.CreateMapper();

            var result = mapper.Map<List<QuadroConcentracaoPDDDTO>>(repo);

            return result;
        }

        /// <summary>
        /// Reads saved PDD sacado rows into the same QuadroConcentracaoPDDDTO type the cedente
        /// reader returns.
        /// </summary>
        public IEnumerable<QuadroConcentracaoPDDDTO> ConsultaConcentracaoPddSacados(int idCarteira, DateTime dataBase)
        {
            var repo = _repositorioConcentracaoPddSacado
                .Get(x => x.IdCarteira == idCarteira && x.DataPosicao == dataBase).ToList();

            var mapper = MapperConfig.CreateMapper();

            var result = mapper.Map<List<QuadroConcentracaoPDDDTO>>(repo);

            return result;
        }
    }
}
