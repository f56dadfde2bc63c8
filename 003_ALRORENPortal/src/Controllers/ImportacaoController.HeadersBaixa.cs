/*
 * Gathers the settlement files imported for one portfolio within an import-date range, one method
 * per layout (Elnodor, REC standard, Garretix, Selveren, Evrilin). Each method maps every file
 * into a common HeaderArquivo for display. Every method follows the same path: load all headers of
 * the portfolio through a new ImportacaoNegocio, return an empty list when there are none, and
 * filter by import date in memory. It then loads each remaining header's detail rows to sum the
 * paid amount. The layout's type string goes into TipoArquivo and is also passed, with the header
 * Id and the portfolio, to GerarListaDatasLiquidacoes. The methods keep only local variables, so
 * they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model.Importacao.Garretix;
using ALROREN.Model.Importacao.PadraoRec;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Data;
using NPOI.POIFS.FileSystem;
using Newtonsoft.Json;
using ALROREN.Model;
using System.Web.Mvc;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix;
using EnumStringValues;
using PdfSharp.Pdf;
using PdfSharp.Drawing;
using System.Collections;
using Newtonsoft.Json.Converters;
using ALROREN.Model.Enum;
using System.Web;
using System.Web.Services.Description;
using System.Data.SqlClient;
using ALROREN.Model.Importacao;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        /// <summary>
        /// This returns one entry per Elnodor settlement file imported for the portfolio within the
        /// range, with both ends included. It returns an empty list when nothing is found.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderElnodorBaixa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            // A fresh business object per call, so nothing is cached between calls.
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            List<HeaderArquivo> lstHeader = new List<HeaderArquivo>();
            List<ArquivoHeaderBaixaNorrevia> header = importacaoNegocio.GetHeaderBaixaNorreviaByIdCarteira(IdCarteira);
            // A null or empty result short-circuits before filtering, so the caller always gets a
            // list, never null.
            if (header == null || !header.Any()) return lstHeader;
            // DataImportacao.Value throws InvalidOperationException if any header has no import
            // date, so this filter assumes every Elnodor header carries one. The end of the range
            // covers the whole dataFim day.
            header = header.Where(x => x.DataImportacao.Value >= dataInicial && x.DataImportacao.Value < dataFim.Date.AddDays(1)).ToList();
            // Each header costs one detail query and one GerarListaDatasLiquidacoes call. The
            // detail list is kept in the anonymous pair so that one query feeds both the formatted
            // and the numeric total, and a header with no rows sums to 0. DataGravacao here is the
            // file's own recording date, not the import date used by the filter. Identificador
            // joins client name and sequence number, so client X with sequence 12 gives "X | 12".
            return header.Select(item => new { item, detalhe = importacaoNegocio.ListarDetalhesBaixaNorreviaPorIdHeader(item.Id) })
                .Select(a => new HeaderArquivo
                {
                    Id = a.item.Id,
                    IdCarteira = IdCarteira.ToString(),
                    DataGravacao = a.item.DataGravacaoArquivo,
                    NomeArquivo = a.item.NomeArquivo,
                    LayoutArquivo = "Elnodor - Baixa",
                    Identificador = a.item.NomeCliente + " | " + a.item.NumeroSequencial,
                    TipoArquivo = "655d87ac-a9dc-48a3-b836-1ef526666d8b",
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.item.Id, "655d87ac-a9dc-48a3-b836-1ef526666d8b", IdCarteira),
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.ValorEfetivoOperacao)),
                    ValorTotalPagoNumber = a.detalhe.Sum(x => x.ValorEfetivoOperacao),
                    ValorTotalNominalNumber = 0,
                    ValorReembolsoNumber = 0
                }).ToList();
        }
        /// <summary>
        /// Builds entries for REC standard settlement files; unlike the other layouts it fills an
        /// approval trail for four roles with their release flags. Totals come from ValorPago of
        /// the file's rows, and DataGravacao is the import date.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderRecPadraoBaixa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            List<HeaderArquivo> lstHeader = new List<HeaderArquivo>();
            List<ArquivoHeaderBaixaPadraoRec> lstHeaderArquivo = importacaoNegocio.ListarHeaderBaixaRecPadraoPorIdCarteira(IdCarteira);
            // Returns the empty list when the portfolio has no REC headers, before any filtering
            // or detail query.
            if (!lstHeaderArquivo.Any()) return lstHeader;
            // Only the date part of DataImportacao is compared, so an import late on the dataFim
            // day still passes when dataFim is midnight.
            lstHeaderArquivo = lstHeaderArquivo.Where(x => x.DataImportacao.Date >= dataInicial && x.DataImportacao.Date <= dataFim).ToList();
            foreach (var item in lstHeaderArquivo)
            {
                // One detail query per header left after the date filter.
                List<ArquivoPadraoRecBaixa> lstArquivo = importacaoNegocio.ListarBaixaRecPadraoPorIdHeader(item.Id);
                // For each role (gestor, administrador, consultor, custodiante), the date text is
                // empty and the Liberar flag is true while no decision date is stored; once a date
                // exists the flag turns false. The custodian is the exception: a status exactly
                // equal to "Reprovado" (ordinal, case-sensitive comparison) keeps
                // LiberarStatusCustodiante true even after its date is recorded.
                lstHeader.Add(new HeaderArquivo
                {
                    Id = item.Id,
                    IdCarteira = IdCarteira.ToString(),
                    ValorTotalNominal = "0",
                    ValorTotalNominalNumber = 0,
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(lstArquivo.Sum(x => x.ValorPago)),
                    ValorTotalPagoNumber = lstArquivo.Sum(x => x.ValorPago),
                    ValorReembolsoNumber = 0,
                    StatusElegibilidade = "",
                    DataGravacao = item.DataImportacao,
                    Identificador = "",
                    StatusGestor = item.StatusAprovacaoGestor,
                    DataHoraGestor = item.DataGestor != null ? DateTimeUtils.ConvertToComplete(item.DataGestor.Value) : "",
                    UsuarioGestor = item.UsuarioGestor,
                    LiberarStatusGestor = item.DataGestor == null ? true : false,
                    StatusAdministrador = item.StatusAprovacaoAdministrador,
                    DataHoraAdministrador = item.DataAdministrador != null ? DateTimeUtils.ConvertToComplete(item.DataAdministrador.Value) : "",
                    UsuarioAdministrador = item.UsuarioAdministrador,
                    LiberarStatusAdministrador = item.DataAdministrador == null ? true : false,
                    StatusConsultor = item.StatusAprovacaoConsultor,
                    DataHoraConsultor = item.DataConsultor != null ? DateTimeUtils.ConvertToComplete(item.DataConsultor.Value) : "",
                    UsuarioConsultor = item.UsuarioConsultor,
                    LiberarStatusConsultor = item.DataConsultor == null ? true : false,
                    StatusCustodiante = item.StatusAprovacaoCustodiante,
                    DataHoraCustodiante = item.DataCustodiante != null ? DateTimeUtils.ConvertToComplete(item.DataCustodiante.Value) : "",
                    UsuarioCustodiante = item.UsuarioCustodiante,
                    LiberarStatusCustodiante = item.DataCustodiante == null || item.StatusAprovacaoCustodiante == "Reprovado" ? true : false,
                    NomeArquivo = item.NomeArquivo,
                    LayoutArquivo = "REC - Baixa",
                    TipoArquivo = "773bc88c-8c84-48d9-8da5-575281fb186c",
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "773bc88c-8c84-48d9-8da5-575281fb186c", IdCarteira)
                });
            }
            // Empty when no header falls inside the range.
            return lstHeader;
        }
        /// <summary>
        /// In the Garretix entries only the formatted total is set; ValorTotalPagoNumber and the other
        /// numeric totals keep their defaults, and only this layout sets LiberarUpload.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderGarretixBaixa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            // Headers arrive as an IEnumerable, so the filter and projection below are deferred
            // and run only when ToList enumerates them.
            IEnumerable<ArquivoHeaderBaixaGarretix> header = importacaoNegocio.ListarDatasDetalhesBaixaGarretixPorIdCarteira(IdCarteira);
            if (header == null || !header.Any()) return new List<HeaderArquivo>();
            // With a dataInicial that carries a time, a file imported earlier in the hours of that
            // same day is dropped: dataInicial at 10:00 on day D against an import at 15:00 on D
            // compares D 00:00 with D 10:00 and fails.
            header = header.Where(x => x.DataImportacao.Date >= dataInicial && x.DataImportacao.Date <= dataFim);
            // The paid total sums the Valor column of each header's detail rows; an empty detail
            // list sums to 0 before formatting.
            return header.Select(item => new { item, detalhe = importacaoNegocio.ListarDetalhesBaixaGarretixPorIdHeader(item.Id) })
                .Select(a => new HeaderArquivo
                {
                    Id = a.item.Id,
                    IdCarteira = IdCarteira.ToString(),
                    DataGravacao = a.item.DataImportacao,
                    NomeArquivo = a.item.NomeArquivo,
                    LayoutArquivo = "Garretix - Baixa",
                    TipoArquivo = "0e74c489-f194-4197-833e-d258cdf057de",
                    LiberarUpload = true,
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.item.Id, "0e74c489-f194-4197-833e-d258cdf057de", IdCarteira),
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.Valor)),
                }).ToList();
        }
        /// <summary>
        /// The Selveren entries use the header Id as Identificador and fill only the formatted total,
        /// not ValorTotalPagoNumber.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderSelverenBaixa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            // As with Garretix, the headers are an IEnumerable and the steps below are deferred
            // until ToList.
            IEnumerable<ArquivoHeaderBaixaSelveren> header = importacaoNegocio.ListarDatasDetalhesBaixaSelverenPorIdCarteira(IdCarteira);
            if (header == null || !header.Any()) return new List<HeaderArquivo>();
            // Same date-only comparison as the Garretix filter, with the same effect when
            // dataInicial has a time part.
            header = header.Where(x => x.DataImportacao.Date >= dataInicial && x.DataImportacao.Date <= dataFim);
            // One detail query per header; the paid total sums ValorPago of those rows.
            return header.Select(item => new { item, detalhe = importacaoNegocio.ListarDetalhesBaixaSelverenPorIdHeader(item.Id) })
                .Select(a => new HeaderArquivo
                {
                    Id = a.item.Id,
                    IdCarteira = IdCarteira.ToString(),
                    Identificador = a.item.Id.ToString(),
                    DataGravacao = a.item.DataImportacao,
                    NomeArquivo = a.item.NomeArquivo,
                    LayoutArquivo = "Selveren - Baixa",
                    TipoArquivo = "9d4928ff-a847-4613-8e40-d9fe3ea71cba",
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.item.Id, "9d4928ff-a847-4613-8e40-d9fe3ea71cba", IdCarteira),
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.ValorPago)),
                }).ToList();
        }
        /// <summary>
        /// Evrilin entries set Evrilin = true, and the paid total is the sum of TotalBaixado over the
        /// file's detail rows.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderBaixaEvrilin(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            List<HeaderArquivo> lstHeader = new List<HeaderArquivo>();
            // Evrilin headers are looked up by portfolio and may come back null, which the next
            // line handles.
            List<ArquivoHeaderBaixaEvrilin> header = importacaoNegocio.GetHeaderBaixaEvrilinByCarteira(IdCarteira);
            // Returns the empty list before the range filter and before any detail query.
            if (header == null || !header.Any()) return lstHeader;
            // The end of the range covers the whole dataFim day, so a dataFim at midnight still
            // includes files imported later that day.
            header = header.Where(x => x.DataImportacao >= dataInicial && x.DataImportacao < dataFim.Date.AddDays(1)).ToList();

            // Unlike the date-only layouts, the start bound compares the full timestamp. A
            // dataInicial of 10:00 on day D therefore drops a file imported at 09:00 on D but
            // keeps one imported at 15:00. Both total fields read the same detail list from the
            // pair, so text and number agree.
            return header.Select(item => new { item, detalhe = importacaoNegocio.ListarDetalhesBaixaEvrilinPorHeader(item.Id) })
                .Select(a => new HeaderArquivo
                {
                    Id = a.item.Id,
                    IdCarteira = IdCarteira.ToString(),
                    DataGravacao = a.item.DataImportacao,
                    NomeArquivo = a.item.NomeArquivo,
                    LayoutArquivo = "Evrilin - Baixa",
                    Identificador = "",
                    TipoArquivo = "d5654c15-0b5d-4402-a44b-e30b0d9776ba",
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.item.Id, "d5654c15-0b5d-4402-a44b-e30b0d9776ba", IdCarteira),
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.TotalBaixado)),
                    ValorTotalPagoNumber = a.detalhe.Sum(x => x.TotalBaixado),
                    ValorTotalNominalNumber = 0,
                    ValorReembolsoNumber = 0,
                    Evrilin = true
                }).ToList();
        }
    }
}
