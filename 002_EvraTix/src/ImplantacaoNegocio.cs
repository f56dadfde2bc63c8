/*
 * Loads position rows into the PosicaoAProcessar table, either from a semicolon-separated file in
 * one of three column layouts or from a list of models the caller has already built. Each CSV
 * builder reads the file line by line, skips the header and blank lines, and validates every row's
 * dates, amounts, required text fields and portfolio CNPJ, collecting one message per failed
 * check. Valid rows become PosicaoAProcessarModel instances. SetarValores flattens them into
 * DataTables whose schema MontarColunas defines, and they are split into chunks. The public import
 * methods write nothing if any message was collected; otherwise they can first delete the existing
 * positions for the stock date and portfolio, then bulk-copy each chunk over its own connection.
 * The schema, the row mapping and the destination columns must stay in step, because columns are
 * mapped by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Data.SqlClient;
using ALROREN.Model;
using EvraTix.Repositorio;
using EvraTix.Helpers;

namespace EvraTix
{
    /// <summary>
    /// Each instance owns a repository that Dispose releases and a connection string read at
    /// construction, so callers should dispose every instance after use.
    /// </summary>
    public class ImplantacaoNegocio : IDisposable
    {
        /// <summary>
        /// Owned by this instance: created in the constructor and released in Dispose.
        /// </summary>
        private readonly Repositorio<DadosRecCalculadoModel> _repositorio;
        /// <summary>
        /// Evaluated once per instance by the field initialiser, before the constructor body runs.
        /// Every bulk copy below opens a new connection with it.
        /// </summary>
        private readonly string ConnectionStringSat = ConnectionStringHelper.GetAtlasRecConnectionString();
        public ImplantacaoNegocio()
        {
            _repositorio = new Repositorio<DadosRecCalculadoModel>();
        }

        /// <summary>
        /// Disposes only the repository. The SqlConnection and SqlBulkCopy objects live only for a
        /// single write and are disposed by their using blocks.
        /// </summary>
        public void Dispose()
        {
            _repositorio.Dispose();
        }

        /// <summary>
        /// Despite its name, stream is a file path: the CSV builders open it with FileStream in
        /// FileMode.Open, so a missing file throws FileNotFoundException. layout picks the column
        /// layout. Returns the validation messages, or an empty sequence when the data was written.
        /// </summary>
        public IEnumerable<string> ImportarCsv(string stream, int idCarteira, string layout, bool deleteAnterior)
        {
            var retorno = new List<string>();
            DateTime? dataEstoque = null;
            // The portfolio supplies the CNPJ every row is checked against, the Id written to each
            // row and DiasBase for the rate formulas.
            var carteira = new CarteiraNegocio().GetCarteiraById(idCarteira);
            var dados = new List<DataTable>();

            // An unrecognised layout leaves dados and retorno empty. Nothing is deleted or
            // written, and an empty sequence comes back exactly as it does after a successful
            // import.
            if (layout == "csv")
                dados = MontarDadosCsv(stream, carteira, out retorno, out dataEstoque);
            else if (layout == "csv_2")
                dados = MontarDadosCsv_V2(stream, carteira, out retorno, out dataEstoque);
            else if (layout == "csv_3")
                dados = MontarDadosCsv_V3(stream, carteira, out retorno, out dataEstoque);


            // A single message from any row cancels the whole import. The valid rows already built
            // are discarded, and nothing is deleted or written.
            if (retorno.Any()) return retorno;
            else
            {
                //Se deltar anterior selecionado, faca as exclusoes
                if (deleteAnterior && dataEstoque != null)
                {
                    // dataEstoque holds the DataPos of the last valid row parsed, so only that one
                    // date is cleared for this portfolio, even if rows carry different dates. The
                    // deletion runs before the bulk copies and separately from them.
                    var negocio = new PosicaoNegocio();
                    negocio.ExcluirPosicaoPorDataIdCarteira(dataEstoque.Value, idCarteira);
                }

                // Chunks are written in list order, each over a fresh connection. With
                // UseInternalTransaction and the default batch size, each table commits on its
                // own, so if a later chunk fails, the earlier chunks and the deletion stay in
                // place.
                foreach (var da in dados)
                {
                    using (var destinationConnection = new SqlConnection(ConnectionStringSat))
                    {
                        // TableLock takes a bulk update lock on the destination table for the
                        // copy. FireTriggers makes the table's insert triggers run, which a bulk
                        // copy otherwise skips.
                        using (var bulkCopy = new SqlBulkCopy(destinationConnection, SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.FireTriggers | SqlBulkCopyOptions.UseInternalTransaction, null))
                        {
                            bulkCopy.DestinationTableName = "PosicaoAProcessar";
                            destinationConnection.Open();
                            // Maps each source column to the destination column with the same
                            // name, so every column MontarColunas creates must exist in
                            // PosicaoAProcessar. Columns left as DBNull in the rows are still
                            // sent.
                            for (var i = 0; i < da.Columns.Count; i++)
                            {
                                bulkCopy.ColumnMappings.Add(da.Columns[i].ColumnName, da.Columns[i].ColumnName);
                            }
                            // Zero removes the time limit, since a CSV chunk can hold close to
                            // half a million rows.
                            bulkCopy.BulkCopyTimeout = 0;
                            bulkCopy.WriteToServer(da);
                            destinationConnection.Close();
                        }
                    }
                    // Empties the chunk once it has been written, so its rows can be released
                    // before the next chunk is sent.
                    da.Clear();
                }
                return retorno;
            }
        }

        /// <summary>
        /// First layout. Returns the chunks of valid rows and, through retorno, one message per
        /// failed check. A row that fails any check is left out, but parsing goes on, so every
        /// error in the file is reported in one pass. dataEstoque ends as the DataPos of the last
        /// valid row, or null if there was none.
        /// </summary>
        private List<DataTable> MontarDadosCsv(string caminhoArquivo, CarteiraModel carteira, out List<string> retorno, out DateTime? dataEstoque)
        {
            var dtDataTables = new List<DataTable>();
            retorno = new List<string>();

            dataEstoque = null;

            // FileMode.Open requires the file to exist. The StreamReader reads with its default
            // UTF-8 encoding and detects a byte-order mark.
            using (Stream stream = new FileStream(caminhoArquivo, FileMode.Open))
            using (var sr = new StreamReader(stream))
            {
                // MontarColunas must run on each new table so that every chunk has the same
                // schema.
                var dtInsert = new DataTable(); MontarColunas(dtInsert);
                var registro = "";
                var linha = 0;
                // linhaDatatable starts at 1 and goes up only when a row is added. It therefore
                // reaches 500000 after 499,999 rows, so each chunk holds at most 499,999 rows.
                var linhaDatatable = 1;
                while ((registro = sr.ReadLine()) != null)
                {
                    // linha is 0 only for the first line read, which is skipped as the header. A
                    // line made only of spaces is not treated as blank and is parsed as data.
                    if (registro.Length <= 0 || string.IsNullOrEmpty(registro) || linha == 0)
                    {
                        linha++;
                        continue;
                    }
                    // This check runs before the row is parsed, so a full chunk is stored and a
                    // fresh one started before the next row needs a place. Invalid rows never
                    // advance the counter.
                    if (linhaDatatable == 500000)
                    {
                        dtDataTables.Add(dtInsert);
                        dtInsert = new DataTable(); MontarColunas(dtInsert);
                        linhaDatatable = 1;
                    }
                    linha++;
                    var temPendencia = false;
                    // A plain split on ';' with no quote handling, so a field containing ';' moves
                    // every later field to a higher index. An index past the end of a short row
                    // throws from the list indexer, except inside the date try blocks, where it
                    // becomes a missing date.
                    var campos = registro.Split(';').ToList();

                    var linhaAtual = linha;
                    DateTime? dataPos = null;
                    // Dates use Convert.ToDateTime with the current culture. Any failure,
                    // including a missing field, becomes null and is reported below instead of
                    // being thrown. Field 17 is the position date, 18 the maturity, 20 the issue
                    // date and 21 the acquisition date.
                    try { dataPos = Convert.ToDateTime(campos[17]); } catch (Exception) { dataPos = null; }

                    DateTime? dataEmissaoTitulo = null;
                    try { dataEmissaoTitulo = Convert.ToDateTime(campos[20]); } catch (Exception) { dataEmissaoTitulo = null; }

                    DateTime? dataAquisicaoTitulo = null;
                    try { dataAquisicaoTitulo = Convert.ToDateTime(campos[21]); } catch (Exception) { dataAquisicaoTitulo = null; }

                    DateTime? dataVencimento = null;
                    try { dataVencimento = Convert.ToDateTime(campos[18]); } catch (Exception) { dataVencimento = null; }


                    // Every check runs even after one has failed, so a single line can add several
                    // messages, each tagged with linhaAtual.
                    if (dataPos == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_FUNDO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataEmissaoTitulo == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_EMISSAO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataAquisicaoTitulo == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_AQUISICAO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataVencimento == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_VENCIMENTO_AJUSTADA está em branco ou é inválida a Data.", linhaAtual));
                    }

                    // Amounts use decimal.TryParse with the current culture: field 12 is the
                    // nominal value, 13 the present value and 14 the acquisition value. Field 22
                    // is the term, parsed as an integer.
                    decimal valorNominal;
                    if (!decimal.TryParse(campos[12], out valorNominal))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_NOMINAL está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal ValorAquisicao;
                    if (!decimal.TryParse(campos[14], out ValorAquisicao))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_AQUISICAO está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal valorPresente;
                    if (!decimal.TryParse(campos[13], out valorPresente))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_PRESENTE está em branco ou é inválido para um número.", linhaAtual));
                    }

                    int diasUteis;
                    if (!int.TryParse(campos[22], out diasUteis))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo PRAZO está em branco ou é inválido para um número.", linhaAtual));
                    }

                    // Reads field 13 again, already validated as the present value, so the updated
                    // present value starts equal to it.
                    decimal valorPresenteAtualizado;
                    decimal.TryParse(campos[13], out valorPresenteAtualizado);

                    // These checks reject only empty fields; a field of spaces passes. Fields 3
                    // and 4 are the originator's name and document, 5 and 6 the assignor's, 7 and
                    // 8 the drawee's, 9 is SeuNumero and 10 the document number.
                    if (string.IsNullOrEmpty(campos[4]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_ORIGINADOR está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[3]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_ORIGINADOR está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[6]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_CEDENTE está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[5]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_CEDENTE está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[8]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_SACADO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[7]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_SACADO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[9]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo SEU_NUMERO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[10]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NU_DOCUMENTO está em branco ou é inválido.", linhaAtual));
                    }

                    // Strips '.', '/' and '-' from both CNPJs before comparing, so the formatted
                    // and bare forms match: 12.345.678/0001-90 equals 12345678000190. Any other
                    // difference, such as spaces or a missing leading zero, counts as a mismatch.
                    if (campos[1].Replace(".", "").Replace("/", "").Replace("-", "") != carteira.Cnpj.Replace(".", "").Replace("/", "").Replace("-", ""))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, Carteira indicada vs carteira do aquivo inválida.", linhaAtual));
                    }

                    // Rows with any message are skipped here, so the conversions below run only on
                    // rows whose checked fields all parsed.
                    if (temPendencia)
                        continue;

                    // Fields 15 (PDD), 25 (cession rate) and 26 (annual rate) are not validated
                    // above. A bad value in them throws FormatException from Convert and ends the
                    // whole import before anything is deleted, rather than adding a message.
                    var nominal = Convert.ToDecimal(campos[12]);
                    var aq = Convert.ToDecimal(campos[14]);
                    // The period rate comes from the discount: a nominal value of 1000 bought for
                    // 950 gives 1000 / 950 - 1 ≈ 0.0526. An acquisition value of zero throws
                    // DivideByZeroException.
                    var taxaPeriodo = nominal / aq - 1;
                    var pdd = Convert.ToDecimal(campos[15]);
                    var taxaAnual = Convert.ToDouble(campos[26]);
                    // The annual rate is compounded down to a daily rate over the portfolio's day
                    // base: (1 + taxaAnual)^(1 / DiasBase) - 1. With taxaAnual = 0.12 this is
                    // about 0.00045 for base 252 and about 0.000315 for base 360.
                    var taxaDia = Convert.ToDecimal(Math.Pow(taxaAnual + 1, 1 / Convert.ToDouble(carteira.DiasBase))) - 1;
                    string signal = campos[16];
                    // Only the exact, case-sensitive code WOP in field 16 marks the row as written
                    // off; any other value leaves the status empty.
                    string status = signal == "WOP" ? "Write Off" : "";

                    // Each valid row overwrites this, so after the loop it holds the last valid
                    // row's date, which is the date ImportarCsv clears when deleteAnterior is set.
                    dataEstoque = dataPos;

                    // TipoTitulo comes from field 11 and Coobrigacao from field 27. Text fields
                    // the layout does not carry get empty strings, the computed and
                    // foreign-currency amounts get zero, the currency is 1 at rate 1, and
                    // RecebivelImplantado is 1.
                    var model = new PosicaoAProcessarModel
                    {
                        DataPos = dataPos.Value,
                        IdCarteira = carteira.Id,
                        Cnpj = carteira.Cnpj,
                        CpfCnpjOriginador = campos[4],
                        CNAE = "",
                        NomeOriginador = campos[3],
                        CpfCnpjCedente = campos[6],
                        NomeCedente = campos[5],
                        CpfCnpjSacado = campos[8],
                        NomeSacado = campos[7],
                        SeuNumero = campos[9],
                        NumeroDocumento = campos[10],
                        TipoNF = "",
                        NFE = "",
                        NumeroBanco = "",
                        Endereco = "",
                        CEP = "",
                        TipoTitulo = campos[11],
                        Coobrigacao = campos[27],
                        DataEmissaoTitulo = dataEmissaoTitulo.Value,
                        DataAquisicaoTitulo = dataAquisicaoTitulo.Value,
                        DataVencimento = dataVencimento.Value,
                        ValorNominal = valorNominal,
                        ValorAquisicao = ValorAquisicao,
                        ValorPresente = valorPresente,
                        DiasUteis = diasUteis,
                        DiasCalculados = 0,
                        ValorPresenteAtualizado = valorPresenteAtualizado,
                        TaxaAACessao = Convert.ToDecimal(campos[25]),
                        TaxaAARecebivel = Convert.ToDecimal(taxaAnual),
                        TaxaPeriodo = Convert.ToDecimal(taxaPeriodo),
                        TaxaDia = Convert.ToDecimal(taxaDia),
                        ValorDiaDcAtualizado = 0,
                        PDD2682 = 0,
                        PDD489 = 0,
                        NumeroRemessa = "",
                        FaixaPDD = 0,
                        ValorPDD = pdd,
                        RecebivelImplantado = 1,
                        StatusRecebivel = status,
                        ValorNominalMoeda = 0,
                        ValorAquisicaoMoeda = 0,
                        ValorPresenteMoeda = 0,
                        ValorPresenteAtualizadoMoeda = 0,
                        DsMoeda = "",
                        IdMoeda = 1,
                        Cotacao = 1,
                        IndicePos = 0,
                        PcIndice = 0
                    };

                    // Appends the row to the current chunk; only after that is the chunk counter
                    // advanced.
                    SetarValores(dtInsert, model);
                    linhaDatatable++;
                }
                // The last chunk is always added, even when empty, so the list holds at least one
                // table. An empty file therefore yields a single empty table.
                dtDataTables.Add(dtInsert);
            }
            return dtDataTables;
        }

        /// <summary>
        /// Second layout. It follows the same flow and messages as MontarDadosCsv with other field
        /// positions. It also adjusts the maturity date and reads an optional index code and
        /// percentage from fields 33 and 32. It sets no write-off status.
        /// </summary>
        private List<DataTable> MontarDadosCsv_V2(string caminhoArquivo, CarteiraModel carteira, out List<string> retorno, out DateTime? dataEstoque)
        {
            var dtDataTables = new List<DataTable>();
            retorno = new List<string>();

            dataEstoque = null;

            using (Stream stream = new FileStream(caminhoArquivo, FileMode.Open))
            using (var sr = new StreamReader(stream))
            {
                var dtInsert = new DataTable(); MontarColunas(dtInsert);
                var registro = "";
                var linha = 0;
                var linhaDatatable = 1;
                while ((registro = sr.ReadLine()) != null)
                {
                    if (registro.Length <= 0 || string.IsNullOrEmpty(registro) || linha == 0)
                    {
                        linha++;
                        continue;
                    }
                    if (linhaDatatable == 500000)
                    {
                        dtDataTables.Add(dtInsert);
                        dtInsert = new DataTable(); MontarColunas(dtInsert);
                        linhaDatatable = 1;
                    }
                    linha++;
                    var temPendencia = false;
                    var campos = registro.Split(';').ToList();

                    var linhaAtual = linha;
                    DateTime? dataPos = null;
                    // Field 27 is the position date, 14 the issue date, 15 the acquisition date
                    // and 13 the maturity, each null when it cannot be parsed.
                    try { dataPos = Convert.ToDateTime(campos[27]); } catch (Exception) { dataPos = null; }

                    DateTime? dataEmissaoTitulo = null;
                    try { dataEmissaoTitulo = Convert.ToDateTime(campos[14]); } catch (Exception) { dataEmissaoTitulo = null; }

                    DateTime? dataAquisicaoTitulo = null;
                    try { dataAquisicaoTitulo = Convert.ToDateTime(campos[15]); } catch (Exception) { dataAquisicaoTitulo = null; }

                    DateTime? dataVencimento = null;
                    try { dataVencimento = Convert.ToDateTime(campos[13]); } catch (Exception) { dataVencimento = null; }

                    DateTime? dataVencimentoAlternativo = null;
                    // Field 23 holds an alternative maturity. If it is missing or cannot be
                    // parsed, it falls back to the field-13 maturity, which may itself be null.
                    try { dataVencimentoAlternativo = Convert.ToDateTime(campos[23]); } catch (Exception) { dataVencimentoAlternativo = dataVencimento; }
                    if (dataVencimentoAlternativo != null && dataVencimento != null)
                    {
                        // The field-13 maturity is kept only when it is more than four days after
                        // the alternative; otherwise the alternative wins. With field 13 on the
                        // 20th and field 23 on the 10th, 20 > 14, so the 20th stays. With field 13
                        // on the 12th, 12 <= 14, so the 10th is used. An alternative later than
                        // field 13 always wins.
                        if (dataVencimento <= dataVencimentoAlternativo.Value.AddDays(4))
                        {
                            dataVencimento = dataVencimentoAlternativo;
                        }
                    }

                    if (dataPos == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_FUNDO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataEmissaoTitulo == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_EMISSAO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataAquisicaoTitulo == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_AQUISICAO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataVencimento == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_VENCIMENTO_AJUSTADA está em branco ou é inválida a Data.", linhaAtual));
                    }

                    // Field 9 is the nominal value, 10 the present value and 11 the acquisition
                    // value. Field 19 is the term, parsed as an integer.
                    decimal valorNominal;
                    if (!decimal.TryParse(campos[9], out valorNominal))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_NOMINAL está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal ValorAquisicao;
                    if (!decimal.TryParse(campos[11], out ValorAquisicao))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_AQUISICAO está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal valorPresente;
                    if (!decimal.TryParse(campos[10], out valorPresente))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_PRESENTE está em branco ou é inválido para um número.", linhaAtual));
                    }

                    int diasUteis;
                    if (!int.TryParse(campos[19], out diasUteis))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo PRAZO está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal valorPresenteAtualizado;
                    decimal.TryParse(campos[10], out valorPresenteAtualizado);

                    // The originator is in fields 2 and 3, the assignor in 4 and 5 and the drawee
                    // in 6 and 7. Field 16 is the document number and 17 is SeuNumero. Only
                    // emptiness is checked.
                    if (string.IsNullOrEmpty(campos[3]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_ORIGINADOR está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[2]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_ORIGINADOR está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[5]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_CEDENTE está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[4]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_CEDENTE está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[7]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_SACADO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[6]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_SACADO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[17]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo SEU_NUMERO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[16]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NU_DOCUMENTO está em branco ou é inválido.", linhaAtual));
                    }

                    if (campos[1].Replace(".", "").Replace("/", "").Replace("-", "") != carteira.Cnpj.Replace(".", "").Replace("/", "").Replace("-", ""))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, Carteira indicada vs carteira do aquivo inválida.", linhaAtual));
                    }

                    if (temPendencia)
                        continue;

                    // Field 33 holds an index code. A missing, empty or non-integer value, or a
                    // row too short to have it, leaves 0 instead of failing the row.
                    var indiceAA = 0;
                    try
                    {
                        if (!String.IsNullOrEmpty(campos[33]))
                            indiceAA = Convert.ToInt32(campos[33]);
                    }
                    catch (Exception) { indiceAA = 0; }

                    // The percentage in field 32 is read only when an index code is present. '.'
                    // is replaced with ',' before Convert.ToDecimal, which uses the current
                    // culture. Under a culture with ',' as its decimal separator, 110.5 is read as
                    // 110.5 and divided by 100 to give 1.105. Without an index code, the value
                    // stays 0.
                    decimal pcIndice = 0;
                    try
                    {
                        if (!String.IsNullOrEmpty(campos[32]) && indiceAA != 0)
                            pcIndice = Convert.ToDecimal(campos[32].ToString().Replace('.', ','));

                        pcIndice = pcIndice / 100;
                    }
                    catch (Exception) { pcIndice = 0; }


                    // Fields 12 (PDD), 18 (annual rate) and 24 (cession rate) are converted
                    // without prior validation, so a bad value throws. An acquisition value of
                    // zero throws on the division.
                    var nominal = Convert.ToDecimal(campos[9]);
                    var aq = Convert.ToDecimal(campos[11]);
                    var taxaPeriodo = nominal / aq - 1;
                    var taxaAnual = Convert.ToDouble(campos[18]);
                    // Uses the same daily-rate formula as the first layout. The result stays a
                    // double until the model initialiser converts it.
                    var taxaDia = Math.Pow(taxaAnual + 1, 1 / Convert.ToDouble(carteira.DiasBase)) - 1;

                    dataEstoque = dataPos;

                    // TipoTitulo comes from field 8 and Coobrigacao from field 25. IndicePos and
                    // PcIndice carry the index values parsed above, and StatusRecebivel is not
                    // set.
                    var model = new PosicaoAProcessarModel
                    {
                        DataPos = dataPos.Value,
                        IdCarteira = carteira.Id,
                        Cnpj = carteira.Cnpj,
                        CpfCnpjOriginador = campos[3],
                        CNAE = "",
                        NomeOriginador = campos[2],
                        CpfCnpjCedente = campos[5],
                        NomeCedente = campos[4],
                        CpfCnpjSacado = campos[7],
                        NomeSacado = campos[6],
                        SeuNumero = campos[17],
                        NumeroDocumento = campos[16],
                        TipoNF = "",
                        NFE = "",
                        NumeroBanco = "",
                        Endereco = "",
                        CEP = "",
                        TipoTitulo = campos[8],
                        Coobrigacao = campos[25],
                        DataEmissaoTitulo = dataEmissaoTitulo.Value,
                        DataAquisicaoTitulo = dataAquisicaoTitulo.Value,
                        DataVencimento = dataVencimento.Value,
                        ValorNominal = valorNominal,
                        ValorAquisicao = ValorAquisicao,
                        ValorPresente = valorPresente,
                        DiasUteis = diasUteis,
                        DiasCalculados = 0,
                        ValorPresenteAtualizado = valorPresenteAtualizado,
                        TaxaAACessao = Convert.ToDecimal(campos[24]),
                        TaxaAARecebivel = Convert.ToDecimal(taxaAnual),
                        TaxaPeriodo = Convert.ToDecimal(taxaPeriodo),
                        TaxaDia = Convert.ToDecimal(taxaDia),
                        ValorDiaDcAtualizado = 0,
                        PDD2682 = 0,
                        PDD489 = 0,
                        NumeroRemessa = "",
                        FaixaPDD = 0,
                        ValorPDD = Convert.ToDecimal(campos[12]),
                        RecebivelImplantado = 1,
                        ValorNominalMoeda = 0,
                        ValorAquisicaoMoeda = 0,
                        ValorPresenteMoeda = 0,
                        ValorPresenteAtualizadoMoeda = 0,
                        DsMoeda = "",
                        IdMoeda = 1,
                        Cotacao = 1,
                        IndicePos = indiceAA,
                        PcIndice = pcIndice
                    };

                    SetarValores(dtInsert, model);
                    linhaDatatable++;
                }
                dtDataTables.Add(dtInsert);
            }
            return dtDataTables;
        }

        /// <summary>
        /// Third layout. The fields are: 1 CNPJ, 2 position date, 3 title type, 5 document number,
        /// 7 SeuNumero, 12/13 assignor, 14/15 drawee, 18 issue, 19 acquisition, 20 maturity,
        /// 23/24/25 nominal/acquisition/present, 27 PDD, 47/48 originator. There is no term field; business
        /// days are derived from the calendar instead, and there are no originator checks.
        /// </summary>
        private List<DataTable> MontarDadosCsv_V3(string caminhoArquivo, CarteiraModel carteira, out List<string> retorno, out DateTime? dataEstoque)
        {
            var dtDataTables = new List<DataTable>();
            retorno = new List<string>();

            dataEstoque = null;

            using (Stream stream = new FileStream(caminhoArquivo, FileMode.Open))
            using (var sr = new StreamReader(stream))
            {
                var dtInsert = new DataTable(); MontarColunas(dtInsert);
                var registro = "";
                var linha = 0;
                var linhaDatatable = 1;
                while ((registro = sr.ReadLine()) != null)
                {
                    if (registro.Length <= 0 || string.IsNullOrEmpty(registro) || linha == 0)
                    {
                        linha++;
                        continue;
                    }
                    if (linhaDatatable == 500000)
                    {
                        dtDataTables.Add(dtInsert);
                        dtInsert = new DataTable(); MontarColunas(dtInsert);
                        linhaDatatable = 1;
                    }
                    linha++;
                    var temPendencia = false;
                    var campos = registro.Split(';').ToList();

                    var linhaAtual = linha;
                    DateTime? dataPos = null;
                    // Unlike the second layout, the maturity date is used as read, with no
                    // adjustment from another field.
                    try { dataPos = Convert.ToDateTime(campos[2]); } catch (Exception) { dataPos = null; }

                    DateTime? dataEmissaoTitulo = null;
                    try { dataEmissaoTitulo = Convert.ToDateTime(campos[18]); } catch (Exception) { dataEmissaoTitulo = null; }

                    DateTime? dataAquisicaoTitulo = null;
                    try { dataAquisicaoTitulo = Convert.ToDateTime(campos[19]); } catch (Exception) { dataAquisicaoTitulo = null; }

                    DateTime? dataVencimento = null;
                    try { dataVencimento = Convert.ToDateTime(campos[20]); } catch (Exception) { dataVencimento = null; }

                    if (dataPos == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_FUNDO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataEmissaoTitulo == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_EMISSAO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataAquisicaoTitulo == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_AQUISICAO está em branco ou é inválida a Data.", linhaAtual));
                    }
                    if (dataVencimento == null)
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DATA_VENCIMENTO_AJUSTADA está em branco ou é inválida a Data.", linhaAtual));
                    }

                    decimal valorNominal;
                    if (!decimal.TryParse(campos[23], out valorNominal))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_NOMINAL está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal ValorAquisicao;
                    if (!decimal.TryParse(campos[24], out ValorAquisicao))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_AQUISICAO está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal valorPresente;
                    if (!decimal.TryParse(campos[25], out valorPresente))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo VALOR_PRESENTE está em branco ou é inválido para um número.", linhaAtual));
                    }

                    decimal valorPresenteAtualizado;
                    decimal.TryParse(campos[25], out valorPresenteAtualizado);

                    decimal valorPDD;
                    // PDD is not validated: a blank or unparsable field 27 gives 0 with no
                    // message.
                    decimal.TryParse(campos[27], out valorPDD);

                    if (string.IsNullOrEmpty(campos[12]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_CEDENTE está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[13]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_CEDENTE está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[14]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo DOC_SACADO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[15]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NOME_SACADO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[7]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo SEU_NUMERO está em branco ou é inválido.", linhaAtual));
                    }

                    if (string.IsNullOrEmpty(campos[5]))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, campo NU_DOCUMENTO está em branco ou é inválido.", linhaAtual));
                    }

                    if (campos[1].Replace(".", "").Replace("/", "").Replace("-", "") != carteira.Cnpj.Replace(".", "").Replace("/", "").Replace("-", ""))
                    {
                        temPendencia = true;
                        retorno.Add(string.Format("Linha {0}, Carteira indicada vs carteira do aquivo inválida.", linhaAtual));
                    }

                    if (temPendencia)
                        continue;

                    //Obter Taxas
                    var datasNegocio = new DatasNegocio();
                    // A new DatasNegocio and a fresh list of non-business days are obtained for
                    // each valid row.
                    var dtsNegocio = datasNegocio.ListarDiasNaoUteis();
                    // DC is the whole number of calendar days from acquisition to maturity, taken
                    // from the TimeSpan. It is negative when maturity comes before acquisition.
                    var DC = dataVencimento.Value.Subtract(dataAquisicaoTitulo.Value).Days;
                    // Counts the listed non-business days from acquisition to maturity, with both
                    // ends included.
                    var diasNaoUteis = dtsNegocio.Where(x => x.Data >= dataAquisicaoTitulo && x.Data <= dataVencimento).Count();
                    // For a 360-day base, DU is just the calendar count; otherwise the
                    // non-business days are subtracted. Acquisition on the 1st and maturity on the
                    // 31st give DC = 30; with 8 listed dates in that range, DU is 22 for base 252
                    // and 30 for base 360.
                    var DU = DC - (carteira.DiasBase == 360 ? 0 : diasNaoUteis);


                    // In this layout the rates come from the amounts, not from rate fields. An
                    // acquisition value of zero throws on the division.
                    var nominal = Convert.ToDecimal(campos[23]);
                    var aq = Convert.ToDecimal(campos[24]);

                    var taxaPeriodo = nominal / aq - 1;
                    // Annualises the period rate over DU days: (1 + taxaPeriodo)^(DiasBase / DU) - 1. For
                    // example, with taxaPeriodo = 0.02, base 252 and DU = 22, (1.02)^(252/22) - 1 ≈
                    // 0.2546. A DU of zero or less yields a value that decimal conversion rejects,
                    // and that throws.
                    var taxaAnual = (Math.Pow(Convert.ToDouble(taxaPeriodo) + 1, Convert.ToDouble(carteira.DiasBase) / DU) - 1);
                    // Turns the annual rate back into a daily rate over the portfolio's day base,
                    // so the result here is (1 + taxaPeriodo)^(1 / DU) - 1.
                    var taxaDia = Math.Pow(taxaAnual + 1, 1d / Convert.ToDouble(carteira.DiasBase)) - 1;

                    // Uses the same last-valid-row rule as the other layouts.
                    dataEstoque = dataPos;

                    // The originator falls back to the assignor when field 48 or 47 is empty. The
                    // row must still have at least 49 fields, since IsNullOrEmpty cannot guard
                    // against a missing index. Both annual rates get the derived taxaAnual, and
                    // DiasUteis gets DU. The currency and index fields keep the model's defaults.
                    var model = new PosicaoAProcessarModel
                    {
                        DataPos = dataPos.Value,
                        IdCarteira = carteira.Id,
                        Cnpj = carteira.Cnpj,
                        CpfCnpjOriginador = String.IsNullOrEmpty(campos[48]) ? campos[12] : campos[48],
                        CNAE = "",
                        NomeOriginador = String.IsNullOrEmpty(campos[47]) ? campos[13] : campos[47],
                        CpfCnpjCedente = campos[12],
                        NomeCedente = campos[13],
                        CpfCnpjSacado = campos[14],
                        NomeSacado = campos[15],
                        SeuNumero = campos[7],
                        NumeroDocumento = campos[5],
                        TipoNF = "",
                        NFE = "",
                        NumeroBanco = "",
                        Endereco = "",
                        CEP = "",
                        TipoTitulo = campos[3],
                        Coobrigacao = "Não",
                        DataEmissaoTitulo = dataEmissaoTitulo.Value,
                        DataAquisicaoTitulo = dataAquisicaoTitulo.Value,
                        DataVencimento = dataVencimento.Value,
                        ValorNominal = valorNominal,
                        ValorAquisicao = ValorAquisicao,
                        ValorPresente = valorPresente,
                        DiasUteis = DU,
                        DiasCalculados = 0,
                        ValorPresenteAtualizado = valorPresenteAtualizado,
                        TaxaAACessao = Convert.ToDecimal(taxaAnual),
                        TaxaAARecebivel = Convert.ToDecimal(taxaAnual),
                        TaxaPeriodo = Convert.ToDecimal(taxaPeriodo),
                        TaxaDia = Convert.ToDecimal(taxaDia),
                        ValorDiaDcAtualizado = 0,
                        FaixaPDD = 0,
                        ValorPDD = valorPDD,
                        PDD2682 = 0,
                        PDD489 = 0,
                        NumeroRemessa = "",
                        RecebivelImplantado = 1
                    };

                    SetarValores(dtInsert, model);
                    linhaDatatable++;
                }
                dtDataTables.Add(dtInsert);
            }
            return dtDataTables;
        }

        /// <summary>
        /// Defines the schema shared by every chunk. Each name is a key used by SetarValores and,
        /// through the by-name mappings, a column of PosicaoAProcessar, so renaming one side alone
        /// makes the import fail at run time. SetarValores never assigns DataPagamento, FaixaPDD,
        /// PDD2682, PDD489, Justificativa, TipoCompra or DataLiqAgendada, so those cells stay
        /// DBNull.
        /// </summary>
        private static void MontarColunas(DataTable dtInsert)
        {
            dtInsert.Columns.Add(new DataColumn("DataPos", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("IdCarteira", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("Cnpj", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CpfCnpjOriginador", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CNAE", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeOriginador", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CpfCnpjCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CpfCnpjSacado", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeSacado", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("SeuNumero", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NumeroDocumento", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("TipoNF", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NFE", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NumeroBanco", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Endereco", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CEP", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("TipoTitulo", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("Coobrigacao", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("DataEmissaoTitulo", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataAquisicaoTitulo", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataVencimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataPagamento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("ValorNominal", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorAquisicao", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorPresente", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("DiasUteis", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("DiasCalculados", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("ValorPresenteAtualizado", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TaxaAACessao", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TaxaAARecebivel", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TaxaPeriodo", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TaxaDia", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorDiaDcAtualizado", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("FaixaPDD", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("ValorPDD", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("PDD2682", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("PDD489", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("NumeroRemessa", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("RecebivelImplantado", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("Justificativa", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("TipoCompra", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("DataLiqAgendada", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("StatusRecebivel", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("ValorNominalMoeda", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorAquisicaoMoeda", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorPresenteMoeda", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorPresenteAtualizadoMoeda", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("DsMoeda", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("IdMoeda", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("Cotacao", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("IndicePos", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("PcIndice", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("VlIndiceDia", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("VlTaxaOpDia", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("VPATaxaOp", typeof(decimal)));
        }

        /// <summary>
        /// Copies one model into a new row of the given table. The row is added only after every
        /// cell is set, so an exception while copying leaves the table unchanged.
        /// </summary>
        private static void SetarValores(DataTable dtInsert, PosicaoAProcessarModel model)
        {
            var dr = dtInsert.NewRow();

            dr["DataPos"] = model.DataPos;
            dr["IdCarteira"] = model.IdCarteira;
            dr["Cnpj"] = model.Cnpj;
            dr["CpfCnpjOriginador"] = model.CpfCnpjOriginador;
            dr["CNAE"] = model.CNAE;
            dr["NomeOriginador"] = model.NomeOriginador;
            dr["CpfCnpjCedente"] = model.CpfCnpjCedente;
            dr["NomeCedente"] = model.NomeCedente;
            dr["CpfCnpjSacado"] = model.CpfCnpjSacado;
            dr["NomeSacado"] = model.NomeSacado;
            dr["SeuNumero"] = model.SeuNumero;
            dr["NumeroDocumento"] = model.NumeroDocumento;
            dr["TipoNF"] = model.TipoNF;
            dr["NFE"] = model.NFE;
            dr["NumeroBanco"] = model.NumeroBanco;
            dr["Endereco"] = model.Endereco;
            dr["CEP"] = model.CEP;
            dr["TipoTitulo"] = model.TipoTitulo;
            dr["Coobrigacao"] = model.Coobrigacao;
            dr["DataEmissaoTitulo"] = model.DataEmissaoTitulo;
            dr["DataAquisicaoTitulo"] = model.DataAquisicaoTitulo;
            dr["DataVencimento"] = model.DataVencimento;
            dr["ValorNominal"] = model.ValorNominal;
            dr["ValorAquisicao"] = model.ValorAquisicao;
            dr["ValorPresente"] = model.ValorPresente;
            dr["DiasUteis"] = model.DiasUteis;
            dr["DiasCalculados"] = model.DiasCalculados;
            dr["ValorPresenteAtualizado"] = model.ValorPresenteAtualizado;
            dr["TaxaAACessao"] = model.TaxaAACessao;
            dr["TaxaAARecebivel"] = model.TaxaAARecebivel;
            // These nullable model values are written as 0 when null, so the row gets zero rather
            // than DBNull.
            dr["TaxaPeriodo"] = model.TaxaPeriodo ?? 0;
            dr["TaxaDia"] = model.TaxaDia ?? 0;
            dr["ValorDiaDcAtualizado"] = model.ValorDiaDcAtualizado ?? 0;
            dr["NumeroRemessa"] = model.NumeroRemessa;
            dr["ValorPDD"] = model.ValorPDD ?? 0;
            dr["StatusRecebivel"] = model.StatusRecebivel;
            dr["ValorNominalMoeda"] = model.ValorNominalMoeda;
            dr["ValorAquisicaoMoeda"] = model.ValorAquisicaoMoeda;
            dr["ValorPresenteMoeda"] = model.ValorPresenteMoeda;
            dr["ValorPresenteAtualizadoMoeda"] = model.ValorPresenteAtualizadoMoeda;
            dr["DsMoeda"] = model.DsMoeda;
            dr["IdMoeda"] = model.IdMoeda;
            dr["Cotacao"] = model.Cotacao;
            dr["IndicePos"] = model.IndicePos;
            dr["PcIndice"] = model.PcIndice;

            // The daily index value and the daily operation-rate value are written as zero at
            // import.
            dr["VlIndiceDia"] = 0m;
            dr["VlTaxaOpDia"] = 0m;
            // Uses the foreign-currency updated present value when it is non-zero, and the local
            // one otherwise. The first two layouts set the currency value to 0, so their rows take
            // ValorPresenteAtualizado.
            dr["VPATaxaOp"] = model.ValorPresenteAtualizadoMoeda == 0 ? model.ValorPresenteAtualizado : model.ValorPresenteAtualizadoMoeda;

            dr["RecebivelImplantado"] = model.RecebivelImplantado;

            dtInsert.Rows.Add(dr);
        }

        /// <summary>
        /// Writes positions already built by the caller, with no portfolio lookup or field
        /// validation. The stock date and portfolio for the optional deletion come from the last
        /// item. An empty list gives nulls, so nothing is deleted and only an empty table is sent.
        /// </summary>
        public IEnumerable<string> ImportarExcel(List<PosicaoAProcessarModel> posicoes, bool deleteAnterior)
        {
            var retorno = new List<string>();
            var dados = MontarDadosExcel(posicoes, out retorno, out DateTime? dataEstoque, out int? idCarteira);

            if (retorno.Any()) return retorno;
            else
            {
                //Se deltar anterior selecionado, faca as exclusoes
                if (deleteAnterior && dataEstoque != null && idCarteira != null)
                {
                    // Clears that single date for that portfolio before the copy, as ImportarCsv
                    // does.
                    var negocio = new PosicaoNegocio();
                    negocio.ExcluirPosicaoPorDataIdCarteira(dataEstoque.Value, idCarteira.Value);
                }

                // The write loop is the same as in ImportarCsv: one connection and one internally
                // committed bulk copy per chunk, mapped by column name, with no time limit.
                foreach (var da in dados)
                {
                    using (var destinationConnection = new SqlConnection(ConnectionStringSat))
                    {
                        using (var bulkCopy = new SqlBulkCopy(destinationConnection, SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.FireTriggers | SqlBulkCopyOptions.UseInternalTransaction, null))
                        {
                            bulkCopy.DestinationTableName = "PosicaoAProcessar";
                            destinationConnection.Open();
                            for (var i = 0; i < da.Columns.Count; i++)
                            {
                                bulkCopy.ColumnMappings.Add(da.Columns[i].ColumnName, da.Columns[i].ColumnName);
                            }
                            bulkCopy.BulkCopyTimeout = 0;
                            bulkCopy.WriteToServer(da);
                            destinationConnection.Close();
                        }
                    }
                    da.Clear();
                }
                return retorno;
            }
        }

        /// <summary>
        /// Splits the models into chunks without checking any field, so retorno comes back empty.
        /// </summary>
        private List<DataTable> MontarDadosExcel(List<PosicaoAProcessarModel> posicoes, out List<string> retorno, out DateTime? dataEstoque, out int? idCarteira)
        {
            var dtDataTables = new List<DataTable>();
            retorno = new List<string>();

            dataEstoque = null;
            idCarteira = null;

            var dtInsert = new DataTable(); MontarColunas(dtInsert);
            var linha = 1;
            foreach (var posicao in posicoes)
            {
                // Every item overwrites these, so both end with the last item's values. Items with
                // other dates or portfolios do not affect the deletion.
                dataEstoque = posicao.DataPos;
                idCarteira = posicao.IdCarteira;

                // linha starts at 1 and is reset to 0 on a flush, so the first chunk holds 49,999
                // models and each later full chunk holds 50,000. These chunks are a tenth of the
                // CSV chunk size.
                if (linha == 50000)
                {
                    linha = 0;
                    dtDataTables.Add(dtInsert);
                    dtInsert = new DataTable(); MontarColunas(dtInsert);
                }

                SetarValores(dtInsert, posicao);
                linha++;
            }

            // The last chunk is added even when it is empty, so the list always holds at least one
            // table.
            dtDataTables.Add(dtInsert);
            return dtDataTables;
        }

    }
}
