/*
 * Builds export files from stored remittance records and imports Garretix and Selveren files into
 * header and detail records. ExportarLayout picks a layout by identifier, reads the header line,
 * detail lines and trailer through ImportacaoNegocio, filters and optionally tags the details, and
 * joins everything into a CRLF-separated UTF-8 byte array; two identifiers are instead handed to
 * IntegracaoCnab444Negocio.ExportarVORTX. Each import method creates a log entry with
 * FactoryLogImportacao, inserts a header before parsing its details, ties the details to that
 * header's id and writes them. When the detail insert fails or an exception is thrown, the import
 * deletes the header by id, records an "Erro" log through InserirLogImportacao and throws a
 * wrapped message; success logs "Sucesso" with the detail count.
 */
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Garretix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace EvraTix
{
    public partial class CargaArquivosNegocio
    {
        #region Exportar Layout
        /// <summary>
        /// Returns the file bytes and the name taken from the stored header. excluidos keeps
        /// details that have a StatusExclusao, rejeitados keeps details whose StatusElegibilidade
        /// is set and not "Aceito", and adicionar appends a status word to each detail line. An
        /// unmatched layout goes straight to the join with an empty list and returns an empty array
        /// and an empty name.
        /// </summary>
        public (byte[] arquivo, string nomeArquivo) ExportarLayout(string layout, int idHeader, bool excluidos, bool rejeitados, bool adicionar, string layoutPadrao = "")
        {
            // Collects output lines in order: header line, then detail lines, then trailer; the
            // join at the end writes them in exactly this order.
            var arquivos = new List<string>();
            // Stays empty unless the header has a non-empty LinhaArquivo, and the VORTX branches
            // return it empty.
            string arquivo = "";

            switch (layout)
            {
                // The four branches below share one shape and differ only in record types and
                // reader methods, so a change to the filtering or tagging rules has to be repeated
                // in each, including the second detail set of the Norrevia branch.
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90": // Cnab 500
                    {
                        ArquivoHeaderCnab500RemessaRalrotro header = new ImportacaoNegocio().GetHeaderRemessaRalrotroCnab500ByIdReg(idHeader);
                        // The file name is taken only together with the header line, so a header
                        // with an empty LinhaArquivo gives neither a first line nor a name.
                        if (!string.IsNullOrEmpty(header.LinhaArquivo))
                        {
                            arquivos.Add(header.LinhaArquivo);
                            arquivo = header.NomeArquivo;
                        }

                        List<ArquivoCnab500RemessaRalrotro> body = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroCnab500PorHeader(idHeader);

                        // Excluded records are dropped before the rejection filter and before
                        // tagging, so with excluidos false no line can receive the "Excluído"
                        // suffix.
                        if (!excluidos)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusExclusao));

                        // A record survives when its StatusElegibilidade is empty or exactly
                        // "Aceito"; any other text, including "aceito" in lower case, removes it
                        // because the comparison is case-sensitive.
                        if (!rejeitados)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusElegibilidade) && x.StatusElegibilidade != "Aceito");

                        if (adicionar)
                        {
                            // Only details with a line are tagged. The suffix is appended directly
                            // to the end of the stored line with no separator, and the exclusion
                            // check comes first, so an excluded record with elegibility reasons
                            // still ends in "Excluído".
                            List<ArquivoCnab500RemessaRalrotro> body2 = body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).ToList();
                            foreach (ArquivoCnab500RemessaRalrotro item in body2)
                            {
                                if (!string.IsNullOrEmpty(item.StatusExclusao))
                                {
                                    item.LinhaArquivo += "Excluído";
                                    continue;
                                }

                                // The word depends on MotivosElegibilidade, not on
                                // StatusElegibilidade: a record with empty reasons gets "Aprovado"
                                // even when rejeitados kept it with a status other than "Aceito".
                                item.LinhaArquivo += string.IsNullOrEmpty(item.MotivosElegibilidade) ? "Aprovado" : "Rejeitado";

                            }
                            arquivos.AddRange(body2.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }
                        else
                        {
                            // Without adicionar the stored lines are written unchanged, skipping
                            // empty ones.
                            arquivos.AddRange(body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }

                        // The trailer goes after all details and only when non-empty; it is
                        // written as stored, with no count recomputed from the filtered details.
                        if (!string.IsNullOrEmpty(header.Trailer))
                            arquivos.Add(header.Trailer);

                        break;
                    }
                case "0acc9999-bfa2-461c-9beb-9869a10bdb20": // Cnab 900
                    {
                        // Cnab 900 follows the Cnab 500 steps exactly, with its own header and
                        // detail types.
                        ArquivoHeaderCnab900Remessa header = new ImportacaoNegocio().GetHeaderRemessaCnab900ByIdReg(idHeader);
                        if (!string.IsNullOrEmpty(header.LinhaArquivo))
                        {
                            arquivos.Add(header.LinhaArquivo);
                            arquivo = header.NomeArquivo;
                        }

                        List<ArquivoCnab900Remessa> body = new ImportacaoNegocio().ListarDetalhesRemessaCnab900PorHeader(idHeader);

                        if (!excluidos)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusExclusao));
                        if (!rejeitados)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusElegibilidade) && x.StatusElegibilidade != "Aceito");

                        if (adicionar)
                        {
                            List<ArquivoCnab900Remessa> body2 = body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).ToList();
                            foreach (ArquivoCnab900Remessa item in body2)
                            {
                                if (!string.IsNullOrEmpty(item.StatusExclusao))
                                {
                                    item.LinhaArquivo += "Excluído";
                                    continue;
                                }

                                item.LinhaArquivo += string.IsNullOrEmpty(item.MotivosElegibilidade) ? "Aprovado" : "Rejeitado";

                            }
                            arquivos.AddRange(body2.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }
                        else
                        {
                            arquivos.AddRange(body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }

                        if (!string.IsNullOrEmpty(header.Trailer))
                            arquivos.Add(header.Trailer);

                        break;
                    }
                case "71f94251-425f-4dce-b631-c695224001a4": // Ralrotro
                    {
                        // Same steps as the Cnab 500 branch, using the Ralrotro header and detail
                        // readers.
                        ArquivoHeaderRemessaRalrotro header = new ImportacaoNegocio().GetHeaderRemessaRalrotroById(idHeader);
                        if (!string.IsNullOrEmpty(header.LinhaArquivo))
                        {
                            arquivos.Add(header.LinhaArquivo);
                            arquivo = header.NomeArquivo;
                        }

                        List<ArquivoRemessaRalrotro> body = new ImportacaoNegocio().ListarDetalhesRemessaRalrotroPorHeader(idHeader);


                        if (!excluidos)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusExclusao));
                        if (!rejeitados)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusElegibilidade) && x.StatusElegibilidade != "Aceito");

                        if (adicionar)
                        {
                            List<ArquivoRemessaRalrotro> body2 = body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).ToList();
                            foreach (ArquivoRemessaRalrotro item in body2)
                            {
                                if (!string.IsNullOrEmpty(item.StatusExclusao))
                                {
                                    item.LinhaArquivo += "Excluído";
                                    continue;
                                }

                                item.LinhaArquivo += string.IsNullOrEmpty(item.MotivosElegibilidade) ? "Aprovado" : "Rejeitado";

                            }
                            arquivos.AddRange(body2.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }
                        else
                        {
                            arquivos.AddRange(body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }

                        if (!string.IsNullOrEmpty(header.Trailer))
                            arquivos.Add(header.Trailer);

                        break;
                    }
                case "a5b5bdb4-c614-443e-a736-3f483615e8a8": //Norrevia
                    {
                        // Same steps as the Cnab 500 branch for the first detail set; a second set
                        // follows before the trailer.
                        ArquivoHeaderRemessaNorrevia header = new ImportacaoNegocio().GetHeaderRemessaNorreviaById(idHeader);
                        if (!string.IsNullOrEmpty(header.LinhaArquivo))
                        {
                            arquivos.Add(header.LinhaArquivo);
                            arquivo = header.NomeArquivo;
                        }

                        List<ArquivoRemessaNorrevia> body = new ImportacaoNegocio().ListarDetalhesRemessaNorreviaPorHeader(idHeader);

                        if (!excluidos)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusExclusao));
                        if (!rejeitados)
                            body.RemoveAll(x => !string.IsNullOrEmpty(x.StatusElegibilidade) && x.StatusElegibilidade != "Aceito");

                        if (adicionar)
                        {
                            List<ArquivoRemessaNorrevia> body2 = body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).ToList();
                            foreach (ArquivoRemessaNorrevia item in body2)
                            {
                                if (!string.IsNullOrEmpty(item.StatusExclusao))
                                {
                                    item.LinhaArquivo += "Excluído";
                                    continue;
                                }

                                item.LinhaArquivo += string.IsNullOrEmpty(item.MotivosElegibilidade) ? "Aprovado" : "Rejeitado";

                            }
                            arquivos.AddRange(body2.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }
                        else
                        {
                            arquivos.AddRange(body.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }

                        // Norrevia writes a second detail set, read for the same header, after the
                        // first set and before the trailer.
                        List<ArquivoRemessaNorreviaL> body3 = new ImportacaoNegocio().ListarDetalhesRemessaNorreviaLPorIdHeader(idHeader);

                        // The second set passes through the same exclusion, rejection and tagging
                        // rules as the first, applied to its own list.
                        if (!excluidos)
                            body3.RemoveAll(x => !string.IsNullOrEmpty(x.StatusExclusao));
                        if (!rejeitados)
                            body3.RemoveAll(x => !string.IsNullOrEmpty(x.StatusElegibilidade) && x.StatusElegibilidade != "Aceito");

                        if (adicionar)
                        {
                            List<ArquivoRemessaNorreviaL> body4 = body3.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).ToList();
                            foreach (ArquivoRemessaNorreviaL item in body4)
                            {
                                if (!string.IsNullOrEmpty(item.StatusExclusao))
                                {
                                    item.LinhaArquivo += "Excluído";
                                    continue;
                                }

                                item.LinhaArquivo += string.IsNullOrEmpty(item.MotivosElegibilidade) ? "Aprovado" : "Rejeitado";

                            }
                            arquivos.AddRange(body4.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }
                        else
                        {
                            arquivos.AddRange(body3.Where(x => !string.IsNullOrEmpty(x.LinhaArquivo)).Select(w => w.LinhaArquivo));
                        }

                        if (!string.IsNullOrEmpty(header.Trailer))
                            arquivos.Add(header.Trailer);

                        break;
                    }
                case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc": //Vortx
                    // VORTX export skips the shared join: the bytes come straight from
                    // ExportarVORTX with layoutPadrao passed on, excluidos, rejeitados and
                    // adicionar are not used, and the name returned is empty.
                    var negocio = new IntegracaoCnab444Negocio();
                    arquivo = "";
                    return (negocio.ExportarVORTX(idHeader, layoutPadrao), arquivo);

                // This identifier takes the same route as the one above, through its own
                // IntegracaoCnab444Negocio instance.
                case "773bc88c-8c84-48d9-8da5-575281fb186c":
                    var metodoNegocio = new IntegracaoCnab444Negocio();
                    arquivo = "";
                    return (metodoNegocio.ExportarVORTX(idHeader, layoutPadrao), arquivo);
            }

            StringBuilder sb = new StringBuilder();
            // Every line, the last included, is followed by CRLF; a header "H" and trailer "T"
            // with no details become "H\r\nT\r\n".
            for (int i = 0; i < arquivos.Count(); i++)
            {
                sb.Append(arquivos[i]);
                sb.Append("\r\n");
            }

            // Encoding.UTF8.GetBytes emits no byte order mark, so the array starts with the first
            // character of the header line.
            return (Encoding.UTF8.GetBytes(sb.ToString()), arquivo);
        }

        #endregion

        #region Importar Arquivos
        /// <summary>
        /// Imports a Garretix assignment file. The header is inserted first so that its id can be
        /// stamped on the details. Every failure after that point deletes the header and logs
        /// "Erro".
        /// </summary>
        private void ImportarLayoutGarretixCessao(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio)
        {

            // The log entry is created first so that each exit after this point can fill in
            // IdHeader, Status and Observacao and insert it.
            var logLayout = FactoryLogImportacao(model, "b9d0f69f-0dce-4189-97b2-e0832b8a9770");

            // Stays 0 until the header insert returns; the error paths pass this value to
            // DeletarRemessaGarretix.
            var idHeaderInserido = 0;

            try
            {
                using (ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio())
                {
                    // DataImportacao is today's date with no time part, and it is the same value
                    // the file name is checked against just below.
                    ArquivoHeaderRemessaGarretix header = new ArquivoHeaderRemessaGarretix()
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = DateTime.Now.Date,
                        NomeArquivo = model.NomeArquivo
                    };

                    // Runs before anything is inserted.
                    ValidarNomeArquivoDia(model.NomeArquivo, header.DataImportacao);
                   
                    var headerResult = importacaoNegocio.CriarHeaderRemessaGarretix(header);

                    // A null result ends the import quietly, with no log entry and no exception.
                    if (headerResult == null)
                        return;

                    idHeaderInserido = headerResult.Id;

                    IEnumerable<ArquivoRemessaGarretix> listaRemessaGarretix = arquivoRecNegocio.GerarDetalheRemessaGarretix(model.Arquivo, model.IdCarteira);

                    // A title is invalid when its emission date is after its purchase date:
                    // emission on day 10 with purchase on day 5 fails, equal dates pass. One such
                    // title rejects the whole file.
                    bool datasInvalidas = listaRemessaGarretix.Any(x => x.DataEmissao > x.DataCompraCCB);

                    if (datasInvalidas)
                    {
                        // The header is removed before the log is written, so the log records the
                        // id of a header that has just been deleted.
                        new ImportacaoNegocio().DeletarRemessaGarretix(idHeaderInserido);
                        string msg = $"Erro ao importar o Arquivo Layout Garretix Cessão, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Aquisição";
                        logLayout.IdHeader = idHeaderInserido;
                        logLayout.Status = "Erro";
                        logLayout.Observacao = msg;
                        InserirLogImportacao(logLayout);
                        throw new Exception(msg);
                    }

                    // The id is set on the items of a list built from the sequence; it reaches the
                    // records passed to CriarDetalhesRemessaGarretix only when the sequence yields
                    // the same objects on every enumeration, as a materialized collection does.
                    listaRemessaGarretix.ToList().ForEach(x => { x.IdHeader = headerResult.Id; });

                    // A false result is handled like a failure: header deleted, "Erro" logged,
                    // exception thrown.
                    bool criarDetalhes = importacaoNegocio.CriarDetalhesRemessaGarretix(listaRemessaGarretix);

                    if (!criarDetalhes)
                    {
                        string msg = $"Erro ao importar o Arquivo Layout Garretix Cessão, segue exceção: Erro ao criar o arquivo detalhes Layout Garretix Cessão";
                        new ImportacaoNegocio().DeletarRemessaGarretix(idHeaderInserido);
                        logLayout.IdHeader = idHeaderInserido;
                        logLayout.Status = "Erro";
                        logLayout.Observacao = msg;
                        InserirLogImportacao(logLayout);
                        throw new Exception(msg);
                    }

                    logLayout.IdHeader = idHeaderInserido;
                    logLayout.Status = "Sucesso";
                    // Count() enumerates listaRemessaGarretix again to get the logged total.
                    logLayout.Observacao = $"Importado {listaRemessaGarretix.Count()} registros em detalhes";
                    InserirLogImportacao(logLayout);

                    return;

                }
            }
            catch (Exception ex)
            {
                // The inner exception is rendered into the text by interpolation, and the new
                // Exception is built from the message alone, so callers receive only the text and
                // not ex itself.
                var msg = $"Erro ao importar o Arquivo Layout Garretix Cessão, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                new ImportacaoNegocio().DeletarRemessaGarretix(idHeaderInserido);
                logLayout.IdHeader = idHeaderInserido;
                logLayout.Status = "Erro";
                logLayout.Observacao = msg;
                InserirLogImportacao(logLayout);
                throw new Exception(msg);
            }

        }

        /// <summary>
        /// Imports a Garretix settlement file. Lines are split on CRLF, blank lines are dropped, and
        /// the first line is skipped before the details are parsed.
        /// </summary>
        private void ImportarLayoutGarretixBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio)
        {

            var logLayout = FactoryLogImportacao(model, "0e74c489-f194-4197-833e-d258cdf057de");
            var idHeaderInserido = 0;

            try
            {
                using (ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio())
                {
                    // model.Arquivo is read to the end in one go; StreamReader detects the
                    // encoding from a byte order mark and otherwise reads UTF-8.
                    using (StreamReader leitorArquivo = new StreamReader(model.Arquivo))
                    {
                        StringBuilder fileSb = new StringBuilder();
                        fileSb.Append(leitorArquivo.ReadToEnd());

                        var fileContentStr = fileSb.ToString();

                        // Lines are split on CRLF only: "A\r\nB\r\n" gives "A", "B" and "", while
                        // an LF-only file stays a single line and leaves nothing once the first
                        // line is skipped.
                        var arrFileLinhas = fileContentStr.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        // Split always returns at least one element, so this throws when the
                        // content is empty.
                        if (!arrFileLinhas.Any() || String.IsNullOrEmpty(fileContentStr))
                            throw new Exception($"Arquivo sem linhas encontradas.");

                        // Blank entries, including the one after a final CRLF, are removed before
                        // the first line is skipped, so the skipped line is the first non-blank
                        // one.
                        arrFileLinhas = arrFileLinhas.Where(x => x.Length > 0).ToList();

                        ArquivoHeaderBaixaGarretix headerRemessa = new ArquivoHeaderBaixaGarretix()
                        {
                            IdCarteira = model.IdCarteira,
                            DataImportacao = DateTime.Now.Date
                        };
                        // This header carries no file name when it is inserted.
                        var headerResult = importacaoNegocio.CriarHeaderBaixaGarretix(headerRemessa);
                        if (headerResult == null)
                            return;

                        idHeaderInserido = headerResult.Id;

                        // The name is set on the object returned by the insert rather than on
                        // headerRemessa.
                        headerResult.NomeArquivo = model.NomeArquivo;

                        // Continuing the example above, only "B" is parsed.
                        var listaBaixaGarretix = arquivoRecNegocio.GerarDetalheBaixaGarretix(arrFileLinhas.Skip(1), model.IdCarteira);

                        // As in the assignment import, the id reaches the written records only if
                        // the sequence yields the same objects on each enumeration.
                        listaBaixaGarretix.ToList().ForEach(x => { x.IdHeader = headerResult.Id; });

                        // Called with the portfolio and today's date after parsing and before the
                        // new details are written, so a parse failure leaves earlier details for
                        // that portfolio and date in place.
                        importacaoNegocio.DeletarDetalhesBaixaGarretix(model.IdCarteira, DateTime.Now.Date);

                        var criarDetalhes = importacaoNegocio.CriarDetalhesBaixaGarretix(listaBaixaGarretix);

                        if (!criarDetalhes)
                        {
                            string msg = $"Erro ao importar o Arquivo Layout Garretix Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Garretix Baixa";
                            // Uses DeletarBaixaGarretix, the settlement counterpart of the
                            // remittance delete used by the assignment import.
                            new ImportacaoNegocio().DeletarBaixaGarretix(idHeaderInserido);
                            logLayout.IdHeader = idHeaderInserido;
                            logLayout.Status = "Erro";
                            logLayout.Observacao = msg;
                            InserirLogImportacao(logLayout);
                            throw new Exception(msg);
                        }

                        logLayout.IdHeader = idHeaderInserido;
                        logLayout.Status = "Sucesso";
                        logLayout.Observacao = $"Importado {listaBaixaGarretix.Count()} registros em detalhes";
                        InserirLogImportacao(logLayout);
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = $"Erro ao importar o Arquivo Layout Garretix Baixa, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                new ImportacaoNegocio().DeletarBaixaGarretix(idHeaderInserido);
                logLayout.IdHeader = idHeaderInserido;
                logLayout.Status = "Erro";
                logLayout.Observacao = msg;
                InserirLogImportacao(logLayout);
                throw new Exception(msg);
            }

        }

        /// <summary>
        /// Imports a Selveren settlement file. This one splits on LF alone and also drops any line that
        /// contains "Nome do Arquivo".
        /// </summary>
        private void ImportarLayoutSelverenBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio)
        {
            var logLayout = FactoryLogImportacao(model, "9d4928ff-a847-4613-8e40-d9fe3ea71cba");
            var idHeaderInserido = 0;
            
            try
            {
                using (ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio())
                {

                    using (StreamReader leitorArquivo = new StreamReader(model.Arquivo))
                    {
                        StringBuilder fileSb = new StringBuilder();
                        fileSb.Append(leitorArquivo.ReadToEnd());

                        var fileContentStr = fileSb.ToString();

                        // Splitting on LF alone leaves a trailing CR on each line of a CRLF file:
                        // "X\r\nY" gives "X\r" and "Y", and a blank CRLF line becomes "\r", which
                        // has length 1.
                        var arrFileLinhas = fileContentStr.Split(new[] { "\n" }, StringSplitOptions.None).ToList();

                        if (!arrFileLinhas.Any() || String.IsNullOrEmpty(fileContentStr))
                            throw new Exception($"Arquivo sem linhas encontradas.");

                        // Lines containing "Nome do Arquivo" anywhere are removed before the first
                        // line is skipped; for "Nome do Arquivo: x", "Cab", "D1" the list becomes
                        // "Cab", "D1" and only "D1" is parsed.
                        arrFileLinhas = arrFileLinhas.Where(x => x.Length > 0 && !x.Contains("Nome do Arquivo")).ToList();

                        ArquivoHeaderBaixaSelveren headerRemessa = new ArquivoHeaderBaixaSelveren()
                        {
                            IdCarteira = model.IdCarteira,
                            DataImportacao = DateTime.Now.Date,
                            NomeArquivo = model.NomeArquivo
                        };
                        // Unlike the Garretix settlement header, this one has NomeArquivo at
                        // insert, and the name is set again on the returned object below.
                        var headerResult = importacaoNegocio.CriarHeaderBaixaSelveren(headerRemessa);
                        if (headerResult == null)
                            return;

                        idHeaderInserido = headerResult.Id;

                        headerResult.NomeArquivo = model.NomeArquivo;

                        // The header id is passed into the parser here, not assigned to the
                        // details afterwards as in the Garretix imports.
                        var listaBaixaSelveren = arquivoRecNegocio.GerarDetalheBaixaSelveren(arrFileLinhas.Skip(1), model.IdCarteira, idHeaderInserido);

                        var criarDetalhes = importacaoNegocio.CriarDetalhesBaixaSelveren(listaBaixaSelveren);

                        if (!criarDetalhes)
                        {
                            // The header is deleted before the message is built; this order does
                            // not change what is logged.
                            new ImportacaoNegocio().DeletarHeaderBaixaSelveren(idHeaderInserido);
                            string msg = $"Erro ao importar o Arquivo Layout Selveren Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Selveren Baixa";
                            logLayout.IdHeader = idHeaderInserido;
                            logLayout.Status = "Erro";
                            logLayout.Observacao = msg;
                            InserirLogImportacao(logLayout);
                            throw new Exception(msg);
                        }

                        logLayout.IdHeader = idHeaderInserido;
                        logLayout.Status = "Sucesso";
                        logLayout.Observacao = $"Importado {listaBaixaSelveren.Count()} registros em detalhes";
                        InserirLogImportacao(logLayout);
                    }

                }
            }
            catch (Exception ex)
            {
                // The catch deletes with whatever id was recorded, then logs "Erro" and throws the
                // wrapped message, as the Garretix imports do.
                new ImportacaoNegocio().DeletarHeaderBaixaSelveren(idHeaderInserido);
                var msg = $"Erro ao importar o Arquivo Layout Selveren Baixa, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                logLayout.IdHeader = idHeaderInserido;
                logLayout.Status = "Erro";
                logLayout.Observacao = msg;
                InserirLogImportacao(logLayout);
                throw new Exception(msg);
            }
        }
        #endregion
    }
}
