/*
 * Manages "demais ativos" records together with their guarantees, guarantors and operations.
 * Positions and operations are read from the PAS database through named queries run by SATDao.
 * Local records are read and inserted through one generic repository per entity, while some
 * deletes and updates run as direct SQL on the Rec database. CriarOperacao ties the two sides
 * together by copying an operation's data from PAS into the local record.
 * ValidarPercentualGarantia and ValidarPercentualGarantidor keep one asset's percentages from
 * summing above 100; the save methods here do not call them, so callers check before saving.
 */
using ALROREN.Model;
using ALROREN.Model.DemaisAtivos;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Atlas.Rec.Utils.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public class DemaisAtivosNegocio : IDisposable
    {

        private readonly Repositorio<DemaisAtivosModel> _repositorio;
        private readonly Repositorio<GarantiasDemaisAtivosModel> _repositorioGarantias;
        private readonly Repositorio<GarantidorDemaisAtivosModel> _repositorioGarantidor;
        private readonly Repositorio<OperacoesDemaisAtivosModel> _repositorioOperacao;
        /// <summary>
        /// Rec connection used for the direct SQL deletes and updates; ConnectionStringPAS below is
        /// used only for the PAS queries.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
        private readonly string ConnectionStringPAS = ConnectionStringHelper.GetAtlasPASConnectionString();

        public DemaisAtivosNegocio()
        {
            _repositorio = new Repositorio<DemaisAtivosModel>();
            _repositorioGarantias = new Repositorio<GarantiasDemaisAtivosModel>();
            _repositorioGarantidor = new Repositorio<GarantidorDemaisAtivosModel>();
            _repositorioOperacao = new Repositorio<OperacoesDemaisAtivosModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
            _repositorioGarantias.Dispose();
            _repositorioGarantidor.Dispose();
        }

        #region PAS

        /// <summary>
        /// The wallet id is translated to its CodigoPas before querying, because the PAS query
        /// takes the PAS code and the date as strings.
        /// </summary>
        public IEnumerable<DemaisAtivosPAS> ConsultaDemaisAtivosPas(int idCarteira, DateTime data)
        {
            var result = new CarteiraNegocio();
            var carteira = result.GetCarteiraById(idCarteira);

            var codigoPas = carteira.CodigoPas;

            using (var dao = new SATDao(ConnectionStringPAS))
                return dao.Consulta<DemaisAtivosPAS>("ConsultaDemaisAtivosPas",
                    codigoPas.ToString(), DateTimeUtils.ConvertDateSQL(data));
        }

        public DemaisAtivosPAS ConsultaDemaisAtivosPasFiltro(int idPapel, int idCarteira, int idTitulo, DateTime data)
        {
            using (var dao = new SATDao(ConnectionStringPAS))
            {
                // Parameters are positional and follow the query's order (wallet, paper, title,
                // date), which differs from this method's own parameter order. FirstOrDefault
                // gives null when PAS has no match.
                return dao.Consulta<DemaisAtivosPAS>("ConsultaDemaisAtivosPasFiltro", idCarteira.ToString(),
                    idPapel.ToString() , idTitulo.ToString(), DateTimeUtils.ConvertDateSQL(data)).FirstOrDefault();
            }
        }

        public IEnumerable<DemaisAtivosOperacoesPAS> ConsultaDemaisAtivosOperacoesPas(int idCarteira, int idTitulo, DateTime data)
        {
            // Here the title id goes before the wallet id, matching the parameter order of
            // ConsultaDemaisAtivosPasOperacoes.
            using (var dao = new SATDao(ConnectionStringPAS))
                return dao.Consulta<DemaisAtivosOperacoesPAS>("ConsultaDemaisAtivosPasOperacoes", idTitulo.ToString(),
                    idCarteira.ToString(), DateTimeUtils.ConvertDateSQL(data));
        }

        public IEnumerable<DemaisAtivosOperacoesPAS> ConsultaDemaisAtivosOperacoesPasCompra(int idCarteira, int idTitulo, DateTime data)
        {
            using (var dao = new SATDao(ConnectionStringPAS))
                return dao.Consulta<DemaisAtivosOperacoesPAS>("ConsultaDemaisAtivosPasOperacoes", idTitulo.ToString(),
                    idCarteira.ToString(), DateTimeUtils.ConvertDateSQL(data));
        }

        public DemaisAtivosOperacoesPAS ConsultaDemaisAtivosOperacoesPasPorId(int idOperacao)
        {
            // Returns null when the operation id is not found, and CriarOperacao relies on that
            // null to refuse the insert.
            using (var dao = new SATDao(ConnectionStringPAS))
                return dao.Consulta<DemaisAtivosOperacoesPAS>("ConsultaDemaisAtivosPasOperacoesPorId", idOperacao.ToString()).FirstOrDefault();
        }

        #endregion 

        #region Consultas

        public DemaisAtivosModel ListarPorDemaisAtivos(int idTitulo, int idPapel, int idCarteira)
        {
            // Title, paper and wallet ids must all match for a record to be returned.
            return _repositorio.First(x => x.IdTitulo == idTitulo && x.IdPapel == idPapel && x.IdCarteira == idCarteira);
        }


        public List<DemaisAtivosModel> ListarPorDemaisAtivosCarteiraData(int idCarteira)
        {
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.GetCarteiraById(idCarteira);

            // The filter compares IdCarteira against CodigoPas rather than against the id passed
            // in, so local records hold the PAS code in that column.
            var idCarteiraPas = carteira.CodigoPas;

            return _repositorio.Get(x => x.IdCarteira == idCarteiraPas).ToList();
        }

        #region Garantias

        public GarantiasDemaisAtivosModel ListarGarantiasPorId(int id)
        {
            return _repositorioGarantias.First(x => x.Id == id);
        }

        public GarantiasDemaisAtivosModel ListarGarantiasPorGuid(string guid)
        {
            // Guid.Parse throws on a null or malformed string before the repository is queried.
            var guidConsultar = Guid.Parse(guid);
            return _repositorioGarantias.First(x => x.Guid == guidConsultar);
        }

        public IEnumerable<GarantiasDemaisAtivosModel> ListarPorGarantias(int idDemaisAtivos)
        {
            return _repositorioGarantias.Get(x => x.DemaisAtivoId == idDemaisAtivos);
        }

        public bool ValidarPercentualGarantia(int idDemaisAtivos, int id, decimal percentual)
        {
            if (percentual > 100)
            {
                return false;
            }

            // The record being edited is left out of the sum so its old percentage is not counted
            // twice. Example: the others total 60 and the edited record asks for 40, giving 100,
            // which passes; asking for 41 gives 101 and fails.
            var totalPercentual = ListarPorGarantias(idDemaisAtivos).Where(x => x.Id != id).Sum(x => x.Percentual);

            // With no other guarantees, any percentage up to 100 is accepted, zero included.
            if (totalPercentual == decimal.Zero)
            {
                return true;
            }

            if (percentual > 100)
            {
                return false;
            }

            return (percentual + totalPercentual) <= 100;
        }


        #endregion

        #region Garantidor

        public GarantidorDemaisAtivosModel ListarGarantidorPorId(int id)
        {
            return _repositorioGarantidor.First(x => x.Id == id);
        }

        public IEnumerable<GarantidorDemaisAtivosModel> ListarPorGarantidor(int idDemaisAtivos)
        {
            return _repositorioGarantidor.Get(x => x.DemaisAtivoId == idDemaisAtivos);
        }

        public bool ValidarPercentualGarantidor(int idDemaisAtivos, int id, decimal percentual)
        {
            if (percentual > 100)
            {
                return false;
            }

            // Same rule as for guarantees: the other guarantors' total plus the new percentage
            // must not exceed 100. For example, 70 + 30 passes and 70 + 31 fails.
            var totalPercentual = ListarPorGarantidor(idDemaisAtivos).Where(x => x.Id != id).Sum(x => x.Percentual);

            if (totalPercentual == decimal.Zero)
            {
                return true;
            }

            if (percentual > 100)
            {
                return false;
            }

            return (percentual + totalPercentual) <= 100;
        }

        #endregion

        #region Operacao

        public OperacoesDemaisAtivosModel ListarOperacaoPorId(string guid)
        {
            var guidFiltrar = Guid.Parse(guid);
            // Operations are looked up by Guid, not by their numeric id.
            return _repositorioOperacao.First(x => x.Guid == guidFiltrar);
        }

        public IEnumerable<OperacoesDemaisAtivosModel> ListarPorOperacao(int idDemaisAtivos)
        {
            return _repositorioOperacao.Get(x => x.DemaisAtivoId == idDemaisAtivos);
        }

        #endregion

        #endregion 

        #region Métodos de salvamento

        #region DemaisAtivos

        public bool CriarDemaisAtivo(DemaisAtivosModel model)
        {
            // A new Guid replaces any incoming one. The method returns true whenever the commit
            // does not throw, so failures reach the caller as exceptions.
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);

            _repositorio.Commit();
            return true;
        }

        public void AtualizarDemaisAtivo(DemaisAtivosModel model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        #endregion

        #region Garantias

        public bool CriarGarantias(GarantiasDemaisAtivosModel model)
        {
            // Same pattern as CriarDemaisAtivo: new Guid, insert, commit, and true unless an
            // exception propagates.
            model.Guid = Guid.NewGuid();
            _repositorioGarantias.Adicionar(model, true);

            _repositorioGarantias.Commit();
            return true;
        }

        public void AtualizarGarantias(GarantiasDemaisAtivosModel model)
        {
            _repositorioGarantias.Atualizar(model);
            _repositorioGarantias.Commit();
        }

        public void DeletarGarantiasPorId(int id)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                // Deletes by numeric Id on the Rec database through SATDao, bypassing the
                // repository.
                var query = $"delete from GarantiasDemaisAtivos where Id = {id}";
                dao.Executar(query, ConnectionStringSat);
            }
        }

        #endregion

        #region Garantidor

        public bool CriarGarantidor(GarantidorDemaisAtivosModel model)
        {
            model.Guid = Guid.NewGuid();
            _repositorioGarantidor.Adicionar(model, true);

            _repositorioGarantidor.Commit();
            return true;
        }

        public void AtualizarGarantidor(GarantidorDemaisAtivosModel model)
        {
            _repositorioGarantidor.Atualizar(model);
            _repositorioGarantidor.Commit();
        }

        public void DeletarGarantidorPorId(int id)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                // Like the guarantee delete, this removes by numeric Id on the Rec database,
                // outside the repository.
                var query = $"delete from GarantidorDemaisAtivos where Id = {id}";
                dao.Executar(query, ConnectionStringSat);
            }
        }

        #endregion

        #region Operacao

        public bool CriarOperacao(OperacoesDemaisAtivosModel model)
        {
            // The Guid is set before the PAS lookup; when the lookup finds nothing, the method
            // returns false and nothing is inserted.
            model.Guid = Guid.NewGuid();

            var operacao = ConsultaDemaisAtivosOperacoesPasPorId(model.IdOperacaoPas);

            if (operacao == null)
            {
                return false;
            }

            // Date, quantity, gross value and operation type always come from PAS and overwrite
            // whatever the caller filled in. The caller supplies IdOperacaoPas and the remaining
            // fields.
            model.DataOperacao = operacao.DataOperacao;
            model.Quantidade = operacao.Quantidade;
            model.ValorBruto = operacao.ValorBruto;
            model.TipoOperacao = operacao.TipoOperacao;
            
            _repositorioOperacao.Adicionar(model, true);

            _repositorioOperacao.Commit();
            return true;
        }

        public void AtualizarOperacao(OperacoesDemaisAtivosModel model)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                // Only Contraparte is written, matched by Guid; changes to any other field of the
                // model are not saved by this method.
                var query = "update OperacoesDemaisAtivos set Contraparte = @Contraparte where Guid = @Guid";
                dao.ExecutarQueryLong(query, new { model.Contraparte, model.Guid });
            }
        }

        public void DeletarOperacaoPorId(string id)
        {
            using (var dao = new SATDao(ConnectionStringSat))
            {
                // The string parameter is matched against the Guid column.
                var query = "delete from OperacoesDemaisAtivos where Guid = @Guid";
                dao.ExecutarQueryLong(query, new { Guid = id });
            }
        }

        #endregion

        #endregion 

    }
}
