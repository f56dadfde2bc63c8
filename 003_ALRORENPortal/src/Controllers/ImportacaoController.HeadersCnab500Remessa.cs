/*
 * Builds the header rows listed for one portfolio (carteira) whose CNAB 500 remittance files were
 * recorded within a date range. Each header's detail lines are loaded and summed into nominal,
 * paid, buyback and reimbursement totals, an eligibility status is derived, and the approval and
 * integration fields are copied into a HeaderArquivo. When the portfolio's certifier is
 * Certidigital, each row not yet marked "Assinado" is checked against the signature status
 * service. Rows that the service reports as signed are saved as signed and also changed in the
 * list that is returned.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Enums;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using ALROREN.Model.Sacado;
using ALROREN.Model.ViewModel;
using EvraTix;
using Newtonsoft.Json;
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Web.Mvc;
using AutoMapper;

using ALROREN.Portal.CRDC;
using System.ServiceModel;

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        /// <summary>
        /// Returns an empty list when the portfolio has no headers. The range check compares only
        /// the date part of DataGravacaoArquivo, and both ends are inclusive.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderCnab500RemessaRalrotro(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            // This one ImportacaoNegocio instance is used both for the header query and for each
            // header's detail query inside the loop.
            var importacaoNegocio = new ImportacaoNegocio();
            List<HeaderArquivo> arquivoHeaderListaParaView = new List<HeaderArquivo>();
            List<ArquivoHeaderCnab500RemessaRalrotro> listHeader = importacaoNegocio.GetHeaderRemessaRalrotroCnab500ByCarteira(IdCarteira);


            if (listHeader.Any())
            {
                // Only headers that pass this filter get detail queries, totals and signature
                // checks.
                listHeader = listHeader.Where(x => x.DataGravacaoArquivo.Date >= dataInicial && x.DataGravacaoArquivo.Date <= dataFim).ToList();
                foreach (var item in listHeader)
                {
                    var listDetalhes = importacaoNegocio.ListarDetalhesRemessaRalrotroCnab500PorHeader(item.Id);

                    // Eligibility depends only on the portfolio, but it is asked again for every
                    // header. When it is false, statusEleg stays empty.
                    bool elegibilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);
                    var statusEleg = string.Empty;

                    if (elegibilidade)
                    {
                        // A detail counts as rejected when MotivosElegibilidade has text. With
                        // three details where one has reasons, the result is "Parcialmente
                        // Rejeitado". With all three having reasons it is "Rejeitado". With none,
                        // or with no details at all, it is "Aceito".
                        if (listDetalhes.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                        {
                            if (listDetalhes.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
                            { statusEleg = "Parcialmente Rejeitado"; }
                            else
                            { statusEleg = "Rejeitado"; }
                        }
                        else
                        {
                            statusEleg = "Aceito";
                        }
                    }

                    // The same type-key literal is passed here, to GerarListaDatasLiquidacoes and
                    // to TipoArquivo, so all three must stay identical for the reimbursement
                    // total, the settlement dates and the row type to refer to the same kind of
                    // document.
                    var totalReembolso = ListarDocumentosUploadReembolso(item.Id, "2152abe2-11fe-4678-bf5f-dfac102f9a90").Sum(x => x.Valor);


                    // listOcorrencia and listOcorrenciaRecompras hold the same codes. The first
                    // removes those details from the nominal and paid totals, and the second adds
                    // them up as buybacks.
                    List<string> listOcorrencia = new List<string> { "74", "71", "72", "92", "93", "96", "97" };
                    List<string> listOcorrenciaBaixas = new List<string> { "02", "14", "77", "75", "76", "7", "22" };
                    List<string> listOcorrenciaRecompras = new List<string> { "74", "71", "72", "92", "93", "96", "97" };
                    // Amount paid example: with detail "02" having ValorPago 100, detail "01"
                    // having ValorPresenteParcela 50, and detail "74" having ValorPresenteParcela
                    // 30, totalParcelaA is 50 and totalParcelaB is 100. ValorTotalPago is then
                    // 150, ValorRecompras is 30, and the nominal total leaves out the "74" line.
                    var totalParcelaA = listDetalhes.Where(a => !listOcorrencia.Contains(a.IdOcorrencia) && !listOcorrenciaBaixas.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela);
                    var totalParcelaB = listDetalhes.Where(a => listOcorrenciaBaixas.Contains(a.IdOcorrencia)).Sum(x => x.ValorPago);
                    var ValorTotalPago = totalParcelaA + totalParcelaB;


                    // Each amount is stored twice, once as formatted text and once as a number.
                    // The Liberar flags are true while no decision date exists. For gestor,
                    // consultor and custodiante they are also true after "Reprovado", but for
                    // administrador they depend only on the missing date. Null integration
                    // statuses are shown with default text.
                    arquivoHeaderListaParaView.Add(new HeaderArquivo()
                    {
                        Id = item.Id,
                        IdCarteira = IdCarteira.ToString(),
                        ValorTotalNominal = NumberUtils.ConvertToNumberFormat(listDetalhes.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorTitulo)),
                        ValorTotalNominalNumber = listDetalhes.Where(a => !listOcorrencia.Contains(a.IdOcorrencia)).Sum(x => x.ValorTitulo),
                        ValorTotalPago = NumberUtils.ConvertToNumberFormat(ValorTotalPago),
                        ValorTotalPagoNumber = ValorTotalPago,
                        ValorRecompras = NumberUtils.ConvertToNumberFormat(listDetalhes.Where(a => listOcorrenciaRecompras.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela)),
                        ValorRecomprasNumber = listDetalhes.Where(a => listOcorrenciaRecompras.Contains(a.IdOcorrencia)).Sum(x => x.ValorPresenteParcela),
                        TermoCessao = listDetalhes.FirstOrDefault()?.NumeroTermoCessao,
                        ConsultorId = item.ConsultorId,
                        StatusElegibilidade = statusEleg,
                        DataGravacao = item.DataGravacaoArquivo,
                        DataImportacao = item.DataImportacao,
                        Identificador = item.LiteralServico + " | " + item.NumeroSequencialArquivo,
                        StatusGestor = item.StatusAprovacaoGestor,
                        DataHoraGestor = item.DataGestor != null ? item.DataGestor.Value.ConvertToComplete() : "",
                        UsuarioGestor = item.UsuarioGestor,
                        LiberarStatusGestor = item.DataGestor == null || item.StatusAprovacaoGestor == "Reprovado",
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
                        LayoutArquivo = "CNAB 500 - Remessa",
                        //Liquidacoes
                        HasDataLiquidacao = true,
                        LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "2152abe2-11fe-4678-bf5f-dfac102f9a90", IdCarteira),
                        DataLiquidacao = item.DataLiquidacao,
                        //Liquidacoes
                        TipoArquivo = "2152abe2-11fe-4678-bf5f-dfac102f9a90",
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
                        Liquidado = item.Liquidado == true
                    });
                }

                // The certifier is looked up once for the whole portfolio, after every row has
                // been built.
                var certificadora = ObterCertificadoraByCarteira(IdCarteira.ToString());

                if (certificadora == Certificadora.Certidigital)
                {
                    // This is a lazy query over the row list. It is evaluated again by Any and by
                    // the foreach, so it sees each row's StatusIntegracao as it is at that moment.
                    var pendentes = arquivoHeaderListaParaView.Where(x => x.StatusIntegracao != "Assinado");
                    if (pendentes != null && pendentes.Any())
                    {
                        var daoDemaisParticipantes = new DemaisParticipantesNegocio();
                        var idsHeadersAssinados = new List<int>();
                        var importacaoNegocioAssinatura = new ImportacaoNegocio();

                        var integrationClient = new StatusAssinaturaIntegrationClient();

                        foreach (var pendente in pendentes)
                        {
                            //verifica se consultora assinou
                            pendente.ConsultorId = pendente.ConsultorId.GetValueOrDefault();
                            // Writing GetValueOrDefault back turns a missing consultant id into 0,
                            // so .Value cannot throw here. A row with no matching participant is
                            // skipped and keeps its status.
                            var consultora = daoDemaisParticipantes.ListarPrimeiroPor(x => x.Id == pendente.ConsultorId.Value);
                            if (consultora == null)
                                continue;

                            statusAssinatura status = new statusAssinatura();
                            // The request identifies the operation by the consultant's cleaned
                            // CNPJ and the row's TermoCessao, which is taken from the header's
                            // first detail line and can be null.
                            status.cnpjConsultora = consultora.CpfCnpj.LimparCnpj();
                            status.identificador = pendente.TermoCessao;

                            try
                            {
                                retornoStatus retorno = integrationClient.retornoStatusAssinatura(status);

                                if (retorno.operacao?.consultoraAssinou == "SIM")
                                {
                                    // The header that is updated is found from the identifier in
                                    // the service response, parsed as an int, not from the pending
                                    // row's Id. A non-numeric identifier throws and falls into the
                                    // catch below.
                                    var header = importacaoNegocioAssinatura.GetHeaderRemessaRalrotroCnab500ByIdReg(int.Parse(retorno.operacao.identificador));

                                    header.StatusIntegracao = "Assinado";
                                    importacaoNegocioAssinatura.AtualizarHeaderRemessaRalrotroCnab500(header);

                                    // The saved header's Id is collected so the matching view row
                                    // can be changed after the loop, without another database
                                    // read.
                                    idsHeadersAssinados.Add(header.Id);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                        // Only rows whose Id matches a header saved as signed are changed. Rows
                        // that were not confirmed keep "Pendente Assinatura" or their stored
                        // status.
                        arquivoHeaderListaParaView.ForEach(x =>
                        {
                            if (idsHeadersAssinados.Contains(x.Id))
                            {
                                x.StatusIntegracao = "Assinado";
                            }
                        });
                    }

                    // For every certifier and for an empty date range, the same list instance is
                    // returned, built with the totals above.
                    return arquivoHeaderListaParaView;
                }

                return arquivoHeaderListaParaView;
            }


            return arquivoHeaderListaParaView;
        }
    }
}
