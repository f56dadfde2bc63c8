/*
 * Tracks background position exports. Criar stamps a new Guid and commits, and Atualizar saves
 * status changes. The Guid string is the key for lookup and for deletion, either one at a time or
 * as a comma-separated batch. All methods share one repository that commits after each write and
 * is released by Dispose. The listing returns every row newest first as view models, without the
 * generated file.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Controle das exportações de posição geradas em segundo plano (status e arquivo gerado).
    /// </summary>
    public class ControleExportacaoPosicaoNegocio : IDisposable
    {
        private readonly Repositorio<ControleExportacaoPosicao> _repositorio;

        public ControleExportacaoPosicaoNegocio()
        {
            _repositorio = new Repositorio<ControleExportacaoPosicao>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Grava com um Guid novo e retorna a mesma instância, já com o Id.
        /// </summary>
        public ControleExportacaoPosicao Criar(ControleExportacaoPosicao model)
        {
            // Any Guid already on the model is replaced, so the caller must read the key from the
            // returned instance.
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
            return model;
        }

        public ControleExportacaoPosicao Atualizar(ControleExportacaoPosicao model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return model;
        }

        public ControleExportacaoPosicao ConsultaPorGuid(string guid)
        {
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        /// <summary>
        /// Todas as exportações, mais recentes primeiro, sem o arquivo.
        /// </summary>
        public List<ControleExportacaoPosicaoVM> ConsultaTodos()
        {
            // There is no filter here, so every export row is listed. The projection copies only
            // these columns.
            return _repositorio.GetTodos()
                               .OrderByDescending(x => x.DataIniciado)
                               .Select(x => new ControleExportacaoPosicaoVM
                               {
                                   Id = x.Id,
                                   IdCarteira = x.IdCarteira,
                                   Guid = x.Guid,
                                   DataBase = x.DataBase,
                                   DataIniciado = x.DataIniciado,
                                   DataFinalizacao = x.DataFinalizacao,
                                   Usuario = x.Usuario,
                                   Status = x.Status,
                                   Observacao = x.Observacao
                               }).ToList();
        }

        public void Excluir(string guid)
        {
            var id = Guid.Parse(guid);
            _repositorio.Deletar(x => x.Guid == id);
            _repositorio.Commit();
        }

        /// <summary>
        /// Exclui as exportações de Guids separados por vírgula.
        /// </summary>
        public void ExcluirLotes(string guids)
        {
            // Null becomes empty, blank pieces are dropped and each piece is trimmed before
            // parsing, so "a, ,b " yields two Guids. A malformed piece throws FormatException
            // before anything is deleted.
            var lista = (guids ?? string.Empty).Split(',').Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => Guid.Parse(x.Trim())).ToList();
            // With an empty list (null input or only commas), the predicate matches no row.
            _repositorio.Deletar(x => lista.Contains(x.Guid));
            _repositorio.Commit();
        }
    }
}
