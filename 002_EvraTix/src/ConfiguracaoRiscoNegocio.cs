/*
 * Reads and saves the risk dashboard settings through a repository that each instance creates and
 * releases in Dispose. Reading picks the saved row with the lowest Id, or else returns an unsaved
 * default; Criar and Atualizar save their change at once.
 */
using ALROREN.Model;
using EvraTix.Repositorio;
using System;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Quadros exibidos no dashboard de risco. Só a primeira linha gravada vale.
    /// </summary>
    public class ConfiguracaoRiscoNegocio : IDisposable
    {
        private readonly Repositorio<ConfiguracaoRisco> _repositorio;

        public ConfiguracaoRiscoNegocio()
        {
            _repositorio = new Repositorio<ConfiguracaoRisco>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Sem linha gravada, retorna (sem gravar) todos os quadros ligados, com Id 0.
        /// </summary>
        public ConfiguracaoRisco ObterConfiguracao()
        {
            // Ordering by Id keeps the choice the same when several rows exist. The default
            // already carries a Guid, so saving it with Criar keeps that Guid.
            return _repositorio.GetTodos().OrderBy(x => x.Id).FirstOrDefault() ?? new ConfiguracaoRisco
            {
                Guid = Guid.NewGuid(),
                ExibirRiscoCredito = 1,
                ExibirIndicadoresLiquidez = 1,
                ExibirPrazoMedio = 1,
                ExibirSubordinacao = 1,
                ExibirTaxaRetorno = 1,
                ExibirGanhoPerda = 1
            };
        }

        public void Criar(ConfiguracaoRisco model)
        {
            // Only an empty Guid is replaced, so a Guid set by the caller is kept.
            if (model.Guid == Guid.Empty) model.Guid = Guid.NewGuid();

            _repositorio.Adicionar(model, true);
            // Commit runs inside each call, so every Criar or Atualizar is saved on its own.
            _repositorio.Commit();
        }

        public void Atualizar(ConfiguracaoRisco model)
        {
            _repositorio.Atualizar(model);
            _repositorio.Commit();
        }
    }
}
