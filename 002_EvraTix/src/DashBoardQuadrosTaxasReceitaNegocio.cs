/*
 * Computes, stores and reads one row of default, return and financial-revenue figures per carteira
 * and position date. Processar deletes the existing row, gathers each figure through separate
 * queries and inserts a single new row. It also uses the DireitosCreditorios value from the
 * quadros iniciais row for the same carteira and date. ListarPorData folds the rows of all
 * carteiras for a date into one combined result.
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
    public class DashBoardQuadrosTaxasReceitaNegocio: IDisposable
    {
        /// <summary>
        /// Created per instance and released in Dispose, so callers should dispose this class after
        /// use.
        /// </summary>
        private readonly Repositorio<DashBoardQuadrosTaxasReceita> _repositorio;
        /// <summary>
        /// Used only by Deletar for its raw SQL delete on a separate SATDao connection.
        /// </summary>
        private readonly string ConnectionStringSat = Helpers.ConnectionStringHelper.GetAtlasRecConnectionString();

        public DashBoardQuadrosTaxasReceitaNegocio()
        {
            _repositorio = new Repositorio<DashBoardQuadrosTaxasReceita>();
        }
        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<DashBoardQuadrosTaxasReceita> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        /// <summary>
        /// Returns one combined row with IdCarteira 0 rather than a list. Rate fields are averaged
        /// and money fields are summed, so two rows with TaxaInadimplencia 2 and 4 and
        /// ReceitaFinanceiraMes 100 and 50 give 3 and 150.
        /// </summary>
        public DashBoardQuadrosTaxasReceita ListarPorData(DateTime data)
        {
            var retorno = _repositorio
                .Get(x => x.DataPosicao == data)
                .ToList();

            // With no rows, a default instance is returned. The check also keeps the divisions by
            // Count below from dividing by zero.
            if (!retorno.Any())
                return new DashBoardQuadrosTaxasReceita();

            // PrevisaoInadimplencia12Meses is summed like the receita fields rather than averaged,
            // because it is an amount per carteira.
            var dash = new DashBoardQuadrosTaxasReceita()
            {
                DataPosicao = data,
                IdCarteira = 0,
                TaxaInadimplencia = retorno.Sum(x => x.TaxaInadimplencia) / retorno.Count(),
                TaxaMediaDevedoresDuvidosos = retorno.Sum(x => x.TaxaMediaDevedoresDuvidosos) / retorno.Count(),
                PrevisaoInadimplencia12Meses = retorno.Sum(x => x.PrevisaoInadimplencia12Meses),
                TaxaRetorno12Meses = retorno.Sum(x => x.TaxaRetorno12Meses) / retorno.Count(),
                TaxaRetornoDesdeInicio = retorno.Sum(x => x.TaxaRetornoDesdeInicio) / retorno.Count(),
                ReceitaFinanceiraMes = retorno.Sum(x=>x.ReceitaFinanceiraMes),
                ReceitaFinanceiraAno = retorno.Sum(x => x.ReceitaFinanceiraAno),
                ReceitaFinanceira12Meses = retorno.Sum(x => x.ReceitaFinanceira12Meses)
            };

            return dash;
        }

        public DashBoardQuadrosTaxasReceita ListarPorIdCarteiraData(int idCarteira, DateTime data)
        {
            // Uses the repository's First to pick a single row for the exact carteira and position
            // date.
            return _repositorio.First(x => x.IdCarteira == idCarteira && x.DataPosicao == data);
        }

        public List<DashBoardQuadrosTaxasReceita> ListarPorIdCarteiraData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            return _repositorio
                .Get(x => x.IdCarteira == idCarteira && x.DataPosicao >= dataInicio && x.DataPosicao <= dataFim)
                .ToList();
        }

        /// <summary>
        /// There is no try block here, so if any query fails after the delete, the date is left
        /// without a row.
        /// </summary>
        public async Task Processar(int idCarteira, DateTime data)
        {
            Deletar(idCarteira, data);

            var negocio = new DashBoardNegocio();
            var taxaInadimplencia = negocio.ConsultaTaxaInadimplencia(idCarteira.ToString(), data);
            var taxaMediaDevedoresDuvidosos = negocio.ConsultaTaxaMediaDevedoresDuvidosos(idCarteira.ToString(), data);
            // Reads the quadros iniciais row for the same carteira and date, so that dashboard
            // must already be processed. Its DireitosCreditorios feeds the default forecast below.
            var direitosCreditorios = new DashBoardQuadrosIniciasNegocio().ListarPorIdCarteiraData(idCarteira, data);
            // Both return queries get the position date and an earlier date: 12 months back for
            // the 12-month rate and 12 years back for the since-inception rate.
            var taxaMediaRetorno12Meses = negocio.ConsultaRetornoMedio(idCarteira.ToString(), data, data.AddMonths(-12));
            var taxaMediaRetornoDesdeInicio = negocio.ConsultaRetornoMedio(idCarteira.ToString(), data, data.AddYears(-12));
            // All three revenue windows end on data. For a position on day 20 of month 5, they
            // start on day 1 of month 5, on January 1 of that year, and on day 20 of month 5 one
            // year earlier.
            var receitaMes = negocio.ConsultaReceitaFinanceiraAcumulada(new DateTime(data.Year, data.Month, 1), data, idCarteira.ToString());
            var receitaAno = negocio.ConsultaReceitaFinanceiraAcumulada(new DateTime(data.Year, 1, 1), data, idCarteira.ToString());
            var receita12Meses = negocio.ConsultaReceitaFinanceiraAcumulada(data.AddYears(-1), data, idCarteira.ToString());


            // The forecast treats the default rate as a percentage of direitos creditórios. For
            // example, a rate of 2.5 on 1,000,000 gives 2.5 * 1,000,000 / 100 = 25,000.
            var itemCriar = new DashBoardQuadrosTaxasReceita
            {
                TaxaInadimplencia = taxaInadimplencia.Valor,
                TaxaMediaDevedoresDuvidosos = taxaMediaDevedoresDuvidosos.Valor,
                PrevisaoInadimplencia12Meses = taxaInadimplencia.Valor * direitosCreditorios.DireitosCreditorios / 100,
                TaxaRetorno12Meses = taxaMediaRetorno12Meses.TxMedia,
                TaxaRetornoDesdeInicio = taxaMediaRetornoDesdeInicio.TxMedia,
                ReceitaFinanceiraMes = receitaMes,
                ReceitaFinanceiraAno = receitaAno,
                ReceitaFinanceira12Meses = receita12Meses,
                DataPosicao = data,
                IdCarteira = idCarteira

            };

            // Criar reports failure as text, which is raised here as InvalidOperationException.
            var erro = Criar(itemCriar);
            if (!string.IsNullOrEmpty(erro))
                throw new InvalidOperationException(erro);
        }
        /// <summary>
        /// Assigns a new Guid and commits immediately. An empty string means success, and any
        /// caught exception comes back as its message.
        /// </summary>
        public string Criar(DashBoardQuadrosTaxasReceita model)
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

        public string Atualizar(DashBoardQuadrosTaxasReceita model)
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
                // This table keys its rows by DataPosicao instead of the Data column used by the
                // other dashboard tables.
                var queryDeletar = string.Format("delete from DashBoardQuadrosTaxasReceita where IdCarteira = {0} and DataPosicao = '{1}'", idCarteira, Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(data));

                sql.Executar(queryDeletar, this.ConnectionStringSat);
            }

        }
    }
}
