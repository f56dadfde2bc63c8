/*
 * Serves dashboard endpoints: sample reconciliation templates, the reconciliation spreadsheet for
 * one portfolio, the consolidated asset list, and JSON feeds for charts and rate boxes. Most
 * public actions turn the incoming portfolio key into a numeric id through
 * ConsultaCarteiraPorGuidCompleto, convert it back to a string, and pass it to a private helper.
 * In the chart and rate helpers an empty or "0" value means every portfolio, while the asset
 * helpers return an empty list for "0". Asset lookup tries PAS data first and uses ANBIMA data
 * only when PAS yields nothing. The reconciliation export checks the user's allowed portfolios
 * unless UsuarioSat() is true.
 */
using ALROREN.Model;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.Models;
using AtlasRec.Negocio.Helpers;
using Atlas.Rec.ExternalServices.RecApi;
using Atlas.Rec.ExternalServices.RecApi.Models;
using Atlas.Rec.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Each call builds a new service from the URL, user and password stored on the given
        /// portfolio, so different portfolios can use different REC endpoints.
        /// </summary>
        private static RecApiService ObterRecApiService(CarteiraModel carteira)
        {
            return new RecApiService(carteira.UrlApiRec, carteira.UsuarioApiRec, carteira.SenhaApiRec);
        }

        /// <summary>
        /// modelo picks the template by exact, case-sensitive match: "REC" and "RECSimples" go to
        /// DownloadExcelTemplate, "Ralrotro-V2" gets a CSV and "Elnodor" an Excel sample. Any other
        /// value, null included, falls through to the Ralrotro Excel sample in the else branch.
        /// </summary>
        public FileResult DownloadTemplate(string modelo)
        {
            if (modelo == "REC") return DownloadExcelTemplate("ConciliacaoREC");
            if (modelo == "RECSimples") return DownloadExcelTemplate("ConciliacaoREC_Simples");
            if (modelo == "Ralrotro-V2")
            {
                var memoryStream = new MemoryStream();
                // A StreamWriter built on a stream writes UTF-8 without a byte order mark unless
                // told otherwise.
                var file = new StreamWriter(memoryStream);

                // The header is separated by semicolons, and the sample row below follows the same
                // column order. Amounts use a comma as the decimal mark, dates are dd/MM/yyyy, and
                // the trailing empty fields stand for optional columns.
                file.Write("NOME_FUNDO;DOC_FUNDO;NOME_ORIGINADOR;DOC_ORIGINADOR;NOME_CEDENTE;DOC_CEDENTE;NOME_SACADO;DOC_SACADO;TIPO_RECEBIVEL;VALOR_NOMINAL;" +
                    "VALOR_PRESENTE;VALOR_AQUISICAO;VALOR_PDD;DATA_VENCIMENTO_AJUSTADA;DATA_EMISSAO;DATA_AQUISICAO;NU_DOCUMENTO;SEU_NUMERO;TX_RECEBIVEL;PRAZO;PRAZO_ATUAL;SITUACAO_RECEBIVEL;" +
                    "FAIXA_PDD;DATA_VENCIMENTO_ORIGINAL;TAXA_CESSAO;COOBRIGACAO;DATA_FUNDO;DATA_REFERENCIA;MORA;MULTA;TAXA_JUROS_VENCIDOS;DATA_CARENCIA;TAXA_JUROS_INDEXADOR;" +
                    "TP_JUROS;DEFASAGEM;NOME");

                // NewLine defaults to Environment.NewLine, so the row break follows the server
                // platform (CRLF on Windows).
                file.Write(file.NewLine);
                file.Write("FUNDO EXEMPLO RECEBIVEIS;11.111.111/0001-11;Originador Exemplo;22.222.222/0001-22;Comercio Exemplo;33.333.333/0001-33;" +
                    "Joao Exemplo;111.222.333-44;Duplicata;1.463,86;1.463,86;1.411,24;1.463,86;10/12/2019;17/09/2018;31/10/2019;1271/23;20000202718;0,4073028;27;-1297;" +
                    "Vencido;BI;10/12/2019;0,42253596;Sim;03/07/2023;29/06/2023;0.00;0.00;;;;;;");

                // Close flushes the writer's buffer into memoryStream. Without it the bytes could
                // still sit in the writer and the download would come out short or empty.
                file.Close();

                // ToArray copies the whole buffer whatever the position, and it also works after
                // the stream has been closed by the writer.
                return File(memoryStream.ToArray(), "text/csv", "Ralrotro-V2.csv");
            }

            // This is the .xlsx MIME type, shared by both Excel branches below.
            string exportType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

            if (modelo == "Elnodor")
            {
                // The two arrays hold 13 entries each and line up by position, so header i labels
                // the property named in columns[i]. Adding or moving a column means changing both
                // arrays in step.
                string[] headers = { "Nome Cedente", "CNPJ Cedente", "Nome Sacado", "CNPJ Sacado", "Número Documento", "Tipo Recebível", "Valor Nominal", "Valor PDD", "Valor Presente", "Valor Aquisição", "Data Emissão", "Data Aquisição", "Data Vencimento Original" };
                string[] columns = { "NomeCedente", "CNPJCedente", "NomeSacado", "CNPJSacado", "NumeroDocumento", "TipoRecebivel", "ValorNominal", "ValorPDD", "ValorPresente", "ValorAquisicao", "DataEmissao", "DataAquisicao", "DataVencimentoOriginal" };

                // A single illustrative row. Dates are carried as dd/MM/yyyy strings, and amounts
                // as decimals.
                var itens = new List<TemplateConciliacaoElnodorVM>()
                {
                    new TemplateConciliacaoElnodorVM { NomeCedente = "Pedro da Silva", CNPJCedente= "42.816.555/0001-10", NomeSacado = "Capital Investimentos SA", CNPJSacado = "85.544.111/0005-99", NumeroDocumento = "104446", TipoRecebivel = "Duplicata", ValorNominal = 10144.11M, ValorPDD = 10144.11M, ValorPresente = 10144.11M, ValorAquisicao = 8000.33M, DataEmissao = "31/12/2022", DataAquisicao = "31/12/2022", DataVencimentoOriginal = "31/12/2022" }
                };

                var fileBytes = Atlas.Rec.Utils.Utils.Excel<TemplateConciliacaoElnodorVM>.Export(itens, "Conciliação", columns, headers).ToArray();
                return File(fileBytes, exportType, "Template_Conciliacao_Elnodor.xlsx");
            }
            else
            {
                // This is the default branch. Headers and columns hold 16 entries each, paired by
                // position just like the Elnodor arrays.
                string[] headers = {"Nome Fundo", "Documento Fundo", "Data Referencia", "Nome Cedente", "Documento Cedente",
                                    "Nome Sacado", "Documento Sacado", "Número Documento", "Tipo Recebivel", "Valor Nominal",
                                    "Valor PDD", "Valor Presente", "Data Emissão", "Data Aquisição",
                                    "Taxa Recebivel", "Data Vencimento Original"};
                string[] columns = { "NomeFundo", "DocumentoFundo", "DataReferencia", "NomeCedente", "DocCedente",
                                     "NomeSacado", "DocSacado", "NumeroDocumento", "TipoRecebivel", "ValorNominal",
                                     "ValorPDD", "ValorPresente", "DataEmissao", "DataAquisicao", "TaxaRecebivel",
                                     "DataVencimentoOriginal"};

                var itens = new List<TemplateConciliacaoRalrotroVM>()
                {
                    new TemplateConciliacaoRalrotroVM { NomeFundo = "Fundo de Investimento Renda Fixa", DocumentoFundo = "42.816.555/0001-10", DataReferencia = "31/12/2022", NomeCedente = "Solução Investimentos SA", DocCedente = "11.771.001/0001-65", NomeSacado = "Capital Investimentos SA", DocSacado = "85.544.111/0005-99", NumeroDocumento = "104446", TipoRecebivel = "Duplicata", ValorNominal = 10144.11M, ValorPDD = 10144.11M, ValorPresente = 10144.11M, DataEmissao = "31/12/2022", DataAquisicao = "31/12/2022", TaxaRecebivel = 8000.33M, DataVencimentoOriginal = "31/12/2030" }
                };

                var fileBytes = Atlas.Rec.Utils.Utils.Excel<TemplateConciliacaoRalrotroVM>.Export(itens, "Conciliação", columns, headers).ToArray();
                return File(fileBytes, exportType, "Template_Conciliacao_Ralrotro.xlsx");
            }
        }

        /// <summary>
        /// Lists the child portfolios. Unless the user is SAT, it keeps only those whose Id is in
        /// the user's allowed list. For example, child ids 1, 2, 3 with allowed {2, 5} leave only
        /// portfolio 2. Data is stamped with the current server time.
        /// </summary>
        private CargaVM GetCarga()
        {
            List<CarteiraModel> carteiras;
            using (var carteiraBus = new CarteiraNegocio())
            {
                carteiras = carteiraBus.ListarCarteirasFilhas();

                if (!UsuarioSat())
                {
                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    carteiras = carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
                }
            }

            var result = new CargaVM()
            {
                Carteiras = carteiras,
                Data = DateTime.Now
            };

            return result;
        }

        /// <summary>
        /// The permission check runs before any data is read, so a non-SAT user asking for a
        /// portfolio outside their list gets 403 and no query runs. The filter arguments go through
        /// unchanged, together with the ClienteControle app setting.
        /// </summary>
        public FileResult ExportarConciliacao(int idCarteira, DateTime dataConsulta, string margemVl, string margemTx, string chave, int apenasDivergentes, bool simples)
        {
            if (!UsuarioSat())
            {
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                if (!carteirasLiberadas.Contains(idCarteira))
                    throw new HttpException(403, "Acesso negado.");
            }

            string controleCliente = AppSettingsProvider.Get("ClienteControle");
            var listaTemp = new ConciliacaoNegocio().ListarDadosConciliacao(idCarteira, dataConsulta, controleCliente, margemVl, margemTx, chave, apenasDivergentes, simples);

            // The rows are materialized into a List before they are handed to the spreadsheet
            // export.
            var lista = listaTemp.ToList();

            string[] headers;
            string[] columns;
            List<string> numberStyles;

            PadraoExport(out headers, out columns, out numberStyles);

            // Only the ten value and rate columns named in numberStyles are passed as numeric. The
            // date, text and status columns are left out of that list.
            var fileBytes = Atlas.Rec.Utils.Utils.Excel<ConciliacaoVM>.ExportWithNumbers(lista, "Conciliação", columns, headers, numberStyles).ToArray();
            var exportType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

            // The file name is built as "Conciliação_dd-MM-yyyy_id.xlsx". For idCarteira 12 it
            // ends in "_12.xlsx".
            return File(fileBytes, exportType, string.Format("Conciliação_{0:dd-MM-yyyy}_{1}.xlsx", dataConsulta, idCarteira));
        }

        /// <summary>
        /// Fills three parallel definitions: 21 headers, 21 property names in the same order, and
        /// the 10 property names given numeric styles. Every name in numberStyles also appears in
        /// columns.
        /// </summary>
        private static void PadraoExport(out string[] headers, out string[] columns, out List<string> numberStyles)
        {
            headers = new string[] { "Data", "Título", "Número Doc", "Seu Número", "Cnpj Cedente", "Cedente", "Cnpj Sacado", "Sacado", "Valor Nominal", "Data Aquisição", "Data Vencimento",
                                     "Valor Presente REC", "Valor Presente Externo", "Valor Presente Diferença", "Valor PDD REC", "Valor PDD Externo", "Valor PDD Diferença",
                                     "Taxa Cessão REC", "Taxa Cessão Externo", "Taxa Cessão Diferença", "Status Global" };
            columns = new string[] { "DataDescricao", "TipoTitulo", "NumeroDocumento", "SeuNumero", "CnpjCedente", "Cedente", "CnpjSacado", "Sacado", "ValorNominalDescricao", "DataAquisicaoDescricao", "DataVencimentoDescricao",
                                     "ValorPresenteRECDescricao", "ValorPresenteExternoDescricao", "ValorPresenteDiferencaDescricao", "ValorPDDRECDescricao", "ValorPDDExternoDescricao", "ValorPDDDiferencaDescricao",
                                     "TaxaCessaoRECDescricao", "TaxaCessaoExternoDescricao", "TaxaCessaoDiferencaDescricao", "StatusGlobal" };

            numberStyles = new List<string> { "ValorNominalDescricao", "ValorPresenteRECDescricao", "ValorPresenteExternoDescricao", "ValorPresenteDiferencaDescricao",
                                              "ValorPDDRECDescricao", "ValorPDDExternoDescricao", "ValorPDDDiferencaDescricao", "TaxaCessaoRECDescricao",
                                              "TaxaCessaoExternoDescricao", "TaxaCessaoDiferencaDescricao"};
        }

        /// <summary>
        /// A portfolio key becomes its numeric id, and the default "0" is passed to the lookup
        /// as-is. If PAS returns any rows, only those are shown.
        /// </summary>
        public ActionResult ConsultaAtivosCarteira(string carteira = "0", DateTime data = default(DateTime))
        {
            carteira = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(carteira).Id.ToString();

            List<AtivosCarteira> ativos_pas = ObtemDadosConsultaAtivosCarteira(carteira, data);
            if (ativos_pas.Count > 0)
                return PartialView("CarteiraConsolidada", ativos_pas);

            // This line is reached only when the PAS list is empty, so the union is just the
            // ANBIMA list with repeated items dropped under AtivosCarteira's equality.
            List<AtivosCarteira> ativos_anbima = ObtemAtivosCarteiraAnbima(Convert.ToInt32(carteira), data);
            var ativosPasEAnbima = ativos_pas.Union(ativos_anbima);
            return PartialView("CarteiraConsolidada", ativosPasEAnbima);
        }

        /// <summary>
        /// A consolidated portfolio collects PAS assets from each linked portfolio and from each
        /// "demais" portfolio tied to that linked one. A plain portfolio collects its own assets
        /// plus those of its "demais" portfolios. Rows are labelled "Id - Nome" for the portfolio
        /// itself or a linked one, and "CodigoPas - Nome" for "demais" ones. The result is returned
        /// once every ValorAtual has been reformatted.
        /// </summary>
        private List<AtivosCarteira> ObtemDadosConsultaAtivosCarteira(string carteira = "0", DateTime data = default(DateTime))
        {
            var result = new List<AtivosCarteira>();

            if (carteira == "0")
                return result;

            using (var demaisCarteiraBusiness = new DemaisCarteiraNegocio())
            using (var carteiraNegocio = new CarteiraNegocio())
            {
                int iCarteira = int.Parse(carteira);

                var carteiraSelecionada = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(iCarteira);

                if (carteiraSelecionada.IsCarteiraConsolidada())
                {
                    foreach (var item in carteiraSelecionada.CarteirasVinculadas)
                    {
                        // Every ValorAtual here must parse as a decimal under the server's current
                        // culture: null or empty throws, and zero or negative values drop out.
                        List<AtivosCarteira> ativosCarteiraConsolidada = carteiraNegocio.ListarAtivosCarteiraPAS(item.CodigoPas, data).Where(x => decimal.Parse(x.ValorAtual) > 0).ToList();

                        foreach (var ativo in ativosCarteiraConsolidada)
                        {
                            ativo.IdCarteira = $"{item.Id} - {item.Nome}";
                        }

                        result.AddRange(ativosCarteiraConsolidada);

                        var demaisCarteira = demaisCarteiraBusiness.ListarCarteirasByIdCarteira(item.Id);

                        if (demaisCarteira.Any())
                        {
                            foreach (var carteiraDemaisItem in demaisCarteira)
                            {
                                // The Where is deferred. Any(), the labelling loop and AddRange
                                // each enumerate it again over the same source, so the labels
                                // survive only if that source returns the same objects each time.
                                var demaisCarteiraResult = carteiraNegocio.ListarAtivosCarteiraPAS(carteiraDemaisItem.CodigoPas, data).Where(x => decimal.Parse(x.ValorAtual) > 0);

                                if (demaisCarteiraResult.Any())
                                {
                                    foreach (var demaisCarteiraResultItem in demaisCarteiraResult)
                                    {
                                        demaisCarteiraResultItem.IdCarteira = $"{carteiraDemaisItem.CodigoPas} - {carteiraDemaisItem.Nome}";
                                    }

                                    result.AddRange(demaisCarteiraResult);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Here the portfolio's own assets are taken without the ValorAtual > 0 filter,
                    // so zero-value rows stay in, unlike the linked and "demais" rows.
                    result = carteiraNegocio.ListarAtivosCarteiraPAS(carteiraSelecionada.CodigoPas, data).ToList();

                    foreach (var item in result)
                    {
                        item.IdCarteira = $"{carteiraSelecionada.Id} - {carteiraSelecionada.Nome}";
                    }

                    var demaisCarteria = demaisCarteiraBusiness.ListarCarteirasByIdCarteira(iCarteira);

                    if (demaisCarteria.Any())
                    {
                        foreach (var carteiraDemaisItem in demaisCarteria)
                        {
                            var demaisCarteiraResult = carteiraNegocio.ListarAtivosCarteiraPAS(carteiraDemaisItem.CodigoPas, data).Where(x => decimal.Parse(x.ValorAtual) > 0);

                            foreach (var demaisCarteiraResultItem in demaisCarteiraResult)
                            {
                                demaisCarteiraResultItem.IdCarteira = $"{carteiraDemaisItem.CodigoPas} - {carteiraDemaisItem.Nome}";
                            }

                            result.AddRange(demaisCarteiraResult);
                        }
                    }
                }

                // Runs after all labelling and covers every row, the portfolio's own ones
                // included. Empty values stay "", and the rest parse under the current culture and
                // print as pt-BR N. For example, 1234.5 becomes "1.234,50".
                foreach (var item in result)
                {
                    item.ValorAtual = string.IsNullOrEmpty(item.ValorAtual) ? "" : string.Format(CultureInfo.GetCultureInfo("pt-BR"), "{0:N}", decimal.Parse(item.ValorAtual));
                }
            }

            return result;
        }

        /// <summary>
        /// This method only reads portfolios whose CNPJ already has ANBIMA data, and it labels rows
        /// "Id - Nome". metodo defaults to "Consolidado", and the caller shown here passes only the
        /// first two arguments.
        /// </summary>
        private List<AtivosCarteira> ObtemAtivosCarteiraAnbima(int carteira = 0, DateTime data = default(DateTime), string metodo = "Consolidado")
        {
            var result = new List<AtivosCarteira>();

            if (carteira == 0)
                return result;

            using (var carteiraNegocio = new CarteiraNegocio())
            using (var importacaoXmlAnbimaNegocio = new ControleImportacaoXmlAnbimaNegocio())
            {
                var carteiraSelecionada = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(carteira);

                if (carteiraSelecionada.IsCarteiraConsolidada())
                {
                    foreach (var item in carteiraSelecionada.CarteirasVinculadas)
                    {
                        // ExisteDadosAnbima opens its own business object for each call, separate
                        // from importacaoXmlAnbimaNegocio in the using above.
                        if (ExisteDadosAnbima(item.Cnpj))
                        {
                            var ativosCarteira = importacaoXmlAnbimaNegocio.ObtemAtivosCarteiraAnbima($"{item.Id} - {item.Nome}", item.Cnpj, data, metodo);
                            if (ativosCarteira.Any())
                                result.AddRange(ativosCarteira);
                        }
                    }
                }
                else
                {
                    if (ExisteDadosAnbima(carteiraSelecionada.Cnpj))
                    {
                        var ativosCarteira = importacaoXmlAnbimaNegocio.ObtemAtivosCarteiraAnbima($"{carteiraSelecionada.Id} - {carteiraSelecionada.Nome}",
                            carteiraSelecionada.Cnpj, data, metodo);

                        if (ativosCarteira.Any())
                            result.AddRange(ativosCarteira);
                    }
                }
            }

            return result;
        }

        private bool ExisteDadosAnbima(string cnpj)
        {
            using(var importacaoXmlAnbimaNegocio = new ControleImportacaoXmlAnbimaNegocio())
            {
                return importacaoXmlAnbimaNegocio.ExisteDadosAnbima(cnpj);
            }
        }

        /// <summary>
        /// The resolved id is passed on as a string, and the series is returned as JSON.
        /// </summary>
        public JsonResult ConsultaInadimplencia(string portfolio = "0", DateTime data = default(DateTime))
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            
            return Json(DadosConsultaInadimplencia(portfolio, data), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// An empty or "0" portfolio reads data for all portfolios, and any other value is parsed
        /// as an int id. ToList runs the query right away, and the ordered Select that comes back
        /// is enumerated later by the JSON serializer.
        /// </summary>
        private IEnumerable<GraficoLinhaDTO> DadosConsultaInadimplencia(string portfolio = "0", DateTime data = default(DateTime))
        {
            var result = string.IsNullOrEmpty(portfolio) || portfolio == "0" ? new DashBoardGraficoEvolucaoNegocio().ListarPorData(data, (int)PainelGraficosEnum.Inadimplemcia).ToList() : new DashBoardGraficoEvolucaoNegocio().ListarPorIdCarteiraData(Int32.Parse(portfolio), data, (int)PainelGraficosEnum.Inadimplemcia).ToList();

            var resultado = result.OrderBy(x => x.Id).Select(d => new GraficoLinhaDTO
            {
                DataPosicao = d.DataReferencia,
                Valor = d.Valor,
            });

            return resultado;
        }

        /// <summary>
        /// Same source and ordering as DadosConsultaInadimplencia. The only difference is the
        /// output shape: Ordem is the record Id and Descricao is the reference date as dd/MM/yyyy,
        /// where "/" is the current culture's date separator.
        /// </summary>
        private IEnumerable<DadosGraficos> MountEvolucaoInadimplencia(string portfolio = "0", DateTime data = default(DateTime))
        {
            var result = string.IsNullOrEmpty(portfolio) || portfolio == "0" ? new DashBoardGraficoEvolucaoNegocio().ListarPorData(data, (int)PainelGraficosEnum.Inadimplemcia).ToList() : new DashBoardGraficoEvolucaoNegocio().ListarPorIdCarteiraData(Int32.Parse(portfolio), data, (int)PainelGraficosEnum.Inadimplemcia).ToList();

            var resultado = result.OrderBy(x => x.Id).Select(d => new DadosGraficos
            {
                Ordem = d.Id,
                Descricao = d.DataReferencia.ToString("dd/MM/yyyy"),
                Valor = d.Valor
            });

            return resultado;
        }

        /// <summary>
        /// This is the PDD counterpart of ConsultaInadimplencia and uses the same resolution and
        /// JSON shape.
        /// </summary>
        public JsonResult ConsultaGraficoPDD(string portfolio = "0", DateTime data = default(DateTime))
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            
            return Json(DadosConsultaGraficoPDD(portfolio, data), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same rules as the default-delinquency series, read with PainelGraficosEnum.PDD instead.
        /// </summary>
        private IEnumerable<GraficoLinhaDTO> DadosConsultaGraficoPDD(string portfolio = "0", DateTime data = default(DateTime))
        {
            var result = string.IsNullOrEmpty(portfolio) || portfolio == "0" ? new DashBoardGraficoEvolucaoNegocio().ListarPorData(data, (int)PainelGraficosEnum.PDD).ToList() : new DashBoardGraficoEvolucaoNegocio().ListarPorIdCarteiraData(Int32.Parse(portfolio), data, (int)PainelGraficosEnum.PDD).ToList();

            var resultado = result.OrderBy(x => x.Id).Select(d => new GraficoLinhaDTO
            {
                DataPosicao = d.DataReferencia,
                Valor = d.Valor,
            });

            return resultado;
        }

        /// <summary>
        /// Same label layout as MountEvolucaoInadimplencia, but for the PDD series.
        /// </summary>
        private IEnumerable<DadosGraficos> MountEvolucaoPDD(string portfolio = "0", DateTime data = default(DateTime))
        {
            var result = string.IsNullOrEmpty(portfolio) || portfolio == "0" ? new DashBoardGraficoEvolucaoNegocio().ListarPorData(data, (int)PainelGraficosEnum.PDD).ToList() : new DashBoardGraficoEvolucaoNegocio().ListarPorIdCarteiraData(Int32.Parse(portfolio), data, (int)PainelGraficosEnum.PDD).ToList();

            var resultado = result.OrderBy(x => x.Id).Select(d => new DadosGraficos
            {
                Ordem = d.Id,
                Descricao = d.DataReferencia.ToString("dd/MM/yyyy"),
                Valor = d.Valor
            });

            return resultado;
        }

        /// <summary>
        /// The returned JSON looks like { texto: "3,46%" }, using the text built below.
        /// </summary>
        public JsonResult ConsultaTaxaInadimplencia(string portfolio = "0", DateTime data = default)
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            
            return Json(new { texto = GetConsultaTaxaInadimplencia(portfolio, data) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The rate is rounded to two decimals with midpoints going to even, so 2.125 becomes 2.12.
        /// It is then formatted as N2 in the current culture, giving "2,12%" under pt-BR or "2.12%"
        /// under en-US.
        /// </summary>
        private string GetConsultaTaxaInadimplencia(string portfolio = "0", DateTime data = default(DateTime))
        {
            using (var dashboardQuadrosTaxasReceitaNegocio = new DashBoardQuadrosTaxasReceitaNegocio())
            {
                var result = string.IsNullOrEmpty(portfolio) || portfolio == "0" ? dashboardQuadrosTaxasReceitaNegocio.ListarPorData(data) :
                                                                                   dashboardQuadrosTaxasReceitaNegocio.ListarPorIdCarteiraData(Int32.Parse(portfolio), data);

                return Math.Round(result.TaxaInadimplencia, 2).ToString("N2") + "%";
            }
        }

        /// <summary>
        /// The text from GetConsultaTaxaDevedoresDuvidos is wrapped in the same { texto } shape as
        /// the delinquency rate.
        /// </summary>
        public JsonResult ConsultaTaxaDevedoresDuvidos(string portfolio = "0", DateTime data = default)
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            
            return Json(new { texto = GetConsultaTaxaDevedoresDuvidos(portfolio, data) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This asks GetConsultaRetornoMedio for the MediaPrazo panel of the resolved portfolio and
        /// date.
        /// </summary>
        public JsonResult ConsultaTaxaMedia12M(string portfolio = "0", DateTime data = default)
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            
            return Json(new { texto = GetConsultaRetornoMedio((int)PainelGraficosEnum.MediaPrazo, portfolio, data) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same as ConsultaTaxaMedia12M, but it asks for the MediaFull panel instead.
        /// </summary>
        public JsonResult ConsultaTaxaMediaFull(string portfolio = "0", DateTime data = default)
        {
            portfolio = new CarteiraNegocio().ConsultaCarteiraPorGuidCompleto(portfolio).Id.ToString();
            
            return Json(new { texto = GetConsultaRetornoMedio((int)PainelGraficosEnum.MediaFull, portfolio, data) }, JsonRequestBehavior.AllowGet);
        }
    }
}
