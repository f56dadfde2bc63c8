/*
 * Turns investor data from the database into export files. Exportar builds semicolon-delimited
 * text of either positions or movements for one portfolio, one investor and a date range.
 * ExportarCadastroCotista builds an Excel workbook with one sheet per registration query for a
 * list of selected investors. The constructor decrypts two connection strings from the shared
 * configuration once. Exportar queries only the first; ExportarCadastroCotista also sends one
 * query to the second. Every query text comes from queries, is filled in with string.Format, and
 * goes to SATDao.Consulta, whose DataTable column order the writers rely on.
 */
using ALROREN.Model;
using EvraTix.Dados;
using ClosedXML.Excel;
using System.Data;
using System.IO;
using System;
using System.Linq;
using System.Text;

namespace EvraTix
{
    public class Exportacao
    {
        #region Globais

        /// <summary>
        /// Decrypted from the first '|' segment of the configuration. Every query in Exportar and
        /// five of the six in ExportarCadastroCotista run on it, and its Server segment also
        /// decides which database name those queries use.
        /// </summary>
        private string cnPAS;
        /// <summary>
        /// Decrypted from the second '|' segment of the configuration; only the ClienteComplemento
        /// query runs against it.
        /// </summary>
        private string cnBsMapping;
        /// <summary>
        /// One DAO shared by every query of this object; the connection string is passed on each
        /// call instead of being held by the DAO.
        /// </summary>
        private SATDao _dao = new SATDao();
        Log _log = new Log();

        #endregion

        #region Construtor

        /// <summary>
        /// Reads the configuration once and decrypts its first two '|'-separated parts. A
        /// configuration with fewer than two parts makes the indexing throw
        /// IndexOutOfRangeException, so the object can't be built.
        /// </summary>
        public Exportacao()
        {
            var criptografia = Criptografia.LerConfig();
            var cripCotistaPAS = criptografia.Split('|');

            var _cnPAS = Criptografia.Decrypt(cripCotistaPAS[0]);
            var _cnMapBS = Criptografia.Decrypt(cripCotistaPAS[1]);

            this.cnPAS = _cnPAS;
            this.cnBsMapping = _cnMapBS;
        }

        #endregion

        #region Importacao

        /// <summary>
        /// Returns the whole export as one string: a header line, then one line per result row,
        /// with fields joined by ';' and lines ended by Environment.NewLine. TipoExportacao 0
        /// selects the position layout and any other value the movement layout. DataDe and DataAte
        /// must hold values, since .Value is read without a check. Nothing is written to disk; the
        /// caller decides where the text goes.
        /// </summary>
        public string Exportar(FiltroPesquisaExportacao model)
        {
            char zeroChar = Convert.ToChar("0");
            char vazioChar = Convert.ToChar(" ");
            var result = new StringBuilder();
            var semiColon = ";";

            if (model.TipoExportacao == 0)
            {
                //POSIÇÃO COTISTA
                var query = queries.PosicaoCotista;

                // Placeholders: {0} is the portfolio, {1} the investor, and {2} and {3} the start
                // and end dates as four-digit year, two-digit month and two-digit day, so the
                // query text must expect dates in that compact form.
                query = string.Format(query, model.IdCarteira, model.IdCotista, model.DataDe.Value.ToString("yyyyMMdd"), model.DataAte.Value.ToString("yyyyMMdd"));

                // Row columns are read by position below, so the query's SELECT order defines the
                // file layout; adding or reordering a column there shifts every field after it.
                var retorno = _dao.Consulta(query, cnPAS);

                // Header names are in the same order as the fields appended in the loop; keep the
                // two in step when changing either.
                result.Append("Dt_Posicao");
                result.Append(semiColon);
                result.Append("Cd_Cotista");
                result.Append(semiColon);
                result.Append("CPF_CNPJ");
                result.Append(semiColon);
                result.Append("Nome_Cotista");
                result.Append(semiColon);
                result.Append("Cd_Fundo");
                result.Append(semiColon);
                result.Append("Nome_Fundo");
                result.Append(semiColon);
                result.Append("Id_Nota");
                result.Append(semiColon);
                result.Append("Dt_Aplicacao");
                result.Append(semiColon);
                result.Append("Vl_Aplicacao");
                result.Append(semiColon);
                result.Append("Vl_Cota_Aplicacao");
                result.Append(semiColon);
                result.Append("Vl_Cota_Posicao");
                result.Append(semiColon);
                result.Append("QT_COTAS");
                result.Append(semiColon);
                result.Append("Vl_Corrigido");
                result.Append(semiColon);
                result.Append("Vl_Bruto");
                result.Append(semiColon);
                result.Append("Data_Ultimo_Resgate_IR");
                result.Append(semiColon);
                result.Append("Vl_Ultimo_Resgate_IR");
                result.Append(semiColon);
                result.Append("Vl_Corrigido_Performance");
                result.Append(semiColon);
                result.Append("Vl_IR");
                result.Append(semiColon);
                result.Append("VL_IOF");
                result.Append(semiColon);
                result.Append("Benchmark");
                result.Append(semiColon);
                result.Append("Vl_Performance");
                result.Append(semiColon);
                result.Append("Vl_Taxa_Administracao");
                result.Append(semiColon);
                result.Append("Vl_Resgate");
                result.Append(semiColon);
                result.Append("Dt_Inicio_Performance");
                result.Append(semiColon);
                result.Append("Vl_Cota_Performance");
                result.Append(semiColon);
                result.Append("CodigoDistribuidor");
                result.Append(semiColon);
                result.Append("NomeDistribuidor");
                result.Append(semiColon);
                result.Append("CodigoOperador");
                result.Append(semiColon);
                result.Append("NomeOperador");
                result.Append(semiColon);
                result.Append(Environment.NewLine);

                // Dates go out as yyyyMMdd. Numeric columns are turned into text with the current
                // culture and then have ',' replaced by '.', so a value printed as 1234,56 becomes
                // 1234.56. Text columns are written as they come.
                foreach (DataRow item in retorno.Rows)
                {
                    // Convert.ToDateTime throws on DBNull or on a value it cannot convert, which
                    // ends the whole export; the same holds for date columns 7, 14 and 23.
                    result.Append(Convert.ToDateTime(item[0]).ToString("yyyyMMdd"));// dtPosicao
                    result.Append(semiColon);
                    result.Append(item[1].ToString().PadRight(0, vazioChar));//cdCotista
                    result.Append(semiColon);
                    result.Append(item[2].ToString().PadRight(0, vazioChar));//CPF_CNPJ
                    result.Append(semiColon);
                    result.Append(item[3].ToString().PadRight(0, vazioChar));//NomeCotista
                    result.Append(semiColon);
                    result.Append(item[4].ToString().PadRight(0, vazioChar));//cdFundo
                    result.Append(semiColon);
                    result.Append(item[5].ToString().PadRight(0, vazioChar));//NomeFundo
                    result.Append(semiColon);
                    result.Append(item[6].ToString().PadRight(0, vazioChar));//IdNota
                    result.Append(semiColon);
                    result.Append(Convert.ToDateTime(item[7]).ToString("yyyyMMdd"));//dtAplicacao
                    result.Append(semiColon);
                    result.Append(item[8].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlAplicacao
                    result.Append(semiColon);
                    result.Append(item[9].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlCotaAplicacao
                    result.Append(semiColon);
                    result.Append(item[10].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlCotaPosicao
                    result.Append(semiColon);
                    result.Append(item[11].ToString().Replace(",", ".").PadRight(0, vazioChar));//qtdeCota
                    result.Append(semiColon);
                    result.Append(item[12].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlCorrigido
                    result.Append(semiColon);
                    result.Append(item[13].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlBruto
                    result.Append(semiColon);
                    result.Append(Convert.ToDateTime(item[14]).ToString("yyyyMMdd"));//DataUltimoResgateIR
                    result.Append(semiColon);
                    result.Append(item[15].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLUltimoResgateIR
                    result.Append(semiColon);
                    result.Append(item[16].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLCorrigidoPerformance
                    result.Append(semiColon);
                    result.Append(item[17].ToString().Replace(",", ".").PadRight(0, vazioChar));//valueIR
                    result.Append(semiColon);
                    result.Append(item[18].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLIOF
                    result.Append(semiColon);
                    // Benchmark is text, so it skips the decimal-separator replacement applied to
                    // the numeric columns around it.
                    result.Append(item[19].ToString().PadRight(0, vazioChar));//Benchmark
                    result.Append(semiColon);
                    result.Append(item[20].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLPerformance
                    result.Append(semiColon);
                    result.Append(item[21].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLTaxaAdm
                    result.Append(semiColon);
                    result.Append(item[22].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLResgate
                    result.Append(semiColon);
                    result.Append(Convert.ToDateTime(item[23]).ToString("yyyyMMdd"));//dataInicioPerformance
                    result.Append(semiColon);
                    result.Append(item[24].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlCotaPerformance
                    result.Append(semiColon);
                    result.Append(item[25].ToString().PadRight(0, vazioChar));//codigoDistribuidor
                    result.Append(semiColon);
                    result.Append(item[26].ToString().PadRight(0, vazioChar));//NomeDistribuidor
                    result.Append(semiColon);
                    result.Append(item[27].ToString().PadRight(0, vazioChar));//codigoOperador
                    result.Append(semiColon);
                    result.Append(item[28].ToString().PadRight(0, vazioChar));//NomeOperador
                    result.Append(Environment.NewLine);
                }
            }
            else
            {
                //MOVIMENTAÇÃO COTISTA
                var query = queries.MovimentacaoCotista;

                // Same placeholders as the position query: portfolio, investor and the two dates
                // as yyyyMMdd.
                query = string.Format(query, model.IdCarteira, model.IdCotista, model.DataDe.Value.ToString("yyyyMMdd"), model.DataAte.Value.ToString("yyyyMMdd"));

                // The movement layout reads columns 0 to 24; column 3 holds a numeric type code
                // that is translated before it is written.
                var retorno = _dao.Consulta(query, cnPAS);

                result.Append("Dt_Movimento");
                result.Append(semiColon);
                result.Append("Id_Nota");
                result.Append(semiColon);
                result.Append("Id_Nota_Aplicacao");
                result.Append(semiColon);
                result.Append("Cd_Tipo");
                result.Append(semiColon);
                result.Append("Dt_Liquidacao_Fisica");
                result.Append(semiColon);
                result.Append("Dt_Liquidacao_Financeira");
                result.Append(semiColon);
                result.Append("Vl_Bruto");
                result.Append(semiColon);
                result.Append("VL_IR");
                result.Append(semiColon);
                result.Append("VL_IOF");
                result.Append(semiColon);
                result.Append("Vl_Performance");
                result.Append(semiColon);
                result.Append("Qt_Cotas");
                result.Append(semiColon);
                result.Append("Vl_Cota_Movimento");
                result.Append(semiColon);
                result.Append("Vl_Liquido");
                result.Append(semiColon);
                result.Append("Benchmark");
                result.Append(semiColon);
                result.Append("Data_Inicio_Performance");
                result.Append(semiColon);
                result.Append("Valor_Cota_Inicio_Performance");
                result.Append(semiColon);
                result.Append("CD_COTISTA");
                result.Append(semiColon);
                result.Append("CPF_CNPJ");
                result.Append(semiColon);
                result.Append("Nome_Cotista");
                result.Append(semiColon);
                result.Append("CD_FUNDO");
                result.Append(semiColon);
                result.Append("Nome_Fundo");
                result.Append(semiColon);
                result.Append("CodigoDistribuidor");
                result.Append(semiColon);
                result.Append("NomeDistribuidor");
                result.Append(semiColon);
                result.Append("CodigoOperador");
                result.Append(semiColon);
                result.Append("NomeOperador");
                result.Append(semiColon);
                result.Append(Environment.NewLine);

                foreach (DataRow item in retorno.Rows)
                {
                    // Translates the raw code in column 3 into the letter code written under
                    // Cd_Tipo. Several raw codes share a result: 1, 10 and 11 give A; 2 and 12
                    // give NB; 80 and 84 give RM; 102 and 103 give TR. The value is trimmed first,
                    // so ' 10 ' matches 10. A code not in the list leaves the field empty instead
                    // of failing.
                    var tpOperacao = "";
                    if (item[3].ToString().PadRight(0, vazioChar).Trim() == "1") { tpOperacao = "A"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "2") { tpOperacao = "NB"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "3") { tpOperacao = "NL"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "4") { tpOperacao = "NC"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "5") { tpOperacao = "NT"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "10") { tpOperacao = "A"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "11") { tpOperacao = "A"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "12") { tpOperacao = "NB"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "20") { tpOperacao = "RI"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "80") { tpOperacao = "RM"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "82") { tpOperacao = "RJ"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "84") { tpOperacao = "RM"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "102") { tpOperacao = "TR"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "103") { tpOperacao = "TR"; }
                    else if (item[3].ToString().PadRight(0, vazioChar).Trim() == "112") { tpOperacao = "RD"; }

                    // Fields are written in header order; Cd_Tipo takes the translated code
                    // instead of column 3's raw value.
                    result.Append(Convert.ToDateTime(item[0]).ToString("yyyyMMdd"));//dtMovimento
                    result.Append(semiColon);
                    result.Append(item[1].ToString().PadRight(0, vazioChar));//idNota
                    result.Append(semiColon);
                    result.Append(item[2].ToString().PadRight(0, vazioChar));//idnotaAplicacao
                    result.Append(semiColon);
                    result.Append(tpOperacao);//cdTipo
                    result.Append(semiColon);
                    // Both settlement dates and the performance start date go through
                    // Convert.ToDateTime, so a null in any of them stops the export.
                    result.Append(Convert.ToDateTime(item[4]).ToString("yyyyMMdd"));//dtLiquidacaoFisica
                    result.Append(semiColon);
                    result.Append(Convert.ToDateTime(item[5]).ToString("yyyyMMdd"));//dataLiquidacaoFinanceira
                    result.Append(semiColon);
                    result.Append(item[6].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlBruto
                    result.Append(semiColon);
                    result.Append(item[7].ToString().Replace(",", ".").PadRight(0, vazioChar));//VL_IR
                    result.Append(semiColon);
                    result.Append(item[8].ToString().Replace(",", ".").PadRight(0, vazioChar));//VL_IOF
                    result.Append(semiColon);
                    result.Append(item[9].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLPerformance
                    result.Append(semiColon);
                    result.Append(item[10].ToString().Replace(",", ".").PadRight(0, vazioChar));//quantidade
                    result.Append(semiColon);
                    result.Append(item[11].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlCotaMovimento
                    result.Append(semiColon);
                    result.Append(item[12].ToString().Replace(",", ".").PadRight(0, vazioChar));//VLliquido
                    result.Append(semiColon);
                    result.Append(item[13].ToString().PadRight(0, vazioChar));//benchamark
                    result.Append(semiColon);
                    result.Append(Convert.ToDateTime(item[14]).ToString("yyyyMMdd"));//dtInicioPerformance
                    result.Append(semiColon);
                    result.Append(item[15].ToString().Replace(",", ".").PadRight(0, vazioChar));//vlCotaInicioPerformance
                    result.Append(semiColon);
                    result.Append(item[16].ToString().PadRight(0, vazioChar));//cdCotista
                    result.Append(semiColon);
                    result.Append(item[17].ToString().PadRight(0, vazioChar));//cpfcnpj
                    result.Append(semiColon);
                    result.Append(item[18].ToString().PadRight(0, vazioChar));//nomeCotista
                    result.Append(semiColon);
                    result.Append(item[19].ToString().PadRight(0, vazioChar));//cdFundo
                    result.Append(semiColon);
                    result.Append(item[20].ToString().PadRight(0, vazioChar));//nomeFundo
                    result.Append(semiColon);
                    result.Append(item[21].ToString().PadRight(0, vazioChar));//codigoDistribuidor
                    result.Append(semiColon);
                    result.Append(item[22].ToString().PadRight(0, vazioChar));//NomeDistribuidor
                    result.Append(semiColon);
                    result.Append(item[23].ToString().PadRight(0, vazioChar));//codigoOperador
                    result.Append(semiColon);
                    result.Append(item[24].ToString().PadRight(0, vazioChar));//NomeOperador
                    result.Append(Environment.NewLine);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Builds an xlsx workbook in memory with six sheets, one per query result, and returns it
        /// positioned at its start. CotistasSelecionados is a comma-separated list of investor
        /// codes and must not be null.
        /// </summary>
        public Stream ExportarCadastroCotista(FiltroPesquisaExportacao model)
        {
            char zeroChar = Convert.ToChar("0");
            char vazioChar = Convert.ToChar(" ");
            var result = new StringBuilder();
            // Splitting on ';' turns the connection string into its key=value segments. The checks
            // below therefore match only a segment that is exactly equal to one of the listed
            // Server values, in one of the three spellings.
            var _cnPAS = cnPAS.Split(';');

            //criterio para o ambiente DEV caso for, mudar a base AUTBANKPRODDB para AUTBANKTESTDB
            var _dbAut = "AUTBANKPRODDB";
            if (_cnPAS.Contains("Server=SitDB.example") || _cnPAS.Contains("Server=TestDB.example") ||
                _cnPAS.Contains("Server=sitdb.example") || _cnPAS.Contains("Server=testdb.example") ||
                _cnPAS.Contains("Server=SITDB.EXAMPLE") || _cnPAS.Contains("Server=TESTDB.EXAMPLE")
                )
            {
                // This database name is put in as {2} in the Cliente and ClienteComplemento
                // queries; the other four queries don't take it.
                _dbAut = "AUTBANKTESTDB";
            }


            //Cotistas selecionados: um parâmetro por código da lista, que não entra no texto das queries
            var cotistas = model.CotistasSelecionados.Split(',').Select((cotista, i) => new { Nome = "@cotista" + i, Valor = (object)cotista }).ToDictionary(x => x.Nome, x => x.Valor);
            // Example: '12,34' gives @cotista0 = '12' and @cotista1 = '34', and the list text
            // '@cotista0, @cotista1', which each query receives as {1}. Codes are not trimmed, so
            // '12, 34' sends ' 34'. Keys come from the position in the list, so a repeated code
            // becomes two parameters.
            var listaCotistas = string.Join(", ", cotistas.Keys);

            //CLiente
            var queryCliente = queries.Cliente;
            queryCliente = string.Format(queryCliente, model.IdCarteira, listaCotistas, _dbAut);
            // The same parameter dictionary is passed to all six queries, with the portfolio as
            // {0}.
            var clienteTable = _dao.Consulta(queryCliente, cnPAS, cotistas);

            //Cliente Complemento
            var queryClienteComplemento = queries.ClienteComplemento;
            queryClienteComplemento = string.Format(queryClienteComplemento, model.IdCarteira, listaCotistas, _dbAut);
            // Unlike the other five, this query runs on cnBsMapping.
            var clienteComplemento = _dao.Consulta(queryClienteComplemento, cnBsMapping, cotistas);


            //Conta Externa
            var queryContaExterna = queries.ContaExterna;
            queryContaExterna = string.Format(queryContaExterna, model.IdCarteira, listaCotistas);
            var resultadoContaExterna = _dao.Consulta(queryContaExterna, cnPAS, cotistas);

            //Cotista 
            var queryCotistaTitular = queries.Cotista;
            queryCotistaTitular = string.Format(queryCotistaTitular, model.IdCarteira, listaCotistas);
            var retornoCotistaTitular = _dao.Consulta(queryCotistaTitular, cnPAS, cotistas);

            //Cotista CoTitular
            var queryCotistaCoTitular = queries.CotistaCoTitular;
            queryCotistaCoTitular = string.Format(queryCotistaCoTitular, model.IdCarteira, listaCotistas);
            var retornoCotistaCoTitular = _dao.Consulta(queryCotistaCoTitular, cnPAS, cotistas);

            //Endereco
            var queryEndereco = queries.Endereco;
            queryEndereco = string.Format(queryEndereco, model.IdCarteira, listaCotistas);
            var retornoEndereco = _dao.Consulta(queryEndereco, cnPAS, cotistas);

            //Gerando arquivo
            var ms = new MemoryStream();
            using (var workbook = new XLWorkbook())
            {
                //Adicionando worskheets
                workbook.AddWorksheet("CLIENTE");
                workbook.AddWorksheet("CLIENTE COMPLEMENTO");
                workbook.AddWorksheet("CONTA EXTERNA");
                workbook.AddWorksheet("COTISTA");
                workbook.AddWorksheet("COTISTA CO-TITULAR");
                workbook.AddWorksheet("ENDERECO");
                var abaCliente = workbook.Worksheet("CLIENTE");
                var abaClienteComplemento = workbook.Worksheet("CLIENTE COMPLEMENTO");
                var abaContaExterna = workbook.Worksheet("CONTA EXTERNA");
                var abaCotista = workbook.Worksheet("COTISTA");
                var abaCotistaCoTitular = workbook.Worksheet("COTISTA CO-TITULAR");
                var abaEndereco = workbook.Worksheet("ENDERECO");

                //Adicionando Dados nas abas
                abaCliente.Clear();
                abaClienteComplemento.Clear();
                abaContaExterna.Clear();
                abaCotista.Clear();
                abaCotistaCoTitular.Clear();
                abaEndereco.Clear();

                // InsertTable writes each DataTable from cell A1 with its column names as the
                // header row, so the sheet columns follow each query's SELECT order.
                abaCliente.Cell(1, 1).InsertTable(clienteTable);
                abaClienteComplemento.Cell(1, 1).InsertTable(clienteComplemento);
                abaContaExterna.Cell(1, 1).InsertTable(resultadoContaExterna);
                abaCotista.Cell(1, 1).InsertTable(retornoCotistaTitular);
                abaCotistaCoTitular.Cell(1, 1).InsertTable(retornoCotistaCoTitular);
                abaEndereco.Cell(1, 1).InsertTable(retornoEndereco);

                // Saving leaves the stream position at its end; setting it back to 0 lets the
                // caller read the file from the first byte.
                workbook.SaveAs(ms);
                ms.Position = 0;
            }

            return ms;
        }

        #endregion
    }
}
