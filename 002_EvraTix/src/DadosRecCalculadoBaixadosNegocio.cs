/*
 * Serves the written-off titles screen from DadosRecCalculadoBaixados rows. The private Filtrar
 * builds the shared filter. The document list groups the filtered rows down to one per title, and
 * the movement list turns each row into a movement. Manual inclusions come from their own
 * repository, filtered on the same fields. Detail and edit methods work on a single row found by
 * Id, and three autocomplete queries return capped lists of distinct prefix matches. One
 * repository serves them all and is released by Dispose.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel.TelaDocumentos;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    /// <summary>
    /// Títulos que saíram da posição (DadosRecCalculadoBaixados): consulta de documentos, das suas
    /// movimentações e ajustes do registro baixado.
    /// </summary>
    public class DadosRecCalculadoBaixadosNegocio : IDisposable
    {
        /// <summary>
        /// Caps each autocomplete list; values are made distinct and sorted before Take, so the
        /// first 20 in text order are kept.
        /// </summary>
        private const int LimiteSugestoes = 20;
        private readonly Repositorio<DadosRecCalculadoBaixados> _repositorio;

        public DadosRecCalculadoBaixadosNegocio()
        {
            _repositorio = new Repositorio<DadosRecCalculadoBaixados>();
        }

        public void Dispose()
        {
            _repositorio.Dispose();
        }

        public DadosRecCalculadoBaixados ListarPorId(int id)
        {
            // The edit and detail methods call this and return early when it yields null.
            return _repositorio.First(x => x.Id == id);
        }

        /// <summary>
        /// O registro baixado mais recente do título (número do documento) na carteira.
        /// </summary>
        public DadosRecCalculadoBaixados ListarPorCarteiraETitulo(int idCarteira, string numeroDocumento)
        {
            // Ties on DataPos are broken by the higher Id, so two rows with the same position date
            // return the one with the larger Id. With no row at all, the result is null.
            return _repositorio.Get(x => x.IdCarteira == idCarteira && x.NumeroDocumento == numeroDocumento)
                               .OrderByDescending(x => x.DataPos).ThenByDescending(x => x.Id).FirstOrDefault();
        }

        /// <summary>
        /// Grava a justificativa e o motivo de perda do BC (código numérico; vazio limpa).
        /// </summary>
        public void AtualizarPosicaoCalculadaBaixado(int id, string justificativa, string motivoPerda)
        {
            var registro = ListarPorId(id);
            if (registro == null) return;

            registro.Justificativa = justificativa;
            // Any text that isn't an integer, including null, empty or "12a", stores null; "7"
            // stores 7.
            registro.MotivoPerdaBC = int.TryParse(motivoPerda, out var motivo) ? motivo : (int?)null;
            _repositorio.Atualizar(registro);
            _repositorio.Commit();
        }

        public void AtualizarTipoTitulo(int id, string tipoTitulo)
        {
            var registro = ListarPorId(id);
            if (registro == null) return;

            registro.TipoTitulo = tipoTitulo;
            _repositorio.Atualizar(registro);
            _repositorio.Commit();
        }

        /// <summary>
        /// Um item por título (carteira, documento, seu número e sacado) que atende ao filtro, com
        /// o Id do registro baixado mais recente.
        /// </summary>
        public List<DadosDocumentosBaixadosVM> ConsultaDadosDocumentosBaixados(FiltroDocumentosBaixadosVM filtro)
        {
            // Filtrar's query runs first and ToList brings the rows into memory. Grouping by
            // carteira, document, seu número and sacado then keeps one row per title, the latest
            // by DataPos and then by Id. Three rows of one title at different positions yield a
            // single item carrying the Id of the newest.
            return Filtrar(filtro).ToList()
                                  .GroupBy(x => new { x.IdCarteira, x.NumeroDocumento, x.SeuNumero, x.CpfCnpjSacado })
                                  .Select(g => g.OrderByDescending(x => x.DataPos).ThenByDescending(x => x.Id).First())
                                  .Select(x => new DadosDocumentosBaixadosVM
                                  {
                                      Id = x.Id,
                                      IdCarteira = x.IdCarteira,
                                      TipoTitulo = x.TipoTitulo,
                                      NumeroDocumento = x.NumeroDocumento,
                                      SeuNumero = x.SeuNumero,
                                      CpfCnpjSacado = x.CpfCnpjSacado
                                  })
                                  .OrderBy(x => x.IdCarteira).ThenBy(x => x.NumeroDocumento).ToList();
        }

        /// <summary>
        /// Cada registro baixado do título é uma movimentação (liquidação, recompra...), na data do
        /// pagamento (ou da posição).
        /// </summary>
        public List<MovimentacaoDocumentosBaixadosVM> ConsultaMovimentosDocumentosBaixados(FiltroDocumentosBaixadosVM filtro)
        {
            // Nothing is grouped here, unlike the document list: a title with three rows gives
            // three movements, sorted by date. Null amounts become 0, an empty TipoBaixa shows as
            // Liquidação, and missing payment or due dates fall back to DataPos.
            return Filtrar(filtro).ToList()
                                  .Select(x => new MovimentacaoDocumentosBaixadosVM
                                  {
                                      Id = x.Id,
                                      Data = x.DataPagamento ?? x.DataPos,
                                      NumeroDocumento = x.NumeroDocumento,
                                      IdCarteira = x.IdCarteira,
                                      TipoMovimento = string.IsNullOrEmpty(x.TipoBaixa) ? "Liquidação" : x.TipoBaixa,
                                      Cedente = x.NomeCedente ?? string.Empty,
                                      Sacado = x.NomeSacado,
                                      ValorNominal = x.ValorNominal ?? 0,
                                      ValorAquisicao = x.ValorAquisicao ?? 0,
                                      ValorPagamento = x.ValorPago ?? 0,
                                      DataVencimento = x.DataVencimento ?? x.DataPos,
                                      Status = x.StatusRecebivel,
                                      Juros = x.ValorJuros ?? 0,
                                      Mora = x.ValorMulta ?? 0
                                  })
                                  .OrderBy(x => x.Data).ToList();
        }

        /// <summary>
        /// As inclusões manuais do título (mesmo filtro, sobre número, seu número e CNPJ do sacado
        /// da inclusão).
        /// </summary>
        public List<MovimentacaoDocumentosBaixadosVM> ConsultaMovimentosInclusaoManual(FiltroDocumentosBaixadosVM filtro)
        {
            // The inclusion repository is opened and disposed here, apart from _repositorio.
            // ToList runs inside the using block, so the query finishes before disposal.
            using (var repositorioInclusao = new Repositorio<InclusaoManual>())
            {
                // A null filter gives carteira 0 and null texts, so no condition is added and
                // every inclusion is returned.
                var idCarteira = filtro?.IdCarteira ?? 0;
                // Trimming first turns a whitespace-only field into an empty one, so it is skipped
                // just as Filtrar skips it.
                var numero = filtro?.NumeroDocumento?.Trim();
                var seuNumero = filtro?.SeuNumero?.Trim();
                var sacado = filtro?.CpfCnpjSacado?.Trim();

                var consulta = repositorioInclusao.GetTodos();
                if (idCarteira != 0)
                    consulta = consulta.Where(x => x.IdCarteira == idCarteira);
                if (!string.IsNullOrEmpty(numero))
                    consulta = consulta.Where(x => x.NumeroTitulo == numero);
                if (!string.IsNullOrEmpty(seuNumero))
                    consulta = consulta.Where(x => x.SeuNumero == seuNumero);
                if (!string.IsNullOrEmpty(sacado))
                    consulta = consulta.Where(x => x.CnpjSacado == sacado);

                // A null ValorPago becomes 0. Every item is flagged InclusaoManual, which sets it
                // apart from the items built from written-off rows.
                return consulta.ToList().Select(x => new MovimentacaoDocumentosBaixadosVM
                {
                    Id = x.Id,
                    Data = x.DataOperacao,
                    NumeroDocumento = x.NumeroTitulo,
                    IdCarteira = x.IdCarteira,
                    TipoMovimento = x.TipoRegistroDescricao,
                    Cedente = x.Cedente ?? string.Empty,
                    Sacado = x.Sacado,
                    ValorNominal = x.ValorNominal,
                    ValorAquisicao = x.ValorAquisicao,
                    ValorPagamento = x.ValorPago ?? 0,
                    DataVencimento = x.DataVencimento,
                    Juros = x.Juros,
                    Mora = x.Mora,
                    ValorRenegociado = x.ValorRenegociado,
                    InclusaoManual = true
                }).OrderBy(x => x.Data).ToList();
            }
        }

        public CaracteristicasDocumentosBaixadosVM ConsultaCaracteristicasDocumentosBaixados(int id)
        {
            // Returns null for an unknown Id. The original due date falls back to DataPos and a
            // null nominal value becomes 0.
            var x = ListarPorId(id);
            if (x == null) return null;

            return new CaracteristicasDocumentosBaixadosVM
            {
                Id = x.Id,
                IdCarteira = x.IdCarteira,
                NomeCedente = x.NomeCedente,
                CpfCnpjCedente = x.CpfCnpjCedente,
                Sacado = x.NomeSacado,
                EnderecoSacado = x.Endereco,
                TipoTitulo = x.TipoTitulo,
                NumeroDocumento = x.NumeroDocumento,
                SeuNumero = x.SeuNumero,
                DataEmissao = x.DataEmissaoTitulo,
                DataVencimentoOriginal = x.DataVencimento ?? x.DataPos,
                ValorTitulo = x.ValorNominal ?? 0,
                Nf = x.TipoNF,
                NFe = x.NFE,
                ArquivoEntrada = x.NumeroRemessa
            };
        }

        /// <summary>
        /// Números de documento que começam pelo texto (para o autocompletar).
        /// </summary>
        public List<NumeroDocumentosBaixados> ConsultaDocumentos(string texto)
        {
            // A null text becomes empty, so every document number qualifies and the first 20
            // distinct values are returned.
            texto = texto ?? string.Empty;
            // Distinct comes before ordering and Take, so a repeated number counts only once
            // toward the limit.
            return _repositorio.Get(x => x.NumeroDocumento.StartsWith(texto)).Select(x => x.NumeroDocumento).Distinct()
                               .OrderBy(x => x).Take(LimiteSugestoes).ToList()
                               .Select(x => new NumeroDocumentosBaixados { Descricao = x }).ToList();
        }

        public List<SeuNumeroBaixados> ConsultaSeuNumero(string texto)
        {
            texto = texto ?? string.Empty;
            // The same prefix search, run over SeuNumero.
            return _repositorio.Get(x => x.SeuNumero.StartsWith(texto)).Select(x => x.SeuNumero).Distinct()
                               .OrderBy(x => x).Take(LimiteSugestoes).ToList()
                               .Select(x => new SeuNumeroBaixados { Descricao = x }).ToList();
        }

        public List<CpfCnpjSacadoBaixados> ConsultaCpfCnpjSacado(string texto)
        {
            texto = texto ?? string.Empty;
            // The same prefix search over the sacado document, matched as stored with no
            // punctuation removed.
            return _repositorio.Get(x => x.CpfCnpjSacado.StartsWith(texto)).Select(x => x.CpfCnpjSacado).Distinct()
                               .OrderBy(x => x).Take(LimiteSugestoes).ToList()
                               .Select(x => new CpfCnpjSacadoBaixados { Descricao = x }).ToList();
        }

        /// <summary>
        /// Registros baixados que atendem ao filtro: carteira 0 e textos vazios não filtram.
        /// </summary>
        private IQueryable<DadosRecCalculadoBaixados> Filtrar(FiltroDocumentosBaixadosVM filtro)
        {
            // Each condition is added only when its field is set. The result stays a query, so the
            // callers decide when it runs.
            var consulta = _repositorio.GetTodos();
            // A null filter returns every row.
            if (filtro == null) return consulta;

            // Copied to a local, so the expression captures a plain value rather than the filter
            // object.
            var idCarteira = filtro.IdCarteira;
            if (idCarteira != 0)
                consulta = consulta.Where(x => x.IdCarteira == idCarteira);
            if (!string.IsNullOrWhiteSpace(filtro.NumeroDocumento))
            {
                // Fields are trimmed and compared for exact equality, and whitespace-only fields
                // count as empty.
                var numero = filtro.NumeroDocumento.Trim();
                consulta = consulta.Where(x => x.NumeroDocumento == numero);
            }
            if (!string.IsNullOrWhiteSpace(filtro.SeuNumero))
            {
                var seuNumero = filtro.SeuNumero.Trim();
                consulta = consulta.Where(x => x.SeuNumero == seuNumero);
            }
            if (!string.IsNullOrWhiteSpace(filtro.CpfCnpjSacado))
            {
                var sacado = filtro.CpfCnpjSacado.Trim();
                consulta = consulta.Where(x => x.CpfCnpjSacado == sacado);
            }
            return consulta;
        }
    }
}
