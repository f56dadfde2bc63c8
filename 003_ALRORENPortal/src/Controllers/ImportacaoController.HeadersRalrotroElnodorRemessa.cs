/*
 * Builds the rows of the remittance import listing for one carteira (IdCarteira) over a date
 * range, for two file layouts. Each stored file header is read with its detail items through
 * ImportacaoNegocio, and the item values are summed and mapped with approval and integration
 * states into a HeaderArquivo. For the CNAB 444 layout, a header may also trigger a remote status
 * query for counterparty 7. Once all its rows are built, ValidaAssinaturaCRDC polls a web-service
 * client for pending signatures, saves any confirmed ones and returns their ids so the caller can
 * patch the in-memory rows. The Elnodor layout path only reads and aggregates.
 */
using Atlas.Rec.ExternalServices.CertificadoraId;
using Atlas.Rec.Utils.Enums;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.API.Integracao.Id.Response.Operacao;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Importacao;
using EvraTix;
using ALROREN.Portal.crdc.cli;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Numbers = Atlas.Rec.Utils.Utils.NumberUtils;
using DateTimeUtils = Atlas.Rec.Utils.Utils.DateTimeUtils;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController
    {
        /// <summary>
        /// Returns one HeaderArquivo per stored CNAB 444 header of the carteira whose recording
        /// date falls in range, or an empty list when the carteira has no headers. Rows keep the
        /// order GetHeaderRemessaRalrotroByCarteira returns them in; they are filtered but not
        /// re-sorted.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderRalrotroRemessa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            List<HeaderArquivo> headerArquivos = new List<HeaderArquivo>();
            List<ArquivoHeaderRemessaRalrotro> lst = importacaoNegocio.GetHeaderRemessaRalrotroByCarteira(IdCarteira);
            if (lst.Any())
            {
                // Only the date part of DataGravacaoArquivo is compared, against the bounds as
                // given. When dataFim is at midnight, a header recorded at any time on that day is
                // kept. When dataInicial carries a time of day, headers from that first day are
                // dropped.
                lst = lst.Where(x => x.DataGravacaoArquivo.Date >= dataInicial && x.DataGravacaoArquivo.Date <= dataFim).ToList();

                // Loaded once and shared by every header below, both for the registration-order
                // flags and for the counterparty check.
                var carteira = new CarteiraNegocio().GetCarteiraById(IdCarteira);

                foreach (ArquivoHeaderRemessaRalrotro item in lst)
                {
                    // Detail rows for this header; all totals, the eligibility status and
                    // TermoCessao come from them, so an empty list yields zero totals and a null
                    // TermoCessao.
                    List<ArquivoRemessaRalrotro> itensRemessa = importacaoNegocio.ListarDetalhesRemessaRalrotroPorHeader(item.Id);

                    bool carteiraUsaElegibilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);

                    string statusElegibilidade = string.Empty;
                    // The status stays empty when the carteira does not use eligibility; otherwise
                    // an item counts as rejected when MotivosElegibilidade has text. Example: with
                    // three items, one filled reason gives Parcialmente Rejeitado, three filled
                    // give Rejeitado, and none filled (or no items at all) gives Aceito.
                    if (carteiraUsaElegibilidade)
                    {
                        if (itensRemessa.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        {
                            if (itensRemessa.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
                            {
                                statusElegibilidade = "Parcialmente Rejeitado";
                            }
                            else
                            {
                                statusElegibilidade = "Rejeitado";
                            }
                        }
                        else
                        {
                            statusElegibilidade = "Aceito";
                        }
                    }

                    // Codes in listOcorrencia are left out of the nominal total and counted
                    // negative in the paid total; codes in listOcorrenciaRecompras feed the
                    // buyback total. The two lists are separate, so editing one changes only the
                    // figures built from it.
                    List<string> listOcorrencia = new List<string>() { "74", "71", "72", "92", "93", "96", "97" };
                    List<string> listOcorrenciaRecompras = new List<string>() { "74", "71", "72", "92", "93", "96", "97" };

                    // The release flags decide which integration actions the row enables; they
                    // stay false unless Registradora is 2 and OrdemRegistroAssinatura is positive.
                    var registradoraGrafeno = carteira.Registradora == 2;
                    var ordemRegistradora = registradoraGrafeno && (carteira.OrdemRegistroAssinatura > 0);
                    var liberarRegistradora = false;
                    var liberarCertificadora = false;

                    // OrdemRegistroAssinatura picks the sequence. 1 releases signing at once and
                    // registration only after StatusIntegracao is Assinado. 2 releases
                    // registration at once and signing only after StatusIntegracaoRegistradora is
                    // Registrado. 3 releases both, and any other positive value leaves both false.
                    if (ordemRegistradora)
                    {
                        if (carteira.OrdemRegistroAssinatura == 1)
                        {
                            liberarCertificadora = true;
                            if (item.StatusIntegracao == "Assinado")
                                liberarRegistradora = true;
                        }

                        if (carteira.OrdemRegistroAssinatura == 2)
                        {
                            liberarRegistradora = true;
                            if (item.StatusIntegracaoRegistradora == "Registrado")
                                liberarCertificadora = true;
                        }

                        if (carteira.OrdemRegistroAssinatura == 3)
                        {
                            liberarCertificadora = true;
                            liberarRegistradora = true;
                        }
                    }

                    // Fallback administrator status; it reaches the row only when
                    // item.StatusIntegracaoAdministradora is null, because the ?? in the
                    // initializer prefers the stored value.
                    var retornoStatusFormatado = "Enviado. Aguardando retorno... ";

                    // Consulta status na API ID para contraparte ID
                    if (carteira.Contraparte == 7 &&
                        item.StatusIntegracao != "Assinado")
                    {
                        // The remote query runs only when both the carteira token and the header's
                        // IdIntegracaoAdministradora are non-empty. A non-200 reply, or a body
                        // with neither a successful model nor errors, keeps the fallback text. Any
                        // exception replaces that text with its message instead of aborting the
                        // listing.
                        try
                        {
                            var tokenContraparte = carteira.TokenContraparte;

                            if (!string.IsNullOrEmpty(tokenContraparte) && !string.IsNullOrEmpty(item.IdIntegracaoAdministradora))
                            {
                                var integracaoContraparteIdService = new IntegracaoCertificadoraIdService(tokenContraparte);
                                var statusResponse = integracaoContraparteIdService.ConsultarOperacao(item.IdIntegracaoAdministradora);

                                if (statusResponse.StatusCode == 200)
                                {
                                    var objectDeserialized = JsonConvert.DeserializeObject<ConsultaStatusOperacaoApiResponseIdDto>(statusResponse.Content);
                                    if (objectDeserialized != null && objectDeserialized.Success && objectDeserialized.Model != null)
                                    {
                                        var statusAPI = objectDeserialized.Model.Status;
                                        // Statuses missing from StatusIdMap are shown exactly as
                                        // the API returned them.
                                        var statusTraduzido = StatusIdMap.ContainsKey(statusAPI) ? StatusIdMap[statusAPI] : statusAPI;
                                        retornoStatusFormatado = statusTraduzido;
                                    }
                                    else if (objectDeserialized != null && objectDeserialized.Errors != null && objectDeserialized.Errors.Any())
                                    {
                                        // The errors are joined with a comma and a space, so two
                                        // errors read as "first, second".
                                        retornoStatusFormatado = string.Join(", ", objectDeserialized.Errors);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            retornoStatusFormatado = "Erro ao consultar status ID: " + ex.Message;
                        }
                    }

                    // Each *Number field and its formatted twin are computed separately from the
                    // same expression, so an edit must change both. Worked totals: item A (code
                    // 01, ValorTitulo 100, ValorPresenteParcela 90) and item B (code 71,
                    // ValorTitulo 50, ValorPresenteParcela 40) give nominal 100, paid 90 - 40 = 50
                    // and buybacks 40.
                    headerArquivos.Add(new HeaderArquivo
                    {
                        Id = item.Id,
                        IdCarteira = IdCarteira.ToString(),
                        ValorTotalNominalNumber = itensRemessa.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorTitulo),
                        ValorTotalNominal = Numbers.ConvertToNumberFormat(itensRemessa.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorTitulo)),
                        ValorTotalPagoNumber = itensRemessa.Sum(x => listOcorrencia.Contains(x.IdOcorrencia) ? x.ValorPresenteParcela * -1 : x.ValorPresenteParcela),
                        ValorTotalPago = Numbers.ConvertToNumberFormat(itensRemessa.Sum(x => listOcorrencia.Contains(x.IdOcorrencia) ? x.ValorPresenteParcela * -1 : x.ValorPresenteParcela)),
                        ValorRecompras = Numbers.ConvertToNumberFormat(itensRemessa.Where(a => listOcorrenciaRecompras.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela)),
                        ValorRecomprasNumber = itensRemessa.Where(a => listOcorrenciaRecompras.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela),
                        TermoCessao = itensRemessa.FirstOrDefault()?.NumeroTermoCessao,
                        ConsultorId = item.ConsultorId,
                        StatusElegibilidade = statusElegibilidade,
                        DataGravacao = item.DataGravacaoArquivo,
                        Identificador = $"{item.LiteralServico} | {item.NumeroSequencialArquivo}",
                        StatusGestor = item.StatusAprovacaoGestor,
                        DataHoraGestor = item.DataGestor.HasValue ? DateTimeUtils.ConvertToComplete(item.DataGestor.Value) : "",
                        UsuarioGestor = item.UsuarioGestor,
                        LiberarStatusGestor = item.DataGestor == null || item.StatusAprovacaoGestor == "Reprovado",
                        StatusAdministrador = item.StatusAprovacaoAdministrador,
                        DataHoraAdministrador = item.DataAdministrador.HasValue ? DateTimeUtils.ConvertToComplete(item.DataAdministrador.Value) : "",
                        UsuarioAdministrador = item.UsuarioAdministrador,
                        LiberarStatusAdministrador = item.DataAdministrador == null,
                        StatusConsultor = item.StatusAprovacaoConsultor,
                        DataHoraConsultor = item.DataConsultor.HasValue ? DateTimeUtils.ConvertToComplete(item.DataConsultor.Value) : "",
                        UsuarioConsultor = item.UsuarioConsultor,
                        LiberarStatusConsultor = item.DataConsultor == null || item.StatusAprovacaoConsultor == "Reprovado",
                        StatusCustodiante = item.StatusAprovacaoCustodiante,
                        DataHoraCustodiante = item.DataCustodiante.HasValue ? DateTimeUtils.ConvertToComplete(item.DataCustodiante.Value) : "",
                        UsuarioCustodiante = item.UsuarioCustodiante,
                        LiberarStatusCustodiante = item.DataCustodiante == null || item.StatusAprovacaoCustodiante == "Reprovado",
                        NomeArquivo = item.NomeArquivo,
                        LayoutArquivo = "CNAB 444 - Remessa",
                        HasDataLiquidacao = true,
                        LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "71f94251-425f-4dce-b631-c695224001a4", IdCarteira),
                        DataLiquidacao = item.DataLiquidacao,
                        TipoArquivo = "71f94251-425f-4dce-b631-c695224001a4",
                        LiberarUpload = true,
                        HasIntegracaoCertificadora = true,
                        StatusIntegracao = string.IsNullOrEmpty(item.StatusIntegracao) ? "Pendente Assinatura" : item.StatusIntegracao,
                        ValorReembolsoNumber = ListarDocumentosUploadReembolso(item.Id, "71f94251-425f-4dce-b631-c695224001a4").Sum(x => x.Valor),
                        ValorReembolso = Numbers.ConvertToNumberFormat(ListarDocumentosUploadReembolso(item.Id, "71f94251-425f-4dce-b631-c695224001a4").Sum(x => x.Valor)),
                        HasIntegracaoRegistradora = true,
                        StatusIntegracaoRegistradora = item.StatusIntegracaoRegistradora ?? "Pendente Registro",
                        Grafeno = registradoraGrafeno,
                        LiberarCertificadora = liberarCertificadora,
                        LiberarRegistradora = liberarRegistradora,
                        HasIntegracaoRecContraparte = true,
                        StatusIntegracaoRecContraparte = item.StatusIntegracaoRecContraparte ?? "Pendente",
                        HasIntegracaoAdministradora = true,
                        StatusIntegracaoAdministradora = item.StatusIntegracaoAdministradora ?? retornoStatusFormatado,
                        HasLiquidacao = true,
                        Liquidado = item.Liquidado
                    });
                }
                // Signature polling applies only when the carteira's certificadora is
                // Certificadora.Crdc; for any other value the rows are returned as built.
                var certificadora = ObterCertificadoraByCarteira(IdCarteira.ToString());

                if (certificadora != Certificadora.Crdc)
                    return headerArquivos;

                // A lazy query over headerArquivos, not a copy. ValidaAssinaturaCRDC enumerates it
                // again and sees the same row objects, whose empty StatusIntegracao values were
                // set to Pendente Assinatura above.
                var dadosPendenteAssinatura = headerArquivos.Where(x => x.StatusIntegracao != "Assinado");

                // Returns early when every row is already Assinado, so no web-service client is
                // created.
                if (dadosPendenteAssinatura != null && !dadosPendenteAssinatura.Any())
                    return headerArquivos;

                // Filled by ValidaAssinaturaCRDC with the ids it has just saved as signed; it
                // stays empty if that call fails early, since the call swallows its exceptions.
                var idsHeadersAssinados = new List<int>();
                ValidaAssinaturaCRDC(IdCarteira, headerArquivos, dadosPendenteAssinatura, idsHeadersAssinados);

                // Copies the saved update onto the returned rows, so the listing shows Assinado
                // without a second read from storage.
                headerArquivos.ForEach(x =>
                {
                    if (idsHeadersAssinados.Contains(x.Id))
                    {
                        x.StatusIntegracao = "Assinado";
                    }
                });

                return headerArquivos;
            }
            // Reached only when the carteira has no stored headers, so the list is empty.
            return headerArquivos;
        }

        /// <summary>
        /// Polls the signature status of pending rows. For each confirmation, it sets the stored
        /// header's StatusIntegracao to Assinado, saves it and appends its id to
        /// idsHeadersAssinados. Any exception outside the per-row try ends the whole pass silently,
        /// keeping the ids already appended.
        /// </summary>
        private static void ValidaAssinaturaCRDC(int IdCarteira, List<HeaderArquivo> dados, IEnumerable<HeaderArquivo> dadosPendenteAssinatura, List<int> idsHeadersAssinados)
        {
            try
            {
                var dadosDemaisParticipantesNegocio = new DemaisParticipantesNegocio();
                var importacoesHeaderArquivoNegocio = new ImportacaoNegocio();

                statusAssinatura statusAssinatura;
                retornoStatus retornoStatus;
                DemaisParticipantesModel participanteConsultora;

                // A single client instance serves every row in the loop.
                var clienteWs = new global::ALROREN.Portal.crdc.cli.v1();

                // The carteira is reloaded by id; its IdConsultor selects the consultant
                // participant used for every row.
                CarteiraModel cart = (from a in new CarteiraNegocio().ListarPor(a => a.Id == IdCarteira)
                                      select a).FirstOrDefault();

                // Only rows whose status contains AGUARDANDO, in any letter case, are queried. The
                // default Pendente Assinatura does not match, so rows never sent for signing are
                // skipped.
                foreach (var item in dadosPendenteAssinatura.Where(a => a.StatusIntegracao.ToUpper().Contains("AGUARDANDO")))
                {
                    // Replaces a null ConsultorId with 0 on the row object that the caller
                    // returns.
                    item.ConsultorId = item.ConsultorId ?? 0;

                    // Looked up again for each row with the same carteira consultant; when no
                    // participant is found, the row is skipped without a service call.
                    participanteConsultora = dadosDemaisParticipantesNegocio.ListarPrimeiroPor(x => x.Id == cart.IdConsultor);

                    if (participanteConsultora == null)
                        continue;

                    // A failure for one row, such as a service error or an identifier that will
                    // not parse, skips only that row.
                    try
                    {
                        // The request pairs the consultant's CpfCnpj, passed through LimparCnpj,
                        // with the header id as text; that id is what the reply's identificador is
                        // later parsed from.
                        statusAssinatura = new statusAssinatura()
                        {
                            cnpjConsultora = participanteConsultora.CpfCnpj.LimparCnpj(),
                            identificador = item.Id.ToString()
                        };

                        retornoStatus = clienteWs.retornoStatusAssinatura(statusAssinatura);

                        // Only the exact string SIM counts as signed; a null operacao reads as not
                        // signed.
                        if (retornoStatus.operacao?.consultoraAssinou == "SIM")
                        {
                            // The header is reloaded by the identifier in the reply, not by
                            // item.Id. That stored header's id is the one added, so the caller
                            // patches whichever row the service named.
                            var arquivo = importacoesHeaderArquivoNegocio.GetHeaderRemessaRalrotroById(int.Parse(retornoStatus.operacao.identificador));
                            arquivo.StatusIntegracao = "Assinado";
                            importacoesHeaderArquivoNegocio.AtualizarHeaderRemessaRalrotro(arquivo);
                            idsHeadersAssinados.Add(arquivo.Id);
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This does the same listing for the Elnodor layout, without the outside status lookup,
        /// without occurrence-code exclusions, and without buyback figures.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderElnodorRemessa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            List<HeaderArquivo> headerArquivos = new List<HeaderArquivo>();
            List<ArquivoHeaderRemessaNorrevia> lst = importacaoNegocio.GetHeaderRemessaNorreviaByCarteira(IdCarteira);
            if (lst.Any())
            {
                // Uses the same date-only comparison as the CNAB 444 path, so a dataInicial with a
                // time of day drops that first day's headers.
                lst = lst.Where(x => x.DataGravacao.Date >= dataInicial && x.DataGravacao.Date <= dataFim).ToList();

                foreach (ArquivoHeaderRemessaNorrevia item in lst)
                {
                    List<ArquivoRemessaNorrevia> itensRemessa = importacaoNegocio.ListarDetalhesRemessaNorreviaPorHeader(item.Id);

                    // The eligibility rule below matches the CNAB 444 path, so an empty detail
                    // list yields Aceito when eligibility is on.
                    bool carteiraUsaElegibilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);

                    string statusElegibilidade = string.Empty;
                    if (carteiraUsaElegibilidade)
                    {
                        if (itensRemessa.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        {
                            if (itensRemessa.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
                            {
                                statusElegibilidade = "Parcialmente Rejeitado";
                            }
                            else
                            {
                                statusElegibilidade = "Rejeitado";
                            }
                        }
                        else
                        {
                            statusElegibilidade = "Aceito";
                        }
                    }

                    // Totals are plain sums over all items of ValorNominalSacado and
                    // ValorPresenteTitulo. For example, nominal values 100 and 50 with present
                    // values 90 and 45 give 150 and 135. No HasIntegracao* flag, integration
                    // status, LiberarCertificadora or LiberarRegistradora is set, so these keep
                    // HeaderArquivo's defaults. Identificador uses NomeCliente where the CNAB 444
                    // path uses LiteralServico.
                    headerArquivos.Add(new HeaderArquivo
                    {
                        Id = item.Id,
                        IdCarteira = IdCarteira.ToString(),
                        ValorTotalNominalNumber = itensRemessa.Sum(x => x.ValorNominalSacado),
                        ValorTotalNominal = Numbers.ConvertToNumberFormat(itensRemessa.Sum(x => x.ValorNominalSacado)),
                        ValorTotalPagoNumber = itensRemessa.Sum(x => x.ValorPresenteTitulo),
                        ValorTotalPago = Numbers.ConvertToNumberFormat(itensRemessa.Sum(x => x.ValorPresenteTitulo)),
                        StatusElegibilidade = statusElegibilidade,
                        DataGravacao = item.DataGravacao,
                        Identificador = $"{item.NomeCliente} | {item.NumeroSequencialArquivo}",
                        StatusGestor = item.StatusAprovacaoGestor,
                        DataHoraGestor = item.DataGestor.HasValue ? DateTimeUtils.ConvertToComplete(item.DataGestor.Value) : "",
                        UsuarioGestor = item.UsuarioGestor,
                        LiberarStatusGestor = item.DataGestor == null || item.StatusAprovacaoGestor == "Reprovado",
                        StatusAdministrador = item.StatusAprovacaoAdministrador,
                        DataHoraAdministrador = item.DataAdministrador.HasValue ? DateTimeUtils.ConvertToComplete(item.DataAdministrador.Value) : "",
                        UsuarioAdministrador = item.UsuarioAdministrador,
                        LiberarStatusAdministrador = item.DataAdministrador == null,
                        StatusConsultor = item.StatusAprovacaoConsultor,
                        DataHoraConsultor = item.DataConsultor.HasValue ? DateTimeUtils.ConvertToComplete(item.DataConsultor.Value) : "",
                        UsuarioConsultor = item.UsuarioConsultor,
                        LiberarStatusConsultor = item.DataConsultor == null || item.StatusAprovacaoConsultor == "Reprovado",
                        StatusCustodiante = item.StatusAprovacaoCustodiante,
                        DataHoraCustodiante = item.DataCustodiante.HasValue ? DateTimeUtils.ConvertToComplete(item.DataCustodiante.Value) : "",
                        UsuarioCustodiante = item.UsuarioCustodiante,
                        LiberarStatusCustodiante = item.DataCustodiante == null || item.StatusAprovacaoCustodiante == "Reprovado",
                        NomeArquivo = item.NomeArquivo,
                        LayoutArquivo = "Elnodor - Remessa",
                        HasDataLiquidacao = true,
                        LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "a5b5bdb4-c614-443e-a736-3f483615e8a8", IdCarteira),
                        DataLiquidacao = item.DataLiquidacao,
                        TipoArquivo = "a5b5bdb4-c614-443e-a736-3f483615e8a8",
                        LiberarUpload = true,
                        ValorReembolso = Numbers.ConvertToNumberFormat(ListarDocumentosUploadReembolso(item.Id, "a5b5bdb4-c614-443e-a736-3f483615e8a8").Sum(x => x.Valor)),
                        ValorReembolsoNumber = ListarDocumentosUploadReembolso(item.Id, "a5b5bdb4-c614-443e-a736-3f483615e8a8").Sum(x => x.Valor)
                    });
                }
            }
            // Empty when the carteira has no headers or none fall in the range.
            return headerArquivos;
        }
    }
}
