/*
 * Persists the stock import control records. Criar inserts through the generic repository and
 * commits. Atualizar and Excluir run SQL directly through SATDao on the Rec connection string.
 * ConsultaTodos reads every record, newest first. Failures in Criar, Atualizar and Excluir are
 * rethrown as a plain Exception that carries only the original message text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALROREN.Model;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Atlas.Rec.Utils.Utils;

namespace EvraTix
{
    public class ControleImportacaoEstoqueNegocio : IDisposable
    {
        private readonly Repositorio<ControleImportacaoEstoque> _repositorio;

        /// <summary>
        /// Read once per instance and used only by the SATDao calls; the repository is constructed
        /// without any connection string passed in.
        /// </summary>
        private readonly string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        public ControleImportacaoEstoqueNegocio()
        {
            _repositorio = new Repositorio<ControleImportacaoEstoque>();

        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public ControleImportacaoEstoque Criar(ControleImportacaoEstoque model)
        {
            try
            {
                // A fresh Guid replaces any Guid on the incoming model before the insert, and
                // Excluir later finds the row by this value.
                model.Guid = Guid.NewGuid();

                _repositorio.Adicionar(model, true);
                _repositorio.Commit();

                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao criar o Controle de Importação Estoque, erro: " + ex.Message);
            }
        }

        public ControleImportacaoEstoque Atualizar(ControleImportacaoEstoque model)
        {
            try
            {
                using (var dao = new SATDao(connStr))
                {

                    // Only the finalization date, status, observation and file bytes are written,
                    // matched by Id. DataFinalizacao must be set: .Value on a null date throws,
                    // and that surfaces as the wrapped update error below.
                    var query = SqlQuery.GetQuery("AtualizarConsultaControleImportacaoEstoque");

                    dao.ExecutarQueryLong
                        (query,
                         new
                         {
                             DataFinalizacao = DateTimeUtils.ConvertDateHourSQL(model.DataFinalizacao.Value),
                             model.Status,
                             model.Observacao,
                             model.FileBytes,
                             model.Id
                         });
                }

                return model;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar o Importação Estoque, erro: " + ex.Message);
            }
        }

        public void Excluir(string guid)
        {
            try
            {
                using (var dao = new SATDao(connStr))
                {
                    // Rows are matched by the Guid text, so a guid with no matching row deletes
                    // nothing and raises no error.
                    var query = "delete from ControleImportacaoEstoque where Guid = @Guid";
                    dao.ExecutarQueryLong(query, new { Guid = guid });
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao excluir o Importação Estoque, erro: " + ex.Message);
            }
        }

        public IEnumerable<ControleImportacaoEstoque> ConsultaTodos()
        {
            // Sorting by DataIniciado descending is deferred until the caller enumerates the
            // result.
            var events = _repositorio.GetTodos()
            .OrderByDescending(x => x.DataIniciado);

            return events;
        }
    }
}
