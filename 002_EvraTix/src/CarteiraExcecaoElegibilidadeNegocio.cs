/*
 * Stores eligibility exception records for a portfolio and lets callers create, update, delete and
 * query them through a generic repository. Create and update run the same duplicate check first. A
 * rule violation comes back as a message, and success returns an empty string. Every write is
 * followed by a Commit, and queries are turned into lists before they are returned.
 */
namespace EvraTix
{
    using ALROREN.Model;
    using ALROREN.Model.Cedente;
    using ALROREN.Model.Sacado;
    using EvraTix.Repositorio;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    public class CarteiraExcecaoElegibilidadeNegocio : IDisposable
    {
        private readonly Repositorio<CarteiraExcecaoElegibilidade> _repositorio;
        private readonly Repositorio<CedenteModel> _repositorioCedente;
        private readonly Repositorio<SacadoModel> _repositorioSacado;

        public CarteiraExcecaoElegibilidadeNegocio()
        {
            _repositorio = new Repositorio<CarteiraExcecaoElegibilidade>();
            _repositorioCedente = new Repositorio<CedenteModel>();
            _repositorioSacado = new Repositorio<SacadoModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// The new Guid is assigned only after validation passes. Any repository failure is
        /// rethrown as a new exception that carries only the original message.
        /// </summary>
        public string Criar(CarteiraExcecaoElegibilidade model)
        {
            try
            {
                var ret = Validar(model);

                if (!string.IsNullOrEmpty(ret))
                    return ret;

                model.Guid = Guid.NewGuid();

                _repositorio.Adicionar(model, true);
                _repositorio.Commit();

                return string.Empty;
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao criar a exceção, erro: " + err.Message);
            }
        }

        /// <summary>
        /// Validation runs outside the try block, so a duplicate is returned as a message rather
        /// than thrown.
        /// </summary>
        public string Atualizar(CarteiraExcecaoElegibilidade model)
        {
            var ret = Validar(model);

            if (!string.IsNullOrEmpty(ret))
                return ret;

            try
            {
                _repositorio.Atualizar(model);
                _repositorio.Commit();

                return string.Empty;
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao atualizar a exceção, erro: " + err.Message);
            }
        }

        /// <summary>
        /// A record is a duplicate when another row shares IdCarteira, Cedente and Nome. For an
        /// existing record (Id above zero) its own row is excluded. So saving Id 5 unchanged
        /// passes, while a new record with Id 0 and the same three values is rejected.
        /// </summary>
        private string Validar(CarteiraExcecaoElegibilidade model)
        {
            if (model.Id > 0)
            {
                if (ConsultaPor(x => x.Id != model.Id && x.IdCarteira == model.IdCarteira && x.Cedente == model.Cedente && x.Nome == model.Nome).Any())
                {
                    return "Existe um registro para a mesma carteira";
                }
            }
            else if (ConsultaPor(x => x.IdCarteira == model.IdCarteira && x.Cedente == model.Cedente && x.Nome == model.Nome).Any())
            {
                return "Existe um registro para a mesma carteira";
            }

            return string.Empty;
        }

        /// <summary>
        /// Removes the rows that match the id through the predicate-based delete, then commits.
        /// </summary>
        public void Excluir(int id)
        {
            try
            {
                _repositorio.Deletar(x => x.Id == id);
                _repositorio.Commit();
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao excluir a exceção, erro: " + err.Message);
            }
        }

        public CarteiraExcecaoElegibilidade ConsultaPorId(int id)
        {
            return _repositorio.First(x => x.Id == id);
        }

        /// <summary>
        /// The stored Guid is compared in its string form, so the caller's text must match that
        /// form exactly.
        /// </summary>
        public CarteiraExcecaoElegibilidade ConsultaPorGuid(string guid)
        {
            return _repositorio.First(x => x.Guid.ToString() == guid);
        }

        public IEnumerable<CarteiraExcecaoElegibilidade> ConsultaTodos()
        {
            return _repositorio.GetTodos().ToList();
        }

        /// <summary>
        /// ToList runs the query at once, so callers and Validar get a finished list instead of a
        /// deferred query.
        /// </summary>
        public IEnumerable<CarteiraExcecaoElegibilidade> ConsultaPor(Expression<Func<CarteiraExcecaoElegibilidade, bool>> predicate)
        {
            return _repositorio.Get(predicate).ToList();
        }

        public IEnumerable<CarteiraExcecaoElegibilidade> ConsultaPorIdCarteira(int idCarteira)
        {
            return _repositorio.Get(x => x.IdCarteira == idCarteira).ToList();
        }
    }
}
