/*
 * Builds the rows of an import-file listing for one carteira and date range, with one conversion
 * method per file layout: Elvolix remessa, Ralrotro retorno, Ralrotro RET baixa, Elnodor retorno
 * and Banco do Brasil baixa. Each method creates its own ImportacaoNegocio, fetches that layout's
 * headers for the carteira, and keeps those whose date falls inside the range by calendar day. It
 * then maps each kept header to a HeaderArquivo with a fixed layout label and file-type
 * identifier. Most methods also load each header's detail rows and sum them into paired decimal
 * and formatted-string fields. Every method passes the header id, its file-type identifier and the
 * carteira to GerarListaDatasLiquidacoes to fill future settlement dates.
 */
#region "usings"

#region "usings Atlas"

    using Atlas.Rec.Utils.Utils;

#endregion

#region "usings .NET"

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;

#endregion

#region "usings Projeto"

    using ALROREN.Model;
    using ALROREN.Model.Importacao;
    using ALROREN.Model.Importacao.Elvolix;
    using EvraTix;

#endregion

#endregion "usings"

namespace ALROREN.Portal.Controllers
{
    public partial class ImportacaoController : BaseController
    {
        #region "Métodos de conversao de objetos"

        /// <summary>
        /// Elvolix remessa is the only layout here that gets an eligibility status and the four
        /// approval stages (gestor, administrador, consultor, custodiante), each with status,
        /// formatted timestamp, user and a Liberar flag.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderRemessaElvolix(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();
            List<HeaderArquivo> headerArquivoList = new List<HeaderArquivo>();
            
            List<ArquivoHeaderRemessaElvolix> HeaderRemessaElvolixList = importacaoNegocio.GetHeaderRemessaElvolixByCarteira(IdCarteira);

            // An empty header list returns the empty result before any filtering or detail lookup.
            if (!HeaderRemessaElvolixList.Any()) return headerArquivoList;

            // Both bounds are inclusive and compared against the midnight Date of DataGeracao:
            // with dataInicial 01/03 and dataFim 31/03 at midnight, a file generated 31/03 at
            // 18:00 has Date 31/03 and is kept.
            HeaderRemessaElvolixList = HeaderRemessaElvolixList.Where(x => x.DataGeracao.Date >= dataInicial && x.DataGeracao.Date <= dataFim).ToList();
            foreach (var item in HeaderRemessaElvolixList)
            {
                // These detail rows drive both the eligibility status and every value sum below;
                // an empty list sums to zero.
                List<ArquivoRemessaElvolix> remessa = importacaoNegocio.ListarDetalhesRemessaElvolixPorHeader(item.Id);
                // When the carteira does not require eligibility, statusElegibilidade stays an
                // empty string.
                bool requerElegibilidade = new CarteiraNegocio().CarteiraElegebilidade(IdCarteira);
                string statusElegibilidade = string.Empty;
                if (requerElegibilidade)
                {
                    // A row counts as rejected when MotivosElegibilidade has text. For three rows
                    // with motives on one and none on two, both Any checks hold and the result is
                    // "Parcialmente Rejeitado"; motives on all three give "Rejeitado".
                    if (remessa.Any(x => !string.IsNullOrEmpty(x.MotivosElegibilidade)))
                    {
                        if (remessa.Any(x => string.IsNullOrEmpty(x.MotivosElegibilidade)))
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
                        // Also reached when remessa is empty, because Any on an empty list is
                        // false, so a header with no detail rows is "Aceito".
                        statusElegibilidade = "Aceito";
                    }
                }

                // Nominal and paid totals both come from the sum of ValorParcela. Liberar flags
                // for gestor, consultor and custodiante are true when the stage's date is null or
                // its status is "Reprovado". A stage dated with any other status is closed.
                // Administrador is released only while DataAdministrador is null. The
                // reimbursement value is the sum of Valor over ListarDocumentosUploadReembolso for
                // this header and type.
                headerArquivoList.Add(new HeaderArquivo
                {
                    Id = item.Id,
                    IdCarteira = IdCarteira.ToString(),
                    ValorTotalNominalNumber = remessa.Sum(x => x.ValorParcela),
                    ValorTotalNominal = NumberUtils.ConvertToNumberFormat(remessa.Sum(x => x.ValorParcela)),
                    ValorTotalPagoNumber = remessa.Sum(x => x.ValorParcela),
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(remessa.Sum(x => x.ValorParcela)),
                    StatusElegibilidade = statusElegibilidade,
                    DataGravacao = item.DataGeracao,
                    Identificador = item.NomeFundo ?? "",
                    StatusGestor = item.StatusAprovacaoGestor,
                    DataHoraGestor = item.DataGestor != null ? DateTimeUtils.ConvertToComplete((DateTime)item.DataGestor) : "",
                    UsuarioGestor = item.UsuarioGestor,
                    LiberarStatusGestor = item.DataGestor != null && item.StatusAprovacaoGestor != "Reprovado" ? false : true,
                    StatusAdministrador = item.StatusAprovacaoAdministrador,
                    DataHoraAdministrador = item.DataAdministrador != null ? DateTimeUtils.ConvertToComplete((DateTime)item.DataAdministrador) : "",
                    UsuarioAdministrador = item.UsuarioAdministrador,
                    LiberarStatusAdministrador = item.DataAdministrador != null ? false : true,
                    StatusConsultor = item.StatusAprovacaoConsultor,
                    DataHoraConsultor = item.DataConsultor != null ? DateTimeUtils.ConvertToComplete((DateTime)item.DataConsultor) : "",
                    UsuarioConsultor = item.UsuarioConsultor,
                    LiberarStatusConsultor = item.DataConsultor != null && item.StatusAprovacaoConsultor != "Reprovado" ? false : true,
                    StatusCustodiante = item.StatusAprovacaoCustodiante,
                    DataHoraCustodiante = item.DataCustodiante != null ? DateTimeUtils.ConvertToComplete((DateTime)item.DataCustodiante) : "",
                    UsuarioCustodiante = item.UsuarioCustodiante,
                    LiberarStatusCustodiante = item.DataCustodiante != null && item.StatusAprovacaoCustodiante != "Reprovado" ? false : true,
                    NomeArquivo = item.NomeArquivo,
                    LayoutArquivo = "Elvolix - Remessa",
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "266ec09f-bf92-4155-89a0-676ad8c2e674", IdCarteira),
                    DataLiquidacao = item.DataLiquidacao,
                    TipoArquivo = "266ec09f-bf92-4155-89a0-676ad8c2e674",
                    LiberarUpload = true,
                    ValorReembolso = NumberUtils.ConvertToNumberFormat(ListarDocumentosUploadReembolso(item.Id, "266ec09f-bf92-4155-89a0-676ad8c2e674").Sum(x => x.Valor)),
                    ValorReembolsoNumber = ListarDocumentosUploadReembolso(item.Id, "266ec09f-bf92-4155-89a0-676ad8c2e674").Sum(x => x.Valor)
                });
            }

            // Headers appear in the order the business layer returned them, minus those outside
            // the date range.
            return headerArquivoList;
        }

        /// <summary>
        /// Only header fields are mapped for Ralrotro retorno; no detail rows are read, so value
        /// and reimbursement fields are left unset here.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderRalrotroRetorno(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();

            List<ArquivoHeaderRetornoRalrotro> header = importacaoNegocio.GetHeaderRetornoRalrotroByIdCarteira(IdCarteira);
            // A null result yields an empty list; an empty list passes through the filter and
            // Select and also ends empty.
            if (header == null) return new List<HeaderArquivo>();
            // Kept when the calendar day of DataGravacaoArquivo lies between dataInicial and
            // dataFim, both inclusive.
            header = header.Where(x => x.DataGravacaoArquivo.Date >= dataInicial && x.DataGravacaoArquivo.Date <= dataFim).ToList();
            // Identificador joins LiteralServico and NumeroSequencialArquivo with " | ", so a
            // sequence of 12 appears after the literal as "… | 12".
            return header.Select(item => new HeaderArquivo
            {
                Id = item.Id,
                IdCarteira = IdCarteira.ToString(),
                DataGravacao = item.DataGravacaoArquivo,
                NomeArquivo = item.NomeArquivo,
                LayoutArquivo = "CNAB 444 - Retorno",
                TipoArquivo = "01692a43-b65e-417b-be75-ee1fa2a9a3b3",
                HasDataLiquidacao = true,
                LiquidacoesFuturas = GerarListaDatasLiquidacoes(item.Id, "01692a43-b65e-417b-be75-ee1fa2a9a3b3", IdCarteira),
                Identificador = $"{item.LiteralServico} | {item.NumeroSequencialArquivo}",
            }).ToList();
        }

        /// <summary>
        /// Ralrotro RET baixa headers get totals from their detail rows: nominal from ValorTitulo
        /// and paid from ValorPago. Reimbursement is fixed at zero.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderRalrotroRETBaixa(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();

            List<ArquivoHeaderBaixaRetRalrotro> header = importacaoNegocio.GetHeaderBaixaRetRalrotrotByCarteira(IdCarteira);
            // Null from the business layer becomes an empty list, as in the other retorno methods.
            if (header == null) return new List<HeaderArquivo>();
            header = header.Where(x => x.DataGravacaoArquivo.Date >= dataInicial && x.DataGravacaoArquivo.Date <= dataFim).ToList();

            // Each header is paired with its detail list in an anonymous object so both sums read
            // the same lookup; ToList runs the query at once, issuing one detail query per kept
            // header before returning.
            return header
                .Select(i => new { i, detalhe = importacaoNegocio.ListarDetalhesBaixaRETRalrotroPorIdHeader(i.Id) })
                .Select(a => new HeaderArquivo
                {
                    Id = a.i.Id,
                    IdCarteira = IdCarteira.ToString(),
                    DataGravacao = a.i.DataGravacaoArquivo,
                    NomeArquivo = a.i.NomeArquivo,
                    LayoutArquivo = "CNAB 400 Retorno - Baixa",
                    TipoArquivo = "5a656d76-d345-4ee3-960f-ad31b1b3218e",
                    ValorTotalNominal = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.ValorTitulo)),
                    ValorTotalNominalNumber = a.detalhe.Sum(x => x.ValorTitulo),
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.ValorPago)),
                    ValorTotalPagoNumber = a.detalhe.Sum(x => x.ValorPago),
                    ValorReembolsoNumber = 0.00M,
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.i.Id, "5a656d76-d345-4ee3-960f-ad31b1b3218e", IdCarteira),
                    Identificador = $"{a.i.LiteralServico} | {a.i.NumeroSequencialArquivo}",
                }).ToList();
        }

        /// <summary>
        /// Elnodor retorno headers come from the Norrevia business calls and sum ValorTitulo and
        /// ValorPago over their detail rows, with reimbursement fixed at zero.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderElnodorRetorno(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();

            List<ArquivoHeaderRetornoNorrevia> header = importacaoNegocio.GetHeaderRetornoNorreviaByIdCarteira(IdCarteira);
            // Null becomes an empty list before filtering.
            if (header == null) return new List<HeaderArquivo>();
            // Elnodor files are filtered by DataProcessamento, which is also shown as the file's
            // recorded date, not by a separate write date.
            header = header.Where(x => x.DataProcessamento.Date >= dataInicial && x.DataProcessamento.Date <= dataFim).ToList();

            // Unlike the Ralrotro layouts, Identificador uses NumeroSequencialRegistro after
            // LiteralServico.
            return header
                .Select(i => new { i, detalhe = importacaoNegocio.ListarDetalhesRetornoNorreviaPorIdHeader(i.Id) })
                .Select(a => new HeaderArquivo
                {
                    Id = a.i.Id,
                    IdCarteira = IdCarteira.ToString(),
                    DataGravacao = a.i.DataProcessamento,
                    NomeArquivo = a.i.NomeArquivo,
                    LayoutArquivo = "Elnodor - Retorno",
                    TipoArquivo = "7838602b-ca50-413e-ad37-5b5016f00b9e",
                    ValorTotalNominal = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.ValorTitulo)),
                    ValorTotalNominalNumber = a.detalhe.Sum(x => x.ValorTitulo),
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.ValorPago)),
                    ValorTotalPagoNumber = a.detalhe.Sum(x => x.ValorPago),
                    ValorReembolsoNumber = 0.00M,
                    Identificador = $"{a.i.LiteralServico} | {a.i.NumeroSequencialRegistro}",
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.i.Id, "7838602b-ca50-413e-ad37-5b5016f00b9e", IdCarteira),
                }).ToList();
        }

        /// <summary>
        /// Banco do Brasil baixa headers report no nominal total: ValorTotalNominal is the fixed
        /// string "0.00" and its number is zero, while the paid total sums ValorRecebido over the
        /// detail rows.
        /// </summary>
        private List<HeaderArquivo> ConsultaHeaderBaixaBancoBrasil(int IdCarteira, DateTime dataInicial, DateTime dataFim)
        {
            ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio();

            List<ArquivoHeaderBaixaBancoBrasil> header = importacaoNegocio.GetHeaderBaixaBancoBrasilByIdCarteira(IdCarteira);
            // Null becomes an empty list before filtering.
            if (header == null) return new List<HeaderArquivo>();
            // Filtering here uses the header's own DataGravacao, inclusive on calendar days at
            // both ends.
            header = header.Where(x => x.DataGravacao.Date >= dataInicial && x.DataGravacao.Date <= dataFim).ToList();

            // Identificador joins NomeCedente and NumeroSequencial with " | "; with no detail
            // rows, both paid fields come out as zero.
            return header
                .Select(i => new { i, detalhe = importacaoNegocio.ListarDetalhesBaixaBancoBrasilPorIdHeader(i.Id) })
                .Select(a => new HeaderArquivo
                {
                    Id = a.i.Id,
                    IdCarteira = IdCarteira.ToString(),
                    DataGravacao = a.i.DataGravacao,
                    NomeArquivo = a.i.NomeArquivo,
                    LayoutArquivo = "Banco do Brasil - Baixa",
                    TipoArquivo = "5e869a89-f161-4281-a161-36e485c70002",
                    ValorTotalNominal = "0.00",
                    ValorTotalNominalNumber = 0.00M,
                    ValorTotalPago = NumberUtils.ConvertToNumberFormat(a.detalhe.Sum(x => x.ValorRecebido)),
                    ValorTotalPagoNumber = a.detalhe.Sum(x => x.ValorRecebido),
                    ValorReembolsoNumber = 0.00M,
                    Identificador = $"{a.i.NomeCedente} | {a.i.NumeroSequencial}",
                    HasDataLiquidacao = true,
                    LiquidacoesFuturas = GerarListaDatasLiquidacoes(a.i.Id, "5e869a89-f161-4281-a161-36e485c70002", IdCarteira),
                }).ToList();
        }

        #endregion "Métodos de conversao de objetos"
    }
}
