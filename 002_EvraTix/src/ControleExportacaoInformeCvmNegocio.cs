/*
 * Records and reads the tracking rows of CVM 489 report exports run in the background. Each row
 * gets a Guid in Criar, and ConsultaPorGuid and Excluir later take that Guid back as a string. One
 * repository lives for the object's lifetime and every write commits at once, so callers should
 * dispose the instance when done. The listing filters on start date, projects the rows into view
 * models without the file, and then fills each carteira name in memory from a second repository.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Controle das exportações do informe CVM 489 geradas em segundo plano.
    /// </summary>
    public class ControleExportacaoInformeCvmNegocio : IDisposable
    {
        /// <summary>
        /// Shared by every method and released only by Dispose.
        /// </summary>
        private readonly Repositorio<ControleExportacaoInformeCvm> _repositorio;

        public ControleExportacaoInformeCvmNegocio()
        {
            _repositorio = new Repositorio<ControleExportacaoInformeCvm>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Grava com um Guid novo e retorna a mesma instância, já com o Id.
        /// </summary>
        public ControleExportacaoInformeCvm Criar(ControleExportacaoInformeCvm model)
        {
            // Overwrites any Guid the caller set, so the returned instance carries the key that
            // later lookups use.
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, false);
            _repositorio.Commit();
            return model;
        }

        public ControleExportacaoInformeCvm Atualizar(ControleExportacaoInformeCvm model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return model;
        }

        public ControleExportacaoInformeCvm ConsultaPorGuid(string guid)
        {
            // Guid.Parse throws FormatException on a malformed string and ArgumentNullException on
            // null, before any query runs.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        public List<ControleExportacaoInformeCvmVM> ConsultaTodos()
        {
            return ConsultaTodosComFiltro(null, null);
        }

        /// <summary>
        /// Exportações iniciadas entre as datas (dias inteiros; data nula não filtra), mais recentes
        /// primeiro, com o nome da carteira e sem o arquivo.
        /// </summary>
        public List<ControleExportacaoInformeCvmVM> ConsultaTodosComFiltro(DateTime? dataInicial, DateTime? dataFinal)
        {
            var consulta = _repositorio.GetTodos();
            if (dataInicial.HasValue)
            {
                var inicio = dataInicial.Value.Date;
                consulta = consulta.Where(x => x.DataIniciado >= inicio);
            }
            if (dataFinal.HasValue)
            {
                // The upper bound is the next midnight, used exclusively: a dataFinal of day D at
                // 15:00 becomes D+1 at 00:00, so every export started at any hour of D is kept.
                var fim = dataFinal.Value.Date.AddDays(1);
                consulta = consulta.Where(x => x.DataIniciado < fim);
            }

            var lista = consulta.OrderByDescending(x => x.DataIniciado)
                                .Select(x => new ControleExportacaoInformeCvmVM
                                {
                                    Id = x.Id,
                                    IdCarteira = x.IdCarteira,
                                    Guid = x.Guid,
                                    DataIniciado = x.DataIniciado,
                                    DataFinalizacao = x.DataFinalizacao,
                                    Usuario = x.Usuario,
                                    Status = x.Status,
                                    Observacao = x.Observacao,
                                    DataBase = x.DataBase
                                }).ToList();

            // Carteira names come from a separate query loaded whole into memory and matched row
            // by row; an IdCarteira with no matching carteira leaves NomeCarteira null.
            using (var repositorioCarteira = new Repositorio<CarteiraModel>())
            {
                var carteiras = repositorioCarteira.GetTodos().Select(x => new { x.Id, x.Nome }).ToList();
                lista.ForEach(x => x.NomeCarteira = carteiras.FirstOrDefault(c => c.Id == x.IdCarteira)?.Nome);
            }
            return lista;
        }

        public void Excluir(string guid)
        {
            var id = Guid.Parse(guid);
            // Throws on a malformed Guid before deleting, then commits at once.
            _repositorio.Deletar(x => x.Guid == id);
            _repositorio.Commit();
        }
    }
}
