/*
 * Reads and maintains the client registration rows. One query finds a row by CNPJ whatever its
 * formatting, and deletion goes through that same lookup. Each write commits at once on the
 * repository the instance owns until Dispose.
 */
using ALROREN.Model;
using Atlas.Rec.Utils.Utils;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Dados do cliente (razão social, CNPJ, logo, disclaimer, parâmetros de senha e integração).
    /// </summary>
    public class DadosParametrosNegocio : IDisposable
    {
        private readonly Repositorio<DadosParametros> _repositorio;

        public DadosParametrosNegocio()
        {
            _repositorio = new Repositorio<DadosParametros>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<DadosParametros> Listar()
        {
            return _repositorio.GetTodos().OrderBy(x => x.Id).ToList();
        }

        public DadosParametros ListarPrimeiro()
        {
            // With several rows, the one with the lowest Id counts as first; with none, this
            // returns null.
            return _repositorio.GetTodos().OrderBy(x => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// Compara o CNPJ só pelos dígitos.
        /// </summary>
        public DadosParametros GetDadosParametrosByCnpj(string cnpj)
        {
            var documento = (cnpj ?? string.Empty).LimparCnpj();
            // Loads every row and cleans each stored CNPJ in memory before comparing. A null on
            // either side is treated as an empty string before cleaning, and the first match in
            // load order wins.
            return _repositorio.GetTodos().ToList().FirstOrDefault(x => (x.Cnpj ?? string.Empty).LimparCnpj() == documento);
        }

        public void Criar(DadosParametros model)
        {
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
        }

        public void Atualizar(DadosParametros model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }

        public void Deletar(string cnpj)
        {
            var model = GetDadosParametrosByCnpj(cnpj);
            // An unknown CNPJ does nothing rather than raising an error.
            if (model == null) return;

            _repositorio.Deletar(x => x.Id == model.Id);
            _repositorio.Commit();
        }
    }
}
