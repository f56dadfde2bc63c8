/*
 * Builds per-file summary rows for a portfolio from two kinds of imported files: REC assignment
 * files and Selveren remittance files. Each method loads the portfolio's file headers through
 * ImportacaoNegocio and keeps those whose import or recording day falls in the date range. It then
 * loads each header's detail lines and turns them into a HeaderArquivo carrying totals, an
 * eligibility status, per-role approval data, settlement dates and reimbursement totals. Both
 * methods share the eligibility and approval-unlock rules. They call GerarListaDatasLiquidacoes
 * and ListarDocumentosUploadReembolso with the header Id and a fixed file-type string, which is
 * also stored in TipoArquivo.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.ViewModel;
using EvraTix;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALROREN.Model.Importacao.PadraoRec;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        #region Region Consulta Padrão Rec
        /// <summary>
        /// Returns one row per REC assignment header of the portfolio whose import day lies between
        /// dataInicial and dataFim inclusive; an empty list when there are none.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderRecPadraoCessao(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            var bus = new ImportacaoNegocio();
            List<HeaderArquivo> resp = new List<HeaderArquivo>();
            // All headers of the portfolio are loaded first; the date range is applied in memory
            // afterwards.
            List<ArquivoHeaderCessaoPadraoRec> arquivosHeaderCessaoPadraoRec = bus.ListarHeaderCessaoRecPadraoPorIdCarteira(IdCarteira);
            if (arquivosHeaderCessaoPadraoRec.Any())
            {
                // Only the day part of DataImportacao is compared, so a file imported late on the
                // dataFim day is kept when dataFim has no time part; a dataInicial with a time
                // part would drop files from its own day.
                arquivosHeaderCessaoPadraoRec = arquivosHeaderCessaoPadraoRec.Where(x => x.DataImportacao.Date >= dataInicial && x.DataImportacao.Date <= dataFim).ToList();
                foreach (ArquivoHeaderCessaoPadraoRec headerArq in arquivosHeaderCessaoPadraoRec)
                {
                    // Detail lines of this header; their amounts feed the totals and their
                    // eligibility reasons feed the status.
                    List<ArquivoPadraoRecCessao> lista = bus.ListarCessaoRecPadraoPorIdHeader(headerArq.Id);
                    // When the portfolio has no eligibility rules, status stays the empty string.
                    bool carteiraPossuiRegrasElegibilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);
                    string status = string.Empty;

                    #region Region Status de Elegibilidade
                    if (carteiraPossuiRegrasElegibilidade)
                    {
                        // A null reason counts the same as an empty one, meaning the line passed
                        // eligibility.
                        if (lista.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        {
                            // Mixed lines give a partial result: with reasons on two of three
                            // lines the file is "Parcialmente Rejeitado", with reasons on all
                            // three it is "Rejeitado". A header with no lines falls through to
                            // "Aceito".
                            if (lista.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
                                status = "Parcialmente Rejeitado";
                            else
                                status = "Rejeitado";
                        }
                        else
                            status = "Aceito";
                    }
                    #endregion

                    // Each amount is stored twice, as formatted text for display and as the raw
                    // number; an empty line list gives zero for both. The Liberar flags reopen an
                    // approval when no decision date exists or the decision was "Reprovado",
                    // except for the administrator, whose flag depends only on a missing date. A
                    // missing decision date shows as an empty string, and a missing registry
                    // status shows as "Pendente Registro".
                    resp.Add(new HeaderArquivo()
                    {
                        Id = headerArq.Id,
                        IdCarteira = IdCarteira.ToString(),
                        ValorTotalNominal = NumberUtils.ConvertToNumberFormat(lista.Sum(x => x.ValorNominal)),
                        ValorTotalNominalNumber = lista.Sum(x => x.ValorNominal),
                        ValorTotalPago = NumberUtils.ConvertToNumberFormat(lista.Sum(x => x.ValorAquisicao)),
                        ValorTotalPagoNumber = lista.Sum(x => x.ValorAquisicao),
                        StatusElegibilidade = status,
                        DataGravacao = headerArq.DataImportacao,
                        Identificador = headerArq.Id.ToString(),
                        StatusGestor = headerArq.StatusAprovacaoGestor,
                        DataHoraGestor = headerArq.DataGestor != null ? DateTimeUtils.ConvertToComplete(headerArq.DataGestor.Value) : "",
                        UsuarioGestor = headerArq.UsuarioGestor,
                        LiberarStatusGestor = (headerArq.DataGestor == null || headerArq.StatusAprovacaoGestor == "Reprovado") ? true : false,
                        StatusAdministrador = headerArq.StatusAprovacaoAdministrador,
                        DataHoraAdministrador = headerArq.DataAdministrador != null ? DateTimeUtils.ConvertToComplete(headerArq.DataAdministrador.Value) : "",
                        UsuarioAdministrador = headerArq.UsuarioAdministrador,
                        LiberarStatusAdministrador = headerArq.DataAdministrador == null,
                        StatusConsultor = headerArq.StatusAprovacaoConsultor,
                        DataHoraConsultor = headerArq.DataConsultor != null ? DateTimeUtils.ConvertToComplete(headerArq.DataConsultor.Value) : "",
                        UsuarioConsultor = headerArq.UsuarioConsultor,
                        LiberarStatusConsultor = (headerArq.DataConsultor == null || headerArq.StatusAprovacaoConsultor == "Reprovado") ? true : false,
                        StatusCustodiante = headerArq.StatusAprovacaoCustodiante,
                        DataHoraCustodiante = headerArq.DataCustodiante != null ? DateTimeUtils.ConvertToComplete(headerArq.DataCustodiante.Value) : "",
                        UsuarioCustodiante = headerArq.UsuarioCustodiante,
                        LiberarStatusCustodiante = (headerArq.DataCustodiante == null || headerArq.StatusAprovacaoCustodiante == "Reprovado") ? true : false,
                        NomeArquivo = headerArq.NomeArquivo,
                        LayoutArquivo = "REC - Cessão",
                        HasDataLiquidacao = true,
                        LiquidacoesFuturas = GerarListaDatasLiquidacoes(headerArq.Id, "c1289278-8f7c-4b36-b16f-2f1db4e8bffc", IdCarteira),
                        DataLiquidacao = headerArq.DataLiquidacao,
                        TipoArquivo = "c1289278-8f7c-4b36-b16f-2f1db4e8bffc",
                        LiberarUpload = true,
                        ValorReembolso = NumberUtils.ConvertToNumberFormat(ListarDocumentosUploadReembolso(headerArq.Id, "c1289278-8f7c-4b36-b16f-2f1db4e8bffc").Sum(x => x.Valor)),
                        ValorReembolsoNumber = ListarDocumentosUploadReembolso(headerArq.Id, "c1289278-8f7c-4b36-b16f-2f1db4e8bffc").Sum(x => x.Valor),
                        HasIntegracaoRegistradora = true,
                        StatusIntegracaoRegistradora = (headerArq.StatusIntegracaoRegistradora != null) ? headerArq.StatusIntegracaoRegistradora : "Pendente Registro",
                        HasLiquidacao = true,
                        Liquidado = (headerArq.Liquidado)
                    });
                }
                // Both branches return the same list, which stays empty when the filter removes
                // every header.
                return resp;
            }
            else
            {
                return resp;
            }
        }
        #endregion

        #region Region Consulta Padrão SELVEREN
        /// <summary>
        /// Builds one summary row per Selveren remittance file of the portfolio whose recording date
        /// falls in the range. Uses the same eligibility and approval rules as the REC query.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderSelverenRemessa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            // Mirrors the REC query, but reads Selveren headers and detail lines. Totals come from
            // ValorTitulo and ValorPresenteParcela instead of ValorNominal and ValorAquisicao.
            var bus = new ImportacaoNegocio();
            List<HeaderArquivo> resp = new List<HeaderArquivo>();
            // The range is again applied in memory after loading every header of the portfolio.
            List<ArquivoHeaderRemessaSelveren> arquivosHeaderRemessaSelveren = bus.GetHeaderRemessaSelverenByCarteira(IdCarteira);
            if (arquivosHeaderRemessaSelveren.Any())
            {
                // Filters on DtGravacao by day part only, with both ends inclusive, as in the REC
                // query.
                arquivosHeaderRemessaSelveren = arquivosHeaderRemessaSelveren.Where(x => x.DtGravacao.Date >= dataInicial && x.DtGravacao.Date <= dataFim).ToList();
                foreach (ArquivoHeaderRemessaSelveren headerArq in arquivosHeaderRemessaSelveren)
                {
                    // Lines are fetched per header id; their ValorTitulo and ValorPresenteParcela
                    // sums become the nominal and paid totals.
                    List<ArquivoRemessaSelveren> lista = bus.ListarDetalhesRemessaSelverenPorHeader(headerArq.Id);
                    // With no eligibility rules on the portfolio, StatusElegibilidade is left as
                    // the empty string.
                    bool carteiraPossuiRegrasElegibilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);
                    string status = string.Empty;

                    #region Region Status de Elegibilidade
                    // Same three-way rule as the REC query: reasons on some lines give
                    // "Parcialmente Rejeitado", on all lines "Rejeitado", and on none, or with no
                    // lines at all, "Aceito".
                    if (carteiraPossuiRegrasElegibilidade)
                    {
                        if (lista.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        {
                            if (lista.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
                                status = "Parcialmente Rejeitado";
                            else
                                status = "Rejeitado";
                        }
                        else
                            status = "Aceito";
                    }
                    #endregion

                    // The Selveren row leaves the registry and settlement-state properties unset. Only
                    // the REC row fills HasIntegracaoRegistradora, StatusIntegracaoRegistradora,
                    // HasLiquidacao and Liquidado.
                    resp.Add(new HeaderArquivo()
                    {
                        Id = headerArq.Id,
                        IdCarteira = IdCarteira.ToString(),
                        ValorTotalNominal = NumberUtils.ConvertToNumberFormat(lista.Sum(x => x.ValorTitulo)),
                        ValorTotalNominalNumber = lista.Sum(x => x.ValorTitulo),
                        ValorTotalPago = NumberUtils.ConvertToNumberFormat(lista.Sum(x => x.ValorPresenteParcela)),
                        ValorTotalPagoNumber = lista.Sum(x => x.ValorPresenteParcela),
                        StatusElegibilidade = status,
                        DataGravacao = headerArq.DtGravacao,
                        Identificador = string.Format("{0} | {1}", headerArq.LiteralServico, headerArq.NrSeqArquivo),
                        StatusGestor = headerArq.StatusAprovacaoGestor,
                        DataHoraGestor = headerArq.DataGestor != null ? DateTimeUtils.ConvertToComplete(headerArq.DataGestor.Value) : "",
                        UsuarioGestor = headerArq.UsuarioGestor,
                        LiberarStatusGestor = (headerArq.DataGestor == null || headerArq.StatusAprovacaoGestor == "Reprovado") ? true : false,
                        StatusAdministrador = headerArq.StatusAprovacaoAdministrador,
                        DataHoraAdministrador = headerArq.DataAdministrador != null ? DateTimeUtils.ConvertToComplete(headerArq.DataAdministrador.Value) : "",
                        UsuarioAdministrador = headerArq.UsuarioAdministrador,
                        LiberarStatusAdministrador = headerArq.DataAdministrador == null,
                        StatusConsultor = headerArq.StatusAprovacaoConsultor,
                        DataHoraConsultor = headerArq.DataConsultor != null ? DateTimeUtils.ConvertToComplete(headerArq.DataConsultor.Value) : "",
                        UsuarioConsultor = headerArq.UsuarioConsultor,
                        LiberarStatusConsultor = (headerArq.DataConsultor == null || headerArq.StatusAprovacaoConsultor == "Reprovado") ? true : false,
                        StatusCustodiante = headerArq.StatusAprovacaoCustodiante,
                        DataHoraCustodiante = headerArq.DataCustodiante != null ? DateTimeUtils.ConvertToComplete(headerArq.DataCustodiante.Value) : "",
                        UsuarioCustodiante = headerArq.UsuarioCustodiante,
                        LiberarStatusCustodiante = (headerArq.DataCustodiante == null || headerArq.StatusAprovacaoCustodiante == "Reprovado") ? true : false,
                        NomeArquivo = headerArq.NomeArquivo,
                        LayoutArquivo = "Selveren - Remessa",
                        HasDataLiquidacao = true,
                        LiquidacoesFuturas = GerarListaDatasLiquidacoes(headerArq.Id, "5f608b89-abb2-4b31-93ce-e860ad003e25", IdCarteira),
                        DataLiquidacao = headerArq.DataLiquidacao,
                        TipoArquivo = "5f608b89-abb2-4b31-93ce-e860ad003e25",
                        LiberarUpload = true,
                        ValorReembolso = NumberUtils.ConvertToNumberFormat(ListarDocumentosUploadReembolso(headerArq.Id, "5f608b89-abb2-4b31-93ce-e860ad003e25").Sum(x => x.Valor)),
                        ValorReembolsoNumber = ListarDocumentosUploadReembolso(headerArq.Id, "5f608b89-abb2-4b31-93ce-e860ad003e25").Sum(x => x.Valor)
                    });
                }
                // An empty result here means no Selveren header for the portfolio was recorded
                // inside the range.
                return resp;
            }
            else
            {
                return resp;
            }
        }
        #endregion
    }
}
