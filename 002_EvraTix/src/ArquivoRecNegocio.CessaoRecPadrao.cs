/*
 * Reads the first sheet of an .xlsx workbook of receivable assignments and turns each data row
 * into an ArquivoPadraoRecCessao. The text of header cell B1 picks one of two column layouts: 1.0,
 * or any layout containing "2.", which also carries a batch date in B2. Each row's cells are read
 * as text, checked, collected into one error string and converted into typed fields. The first row
 * with any error stops the whole import. After the loop, operation types that come in pairs are
 * checked for their counterparts, and the wallet's eligibility rules are run when it has them
 * enabled.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.Enum;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using EvraTix.Repositorio;
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Atlas.Rec.ExternalServices;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        #region Padrao Rec

        /// <summary>
        /// Returns every valid row, or only the eligible rows when the wallet enables eligibility
        /// criteria. dataLote is today's date unless a 2.x sheet gives a date in B2. Any invalid
        /// row throws with the row's messages joined by ';', so callers get either a full result or
        /// an exception.
        /// </summary>
        public IEnumerable<ArquivoPadraoRecCessao> GerarDetalheCessaoRecPadrao(Stream stream, int idCarteira, out DateTime dataLote)
        {
            try
            {
                var workbook = new XSSFWorkbook(stream);
                // Only the first worksheet is read; any other sheets in the workbook are ignored.
                var planilha = workbook.GetSheetAt(0);
                // Row 0 is the header row; it is used below only to read the layout version from
                // its cell B1.
                var col = planilha.GetRow(0);
                var colCount = col.LastCellNum;

                var detalhes = new List<ArquivoPadraoRecCessao>();
                var rowCont = planilha.LastRowNum;

                // Defaults to "1.0"; it changes only when B1 contains "2.", and every later branch
                // tests this string with Contains.
                var versaoLayout = "1.0";
                // Set before the loop so the out parameter has a value on every return path; for
                // layout 1.0 it stays today's date.
                dataLote = DateTime.Now.Date;
                // Starts at 1 to skip the header, and uses <= because LastRowNum is the zero-based
                // index of the last row.
                for (int i = 1; i <= rowCont; i++)
                {
                    var row1 = planilha.GetRow(i);
                    try
                    {
                        #region versão
                        // Version detection runs once, on the first data row, and reads header
                        // cell B1. When the layout is 2.x, cell B2 must hold the batch date.
                        // Anything thrown in this block ends in the catch just below; once a 2.x
                        // layout is detected, the error is rethrown and the import stops.
                        if (i == 1)
                            if (col.GetCell(1).ToString().Contains("2."))
                            {
                                // The version is stored before B2 is read, so a failure at B2
                                // (including a missing row 1) is rethrown by the catch below
                                // instead of being ignored.
                                versaoLayout = col.GetCell(1).ToString();
                                var dataValue = row1.GetCell(1).ToString();
                                // An empty B2 is rejected outright rather than being passed to
                                // Convert.ToDateTime.
                                if (dataValue == "")
                                {
                                    throw new Exception("Data lote na célua B2 não informado");
                                }
                                try
                                {
                                    // Parsed with the current culture, so the dd/mm/aaaa format
                                    // named in the message relies on a culture that reads dates
                                    // day-first.
                                    dataLote = Convert.ToDateTime(dataValue);
                                }
                                catch (Exception)
                                {
                                    throw new Exception("Data lote na célua B2 com formato inválido. Campo de ver do tipo data com formato dd/mm/aaaa");
                                }
                            }
                        #endregion
                    }
                    catch (Exception)
                    {
                        // With layout 1.0 the version is never set to 2.x, so an error here (for
                        // example a null B1 cell) is ignored and the row is processed as layout
                        // 1.0.
                        if (versaoLayout.Contains("2."))
                            throw;
                    }

                    // In 2.x sheets the rows at indexes 1 to 5 hold the batch date and other
                    // header material, so data starts at index 6. Row 1 has already been read for
                    // the date above.
                    if (versaoLayout.Contains("2.") && i <= 5)
                        continue;
                    if (row1 == null)
                        continue;
                    // A row whose cells are all Blank is skipped; a row with no cells at all also
                    // passes All and is skipped.
                    if (row1.Cells.All(d => d.CellType == CellType.Blank))
                        continue;

                    // Every field starts as an empty string, so a missing cell and an empty cell
                    // look the same to the checks below.
                    string codigoCarteira = "";
                    string cnpjCarteira = "";
                    string nomeCarteira = "";
                    string cpfCnpjOriginador = "";
                    string nomeOriginador = "";
                    string cpfCnpjCedente = "";
                    string nomeCedente = "";
                    string cpfCnpjSacado = "";
                    string nomeSacado = "";
                    string endereco = "";
                    string cep = "";
                    string numeroDocumento = "";
                    string seuNumero = "";
                    string modalidadeOperacao = "";
                    string tipoTitulo = "";
                    string coobrigacao = "";
                    string dataEmissaoTituloV = "";
                    string dataAquisicaoTitulo = "";
                    string dataVencimento = "";
                    string dataPagemento = "";
                    string valorNominal = "";
                    string valorAquisicao = "";
                    string indicePos = "";
                    string pcIndice = "";
                    string taxaPre = "";
                    string tipoOperacao = "";
                    string titulosSubstituidos = "";
                    string lastro = "";
                    string infoComplementar = "";
                    string erro = "";

                    // Layout 1.0: A is the wallet CNPJ and B is parsed as the wallet id further
                    // down. Columns T to X are not read, and taxaPre is never filled, so it later
                    // defaults to "0".
                    if (versaoLayout.Contains("1.0"))
                    {
                        cnpjCarteira = (row1.GetCell(0) == null) ? "" : row1.GetCell(0).ToString();
                        nomeCarteira = (row1.GetCell(1) == null) ? "" : row1.GetCell(1).ToString();
                        cpfCnpjOriginador = (row1.GetCell(2) == null) ? "" : row1.GetCell(2).ToString();
                        nomeOriginador = (row1.GetCell(3) == null) ? "" : row1.GetCell(3).ToString();
                        cpfCnpjCedente = (row1.GetCell(4) == null) ? "" : row1.GetCell(4).ToString();
                        nomeCedente = (row1.GetCell(5) == null) ? "" : row1.GetCell(5).ToString();
                        cpfCnpjSacado = (row1.GetCell(6) == null) ? "" : row1.GetCell(6).ToString();
                        nomeSacado = (row1.GetCell(7) == null) ? "" : row1.GetCell(7).ToString();
                        numeroDocumento = (row1.GetCell(8) == null) ? "" : row1.GetCell(8).ToString();
                        endereco = (row1.GetCell(9) == null) ? "" : row1.GetCell(9).ToString();
                        cep = (row1.GetCell(10) == null) ? "" : row1.GetCell(10).ToString();
                        tipoTitulo = (row1.GetCell(11) == null) ? "" : row1.GetCell(11).ToString();
                        coobrigacao = (row1.GetCell(12) == null) ? "" : row1.GetCell(12).ToString();
                        dataEmissaoTituloV = (row1.GetCell(13) == null) ? "" : row1.GetCell(13).ToString();
                        dataAquisicaoTitulo = (row1.GetCell(14) == null) ? "" : row1.GetCell(14).ToString();
                        dataVencimento = (row1.GetCell(15) == null) ? "" : row1.GetCell(15).ToString();
                        dataPagemento = (row1.GetCell(16) == null) ? "" : row1.GetCell(16).ToString();
                        valorNominal = (row1.GetCell(17) == null) ? "" : row1.GetCell(17).ToString();
                        valorAquisicao = (row1.GetCell(18) == null) ? "" : row1.GetCell(18).ToString();
                        // Columns 19 to 23 are skipped in this layout; the index fields resume at
                        // column Y (24).
                        indicePos = (row1.GetCell(24) == null) ? "" : row1.GetCell(24).ToString();
                        pcIndice = (row1.GetCell(25) == null) ? "" : row1.GetCell(25).ToString();
                        seuNumero = (row1.GetCell(26) == null) ? "" : row1.GetCell(26).ToString();
                        modalidadeOperacao = (row1.GetCell(27) == null) ? "" : row1.GetCell(27).ToString();
                        tipoOperacao = (row1.GetCell(28) == null) ? "" : row1.GetCell(28).ToString();
                        titulosSubstituidos = (row1.GetCell(29) == null) ? "" : row1.GetCell(29).ToString();
                        lastro = (row1.GetCell(30) == null) ? "" : row1.GetCell(30).ToString();
                        infoComplementar = (row1.GetCell(31) == null) ? "" : row1.GetCell(31).ToString();
                    }
                    else
                    {
                        // Layout 2.x: column A must hold the wallet code. The rest of the fields
                        // follow in a different order from layout 1.0, and the pre-fixed rate is
                        // read from column X.
                        codigoCarteira = (row1.GetCell(0) == null) ? "" : row1.GetCell(0).ToString();
                        cpfCnpjOriginador = (row1.GetCell(1) == null) ? "" : row1.GetCell(1).ToString();
                        nomeOriginador = (row1.GetCell(2) == null) ? "" : row1.GetCell(2).ToString();
                        cpfCnpjCedente = (row1.GetCell(3) == null) ? "" : row1.GetCell(3).ToString();
                        nomeCedente = (row1.GetCell(4) == null) ? "" : row1.GetCell(4).ToString();
                        cpfCnpjSacado = (row1.GetCell(5) == null) ? "" : row1.GetCell(5).ToString();
                        nomeSacado = (row1.GetCell(6) == null) ? "" : row1.GetCell(6).ToString();
                        numeroDocumento = (row1.GetCell(7) == null) ? "" : row1.GetCell(7).ToString();
                        seuNumero = (row1.GetCell(8) == null) ? "" : row1.GetCell(8).ToString();
                        tipoTitulo = (row1.GetCell(9) == null) ? "" : row1.GetCell(9).ToString();
                        modalidadeOperacao = (row1.GetCell(10) == null) ? "" : row1.GetCell(10).ToString();
                        endereco = (row1.GetCell(11) == null) ? "" : row1.GetCell(11).ToString();
                        cep = (row1.GetCell(12) == null) ? "" : row1.GetCell(12).ToString();
                        lastro = (row1.GetCell(13) == null) ? "" : row1.GetCell(13).ToString();
                        coobrigacao = (row1.GetCell(14) == null) ? "" : row1.GetCell(14).ToString();
                        dataEmissaoTituloV = (row1.GetCell(15) == null) ? "" : row1.GetCell(15).ToString();
                        dataAquisicaoTitulo = (row1.GetCell(16) == null) ? "" : row1.GetCell(16).ToString();
                        dataVencimento = (row1.GetCell(17) == null) ? "" : row1.GetCell(17).ToString();
                        dataPagemento = (row1.GetCell(18) == null) ? "" : row1.GetCell(18).ToString();
                        valorNominal = (row1.GetCell(19) == null) ? "" : row1.GetCell(19).ToString();
                        valorAquisicao = (row1.GetCell(20) == null) ? "" : row1.GetCell(20).ToString();
                        indicePos = (row1.GetCell(21) == null) ? "" : row1.GetCell(21).ToString();
                        pcIndice = (row1.GetCell(22) == null) ? "" : row1.GetCell(22).ToString();
                        taxaPre = (row1.GetCell(23) == null) ? "" : row1.GetCell(23).ToString();
                        tipoOperacao = (row1.GetCell(24) == null) ? "" : row1.GetCell(24).ToString();
                        titulosSubstituidos = (row1.GetCell(25) == null) ? "" : row1.GetCell(25).ToString();
                        infoComplementar = (row1.GetCell(26) == null) ? "" : row1.GetCell(26).ToString();
                    }

                    // The wallet to look up: the parameter by default. In 1.0 it comes from column
                    // B when that cell parses as an integer; otherwise the parameter is kept
                    // silently.
                    int idCarteiraFp = idCarteira;
                    if (versaoLayout.Contains("2."))
                    {
                        if (string.IsNullOrEmpty(codigoCarteira))
                        {
                            erro += "Coobrigação não informado;";
                        }
                        else if (codigoCarteira != idCarteira.ToString())
                        {
                            erro += "Carteira do lote diferente da carteira informada;";
                        }
                    }
                    else
                    {
                        try
                        {
                            idCarteiraFp = Convert.ToInt32(nomeCarteira);
                        }
                        catch (Exception)
                        {

                        }
                    }


                    // Looked up once per data row. The record built below still stores the
                    // idCarteira parameter, not idCarteiraFp.
                    var carteira = new CarteiraNegocio().GetCarteiraById(idCarteiraFp);

                    // The wallet's CNPJ and name from the lookup replace whatever the sheet held.
                    // When the wallet is not found, cnpjCarteira becomes null and an error is
                    // added.
                    cnpjCarteira = carteira?.Cnpj;
                    if (carteira == null)
                    {
                        erro += "Coobrigação não informado;";
                    }
                    else
                    {
                        nomeCarteira = carteira.Nome;
                    }
                    // An empty coobrigacao adds this message here and also fails the SIM/NAO check
                    // below, so it reports two errors.
                    if (string.IsNullOrEmpty(coobrigacao))
                    {
                        erro += "Coobrigação não informado;";
                    }
                    if (string.IsNullOrEmpty(cpfCnpjSacado) || string.IsNullOrEmpty(nomeSacado))
                    {
                        erro += "CPF/CNPJ ou Nome Sacado não informado;";
                    }
                    if (string.IsNullOrEmpty(cpfCnpjCedente) || string.IsNullOrEmpty(nomeCedente))
                    {
                        erro += "CPF/CNPJ ou Nome Cedente não informado;";
                    }
                    if (string.IsNullOrEmpty(cpfCnpjCedente) || string.IsNullOrEmpty(nomeSacado))
                    {
                        erro += "CPF/CNPJ ou Nome Sacado não informado;";
                    }
                    if (string.IsNullOrEmpty(numeroDocumento) || string.IsNullOrEmpty(seuNumero))
                    {
                        erro += "Número Documento ou Seu número não informado;";
                    }
                    if (string.IsNullOrEmpty(tipoTitulo))
                    {
                        erro += "Tipo Título não informado;";
                    }
                    // All three dates are required: emission, acquisition and due date.
                    if (!(!string.IsNullOrEmpty(dataEmissaoTituloV) && (!string.IsNullOrEmpty(dataVencimento) && !string.IsNullOrEmpty(dataAquisicaoTitulo))))
                    {
                        erro += "Data Emissão, Aquisição ou Vencimento não informados;";
                    }
                    if (string.IsNullOrEmpty(valorNominal) || string.IsNullOrEmpty(valorAquisicao))
                    {
                        erro += "Valor nominal ou aquisição não informados;";
                    }

                    // Only SIM, NAO or NÃO in any letter case is accepted; ToUpper uses the
                    // current culture.
                    if (coobrigacao.Length > 3 || (coobrigacao.ToUpper() != "SIM" && coobrigacao.ToUpper() != "NAO" && coobrigacao.ToUpper() != "NÃO"))
                        erro += "Coobrigação inválido;";

                    // The optional numeric fields default to zero. Operation type defaults to "1",
                    // which is in the allowed list checked below.
                    indicePos = string.IsNullOrEmpty(indicePos) ? "0" : indicePos;
                    pcIndice = string.IsNullOrEmpty(pcIndice) ? "0" : pcIndice;
                    taxaPre = string.IsNullOrEmpty(taxaPre) ? "0" : taxaPre;
                    tipoOperacao = string.IsNullOrEmpty(tipoOperacao) ? "1" : tipoOperacao;
                    titulosSubstituidos = string.IsNullOrEmpty(titulosSubstituidos) ? "" : titulosSubstituidos;

                    // TryParse uses the current culture, and a value that does not parse becomes 0
                    // without an error. The required-value checks above only confirm that the text
                    // is not empty.
                    decimal.TryParse(valorNominal, out decimal valorNominalV);
                    decimal.TryParse(valorAquisicao, out decimal valorAquisicaoV);
                    int.TryParse(indicePos, out int indiceV);
                    decimal.TryParse(pcIndice, out decimal pcIndiceV);
                    decimal.TryParse(taxaPre, out decimal preV);
                    int.TryParse(tipoOperacao, out int tipoOperacaoV);

                    // In 2.x sheets the percentage and rate are given as whole percentages. For
                    // example, 12.5 becomes 0.125, while 1.0 sheets are taken as already being
                    // fractions.
                    if (versaoLayout.Contains("2."))
                    {
                        pcIndiceV = pcIndiceV / 100;
                        preV = preV / 100;
                    }

                    var dataEmissaoTitulo = DateTime.Now;
                    try
                    {
                        // Convert.ToDateTime throws on empty or badly formed text, so a missing
                        // emission date reports both "not informed" and "invalid format".
                        dataEmissaoTitulo = Convert.ToDateTime(dataEmissaoTituloV);
                    }
                    catch (Exception)
                    {
                        erro += "Data Emissão no formato inválido;";
                    }

                    var dataAquisicaoTituloV = DateTime.Now;
                    try
                    {
                        dataAquisicaoTituloV = Convert.ToDateTime(dataAquisicaoTitulo);
                    }
                    catch (Exception)
                    {
                        erro += "Data Aquisição no formato inválido;";
                    }

                    var dataVencimentoV = DateTime.Now;
                    try
                    {
                        dataVencimentoV = Convert.ToDateTime(dataVencimento);
                    }
                    catch (Exception)
                    {
                        erro += "Data Vencimento no formato inválido;";
                    }

                    // The payment date is optional: an empty or unparsable value becomes the
                    // current date and time, with no error.
                    DateTime dataPagamentoV;
                    try
                    {
                        dataPagamentoV = Convert.ToDateTime(dataPagemento);
                    }
                    catch (Exception)
                    {
                        dataPagamentoV = DateTime.Now;
                    }

                    // Compared as raw cell text, so the operation type must match one of these
                    // strings exactly; the parsed integer is not used for this check.
                    var lstTipoOpercao = new List<string>() { "1", "6", "71", "74", "81", "84", "90", "91", "92", "93", "94", "95", "96", "97" };
                    if (!lstTipoOpercao.Contains(tipoOperacao))
                        erro += "Tipo Operação inválido;";

                    // All messages for the row are joined with ';' and thrown, which ends the
                    // whole import. Rows that were already valid are not returned.
                    if (erro != "")
                    {
                        throw new Exception(erro);
                    }

                    // Guid is new for each row and DataImportacao is today's date without time,
                    // independent of dataLote.
                    var td = new ArquivoPadraoRecCessao()
                    {
                        Guid = Guid.NewGuid(),
                        IdCarteira = idCarteira,
                        DataImportacao = DateTime.Now.Date,
                        CnpjCarteira = cnpjCarteira,
                        NomeCarteira = nomeCarteira,
                        CpfCnpjOriginador = cpfCnpjOriginador,
                        NomeOriginador = nomeOriginador,
                        CpfCnpjCedente = cpfCnpjCedente,
                        NomeCedente = nomeCedente,
                        CpfCnpjSacado = cpfCnpjSacado,
                        NomeSacado = nomeSacado,
                        NumeroDocumento = numeroDocumento,
                        Endereco = endereco,
                        Cep = cep,
                        TipoTitulo = tipoTitulo,
                        Coobrigacao = coobrigacao,
                        DataEmissaoTitulo = dataEmissaoTitulo,
                        DataAquisicaoTitulo = dataAquisicaoTituloV,
                        DataVencimento = dataVencimentoV,
                        DataPagamento = dataPagamentoV,
                        ValorNominal = valorNominalV,
                        ValorAquisicao = valorAquisicaoV,
                        IndicePos = indiceV,
                        PcIndice = pcIndiceV,
                        TaxaPre = preV,
                        SeuNumero = seuNumero,
                        ModalidadeOperacao = modalidadeOperacao,
                        TipoOperacao = tipoOperacaoV,
                        TitulosSubstituidos = titulosSubstituidos,
                        Lastro = lastro,
                        InfoComplementar = infoComplementar,
                    };
                    detalhes.Add(td);
                }

                // These checks only test that a counterpart type is present somewhere in the
                // batch, not that counts or titles match. The pairs are 81/71, 84/74, 90/92, 91/93
                // and 94/96, and a 97 requires a 95.
                if (detalhes.Where(x => x.TipoOperacao == 81).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 71).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 71).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 81).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 84).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 74).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 74).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 84).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 90).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 92).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 92).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 90).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 91).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 93).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 93).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 91).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 94).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 96).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                if (detalhes.Where(x => x.TipoOperacao == 96).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 94).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                // This pair is checked in one direction only: a 97 without any 95 is rejected.
                if (detalhes.Where(x => x.TipoOperacao == 97).Count() > 0 && detalhes.Where(x => x.TipoOperacao == 95).Count() <= 0)
                    throw new Exception("Operação de recompra ou substituição sem contraparte;");

                // The wallet is read again from _repositorioCarteira using the parameter
                // idCarteira, regardless of the wallet ids found in the rows.
                var carteiraInfo = _repositorioCarteira.First(x => x.Id == idCarteira);
                if (!carteiraInfo.HabilitarCriterioElegibilidade)
                {
                    // With eligibility disabled, every valid row is returned unchanged.
                    return detalhes;
                }
                // With eligibility enabled, the result is whatever
                // RodarElegibilidadePadraoRecCessao returns for the full list of valid rows.
                var detalheElegivel = RodarElegibilidadePadraoRecCessao(carteiraInfo, detalhes);
                return detalheElegivel;
            }
            catch (Exception er)
            {
                // Every error in the method, including row validation messages, leaves through
                // here to the caller.
                throw er;
            }
        }
        #endregion
    }
}
