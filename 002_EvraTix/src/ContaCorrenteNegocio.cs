/*
 * Manages a carteira's bank accounts through a repository. Accounts are looked up by carteira, by
 * the principal flag or by Guid, and Commit is called after each write.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Contas correntes da carteira. A conta principal (ContaPrincipal) é a de integração da remessa.
    /// </summary>
    public class ContaCorrenteNegocio : IDisposable
    {
        private readonly Repositorio<ContaCorrente> _repositorio;

        public ContaCorrenteNegocio()
        {
            _repositorio = new Repositorio<ContaCorrente>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public List<ContaCorrente> ListarPorIdCarteira(int idCarteira)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira).ToList();
        }

        public ContaCorrente ListarPorIdCarteiraPrincipal(int idCarteira)
        {
            // No ordering is applied, so if several accounts carry ContaPrincipal any of them may
            // come back; returns null when none does.
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.ContaPrincipal).FirstOrDefault();
        }

        public ContaCorrente ListarPorId(string guid)
        {
            // Guid.Parse throws FormatException before any query runs when the text is not a Guid;
            // Excluir behaves the same way.
            var id = Guid.Parse(guid);
            return _repositorio.First(x => x.Guid == id);
        }

        /// <summary>
        /// Grava e retorna vazio (o Guid novo fica no model).
        /// </summary>
        public string Criar(ContaCorrente model)
        {
            // The Guid is always generated here, overwriting any value on the model.
            model.Guid = Guid.NewGuid();
            _repositorio.Adicionar(model, true);
            _repositorio.Commit();
            return string.Empty;
        }

        public string Atualizar(ContaCorrente model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
            return string.Empty;
        }

        public void Excluir(string guid)
        {
            var id = Guid.Parse(guid);
            _repositorio.Deletar(x => x.Guid == id);
            _repositorio.Commit();
        }
    }
}
