/*
 * Reconciles the portfolio positions recorded in the REC database against outside sources, and
 * saves and rebuilds reconciliation rows. Reads go through stored procedures on SATDao connections
 * that each method opens and closes for its own call. Reconciliation rows are written either
 * through the generic repository or by bulk copy inside a transaction. ConciliacaoResumo rolls
 * movement totals forward and compares them with REC and PAS stock.
 * ListarDadosConciliacaoRegistradora merges REC rows with a registrar's latest finished
 * reconciliation. It matches rows by cleaned document number, fetching details for registrar-only
 * rows. AcatarValoresExterno reuses the per-document query and writes the outside values back into
 * DadosRecCalculado.
 */
using ALROREN.Model;
using ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas;
using ALROREN.Model.ViewModel;
using EvraTix.Dados;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using Atlas.Rec.ExternalServices.Grafeno;
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using ALROREN.Model.API.Integracao.Grafeno.Responses.Conciliacao;

namespace EvraTix
{
    /// <summary>
    /// Holds one repository for its lifetime, which Dispose releases. Every ADO.NET and SATDao
    /// connection is opened and closed inside the method that uses it, so instances keep no open
    /// connection between calls.
    /// </summary>
    public class ConciliacaoNegocio : IDisposable
    {
        private readonly Repositorio<ConciliacaoModel> _repositorio;

        /// <summary>
        /// Each instance reads these when it is constructed. connStr backs the REC queries and
        /// writes, and connStrPAS backs only the PAS lookup in ConciliacaoResumo.
        /// </summary>
        private string connStr = ConnectionStringHelper.GetAtlasRecConnectionString();
        private string connStrPAS = ConnectionStringHelper.GetAtlasPASConnectionString();
        private string connStrSAT = ConnectionStringHelper.GetAtlasSATConnectionString();

        public ConciliacaoNegocio() { _repositorio = new Repositorio<ConciliacaoModel>(); }

        public void Dispose() { _repositorio.Dispose(); }

        /// <summary>
        /// Materializes every row the repository returns, with no filtering.
        /// </summary>
        public List<ConciliacaoModel> Listar()
        {
            return _repositorio.GetTodos().ToList();
        }

        /// <summary>
        /// The simples flag picks the lighter stored procedure; both receive the same arguments.
        /// filtro then narrows the list in memory on StatusGlobal. Value 1, or any value outside
        /// 2–5, returns the procedure's rows unchanged.
        /// </summary>
        public List<ConciliacaoVM> ListarDadosConciliacao(int carteira, DateTime data, string guidCliente, string margemvl, string margemtx, string chave, int filtro = 1, bool simples = false)
        {
            List<ConciliacaoVM> resultado;

            using (var dao = new SATDao(connStr))
            {
                var sp = simples ? "ConsultaDadosConciliacaoSimples" : "ConsultaDadosConciliacao";
                // ToList runs the query to completion while the dao is still open, so the result
                // does not depend on the connection disposed just after.
                resultado = dao.Consulta<ConciliacaoVM>(sp, DateTimeUtils.ConvertToDateSQL(data), carteira.ToString(), margemvl, margemtx, chave).ToList();
            }
            
            switch (filtro)
            {
                case 1:
                    break;
                        case 2:
                            resultado = resultado.Where(x => x.StatusGlobal == "Divergente").ToList();
                            break;
                            case 3:
                                resultado = resultado.Where(x => x.StatusGlobal == "Apenas REC").ToList(); ;
                                break;
                                case 4:
                                    resultado = resultado.Where(x => x.StatusGlobal == "Apenas Externo").ToList(); ;
                                    break;
                                    case 5:
                                        // Filter 5 keeps every status except "Batido", so
                                        // divergent and one-sided rows all remain.
                                        resultado = resultado.Where(x => x.StatusGlobal != "Batido").ToList(); ;
                                        break;
            }

            return resultado;

        }

        /// <summary>
        /// Passes the comma-separated document list straight to a per-document procedure. One
        /// specific client GUID routes to its own procedure variant.
        /// </summary>
        public List<ConciliacaoVM> ListarDadosConciliacaoPorTitulos(int carteira, DateTime data, string guidCliente, string margemvl, string margemtx, string documentos)
        {
            // Splitting on commas and joining back with commas yields the same text. An empty
            // string stays empty, because Split always returns at least one element, so Aggregate
            // never sees an empty sequence.
            var listaDocumentos = documentos.Split(',').ToList().Aggregate((i, j) => i + "," + j);

            List<ConciliacaoVM> resultado;
            
            using (var dao = new SATDao(connStr))
            {
                var sp = guidCliente == "5728753e-e977-4fac-bb69-dd7a481cf692" ? "ConsultaDadosConciliacaoGARRETIXPorTitulos" : "ConsultaDadosConciliacaoPorTitulos";
                resultado = dao.Consulta<ConciliacaoVM>(sp, DateTimeUtils.ConvertToDateSQL(data), carteira.ToString(), margemvl, margemtx, listaDocumentos).ToList();
            }
            
            return resultado;
        }

        public List<ConciliacaoModel> ListarPorCarteiraEData(int idCarteira, DateTime dataInicio, DateTime dataFim)
        {
            // Both date bounds are inclusive. The filter is built on the repository's context, so
            // the query runs in the database, not in memory.
            return _repositorio.Context.ConciliacaoModel.Where(x => x.IdCarteira == idCarteira && x.Data >= dataInicio && x.Data <= dataFim).ToList();
         }

        /// <summary>
        /// Overwrites the REC present value and rate with the outside values, but only for the
        /// requested documents whose status is "Divergente". Each row is updated on its own
        /// connection with no shared transaction, so rows updated before a failure stay updated.
        /// </summary>
        public void AcatarValoresExterno(int carteira, DateTime data, string guidCliente, string margemvl, string margemtx, string documentos)
        {
            var resultado = ListarDadosConciliacaoPorTitulos(carteira, data, guidCliente, margemvl, margemtx, documentos);

            resultado = resultado.Where(x => x.StatusGlobal == "Divergente").ToList();

            foreach (var item in resultado)
            {
                string query = "UPDATE DadosRecCalculado SET ValorPresenteAtualizado = @ValorPresenteAtualizado";
                query += ",TaxaAARecebivel = @TaxaAARecebivel";
                query += " WHERE NumeroDocumento = @NumeroDocumento AND DataPos = @DataPos AND IdCarteira = @IdCarteira";

                using (var cn = new SqlConnection(connStr))
                using (var cmd = new SqlCommand(query, cn))
                {
                    cmd.Parameters.AddWithValue("@ValorPresenteAtualizado", item.ValorPresenteExterno);
                    cmd.Parameters.AddWithValue("@TaxaAARecebivel", item.TaxaCessaoExterno);
                    // A null document number becomes an empty string, so that update only touches
                    // rows whose NumeroDocumento is empty.
                    cmd.Parameters.AddWithValue("@NumeroDocumento", item.NumeroDocumento ?? "");
                    cmd.Parameters.AddWithValue("@DataPos", DateTimeUtils.ConvertDateSQL(data));
                    cmd.Parameters.AddWithValue("@IdCarteira", carteira);

                    cn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Adds the model through the repository and commits at once, so each call persists one
        /// row. The catch only rethrows.
        /// </summary>
        public void Criar(ConciliacaoModel model)
        {
            try
            {
                _repositorio.Adicionar(model, true);

                _repositorio.Commit();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces one date's reconciliation rows for a portfolio with the given list in a single
        /// transaction. A null or empty list returns before any connection is opened.
        /// </summary>
        public void CriarLista(IEnumerable<ConciliacaoModel> list)
        {
            if (list?.Any() != true) return;

            var firstItem = list.FirstOrDefault();

            try
            {
                var dataTable = MontarDadosEvrilinBaixaInsert(list);

                using (var cn = new SqlConnection(connStr))
                {
                    cn.Open();
                    var transacao = cn.BeginTransaction();

                    // Existing rows for the first item's date and portfolio are deleted before the
                    // bulk insert, in the same transaction, so a failed insert keeps that date's
                    // rows. All items are assumed to share that date and portfolio, because rows
                    // for any other date are inserted without a prior delete.
                    DeletarPorData(firstItem.Data, firstItem.IdCarteira, transacao);

                    // TableLock locks the whole Conciliacao table during the copy.
                    var bc = new SqlBulkCopy(cn, SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.FireTriggers, transacao);

                    bc.DestinationTableName = "Conciliacao";

                    // Every DataTable column is mapped to a destination column of the same name.
                    // The names built in MontarColunasConciliacao must therefore exist in the
                    // Conciliacao table.
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                        bc.ColumnMappings.Add(dataTable.Columns[i].ColumnName, dataTable.Columns[i].ColumnName);

                    // A timeout of zero lets the bulk copy run without a time limit.
                    bc.BulkCopyTimeout = 0;
                    bc.WriteToServer(dataTable);
                    transacao.Commit();
                    cn.Close();

                }

                // Releases the buffered rows once the copy has been committed.
                dataTable.Clear();
            }
            catch (Exception ex)
            {
                throw ex;
            }


        }

        /// <summary>
        /// Builds an in-memory table with one row per model, in list order, for SqlBulkCopy to
        /// stream.
        /// </summary>
        private DataTable MontarDadosEvrilinBaixaInsert(IEnumerable<ConciliacaoModel> list)
        {
            DataTable dtInsert = new DataTable();

            MontarColunasConciliacao(dtInsert);

            foreach (ConciliacaoModel model in list)
            {
                SetarValoresConciliacao(dtInsert, model);
            }

            return dtInsert;
        }

        /// <summary>
        /// Defines the column set and types used for the bulk copy. Adding a column here also needs
        /// a matching assignment in SetarValoresConciliacao, or the new column is sent as null.
        /// </summary>
        private static void MontarColunasConciliacao(DataTable dtInsert)
        {
            dtInsert.Columns.Add(new DataColumn("Id", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("Guid", typeof(Guid)));
            dtInsert.Columns.Add(new DataColumn("Data", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("IdCarteira", typeof(int)));
            dtInsert.Columns.Add(new DataColumn("TipoTitulo", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NumeroDocumento", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CNPJCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeCedente", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("CNPJSacado", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("NomeSacado", typeof(string)));
            dtInsert.Columns.Add(new DataColumn("ValorNominal", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("ValorPDD", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("DataAquisicao", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("DataVencimento", typeof(DateTime)));
            dtInsert.Columns.Add(new DataColumn("ValorPresente", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("TaxaCessao", typeof(decimal)));
            dtInsert.Columns.Add(new DataColumn("SeuNumero", typeof(string)));

        }

        /// <summary>
        /// Copies one model into a new row. Column names must match those defined above, or the
        /// indexer throws.
        /// </summary>
        private static void SetarValoresConciliacao(DataTable dtInsert, ConciliacaoModel model)
        {
            var row = dtInsert.NewRow();

            row["Id"] = model.Id;
            row["Guid"] = model.Guid;
            row["Data"] = model.Data;
            row["IdCarteira"] = model.IdCarteira;
            row["TipoTitulo"] = model.TipoTitulo;
            row["NumeroDocumento"] = model.NumeroDocumento;
            row["CNPJCedente"] = model.CNPJCedente;
            row["NomeCedente"] = model.NomeCedente;
            row["CNPJSacado"] = model.CNPJSacado;
            row["NomeSacado"] = model.NomeSacado;
            row["ValorNominal"] = model.ValorNominal;
            row["ValorPDD"] = model.ValorPDD;
            row["DataAquisicao"] = model.DataAquisicao;
            row["DataVencimento"] = model.DataVencimento;
            row["ValorPresente"] = model.ValorPresente;
            row["TaxaCessao"] = model.TaxaCessao;
            row["SeuNumero"] = model.SeuNumero;

            dtInsert.Rows.Add(row);
        }

        /// <summary>
        /// Runs on the caller's transaction connection, so the delete commits or rolls back with
        /// the bulk insert that follows. Timeout zero removes the command time limit.
        /// </summary>
        public void DeletarPorData(DateTime data, int idCarteira, SqlTransaction transacao)
        {
            using (var cmd = new SqlCommand($"delete from Conciliacao where IdCarteira = {idCarteira} AND Data = '{DateTimeUtils.ConvertToDateSQL(data)}'", transacao.Connection, transacao))
            {
                cmd.CommandTimeout = 0;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns exactly three summary rows, DC, VNP and PDD, in that order. Each rolls the
        /// previous date's stock forward with the current date's movements, then compares the
        /// result with current REC stock and then REC with PAS. Movements are picked out by the
        /// numeric Tipo codes returned from ConsultaOperacoesIntegracao.
        /// </summary>
        public IEnumerable<ConciliacaoResumoModelVM> ConciliacaoResumo(int idCarteira, DateTime dataConsulta, string guidCliente)
        {
            var resultado = new List<ConciliacaoResumoModelVM>();
            var insumoDC = new ConciliacaoResumoModelVM();
            var insumoVNP = new ConciliacaoResumoModelVM();
            var insumoPDD = new ConciliacaoResumoModelVM();

            using (var daoSat = new SATDao(connStr))
            {
                // The client's configuration maps each summary line to a PAS asset id, read
                // further down.
                var listaConfigs = daoSat.Consulta<Configuracao>("ConsultaDeParaAtivoPAS", guidCliente).ToList();
                // If no earlier position date is returned, FirstOrDefault yields DateTime's
                // default value, and that date is sent to the procedure below.
                var dataAnterior = daoSat
                    .Consulta<DateTime>("ConsultarDataPosicaoAnterior", idCarteira.ToString(), DateTimeUtils.ConvertToDateSQL(dataConsulta)).FirstOrDefault();

                var fundoAnterior = daoSat
                    .Consulta<ConsultaPosicoesIntegracaoDTO>("ConsultaOperacoesIntegracao", idCarteira.ToString(), DateTimeUtils.ConvertToDateSQL(dataAnterior));

                var fundoAtual = daoSat
                    .Consulta<ConsultaPosicoesIntegracaoDTO>("ConsultaOperacoesIntegracao", idCarteira.ToString(), DateTimeUtils.ConvertToDateSQL(dataConsulta));

                insumoDC.Descricao = "DC";
                insumoVNP.Descricao = "VNP";
                insumoPDD.Descricao = "PDD";

                // Single-code lookups take only the first matching row, and fall back to 0 when
                // the code is absent. The grouped codes below sum every matching row instead.
                insumoDC.EstoqueAnterior = fundoAnterior.Where(a => a.Tipo == 2).FirstOrDefault()?.QTD ?? 0;
                insumoVNP.EstoqueAnterior = fundoAnterior.Where(a => a.Tipo == 5).FirstOrDefault()?.QTD ?? 0;
                insumoPDD.EstoqueAnterior = fundoAnterior.Where(a => a.Tipo == 7).FirstOrDefault()?.QTD ?? 0;
                
                insumoDC.Compras = fundoAtual.Where(a => a.Tipo == 1).FirstOrDefault()?.QTD ?? 0;
                insumoDC.Vendas = fundoAtual.Where(a => a.Tipo == 9).FirstOrDefault()?.QTD ?? 0;
                insumoVNP.Vendas = fundoAtual.Where(a => a.Tipo == 10).FirstOrDefault()?.QTD ?? 0;

                // 11 - Direitos creditórios, 14 - carteira que substitui, 31 - Obrigações a cumprir com a intervenção de coobrigação, 22 - Aquisição de VNP
                int[] tiposDepositoDC = { 11, 14, 31 ,22};  
                // 4 - VNP, 13 - duplicatas que substituem, 23 aquisição de vnp
                int[] tiposDepositoVNP = { 4, 13, 23};

                insumoDC.Deposito = fundoAtual.Where(a => tiposDepositoDC.Contains(a.Tipo)).Sum(a => a.QTD);
                insumoVNP.Deposito = fundoAtual.Where(a => tiposDepositoVNP.Contains(a.Tipo)).Sum(a => a.QTD);
                insumoPDD.Deposito = fundoAtual.Where(a => a.Tipo == 6).FirstOrDefault()?.QTD ?? 0;

                // 3 - carteira substituída, 15 - carteira a ser substituída, 16 - retorno obrigação com coobrigação
                int[] tiposRetiradaDC = { 3, 15, 16 };
                // 12 - Duplicata substituída, 17 - duplicata para ser substituída, 21 - pagamento duplicata, 30 - pagamento VNP
                int[] tiposRetiradaVNP = { 12, 17 , 21, 30};

                insumoDC.Retirada = fundoAtual.Where(a => tiposRetiradaDC.Contains(a.Tipo)).Sum(x => x.QTD);
                insumoVNP.Retirada = fundoAtual.Where(a => tiposRetiradaVNP.Contains(a.Tipo)).Sum(x => x.QTD);
                insumoPDD.Retirada = fundoAtual.Where(a => a.Tipo == 8).FirstOrDefault()?.QTD ?? 0;

                // Calculated stock is prior + purchases − sales + deposits − withdrawals. For
                // example, 100 + 20 − 5 + 10 − 3 = 122. VNP has no purchases term and PDD has
                // neither purchases nor sales.
                insumoDC.EstoqueCalculado = insumoDC.EstoqueAnterior + insumoDC.Compras - insumoDC.Vendas + insumoDC.Deposito - insumoDC.Retirada;
                insumoVNP.EstoqueCalculado = insumoVNP.EstoqueAnterior - insumoVNP.Vendas + insumoVNP.Deposito - insumoVNP.Retirada;
                insumoPDD.EstoqueCalculado = insumoPDD.EstoqueAnterior + insumoPDD.Deposito - insumoPDD.Retirada;

                // Current REC stock reads the same Tipo codes as the prior-stock lines, but from
                // the current date. With a calculated 122 and a current 120, DiferencaREC is 2.
                insumoDC.AtualREC = fundoAtual.Where(a => a.Tipo == 2).Count() == 0 ? 0 : fundoAtual.Where(a => a.Tipo == 2).FirstOrDefault().QTD;
                insumoVNP.AtualREC = fundoAtual.Where(a => a.Tipo == 5).Count() == 0 ? 0 : fundoAtual.Where(a => a.Tipo == 5).FirstOrDefault().QTD;
                insumoPDD.AtualREC = fundoAtual.Where(a => a.Tipo == 7).Count() == 0 ? 0 : fundoAtual.Where(a => a.Tipo == 7).FirstOrDefault().QTD;

                insumoDC.DiferencaREC = insumoDC.EstoqueCalculado - insumoDC.AtualREC;
                insumoVNP.DiferencaREC = insumoVNP.EstoqueCalculado - insumoVNP.AtualREC;
                insumoPDD.DiferencaREC = insumoPDD.EstoqueCalculado - insumoPDD.AtualREC;

                using (var daoPas = new SATDao(connStrPAS))
                {
                    // The portfolio is read from the REC database although it runs inside the PAS
                    // block. Its CodigoPas selects the PAS rows, so the portfolio must exist for
                    // the PAS lookup to proceed.
                    var carteiraPas = daoSat.Consulta<CarteiraModel>("ListarCarteirasComboPorId", idCarteira.ToString()).FirstOrDefault();

                    var listaConciliacaoPAS = daoPas
                        .Consulta<ConciliacaoResumoModelVM>("ConsultaConciliacaoResumoPAS", carteiraPas.CodigoPas.ToString(), DateTimeUtils.ConvertToDateSQL(dataConsulta));

                    // A missing configuration key falls back to "0", so that line is matched
                    // against PAS asset id 0. A non-numeric value makes Convert.ToInt32 throw.
                    var configDC = listaConfigs.Where(a => a.Chave == "OutroAtivoDC").FirstOrDefault()?.Valor ?? "0";
                    var configVNP = listaConfigs.Where(a => a.Chave == "OutroAtivoVNP").FirstOrDefault()?.Valor ?? "0";
                    var configPDD = listaConfigs.Where(a => a.Chave == "OutroAtivoPDD").FirstOrDefault()?.Valor ?? "0";

                    if (listaConciliacaoPAS.Where(a => a.IdOutroAtivo == Convert.ToInt32(configDC)).Count() > 0)
                        insumoDC.PAS = listaConciliacaoPAS.Where(a => a.IdOutroAtivo == Convert.ToInt32(configDC)).FirstOrDefault().Quantidade;
                    else
                        insumoDC.PAS = 0;

                    if (listaConciliacaoPAS.Where(a => a.IdOutroAtivo == Convert.ToInt32(configVNP)).Count() > 0)
                        insumoVNP.PAS = listaConciliacaoPAS.Where(a => a.IdOutroAtivo == Convert.ToInt32(configVNP)).FirstOrDefault().Quantidade;
                    else
                        insumoVNP.PAS = 0;

                    if (listaConciliacaoPAS.Where(a => a.IdOutroAtivo == Convert.ToInt32(configPDD)).Count() > 0)
                        insumoPDD.PAS = listaConciliacaoPAS.Where(a => a.IdOutroAtivo == Convert.ToInt32(configPDD)).FirstOrDefault().Quantidade;
                    else
                        insumoPDD.PAS = 0;

                    // PAS difference compares current REC stock with PAS quantity, not the
                    // calculated stock. For example, REC 120 against PAS 118 gives 2.
                    insumoDC.DiferencaPAS = insumoDC.AtualREC - insumoDC.PAS;
                    insumoVNP.DiferencaPAS = insumoVNP.AtualREC - insumoVNP.PAS;
                    insumoPDD.DiferencaPAS = insumoPDD.AtualREC - insumoPDD.PAS;
                }

                resultado.Add(insumoDC);
                resultado.Add(insumoVNP);
                resultado.Add(insumoPDD);
            }

            return resultado;
        }

        /// <summary>
        /// Produces three groups, appended in order: REC-only rows, registrar-only rows enriched
        /// with detail data, and rows present in both, marked matched or divergent. REC rows are
        /// cloned before being changed, so the lists the procedures returned keep their values.
        /// </summary>
        public IEnumerable<ConciliacaoVM> ListarDadosConciliacaoRegistradora(int carteira, DateTime data, string margemvl, string margemtx)
        {
            var listaRec = ListarDadosConciliacaoRegistradoraRec(carteira, data, margemvl, margemtx).ToList();
            var listaRegistradora = ListarDadosConciliacaoRegistradoraGrafeno(data).ToList();
            var resultado = new List<ConciliacaoVM>();

            // The matching key is the cleaned document number. A null result falls back to an
            // empty string, so such rows all share one key.
            Func<ConciliacaoVM, string> chave = x => x.NumeroDocumento.LimparDocumento() ?? "";

            // Rows whose cleaned document numbers match, or that are both empty after the null
            // fallback, share one key, and the first row of each key is kept, as the registrar
            // list is already de-duplicated by raw number before this point. Every REC row still
            // comes out below, since the loops walk listaRec itself.
            Dictionary<string, ConciliacaoVM> recDict = listaRec.GroupBy(chave).ToDictionary(x => x.Key, x => x.First());
            Dictionary<string, ConciliacaoVM> registradoraDict = listaRegistradora.GroupBy(chave).ToDictionary(x => x.Key, x => x.First());

            // A REC row with no registrar counterpart is reported with its nominal value as the
            // whole difference. For example, nominal 500 gives REC 500, outside 0 and difference
            // 500.
            foreach (var rec in listaRec.Where(rec => !registradoraDict.ContainsKey(chave(rec))).Select(rec => CloneConciliacao(rec)))
            {
                rec.StatusGlobal = "Apenas REC";
                rec.ValorPresenteREC = rec.ValorNominal;
                rec.ValorPresenteExterno = 0;
                rec.ValorPresenteDiferenca = rec.ValorPresenteREC;

                resultado.Add(rec);
            }

            var apenasRegistradora = listaRegistradora.Where(reg => !recDict.ContainsKey(chave(reg)));
            // Each registrar-only row triggers one detail request. A row whose details come back
            // null is dropped from the result entirely. These rows are changed in place rather
            // than cloned.
            foreach (var reg in apenasRegistradora)
            {
                var registradoraDetalhe = BuscarDetalhesDuplicata(reg.ResgistradorId);

                if (registradoraDetalhe is null)
                    continue;

                reg.Cedente = registradoraDetalhe.EndorserOriginal?.Data?.Attributes?.Name;
                reg.CnpjCedente = registradoraDetalhe.EndorserOriginal?.Data?.Attributes?.DocumentNumber;
                reg.Sacado = registradoraDetalhe.Payer?.Data?.Attributes?.Name;
                reg.CnpjSacado = registradoraDetalhe.Payer?.Data?.Attributes?.DocumentNumber;
                // Missing dates become DateTime.MinValue. DateTime.Parse uses the current culture
                // and throws on text it cannot parse.
                reg.DataAquisicao = registradoraDetalhe.IssueDate != null ? DateTime.Parse(registradoraDetalhe.IssueDate) : DateTime.MinValue;
                reg.DataVencimento = registradoraDetalhe.DueDate != null ? DateTime.Parse(registradoraDetalhe.DueDate) : DateTime.MinValue;

                reg.StatusGlobal = "Apenas Registradora";
                reg.ValorPresenteREC = 0;
                reg.ValorPresenteDiferenca = reg.ValorPresenteExterno;
                reg.PreencherAssertId(reg.ResgistradorId);

                resultado.Add(reg);
            }

            var comuns = listaRec.Where(rec => registradoraDict.ContainsKey(chave(rec)))
                                 .Select(rec => CloneConciliacao(rec));

            // Rows in both sources compare nominal values. Only an exact zero difference counts as
            // "Batido"; the margin arguments reach only the REC procedure, not this comparison.
            // For example, 500 against 499.99 gives 0.01 and "Divergente".
            foreach (var rec in comuns)
            {
                var reg = registradoraDict[chave(rec)];
                rec.ValorPresenteREC = rec.ValorNominal;
                rec.ValorPresenteExterno = reg.ValorNominal;
                rec.ValorPresenteDiferenca = rec.ValorPresenteREC - rec.ValorPresenteExterno;
                rec.StatusGlobal = rec.ValorPresenteDiferenca == 0 ? "Batido" : "Divergente";
                rec.PreencherAssertId(reg.ResgistradorId);
                rec.PreencherGrafeno();

                resultado.Add(rec);
            }

            return resultado;
        }

        /// <summary>
        /// Copies only the listed properties. Any other property of the clone, such as the
        /// registrar id, starts at its default, and the merge sets it on the clone.
        /// </summary>
        private static ConciliacaoVM CloneConciliacao(ConciliacaoVM origem) => new ConciliacaoVM
        {
            Data = origem.Data,
            TipoTitulo = origem.TipoTitulo,
            NumeroDocumento = origem.NumeroDocumento,
            CnpjCedente = origem.CnpjCedente,
            Cedente = origem.Cedente,
            CnpjSacado = origem.CnpjSacado,
            Sacado = origem.Sacado,
            ValorNominal = origem.ValorNominal,
            DataAquisicao = origem.DataAquisicao,
            DataVencimento = origem.DataVencimento,
            ValorPresenteREC = origem.ValorPresenteREC,
            ValorPresenteExterno = origem.ValorPresenteExterno,
            StatusGlobal = origem.StatusGlobal,
        };

        /// <summary>
        /// Materializes the procedure result before the dao is disposed, with the margins passed
        /// through as text.
        /// </summary>
        private IEnumerable<ConciliacaoVM> ListarDadosConciliacaoRegistradoraRec(int carteira, DateTime data, string margemvl, string margemtx)
        {
            List<ConciliacaoVM> resultado;

            using (var dao = new SATDao(connStr))
            {
                resultado = dao.Consulta<ConciliacaoVM>("ConsultaDadosConciliacaoRegistradora", DateTimeUtils.ConvertToDateSQL(data), carteira.ToString(), margemvl, margemtx).ToList();
            }

            return resultado;
        }

        /// <summary>
        /// Only the first reconciliation in the service response is examined. Unless its state is
        /// "finished", or when its detail list is null or empty, an empty sequence is returned and
        /// every REC row then counts as REC-only.
        /// </summary>
        private static IEnumerable<ConciliacaoVM> ListarDadosConciliacaoRegistradoraGrafeno(DateTime dataBuscar)
        {
            var integracaoService = new IntegracaoRegistradoraGrafenoService();

            var retornoWsConciliacao = integracaoService.BuscarConciliacao(dataBuscar);
            var listaConciliacoes = JsonConvert.DeserializeObject<ConciliacaoResponseGrafeno>(retornoWsConciliacao.Content);
            var ultimaConciliacao = listaConciliacoes.Data.FirstOrDefault();

            if (ultimaConciliacao is null || ultimaConciliacao?.Attributes?.State != "finished")
                return Enumerable.Empty<ConciliacaoVM>();

            var retornoWsConciliacaoDetalhes = integracaoService.BuscarConciliacaoDetalhes(ultimaConciliacao.Id);
            var ultimaConciliacaoDetalhes = JsonConvert.DeserializeObject<ConciliacaoDetalhesResponseGrafeno>(retornoWsConciliacaoDetalhes.Content);

            if (ultimaConciliacaoDetalhes.Data is null || !ultimaConciliacaoDetalhes.Data.Any())
                return Enumerable.Empty<ConciliacaoVM>();


            var listaRetorno = new List<ConciliacaoVM>();
                    
           // Select and Where are lazy, and each kept row is added inside the loop. Each later
           // item is therefore checked against the rows already kept, and the first occurrence of
           // a raw document number wins. For example, numbers A, B, A keep A and B.
           foreach (var valorConciliacao in ultimaConciliacaoDetalhes.Data.Select(item => new ConciliacaoVM
           {
               NumeroDocumento = item.Attributes.Number,
               TipoTitulo = item.Type,
               DataVencimento = string.IsNullOrEmpty(item.Attributes.DueDate) ? DateTime.MinValue : Convert.ToDateTime(item.Attributes.DueDate),
               Data = dataBuscar,
               ValorNominal = item.Attributes.Value,
               ValorPresenteExterno = item.Attributes.Value,
               ResgistradorId = item.Attributes.AssetId
           }).Where(valorConciliacao => listaRetorno.All(x => x.NumeroDocumento != valorConciliacao.NumeroDocumento)))
            {
                listaRetorno.Add(valorConciliacao);
            }

           return listaRetorno;
        }

        /// <summary>
        /// Returns null when the response or its data is absent, which the merge treats as a reason
        /// to skip the row.
        /// </summary>
        private static DuplicataDetalhesAtivoResponseGrafenoAttributes BuscarDetalhesDuplicata(string assetId)
        {
            var integracaoService = new IntegracaoRegistradoraGrafenoService();

            var retorno = integracaoService.BuscarDetalhesDuplicata(assetId);
            var duplicataAtivoResponse = JsonConvert.DeserializeObject<DuplicataDetalhesAtivoResponseGrafeno>(retorno.Content);

            return duplicataAtivoResponse?.Data?.Attributes;
        }

        /// <summary>
        /// Reads the counterparty portfolio's REC reconciliation for one date. ToList finishes the
        /// read before the dao closes.
        /// </summary>
        public IEnumerable<ConciliacaoContraparteRecViewModel> ConsultaConciliacaoRecContraparte(int idCarteiraContraParte, DateTime dataConsulta)
        {
            IEnumerable<ConciliacaoContraparteRecViewModel> resultado;
            using (var dao = new SATDao(connStr))
            {
                resultado = dao.Consulta<ConciliacaoContraparteRecViewModel>("ConsultaConciliacaoRecContraparte", idCarteiraContraParte.ToString(), DateTimeUtils.ConvertDateSql(dataConsulta)).ToList();
            }

            return resultado;
        }
    }
}
