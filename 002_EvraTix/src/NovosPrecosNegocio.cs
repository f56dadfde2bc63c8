/*
 * Stores repricing records for a portfolio and day and reads them back. CriarListaImportacao
 * assigns Guids and saves the list in committed batches, reporting to an optional progress object.
 * It then hands the same list to PosicaoNegocio so the positions take the new prices. Deletion and
 * listing both select a whole calendar day, and the view method reduces that day to a count.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Novos preços (reprecificação) importados por carteira e data, aplicados à posição a
    /// processar.
    /// </summary>
    public class NovosPrecosNegocio : IDisposable
    {
        /// <summary>
        /// This is the batch size for inserts. For example, 1200 records are saved as batches of
        /// 500, 500 and 200, with one commit each.
        /// </summary>
        private const int TamanhoLote = 500;
        private readonly Repositorio<NovoPrecoModel> _repositorio;

        public NovosPrecosNegocio()
        {
            _repositorio = new Repositorio<NovoPrecoModel>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Grava os novos preços em lotes (primeira metade do progresso) e depois os aplica à
        /// PosicaoAProcessar (PosicaoNegocio.AtualizarPosicaoNovosPrecos).
        /// </summary>
        public void CriarListaImportacao(List<NovoPrecoModel> lista, ProgressoImportacao progresso = null)
        {
            if (lista == null || !lista.Any()) return;

            // Guids are set on the caller's own objects before saving, so the list passed on to
            // PosicaoNegocio carries them.
            lista.Where(x => x.Guid == Guid.Empty).ToList().ForEach(x => x.Guid = Guid.NewGuid());
            for (var i = 0; i < lista.Count; i += TamanhoLote)
            {
                var lote = lista.Skip(i).Take(TamanhoLote).ToList();
                _repositorio.AdicionarLista(lote, false);
                _repositorio.Commit();

                if (progresso != null)
                {
                    progresso.RegistrosProcessados += lote.Count;
                    // The count is cumulative: for 1200 records the messages read 500, 1000 and
                    // 1200 of 1200.
                    progresso.AdicionarLog($"{i + lote.Count} de {lista.Count} registros gravados na tabela NovoPreco.");
                }
            }

            new PosicaoNegocio().AtualizarPosicaoNovosPrecos(lista, progresso);
        }

        public void Deletar(int idCarteira, DateTime dataReprecificacao)
        {
            // Records are matched against the range from midnight up to, but not including, the
            // next midnight, so any time of day on that date matches.
            var inicio = dataReprecificacao.Date;
            var fim = inicio.AddDays(1);
            _repositorio.Deletar(x => x.IdCarteira == idCarteira && x.DataReprecificacao >= inicio && x.DataReprecificacao < fim);
            _repositorio.Commit();
        }

        public List<NovoPrecoModel> ListarPorIdCarteiraData(int idCarteira, DateTime dataReprecificacao)
        {
            var inicio = dataReprecificacao.Date;
            var fim = inicio.AddDays(1);
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.DataReprecificacao >= inicio && x.DataReprecificacao < fim).ToList();
        }

        /// <summary>
        /// Uma linha por carteira e data de reprecificação, com a quantidade de registros.
        /// </summary>
        public List<NovosPrecosVM> ListarPorIdCarteiraDataView(int idCarteira, DateTime dataReprecificacao)
        {
            // The rows already share one portfolio and one day, so this yields at most one line,
            // or none when nothing is stored. The line's Guid is taken from the first record.
            return ListarPorIdCarteiraData(idCarteira, dataReprecificacao)
                   .GroupBy(x => new { x.IdCarteira, Data = x.DataReprecificacao.Date })
                   .Select(g => new NovosPrecosVM
                   {
                       Guid = g.First().Guid,
                       IdCarteira = g.Key.IdCarteira,
                       DataReprecificacao = g.Key.Data,
                       QuantidadeRegistros = g.Count()
                   }).ToList();
        }
    }
}
