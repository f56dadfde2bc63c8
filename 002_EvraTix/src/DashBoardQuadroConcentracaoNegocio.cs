/*
 * Rebuilds and reads the concentration tables for one carteira and date, where Tipo 1 rows hold
 * cedentes and Tipo 2 rows hold sacados. Processar deletes every row for the pair, then writes the
 * cedente set and then the sacado set. Each set gets its own Ordem sequence starting at 1. Every
 * row is committed as it is inserted through the generic repository. Criar and Atualizar return
 * error text instead of throwing, and the processing methods convert that text into exceptions.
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
    public class DashBoardQuadroConcentracaoNegocio: IDisposable
    {
        /// <summary>
        /// Created per instance and released in Dispose, so callers should dispose this class after
        /// use.
        /// </summary>
        private readonly Repositorio<DashBoardQuadroConcentracao> _repositorio;
        /// <summary>
        /// Used only by Deletar for its raw SQL delete on a separate SATDao connection.
        /// </summary>
        private readonly string ConnectionStringSat = Helpers.ConnectionStringHelper.GetAtlasRecConnectionString();

        public DashBoardQuadroConcentracaoNegocio()
        {
            _repositorio = new Repositorio<DashBoardQuadroConcentracao>();
        }
        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public IEnumerable<DashBoardQuadroConcentracao> ListarTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        public IEnumerable<DashBoardQuadroConcentracao> ListarPorData(DateTime data, int tipo)
        {
            return _repositorio.Get(x => x.Data == data && x.Tipo == tipo);
        }

        public IEnumerable<DashBoardQuadroConcentracao> ListarPorIdCarteiraData(int idCarteira, DateTime data, int tipo)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.Data == data && x.Tipo == tipo);
        }

        /// <summary>
        /// Unlike the other overloads, this one does not filter by Tipo, so cedente and sacado rows
        /// come back together. Both date bounds are inclusive.
        /// </summary>
        public IEnumerable<DashBoardQuadroConcentracao> ListarPorIdCarteiraData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.Data >= dataInicio && x.Data <= dataFim).ToList();
        }

        public async Task Processar(int carteira, DateTime data)
        {
            try
            {
                // Deletar has no Tipo condition, so both sets must be rebuilt after it. If either
                // step fails, the delete and any rows already inserted stay committed.
                Deletar(carteira, data);
                ProcessarCedente(carteira, data);
                ProcessarSacado(carteira, data);
            }
            catch (Exception)
            {
                throw;
            }

        }

        public void ProcessarCedente(int carteira, DateTime data)
        {
            var cedentes = new DashBoardNegocio().ConsultaQuadroCedente(data, carteira); ;

            // Ordem follows the order in which the query returns cedentes, so three results get 1,
            // 2 and 3.
            var ordem = 1;
            foreach (var item in cedentes)
            {
                var itemInserir = new DashBoardQuadroConcentracao
                {
                    Data = data,
                    IdCarteira = carteira,
                    Descricao = item.Nome,
                    Percentual = item.Percentual,
                    Valor = item.Valor,
                    Ordem = ordem,
                    Tipo = 1
                };
                ordem++;

                var erro = Criar(itemInserir);
                if (!string.IsNullOrEmpty(erro))
                    throw new Exception(erro);
            }
        }
        public void ProcessarSacado(int carteira, DateTime data)
        {
            // The sacado query takes an extra constant argument that the cedente query does not.
            // Ordem restarts at 1, so Tipo 2 rows are numbered independently of Tipo 1.
            var sacados = new DashBoardNegocio().ConsultaQuadroSacado(data, carteira, 9);
            var ordem = 1;
            foreach (var item in sacados)
            {
                var itemInserir = new DashBoardQuadroConcentracao
                {
                    Data = data,
                    IdCarteira = carteira,
                    Descricao = item.Nome,
                    Percentual = item.Percentual,
                    Valor = item.Valor,
                    Ordem = ordem,
                    Tipo = 2
                };
                ordem++;

                // A returned message ends the loop with an exception, leaving earlier sacado rows
                // and all cedente rows saved.
                var erro = Criar(itemInserir);
                if (!string.IsNullOrEmpty(erro))
                    throw new Exception(erro);
            }
        }

        /// <summary>
        /// Assigns a new Guid and commits immediately. An empty string means success, and any
        /// caught exception comes back as its message.
        /// </summary>
        public string Criar(DashBoardQuadroConcentracao model)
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

        public string Atualizar(DashBoardQuadroConcentracao model)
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
                // Removes rows of both Tipo values for the carteira and date.
                var queryDeletar = string.Format("delete from DashBoardQuadroConcentracao where IdCarteira = {0} and Data = '{1}'", idCarteira, Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(data));

                sql.Executar(queryDeletar, this.ConnectionStringSat);
            }

        }
    }
}
