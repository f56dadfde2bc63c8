/*
 * Builds the file header summaries that the import screen lists for one carteira, one method per
 * file layout: a baixa layout, two retorno layouts and a CNAB 444 baixa layout. Each method loads
 * the carteira's headers through ImportacaoNegocio and keeps those whose generation or recording
 * day falls within the requested range. For each header it then fetches that header's detail rows
 * and folds them into one HeaderArquivo with nominal and paid totals, a display identifier and a
 * layout type string. That same type string is passed to GerarListaDatasLiquidacoes to attach the
 * future liquidation dates.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.Santander;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        #region METODOS DE CONSULTA DE HEADERS DE ARQUIVO

        /// <summary>
        /// Consulta os headers de arquivo de baixa da carteira do itaú.
        /// </summary>
        /// <param name="IdCarteira">ID da carteira</param>
        /// <param name="dataInicial">Data filtro inicial.</param>
        /// <param name="dataFim">Data filtro final.</param>
        /// <returns>Lista de headers de arquivo.</returns>
        private List<HeaderArquivo> ConsultaHeaderBaixaItau(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            // One ImportacaoNegocio instance serves both the header query and the per-header
            // detail queries in the projection below.
            ImportacaoNegocio negocio = new ImportacaoNegocio();

            var listaHeader = negocio.GetHeaderBaixaItauByIdCarteira(IdCarteira);

            // Only null is checked here; an empty list passes through and yields an empty result
            // from the projection.
            if (listaHeader == null)
                return new List<HeaderArquivo>();

            // The time of day is dropped on the record side only. With dataInicial at 10:00 on a
            // given day, headers from that same day are excluded, because their midnight value is
            // earlier. A dataFim at midnight still includes its own day.
            listaHeader = listaHeader.Where(x => x.DataGeracaoArquivo.Date >= dataInicial && x.DataGeracaoArquivo.Date <= dataFim).ToList();

            // The detail rows are fetched once per header, when ToList runs. This layout has no
            // nominal value, so both nominal fields are fixed at zero. The paid total is the sum
            // of ValorLancadoContaCorrente, kept both as formatted text and as a number. When
            // NomeBancoCobrador or NumeroSequencial is null, the string concatenation treats it as
            // empty.
            return listaHeader.Select(i => new { i, detalhe = negocio.ListarDetalhesBaixaItauIdHeader(i.Id) })
                                .Select(a => new HeaderArquivo
                                {
                                    Id = a.i.Id,
                                    IdCarteira = IdCarteira.ToString(),
                                    DataGravacao = a.i.DataGeracaoArquivo,
                                    NomeArquivo = a.i.NomeArquivo,
                                    LayoutArquivo = "Itaú - Baixa",
                                    TipoArquivo = "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6",
                                    ValorTotalNominal = "0.00",
                                    ValorTotalNominalNumber = 0,
                                    ValorTotalPago = a.detalhe.Sum(x => x.ValorLancadoContaCorrente).ConvertToNumberFormat(),
                                    ValorTotalPagoNumber = a.detalhe.Sum(x => x.ValorLancadoContaCorrente),
                                    ValorReembolsoNumber = 0,
                                    Identificador = a.i.NomeBancoCobrador + " | " + a.i.NumeroSequencial,
                                    HasDataLiquidacao = true,
                                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.i.Id, "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6", IdCarteira)
                                }).ToList();
        }

        /// <summary>
        /// Consulta os headers de arquivo de retorno da carteira do itaú.
        /// </summary>
        /// <param name="idCarteira">ID da carteira</param>
        /// <param name="dataInicial">Data filtro inicial.</param>
        /// <param name="dataFim">Data filtro final.</param>
        /// <returns>Lista de headers de arquivo.</returns>
        private List<HeaderArquivo> ConsultaHeaderRetornoItau(int idCarteira, DateTime dataInicial, DateTime dataFim)
        {
            var negocio = new ImportacaoNegocio();

            var listaHeader = negocio.ListarHeaderRetornoItauPorCarteira(idCarteira);
            // Unlike the baixa query above, an empty list also returns early here.
            if (listaHeader == null || !listaHeader.Any())
                return new List<HeaderArquivo>();

            // This uses the same date rule as the other methods: the header's DataGeracao day is
            // compared with the unmodified bounds.
            listaHeader = listaHeader.Where(x => x.DataGeracao.Date >= dataInicial && x.DataGeracao.Date <= dataFim).ToList();

            // Each header triggers two detail queries, the regular rows and the U-type rows,
            // followed by the liquidation-date lookup. The nominal total counts only regular rows
            // with CodigoOcorrencia "06". The paid total adds ValorCreditado from U rows coded
            // "06" to TarifasCustas from all regular rows, whatever their code. For example,
            // regular rows (06, titulo 100, tarifas 2) and (02, titulo 50, tarifas 1) with a U row
            // (06, credited 98) give nominal 100 and paid 98 + 3 = 101.
            return listaHeader.Select(header => new { header, dadosDetalhes = negocio.ListarDetalhesRetornoItauPorIdHeader(header.Id) })
                              .Select(a => new { a, dadosDetalhesU = negocio.ListarDetalhesRetornoItauTipoUPorIdHeader(a.header.Id) })
                              .Select(a => new HeaderArquivo
                              {
                                  Id = a.a.header.Id,
                                  IdCarteira = idCarteira.ToString(),
                                  DataGravacao = a.a.header.DataGeracao,
                                  NomeArquivo = a.a.header.NomeArquivo,
                                  ValorTotalNominal = a.a.dadosDetalhes.Where(c => c.CodigoOcorrencia == "06").Sum(x => x.ValorTitulo).ConvertToNumberFormat(),
                                  ValorTotalNominalNumber = a.a.dadosDetalhes.Where(c => c.CodigoOcorrencia == "06").Sum(x => x.ValorTitulo),
                                  ValorTotalPago = (a.dadosDetalhesU.Where(e => e.CodigoOcorrencia == "06").Sum(x => x.ValorCreditado) + a.a.dadosDetalhes.Sum(x => x.TarifasCustas)).ConvertToNumberFormat(),
                                  ValorTotalPagoNumber = a.dadosDetalhesU.Where(f => f.CodigoOcorrencia == "06").Sum(x => x.ValorCreditado) + a.a.dadosDetalhes.Sum(x => x.TarifasCustas),
                                  ValorReembolsoNumber = 0,
                                  LayoutArquivo = "Retorno Itaú",
                                  TipoArquivo = "db4ac65d-7dd8-442e-9eae-eb3b439571b0",
                                  Identificador = a.a.header.NumeroSequencial ?? "",
                                  HasDataLiquidacao = true,
                                  LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.a.header.Id, "db4ac65d-7dd8-442e-9eae-eb3b439571b0", idCarteira)
                              }).ToList();
        }

        /// <summary>
        /// Consulta os headers de arquivo de retorno da carteira do santander.
        /// </summary>
        /// <param name="idCarteira">ID da carteira</param>
        /// <param name="dataInicial">Data filtro inicial.</param>
        /// <param name="dataFim">Data filtro final.</param>
        /// <returns>Lista de headers de arquivo.</returns>
        private List<HeaderArquivo> ConsultaHeaderRetornoSantander(int idCarteira, DateTime dataInicial, DateTime dataFim)
        {
            // This follows the same flow as the retorno query above, but uses the
            // Santander-specific header and detail calls.
            var negocio = new ImportacaoNegocio();

            var listaHeader = negocio.ListarHeaderRetornoSantanderPorCarteira(idCarteira);
            // Null and empty both return a new empty list before any filtering or detail lookup
            // runs.
            if (listaHeader == null || !listaHeader.Any())
                return new List<HeaderArquivo>();

            // Headers are kept when the DataGeracao day lies between dataInicial and dataFim,
            // inclusive.
            listaHeader = listaHeader.Where(x => x.DataGeracao.Date >= dataInicial && x.DataGeracao.Date <= dataFim).ToList();

            // Here no row is filtered by occurrence code. Nominal is the sum of ValorNominal over
            // all regular rows. Paid is the sum of ValorPago over all U rows plus
            // ValorTarifaCustas over all regular rows. For example, nominal rows 200 and 300 with
            // tarifas 5 and 0, and U rows paid 190 and 295, give nominal 500 and paid 490. A null
            // NumeroSequencialArquivo becomes an empty Identificador.
            return listaHeader.Select(header => new { header, dadosDetalhes = negocio.ListarDetalhesRetornoSantanderPorIdHeader(header.Id) })
                              .Select(a => new { a, dadosDetalhesU = negocio.ListarDetalhesRetornoSantanderTipoUPorIdHeader(a.header.Id) })
                              .Select(a => new HeaderArquivo
                              {
                                  Id = a.a.header.Id,
                                  IdCarteira = idCarteira.ToString(),
                                  DataGravacao = a.a.header.DataGeracao,
                                  NomeArquivo = a.a.header.NomeArquivo,
                                  ValorTotalNominal = a.a.dadosDetalhes.Sum(x => x.ValorNominal).ConvertToNumberFormat(),
                                  ValorTotalNominalNumber = a.a.dadosDetalhes.Sum(x => x.ValorNominal),
                                  ValorTotalPago = (a.dadosDetalhesU.Sum(x => x.ValorPago) + a.a.dadosDetalhes.Sum(x => x.ValorTarifaCustas)).ConvertToNumberFormat(),
                                  ValorTotalPagoNumber = a.dadosDetalhesU.Sum(x => x.ValorPago) + a.a.dadosDetalhes.Sum(x => x.ValorTarifaCustas),
                                  ValorReembolsoNumber = 0,
                                  LayoutArquivo = "Retorno Santander",
                                  TipoArquivo = "522dda44-3010-42f2-9bae-deae3e43cd0a",
                                  Identificador = a.a.header.NumeroSequencialArquivo ?? "",
                                  HasDataLiquidacao = true,
                                  LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.a.header.Id, "522dda44-3010-42f2-9bae-deae3e43cd0a", idCarteira)
                              }).ToList();
        }

        /// <summary>
        /// Consulta os headers do tipo baixa do ralrotro.
        /// </summary>
        /// <param name="IdCarteira">ID da carteira</param>
        /// <param name="dataInicial">Data filtro inicial.</param>
        /// <param name="dataFim">Data filtro final.</param>
        /// <returns>Lista de headers de arquivo.</returns>
        private List<HeaderArquivo> ConsultaHeaderRalrotroBaixa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio negocio = new ImportacaoNegocio();

            // This list is what the method returns when the header query yields null or nothing.
            var lHeaders = new List<HeaderArquivo>();
            var listaHeader = negocio.GetHeaderBaixaRalrotroByIdCarteira(IdCarteira);

            if (listaHeader == null || !listaHeader.Any())
                return lHeaders;

            // The filter uses DataGravacaoArquivo rather than a generation date, with the same
            // day-only comparison against the bounds.
            listaHeader = listaHeader.Where(x => x.DataGravacaoArquivo.Date >= dataInicial && x.DataGravacaoArquivo.Date <= dataFim).ToList();

            // One detail query runs per header. Nominal and paid are plain sums of ValorTitulo and
            // ValorPago over every row, so a header with no rows gets zero totals. Identificador
            // joins LiteralServico and NumeroSequencialArquivo with " | ".
            return listaHeader.Select(i => new { i, detalhe = negocio.ListarBaixaRalrotroPorIdHeader(i.Id) })
                                .Select(a => new HeaderArquivo
                                {
                                    Id = a.i.Id,
                                    IdCarteira = IdCarteira.ToString(),
                                    DataGravacao = a.i.DataGravacaoArquivo,
                                    NomeArquivo = a.i.NomeArquivo,
                                    LayoutArquivo = "CNAB 444 - Baixa",
                                    TipoArquivo = "3a82211f-31a3-4856-a714-8b1bd6963625",
                                    ValorTotalNominal = a.detalhe.Sum(x => x.ValorTitulo).ConvertToNumberFormat(),
                                    ValorTotalNominalNumber = a.detalhe.Sum(x => x.ValorTitulo),
                                    ValorTotalPago = a.detalhe.Sum(x => x.ValorPago).ConvertToNumberFormat(),
                                    ValorTotalPagoNumber = a.detalhe.Sum(x => x.ValorPago),
                                    ValorReembolsoNumber = 0,
                                    Identificador = a.i.LiteralServico + " | " + a.i.NumeroSequencialArquivo,
                                    HasDataLiquidacao = true,
                                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.i.Id, "3a82211f-31a3-4856-a714-8b1bd6963625", IdCarteira)
                                }).ToList();
        }
        #endregion
    }
}
