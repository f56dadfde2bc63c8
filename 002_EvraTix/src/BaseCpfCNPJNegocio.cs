/*
 * Reads and rewrites rows of the BaseCPFCNPJ table, where each CpfCnpj document is classified into
 * a Tipo with Cpf, Cnpj and Raiz columns. Reads go through the repository's Context. Writes go
 * either as a batch of concatenated UPDATE statements run by SATDao, or through a session temp
 * table loaded with SqlBulkCopy and joined back. ValidarCPFCNPJViaBulk pages through rows whose
 * Tipo is null, classifies each one and hands the page to AtualizarCPFCNPJ_Bulk; a written row
 * gets a Tipo, so the next query picks up the following unclassified rows. AtualizarBaseCPFCNPJ
 * splits a list across five threads that each write their own index range.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using EvraTix.Dados;

namespace EvraTix
{
    public class BaseCpfCNPJNegocio
    {
        /// <summary>
        /// One repository per instance, and every query below reads through its Context; queries
        /// without AsNoTracking return entities tracked by that context.
        /// </summary>
        private readonly Repositorio<BaseCPFCNPJModel> _repositorio;
        /// <summary>
        /// Read once when the instance is built and used for every SATDao and SqlConnection this
        /// class opens.
        /// </summary>
        String connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        public BaseCpfCNPJNegocio()
        {
            _repositorio = new Repositorio<BaseCPFCNPJModel>();
        }

        /// <summary>
        /// Exact equality on the stored CpfCnpj text, so the argument must be formatted the same
        /// way as the stored value to match.
        /// </summary>
        public IEnumerable<BaseCPFCNPJModel> ConsultaBaseCPFCNPJporCPFCNPJ(string cpfCnpj)
        {
            return _repositorio.Context.BaseCPFCNPJ.Where(x => x.CpfCnpj == cpfCnpj).ToList();
        }
        public int ContarBaseNula()
        {

            // Counts rows not yet classified (Tipo null), the same set ConsultaBaseCPFCNPJNULL
            // loads.
            return _repositorio.Context.BaseCPFCNPJ.Where(x => x.Tipo == null).Count();
        }

        public IEnumerable<BaseCPFCNPJModel> ConsultaBaseCPFCNPJporRaiz(string raiz)
        {
            // Raiz holds the first 8 digits for a CNPJ and the whole padded document for a CPF
            // (see ValidarCPFCNPJViaBulk), so this returns every row sharing that root.
            return _repositorio.Context.BaseCPFCNPJ.Where(x => x.Raiz == raiz).ToList();
        }

        public IEnumerable<BaseCPFCNPJModel> ConsultaBaseCPFCNPJ()
        {
            // Loads the whole table into memory without change tracking.
            return _repositorio.Context.BaseCPFCNPJ.AsNoTracking().ToList();
        }

        public IEnumerable<BaseCPFCNPJModel> ConsultaBaseCPFCNPJNULL()
        {
            return _repositorio.Context.BaseCPFCNPJ.AsNoTracking().Where(x => x.Tipo == null).ToList();
        }

        /// <summary>
        /// The method contains no await, so it runs synchronously and returns only after every
        /// thread has joined. An exception inside a thread is written to Debug and is not passed to
        /// the caller.
        /// </summary>
        public async void AtualizarBaseCPFCNPJ(IEnumerable<BaseCPFCNPJModel> model)
        {
            // Defina o número de threads que deseja criar
            int numThreads = 5;

            // Calcule o número de linhas que cada thread processará
            int linhasPorThread = model.Count() / numThreads;

            // Crie e inicie as threads
            List<System.Threading.Thread> threads = new List<System.Threading.Thread>();
            // Start and end are declared inside the loop body, so each lambda captures its own
            // pair; capturing i directly would let a thread see a later value.
            for (int i = 0; i < numThreads; i++)
            {
                // Calcule os índices de inicio e fim para esta thread
                int indiceInicial = i * linhasPorThread;
                // The last thread also takes the remainder. Example: 12 rows give 2 per thread, so
                // threads 0–3 take 0–1, 2–3, 4–5 and 6–7, and thread 4 takes 8–11. With 3 rows,
                // the first four threads get the empty range 0..-1 and the last takes 0–2. An
                // empty list gives every thread an empty range.
                int indiceFinal = (i == numThreads - 1) ? model.Count() - 1 : indiceInicial + linhasPorThread - 1;


                // Crie e inicie a thread
                System.Threading.Thread thread = new System.Threading.Thread(() =>
                {
                    try
                    {
                        // Each thread builds its own list from model with ToList and indexes its
                        // range of that copy, so a lazy enumerable is evaluated once per thread.
                        ProcessarLinhas(model.ToList(), indiceInicial, indiceFinal);
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine("❌ ERRO: " + ex.Message);
                        Debug.WriteLine("Stack: " + ex.StackTrace);
                    }
                });
                threads.Add(thread);
                thread.Start();
            }

            // Aguarde todas as threads terminarem
            foreach (System.Threading.Thread thread in threads)
            {
                // Blocks the calling thread until all five threads have finished.
                thread.Join();
            }

        }
        /// <summary>
        /// Writes rows indiceInicial..indiceFinal (both ends inclusive) of model as one SQL batch
        /// through SATDao. An empty or reversed range leaves coluna empty, and the method returns
        /// without touching the database.
        /// </summary>
        private void ProcessarLinhas(List<BaseCPFCNPJModel> model, int indiceInicial, int indiceFinal)
        {

            string coluna = "";
            // Single quotes are doubled so values stay inside their literals. A null Raiz, Cpf or
            // Cnpj is written as '' rather than NULL, because the null-conditional yields null and
            // concatenation treats null as empty.
            for (int i = indiceInicial; i <= indiceFinal; i++)
            {
                // All rows in the range go into one batch string built by concatenation, so its
                // cost grows with the square of the range size. A null Tipo writes NULL.
                coluna += " Update BaseCPFCNPJ " +
                    " set Raiz = '" + model[i].Raiz?.Replace("'", "''") + "', " +
                    " Cpf = '" + model[i].Cpf?.Replace("'", "''") + "', " +
                    " Cnpj = '" + model[i].Cnpj?.Replace("'", "''") + "', " +
                    $" Tipo = {model[i].Tipo?.ToString() ?? "NULL"} " +
                    $" where id = {model[i].Id}; {Environment.NewLine}";
            }
            if (coluna.Length == 0)
                return;
            #region Atualizar BD

            try
            {
                // A new SATDao is created per batch, and the using block disposes it after
                // Executar returns or throws.
                using (SATDao dao = new SATDao(connStr))
                {

                    dao.Executar(coluna, connStr);
                }
            }
            catch (Exception ex)
            {
                // Passes the failure to the caller; under AtualizarBaseCPFCNPJ it lands in that
                // thread's catch.
                throw ex;
            }

            #endregion
        }


        /// <summary>
        /// Builds the same UPDATE batch as ProcessarLinhas, but over the whole list on the calling
        /// thread. An empty list still passes an empty string to dao.Executar.
        /// </summary>
        public void AtualizarCPFCNPJ(List<BaseCPFCNPJModel> model)
        {
            string coluna = "";
            foreach (var item in model)
            {
                coluna += " Update BaseCPFCNPJ " +
                    " set Raiz = '" + item.Raiz?.Replace("'", "''") + "', " +
                    " Cpf = '" + item.Cpf?.Replace("'", "''") + "', " +
                    " Cnpj = '" + item.Cnpj?.Replace("'", "''") + "', " +
                    $" Tipo = {item.Tipo?.ToString() ?? "NULL"} " +
                    $" where id = {item.Id}; {Environment.NewLine}";
            }
            #region Atualizar BD

            try
            {
                using (SATDao dao = new SATDao(connStr))
                {

                    dao.Executar(coluna, connStr);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            #endregion
        }

        /// <summary>
        /// Returns the number of rows handed to AtualizarCPFCNPJ_Bulk, counting valid rows, rows
        /// marked Tipo 0, and any rows it skips. Any exception, including the one for an
        /// unclassifiable document, stops the loop and is rethrown wrapped with its message.
        /// </summary>
        public int ValidarCPFCNPJViaBulk()
        {

            int processados = 0;
            int descartados = 0;
            int lotes = 0;

            try
            {
                Debug.WriteLine("=== INICIANDO ValidarCPFCNPJViaBulk ===");

                // Loops until a page comes back empty. Every row written leaves the Tipo-null set,
                // so the same ordered Take reaches the next rows.
                while (true)
                {
                    lotes++;

                    // Buscar registros com Tipo NULL
                    var registros = _repositorio.Context.BaseCPFCNPJ
                        .AsNoTracking()
                        .Where(x => x.Tipo == null && x.CpfCnpj != null)
                        .OrderBy(x => x.Id)
                        .Take(15000)
                        .ToList();

                    Debug.WriteLine($"Lote {lotes}: {registros.Count} registros buscados");

                    if (!registros.Any())
                    {
                        Debug.WriteLine("Nenhum registro encontrado. Finalizando...");
                        break;
                    }

                    List<BaseCPFCNPJModel> lstAtualizar = new List<BaseCPFCNPJModel>();
                    int registrosDescartadosLote = 0;

                    foreach (var r in registros)
                    {
                        // Limpar o documento
                        string doc = r.CpfCnpj.Replace("/", "").Replace(".", "").Replace("-", "").Trim();

                        // Verificar se é numeric
                        float converteNumerico;
                        // float.TryParse under the current culture is the numeric test. A value it
                        // rejects is stored as Tipo 0; since Tipo is then no longer null, that row
                        // is not fetched again.
                        if (!float.TryParse(doc, out converteNumerico))
                        {
                            registrosDescartadosLote++;
                            Debug.WriteLine($"  ❌ ID {r.Id}: '{r.CpfCnpj}' não é numérico");
                            r.Tipo = 0; // Marcar como inválido
                            lstAtualizar.Add(r);
                            continue;
                        }

                        // Completar com zeros à esquerda (14 caracteres)
                        bool ehCpf = doc.Length <= 11;
                        doc = doc.PadLeft(14, '0');

                        // Validar e classificar
                        if (ehCpf || ValidadorCPF.ValidarCPF(doc))
                        {
                            // A longer document becomes a CPF only if ValidadorCPF.ValidarCPF
                            // accepts its padded form. Cpf and Raiz both get the full padded
                            // value, so a CPF's root is the whole document.
                            r.Cpf = doc.TrimCompleto();
                            r.Raiz = doc.TrimCompleto();
                            r.Tipo = 1; // CPF
                        }
                        else if (doc.Length <= 14)
                        {
                            r.Cnpj = doc.TrimCompleto();
                            // PadLeft never shortens a string, so doc has at least 14 characters
                            // here, and this branch takes exactly 14. Example:
                            // '12.345.678/0001-90' gives Cnpj '12345678000190' and Raiz
                            // '12345678'.
                            r.Raiz = doc.TrimCompleto().Substring(0, 8);
                            r.Tipo = 2; // CNPJ
                        }
                        else
                        {
                            // A cleaned document longer than 14 characters that ValidarCPF rejects
                            // aborts the whole run through the outer catch. Pages written before
                            // it stay written.
                            throw new Exception("CNPJ inválido: " + doc);
                        }

                        lstAtualizar.Add(r);
                    }

                    descartados += registrosDescartadosLote;

                    if (lstAtualizar.Any())
                    {
                        Debug.WriteLine($"  Atualizando {lstAtualizar.Count} registros no banco...");
                        AtualizarCPFCNPJ_Bulk(lstAtualizar);
                        processados += lstAtualizar.Count;

                        Debug.WriteLine($"  ✅ Lote {lotes}: {lstAtualizar.Count} atualizados | " +
                            $"Descartados: {registrosDescartadosLote} | Total processado: {processados}");
                    }
                    else
                    {
                        Debug.WriteLine($"  ⚠️ Lote {lotes}: Nenhum registro válido para atualizar");
                    }
                }

                Debug.WriteLine("=== FINALIZADO ===");
                Debug.WriteLine($"Total processado: {processados}");
                Debug.WriteLine($"Total descartado: {descartados}");
                Debug.WriteLine($"Total de lotes: {lotes}");

                return processados;
            }
            catch (Exception ex)
            {
                Debug.WriteLine("❌ ERRO: " + ex.Message);
                Debug.WriteLine("Stack: " + ex.StackTrace);
                throw new Exception("Erro ao executar validação de CPF/CNPJ: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Writes one page back over a single open SqlConnection: it creates a temp table, bulk
        /// copies the rows into it, updates BaseCPFCNPJ by Id from it, then drops it. The '#'
        /// prefix makes the table local to this session, so all four steps must share conn.
        /// </summary>
        private void AtualizarCPFCNPJ_Bulk(List<BaseCPFCNPJModel> model)
        {
            // A random 8-hex-digit suffix keeps table names distinct between calls; the name is
            // concatenated directly into each SQL text.
            string tempTableName = "#TempBaseCPFCNPJ_" + Guid.NewGuid().ToString().Replace("-", "").Substring(0, 8);

            using (var conn = new SqlConnection(connStr))
            {
                conn.Open();

                try
                {
                    // Criar tabela temporária
                    string createTempTableSQL = @"
                        CREATE TABLE " + tempTableName + @" (
                            Id INT PRIMARY KEY,
                            Raiz VARCHAR(14),
                            Cpf VARCHAR(20),
                            Cnpj VARCHAR(20),
                            Tipo INT
                        )";

                    using (var cmdCreate = new SqlCommand(createTempTableSQL, conn))
                    {
                        cmdCreate.ExecuteNonQuery();
                    }

                    // Preparar dados com verificação de duplicatas
                    var dt = new DataTable();
                    // Column order matches the temp table, because SqlBulkCopy without column
                    // mappings pairs columns by position.
                    dt.Columns.Add("Id", typeof(int));
                    dt.Columns.Add("Raiz", typeof(string));
                    dt.Columns.Add("Cpf", typeof(string));
                    dt.Columns.Add("Cnpj", typeof(string));
                    dt.Columns.Add("Tipo", typeof(int));


                    // Remover duplicatas - manter apenas o último de cada Id
                    var registrosSemDuplicata = model
                        .GroupBy(x => x.Id)
                        .Select(g => g.Last())
                        .ToList();

                    // Deduplication is required because Id is the temp table's primary key.
                    // GroupBy keeps list order within a group, so the last occurrence of an Id
                    // wins.
                    Debug.WriteLine($"  Registros originais: {model.Count} | Sem duplicatas: {registrosSemDuplicata.Count}");

                    foreach (var item in registrosSemDuplicata)
                    {

                        // CpfCnpj is cleaned here only for the length test below; it is not a
                        // column of the temp table and is never written.
                        item.CpfCnpj = item.CpfCnpj.TrimCompleto();
                        if (item.CpfCnpj != null)
                            if (item.CpfCnpj.Contains("/") || item.CpfCnpj.Contains(".") ||
                                item.CpfCnpj.Contains("-"))
                                item.CpfCnpj = item.CpfCnpj.LimparCpfCnpj();

                        if (item.Cpf != null)
                            if (item.Cpf.Contains("/") || item.Cpf.Contains(".") ||
                                item.Cpf.Contains("-"))
                            item.Cpf = item.Cpf.LimparCpfCnpj();

                        if (item.Cnpj != null)
                            if (item.Cnpj.Contains("/") || item.Cnpj.Contains(".") ||
                                item.Cnpj.Contains("-"))
                                item.Cnpj = item.Cnpj.LimparCpfCnpj();

                        // Rows with Cpf or Cnpj longer than 14 characters, or a classified CpfCnpj
                        // that long, are skipped and keep Tipo null. The next
                        // page will fetch them again.
                        if (item.Cnpj?.Length > 14 || (item.CpfCnpj?.Length > 14 && item.Tipo != 0) || item.Cpf?.Length > 14)
                            continue;

                        dt.Rows.Add(
                            item.Id,
                            item.Raiz,
                            item.Cpf,
                            item.Cnpj,
                            item.Tipo
                        );
                    }

                    // Usar SqlBulkCopy para inserir na temporária
                    using (var bulkCopy = new SqlBulkCopy(conn))
                    {
                        bulkCopy.DestinationTableName = tempTableName;
                        bulkCopy.BatchSize = 5000;
                        bulkCopy.BulkCopyTimeout = 300; // 5 minutos
                        bulkCopy.WriteToServer(dt);
                    }

                    // Executar UPDATE via JOIN
                    string updateSQL = @"
                        UPDATE b
                        SET b.Raiz = t.Raiz,
                            b.Cpf = t.Cpf,
                            b.Cnpj = t.Cnpj,
                            b.Tipo = t.Tipo
                        FROM BaseCPFCNPJ b
                        INNER JOIN " + tempTableName + @" t ON b.Id = t.Id";

                    // Only rows whose Id is in the temp table are updated, and all four columns
                    // are overwritten from it.
                    using (var cmdUpdate = new SqlCommand(updateSQL, conn))
                    {
                        cmdUpdate.CommandTimeout = 300; // 5 minutos
                        cmdUpdate.ExecuteNonQuery();
                    }

                    // Limpar tabela temporária
                    string dropSQL = "DROP TABLE " + tempTableName;
                    using (var cmdDrop = new SqlCommand(dropSQL, conn))
                    {
                        cmdDrop.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {

                    // Tentar limpar a tabela temporária mesmo em caso de erro
                    try
                    {
                        // OBJECT_ID with the tempdb.. prefix finds the session's temp table only
                        // if it was created, so the drop is skipped when creation itself failed.
                        // Errors here are swallowed so that the original exception is the one
                        // rethrown.
                        string dropSQL = "IF OBJECT_ID('tempdb.." + tempTableName + "') IS NOT NULL DROP TABLE " + tempTableName;
                        using (var cmdDrop = new SqlCommand(dropSQL, conn))
                        {
                            cmdDrop.ExecuteNonQuery();
                        }
                    }
                    catch { }

                    throw new Exception("Erro no Bulk Update: " + ex.Message, ex);
                }
            }
        }
    }
}
