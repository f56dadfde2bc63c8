/*
 * Builds the summary rows the import screens show for one portfolio's CNAB remittance files and
 * Evrilin remittance files that fall inside a date range. For each stored header it loads the
 * header's detail rows, derives an eligibility status, sums the monetary totals and any uploaded
 * reimbursement documents, and copies the approval trail of gestor, administrador, consultor and
 * custodiante together with flags saying whether each role may still act. Reimbursements and
 * future settlement dates are looked up by header id plus the file-type key string that each
 * method also writes into TipoArquivo. For CNAB rows only, when the portfolio's certifier is CRDC,
 * each unsigned row is checked against the CRDC signature service, and a confirmed signature is
 * saved on the header record before the returned rows are updated.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Enums;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Evrilin;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.CRDC;
using EnumStringValues;
using Newtonsoft.Json;
using NPOI.SS.Formula.Functions;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        /// <summary>
        /// Returns one HeaderArquivo per CNAB remittance header of the portfolio recorded within
        /// the range, or an empty list when the portfolio has no headers; it may also write
        /// signature status back to the database.
        /// </summary>
        List<HeaderArquivo> ConsultaHeaderCnab900Remessa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            var importacaoNegocio = new ImportacaoNegocio();
            var retorno = new List<HeaderArquivo>();
            // Every header of the portfolio is loaded and the date range is applied in memory
            // afterwards.
            var itens = importacaoNegocio.GetHeaderRemessaCnab900ByCarteira(IdCarteira);

            if (itens.Any())
            {
                // Only the date part of the recording date is compared, so a bare-date dataFim
                // includes its whole day. If dataInicial carries a time such as 10:00, files
                // recorded on that same day become midnight and fall below it, so they are
                // excluded.
                itens = itens.Where(x => x.DataGravacaoArquivo.Date >= dataInicial && x.DataGravacaoArquivo.Date <= dataFim).ToList();

                foreach (var item in itens)
                {
                    // Determinar se o arquivo é elegível ou não
                    var _cnab900Detalhes = importacaoNegocio.ListarDetalhesRemessaCnab900PorHeader(item.Id);

                    // The portfolio flag is read again for each header, and it decides whether any
                    // eligibility status is computed.
                    var carteiraElegebilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);

                    var statusElegbilidade = string.Empty;
                    // When the portfolio does not use eligibility, the status stays empty.
                    // Otherwise, detail rows that carry a reason are the rejected ones.
                    if (carteiraElegebilidade)
                    {
                        // Some rows with reasons and some without give "Parcialmente Rejeitado",
                        // while reasons on every row give "Rejeitado". A header with no detail
                        // rows has no row with a reason, so it counts as "Aceito".
                        if (_cnab900Detalhes.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        {
                            if (_cnab900Detalhes.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
                            {
                                statusElegbilidade = "Parcialmente Rejeitado";
                            }
                            else
                            {
                                statusElegbilidade = "Rejeitado";
                            }
                        }
                        else
                        {
                            statusElegbilidade = "Aceito";
                        }
                    }

                    // Sums the Valor of every reimbursement document uploaded for this header
                    // under the same file-type key used for TipoArquivo and LiquidacoesFuturas
                    // below.
                    var totalReembolso = ListarDocumentosUploadReembolso(item.Id, "0acc9999-bfa2-461c-9beb-9869a10bdb20").Sum(x => x.Valor);

                    // Both lists hold the same seven occurrence codes in a different order.
                    // Nominal and paid totals therefore leave out exactly the rows that the
                    // repurchase total takes in.
                    List<string> listOcorrencia = new List<string> { "74", "71", "72", "92", "93", "96", "97" };
                    List<string> listOcorrenciaRecompras = new List<string> { "93", "92", "71", "74", "72", "96", "97" };


                    // Nominal and paid totals sum only detail rows whose IdOcorrencia is outside
                    // the list, and each total is stored both formatted and as a number. For
                    // example, rows of 100 with code "01" and 40 with code "93" give a paid total
                    // of 100 and repurchases of 40. TermoCessao comes from the first detail row,
                    // or null if there is none. Gestor, consultor and custodiante may act again
                    // while they have no decision date or after a "Reprovado", but the
                    // administrador may act only while no date is set. Missing integration
                    // statuses default to pending texts.
                    retorno.Add(new HeaderArquivo
                    {
                        Id = item.Id,
                        IdCarteira = IdCarteira.ToString(),
                        ValorTotalNominal = NumberUtils.ConvertToNumberFormat(_cnab900Detalhes.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorTitulo)),
                        ValorTotalNominalNumber = (_cnab900Detalhes.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorTitulo)),
                        ValorTotalPago = NumberUtils.ConvertToNumberFormat(_cnab900Detalhes.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela)),
                        ValorTotalPagoNumber = (_cnab900Detalhes.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela)),
                        ValorRecompras = NumberUtils.ConvertToNumberFormat(_cnab900Detalhes.Where(a => listOcorrenciaRecompras.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela)),
                        ValorRecomprasNumber = (_cnab900Detalhes.Where(a => listOcorrenciaRecompras.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela)),

                        TermoCessao = _cnab900Detalhes.FirstOrDefault()?.NumeroTermoCessao,
                        ConsultorId = item.ConsultorId,
                        StatusElegibilidade = statusElegbilidade,
                        DataGravacao = item.DataGravacaoArquivo,
                        DataImportacao = item.DataImportacao,
                        Identificador = item.LiteralServico + " | " + item.NumeroSequencialArquivo,
                        StatusGestor = item.StatusAprovacaoGestor,
                        DataHoraGestor = item.DataGestor != null ? item.DataGestor.Value.ConvertToComplete() : "",
                        UsuarioGestor = item.UsuarioGestor,
                        LiberarStatusGestor = item.DataGestor == null ? true : item.StatusAprovacaoGestor == "Reprovado",
                        StatusAdministrador = item.StatusAprovacaoAdministrador,
                        DataHoraAdministrador = item.DataAdministrador != null ? item.DataAdministrador.Value.ConvertToComplete() : "",
                        UsuarioAdministrador = item.UsuarioAdministrador,
                        LiberarStatusAdministrador = item.DataAdministrador == null,
                        StatusConsultor = item.StatusAprovacaoConsultor,
                        DataHoraConsultor = item.DataConsultor != null ? item.DataConsultor.Value.ConvertToComplete() : "",
                        UsuarioConsultor = item.UsuarioConsultor,
                        LiberarStatusConsultor = item.DataConsultor == null || item.StatusAprovacaoConsultor == "Reprovado",
                        StatusCustodiante = item.StatusAprovacaoCustodiante,
                        DataHoraCustodiante = item.DataCustodiante != null ? item.DataCustodiante.Value.ConvertToComplete() : "",
                        UsuarioCustodiante = item.UsuarioCustodiante,
                        LiberarStatusCustodiante = item.DataCustodiante == null || item.StatusAprovacaoCustodiante == "Reprovado",
                        NomeArquivo = item.NomeArquivo,
                        LayoutArquivo = "CNAB 2000 - Remessa",
                        HasDataLiquidacao = true,
                        LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "0acc9999-bfa2-461c-9beb-9869a10bdb20", IdCarteira),
                        DataLiquidacao = item.DataLiquidacao,
                        TipoArquivo = "0acc9999-bfa2-461c-9beb-9869a10bdb20",
                        LiberarUpload = true,
                        HasIntegracaoCertificadora = true,
                        StatusIntegracao = string.IsNullOrEmpty(item.StatusIntegracao) ? "Pendente Assinatura" : item.StatusIntegracao,
                        ValorReembolso = NumberUtils.ConvertToNumberFormat(totalReembolso),
                        ValorReembolsoNumber = totalReembolso,

                        HasIntegracaoRegistradora = true,
                        StatusIntegracaoRegistradora = item.StatusIntegracaoRegistradora ?? "Pendente Registro",

                        HasIntegracaoRecContraparte = true,
                        StatusIntegracaoRecContraparte = item.StatusIntegracaoRecContraparte ?? "Pendente",

                        HasIntegracaoAdministradora = true,
                        StatusIntegracaoAdministradora = item.StatusIntegracaoAdministradora ?? "Pendente",

                        HasLiquidacao = true,
                        Liquidado = item.Liquidado
                    });
                }

                // Verificar as assinaturas do crdc
                var statusIntegracao = ObterCertificadoraByCarteira(IdCarteira.ToString());

                // The signature check runs only after all rows are built and only for the CRDC
                // certifier. Any other certifier returns the rows as built.
                if (statusIntegracao == Certificadora.CRDC)
                {
                    // The filter is deferred and is enumerated again by Any and by the foreach.
                    // Any row not already "Assinado" counts as pending, including the default
                    // "Pendente Assinatura".
                    var pendentes = retorno.Where(x => x.StatusIntegracao != "Assinado");
                    // With nothing pending, the rows are returned without creating any client or
                    // making any external call.
                    if (pendentes == null || !pendentes.Any()) return retorno;

                    var demaisNegocio = new DemaisParticipantesNegocio();
                    var idsHeadersAssinados = new List<int>();
                    var _importacaoNegocio = new ImportacaoNegocio();
                    var crdcClient = new StatusAssinaturaIntegrationClient();
                    foreach (var pendente in pendentes)
                    {
                        // A null consultant id is replaced by 0 on the row itself, so the .Value
                        // read on the next line cannot fail. A lookup that finds no participant
                        // skips the row.
                        pendente.ConsultorId = pendente.ConsultorId ?? 0;

                        var consultor = demaisNegocio.ListarPrimeiroPor(x => x.Id == pendente.ConsultorId.Value);

                        // Rows without a consultant keep their current status and are not queried.
                        if (consultor == null) continue;

                        var statusAssinatura = new statusAssinatura
                        {
                            cnpjConsultora = consultor.CpfCnpj.LimparCnpj(),
                            identificador = pendente.TermoCessao
                        };

                        // The query sends the consultant's CNPJ, cleaned by LimparCnpj, together
                        // with the row's TermoCessao as the identifier, so rows sharing a
                        // TermoCessao and consultant get the same answer.
                        var retornoStatus = crdcClient.retornoStatusAssinatura(statusAssinatura);

                        // Only the exact text "SIM" counts as signed. A null operacao or any other
                        // value leaves the row pending.
                        if (retornoStatus.operacao?.consultoraAssinou != "SIM") continue;

                        // The header is located by the id of the pending row that was queried.
                        var header = _importacaoNegocio.GetHeaderRemessaCnab900ById(pendente.Id);
                        // The status is saved on the stored header first, so the signature is kept
                        // for later queries even though only the in-memory rows are returned here.
                        header.StatusIntegracao = "Assinado";

                        _importacaoNegocio.AtualizarHeaderRemessaCnab900(header);

                        idsHeadersAssinados.Add(header.Id);
                    }

                    // The ids gathered in the loop are applied to the returned rows, so those rows
                    // show "Assinado" on this same call.
                    retorno.ForEach(x =>
                    {
                        if (idsHeadersAssinados.Contains(x.Id))
                        {
                            x.StatusIntegracao = "Assinado";
                        }
                    });

                    return retorno;
                }
            }

            // Reached when the portfolio has no headers or its certifier is not CRDC. Rows
            // filtered out by date still lead here with an empty list.
            return retorno;
        }

        /// <summary>
        /// Builds the same summary rows for Evrilin remittances. It has no certifier step and no
        /// signature lookup.
        /// </summary>
        List<HeaderArquivo> ConsultaHeaderRemessaEvrilin(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            var importacaoNegocio = new ImportacaoNegocio();
            var retorno = new List<HeaderArquivo>();
            // Evrilin headers are loaded in full and filtered in memory, the same way as the CNAB
            // headers.
            var itens = importacaoNegocio.GetHeaderRemessaEvrilinByCarteira(IdCarteira);

            if (itens.Any())
            {
                // Evrilin headers are filtered by import day, not recording date, and both ends are
                // inclusive.
                itens = itens.Where(x => x.DataImportacao.Date >= dataInicial && x.DataImportacao.Date <= dataFim).ToList();

                foreach (var item in itens)
                {
                    //Determinar se arquivo é elegível ou não
                    var _arquivosDetalhes = importacaoNegocio.ListarDetalhesRemessaEvrilinPorHeader(item.Id);
                    // Uses the same three-way eligibility rule as the CNAB method, based on
                    // MotivosElegibilidade in the Evrilin detail rows, and also yields an empty
                    // status when the portfolio flag is off.
                    var carteiraElegebilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);
                    var statusElegbilidade = string.Empty;
                    // An Evrilin header with no detail rows is reported as "Aceito" whenever the
                    // portfolio uses eligibility.
                    if (carteiraElegebilidade)
                    {
                        if (_arquivosDetalhes.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        {
                            if (_arquivosDetalhes.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
                            {
                                statusElegbilidade = "Parcialmente Rejeitado";
                            }
                            else
                            {
                                statusElegbilidade = "Rejeitado";
                            }
                        }
                        else
                        {
                            statusElegbilidade = "Aceito";
                        }
                    }

                    // Reimbursements and settlement dates use the Evrilin file-type key, which is
                    // kept separate from the CNAB key so the two kinds of document never mix.
                    var totalReembolso = ListarDocumentosUploadReembolso(item.Id, "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1").Sum(x => x.Valor);

                    // Totals sum all detail rows with no occurrence filter, using ValorParcela for
                    // nominal and ValorAquisicao for paid, and repurchases are always zero.
                    // DataGravacao comes from the first detail's DataBase, or null if there are no
                    // details. There is no identifier or settlement date, the certifier flag is
                    // off with an empty status, and Evrilin marks the row for the view.
                    retorno.Add(new HeaderArquivo
                    {
                        Id = item.Id,
                        IdCarteira = IdCarteira.ToString(),
                        ValorTotalNominal = _arquivosDetalhes.Sum(x => x.ValorParcela).ConvertToNumberFormat(),
                        ValorTotalNominalNumber = _arquivosDetalhes.Sum(x => x.ValorParcela),
                        ValorTotalPago = _arquivosDetalhes.Sum(x => x.ValorAquisicao).ConvertToNumberFormat(),
                        ValorTotalPagoNumber = _arquivosDetalhes.Sum(x => x.ValorAquisicao),
                        ValorRecompras = decimal.Zero.ConvertToNumberFormat(),
                        ValorRecomprasNumber = decimal.Zero,
                        StatusElegibilidade = statusElegbilidade,
                        DataGravacao = _arquivosDetalhes.FirstOrDefault()?.DataBase,
                        DataImportacao = item.DataImportacao,
                        Identificador = "",
                        StatusGestor = item.StatusAprovacaoGestor,
                        DataHoraGestor = item.DataGestor != null ? item.DataGestor.Value.ConvertToComplete() : "",
                        UsuarioGestor = item.UsuarioGestor,
                        LiberarStatusGestor = item.DataGestor == null ? true : item.StatusAprovacaoGestor == "Reprovado",
                        StatusAdministrador = item.StatusAprovacaoAdministrador,
                        DataHoraAdministrador = item.DataAdministrador != null ? item.DataAdministrador.Value.ConvertToComplete() : "",
                        UsuarioAdministrador = item.UsuarioAdministrador,
                        LiberarStatusAdministrador = item.DataAdministrador == null,
                        StatusConsultor = item.StatusAprovacaoConsultor,
                        DataHoraConsultor = item.DataConsultor != null ? item.DataConsultor.Value.ConvertToComplete() : "",
                        UsuarioConsultor = item.UsuarioConsultor,
                        LiberarStatusConsultor = item.DataConsultor == null || item.StatusAprovacaoConsultor == "Reprovado",
                        StatusCustodiante = item.StatusAprovacaoCustodiante,
                        DataHoraCustodiante = item.DataCustodiante != null ? item.DataCustodiante.Value.ConvertToComplete() : "",
                        UsuarioCustodiante = item.UsuarioCustodiante,
                        LiberarStatusCustodiante = item.DataCustodiante == null || item.StatusAprovacaoCustodiante == "Reprovado",
                        NomeArquivo = item.NomeArquivo,
                        LayoutArquivo = "Remessa Evrilin",
                        HasDataLiquidacao = true,
                        LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1", IdCarteira),
                        DataLiquidacao = null,
                        TipoArquivo = "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1",
                        LiberarUpload = true,
                        HasIntegracaoCertificadora = false,
                        StatusIntegracao = "",
                        ValorReembolso = NumberUtils.ConvertToNumberFormat(totalReembolso),
                        ValorReembolsoNumber = totalReembolso,

                        Evrilin = true,
                    });
                }
            }

            // The list is empty when the portfolio has no Evrilin headers or none were imported
            // within the range.
            return retorno;
        }
    }
}
