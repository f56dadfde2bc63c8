/*
 * Loads bank files of several layouts into storage: Elnodor remittance, return and write-off
 * files, Selveren remittance files and a CNAB 500 remittance. The five import methods share one
 * pattern. Each reads the whole stream, splits it on CRLF and parses one line as the header. It
 * stores the header and reads its Id back, then parses the remaining lines as details tagged with
 * that Id and stores them. A failing step deletes the stored header by Id, writes an error entry
 * to the import log and throws; success writes one log entry with the detail count. The CNAB 500
 * import also registers debtors absent from the debtor register when the portfolio enables it.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace EvraTix
{

    public partial class CargaArquivosNegocio
    {
        /// <summary>
        /// Imports a Elnodor remittance file. The header is parsed from the raw first line, before
        /// blank lines and lines starting with "9" are dropped. Detail lines starting with "L" are
        /// stored in their own set, separate from the other detail lines.
        /// </summary>
        private void ImportarLayoutElnodorRemessa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // The log entry is built first so that the explicit error branches and the outer catch
            // all fill in and insert this same object.
            var log = this.FactoryLogImportacao(model, "a5b5bdb4-c614-443e-a736-3f483615e8a8");
            // Stays 0 until the header is stored, so a failure before that point makes the catch
            // call the delete with Id 0.
            var headerId = 0;

            try
            {
                using (var sr = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(sr.ReadToEnd());
                        var arq = sb.ToString();

                        // The split uses the exact "\r\n" pair, so a file separated only by "\n"
                        // becomes a single line. A trailing "\r\n" yields an empty last element,
                        // which the Length filter below removes.
                        var lines = arq.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        // Split returns at least one element even for an empty string, so an empty
                        // file is actually caught by the IsNullOrEmpty test.
                        if (!lines.Any() || string.IsNullOrEmpty(arq))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }
                        
                        // The header comes from the raw first line, before any filtering.
                        var headerGerado = arquivoRecNegocio.GerarHeaderRemessaNorrevia(lines[0], tipoLayout);
                        // A null header ends the import quietly: nothing is stored and no log
                        // entry is written.
                        if (headerGerado == null)
                            return;

                        // The file name is checked against the recording date before anything is
                        // stored; if this throws, the catch runs with headerId still 0.
                        this.ValidarNomeArquivoDia(model.NomeArquivo, headerGerado.DataGravacao);

                        headerGerado.IdCarteira = model.IdCarteira;
                        headerGerado.NomeArquivo = model.NomeArquivo;
                        headerGerado.LinhaArquivo = lines[0];
                        // The trailer must be captured here, from the unfiltered list, because the
                        // filter below drops every line starting with "9".
                        headerGerado.Trailer = lines.FirstOrDefault(x => x.StartsWith("9", StringComparison.Ordinal));


                        var gravaHeader = importacaoNegocio.CriarHeaderRemessaNorrevia(headerGerado);
                        // The generated Id is obtained by listing what was just created and taking
                        // the first match.
                        headerId = importacaoNegocio.ListarHeaderRemessaNorrevia(gravaHeader).FirstOrDefault().Id;

                        var dataMovimentoGerado = headerGerado.DataGravacao;
                        // After the header is stored, empty lines and lines starting with "9" are
                        // removed, and Skip(1) below then passes over the header line.
                        lines = lines.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();

                        // The two detail sets come from the same filtered lines. Lines starting
                        // with "L" go to GerarDetalheRemessaNorreviaL, and all other lines go here.
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRemessaNorrevia(lines.Skip(1).Where(x => x.Substring(0, 1) != "L"), tipoLayout, headerGerado.IdCarteira, dataMovimentoGerado);                       
                        // Each detail is tied to the stored header through its Id.
                        dadosDetalhe.ToList().ForEach(x => x.IdHeaderRemessa = headerId);

                        var gravaDados = importacaoNegocio.CriarDetalhesRemessaNorrevia(dadosDetalhe);
                        // On failure the header is deleted through a separate ImportacaoNegocio
                        // instance, the entry is logged and an exception is thrown. The outer
                        // catch then deletes again and logs a second entry with the wrapped
                        // message.
                        if (!gravaDados)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaNorrevia(headerId);
                            var msgErro = "Erro ao importar o Arquivo Layout Elnodor Remessa, segue exceção: Erro ao criar o arquivo detalhes Layout Elnodor Remessa";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = msgErro;
                            this.InserirLogImportacao(log);
                            throw new Exception(msgErro);
                        }

                        // The "L" parser receives a fixed string in place of tipoLayout. It takes
                        // the date before the portfolio Id, the reverse of the order used for the
                        // other detail parser.
                        var dadosDetalheL = arquivoRecNegocio.GerarDetalheRemessaNorreviaL(lines.Skip(1).Where(x => x.Substring(0, 1) == "L"), "f861f06f-82a9-416b-9757-50c4fea5d7b3", headerGerado.DataGravacao, headerGerado.IdCarteira);
                        dadosDetalheL.ToList().ForEach(x => x.IdHeaderRemessa = headerId);

                        // The "L" details are written only after the other details were stored. A
                        // failure here deletes the header, but the other details have already been
                        // written by then.
                        var gravaDadosL = importacaoNegocio.CriarDetalhesRemessaNorreviaL(dadosDetalheL);
                        if (!gravaDadosL)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaNorrevia(headerId);
                            var msgErro = "Erro ao importar o Arquivo Layout Elnodor Remessa, segue exceção: Erro ao criar o arquivo detalhes Layout Elnodor Remessa L";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = msgErro;
                            this.InserirLogImportacao(log);
                            throw new Exception(msgErro);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        // The count reports only the non-"L" details; the "L" rows are not
                        // included.
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";
                        this.InserirLogImportacao(log);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including those thrown by the branches above, lands here. The
                // handler deletes by headerId, logs, and throws a new exception that carries the
                // original message and inner text as a string rather than as an inner exception.
                new ImportacaoNegocio().DeletarHeaderRemessaNorrevia(headerId);
                var erro = $"Erro ao importar o Arquivo Layout Elnodor Remessa, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = erro;
                this.InserirLogImportacao(log);
                throw new Exception(erro);
            }
        }

        /// <summary>
        /// Imports a Elnodor return file. Unlike the remittance layout, blank lines and lines
        /// starting with "9" are filtered before line 0 is taken as the header.
        /// </summary>
        private void ImportarLayoutElnodorRetorno(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // Same log setup as the remittance import, with its own identifier argument.
            var log = this.FactoryLogImportacao(model, "7838602b-ca50-413e-ad37-5b5016f00b9e");
            var headerId = 0;

            try
            {
                using (var sr = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.Append(sr.ReadToEnd());
                        var arq = sb.ToString();

                        var lines = arq.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        // As in the remittance import, Split always yields at least one element,
                        // so the IsNullOrEmpty test is the one that rejects an empty file.
                        if (!lines.Any() || string.IsNullOrEmpty(arq))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        // Filtering happens before the header is parsed, so the header is the
                        // first non-empty line that does not start with "9".
                        lines = lines.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();

                        var headerGerado = arquivoRecNegocio.GerarHeaderRetornoNorrevia(lines[0], tipoLayout);
                        // A null header returns without storing anything or writing a log entry.
                        if (headerGerado == null)
                            return;

                        // headerId takes the parsed header's Id before storage, so a failure while
                        // saving makes the catch delete using that value.
                        headerId = headerGerado.Id;
                        // This header model holds the portfolio Id as text, hence the conversion.
                        headerGerado.IdCarteira = model.IdCarteira.ToString();
                        headerGerado.NomeArquivo = model.NomeArquivo;


                        var gravaHeader = importacaoNegocio.CriarHeaderRetornoNorrevia(headerGerado);
                        // The Id is read back with LastOrDefault. The Elnodor remittance import
                        // uses FirstOrDefault for the same step.
                        headerId = importacaoNegocio.ListarHeaderRetornoNorrevia(gravaHeader).LastOrDefault().Id;

                        // All remaining lines go to one parser; this layout has no "L" split.
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRetornoNorrevia(lines.Skip(1), tipoLayout);
                        // The tagging runs over the list in place through List.ForEach.
                        dadosDetalhe.ForEach(x => x.IdHeaderRemessa = headerId);

                        var gravaDados = importacaoNegocio.CriarDetalhesRetornoNorrevia(dadosDetalhe);
                        // A failed detail insert deletes the header and logs here; the outer catch
                        // then repeats the delete and the log entry.
                        if (!gravaDados)
                        {
                            new ImportacaoNegocio().DeletarHeaderRetornoNorrevia(headerId);
                            var erro = "Erro ao importar o Arquivo Layout Elnodor Retorno, segue exceção: Erro ao criar o arquivo detalhes Layout Elnodor Retorno";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = erro;
                            this.InserirLogImportacao(log);
                            throw new Exception(erro);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";
                        this.InserirLogImportacao(log);
                    }
                }
            }
            catch (Exception ex)
            {
                // This handler deletes by whichever headerId was last assigned: 0, the parsed Id
                // or the stored Id.
                new ImportacaoNegocio().DeletarHeaderRetornoNorrevia(headerId);
                var erro = $"Erro ao importar o Arquivo Layout Elnodor Retorno, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = erro;
                this.InserirLogImportacao(log);
                throw new Exception(erro);
            }
        }

        /// <summary>
        /// Imports a Elnodor write-off file. Its flow matches the return import, and it also stamps
        /// the import date.
        /// </summary>
        private void ImportarLayoutElnodorBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // Log setup for the write-off import.
            var log = this.FactoryLogImportacao(model, "655d87ac-a9dc-48a3-b836-1ef526666d8b");
            var headerId = 0;

            try
            {
                using (var sr = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.Append(sr.ReadToEnd());
                        var arq = sb.ToString();

                        var lines = arq.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        if (!lines.Any() || string.IsNullOrEmpty(arq))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        lines = lines.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();

                        var headerGerado = arquivoRecNegocio.GerarHeaderBaixaElnodor(lines[0], tipoLayout);
                        if (headerGerado == null)
                            return;

                        headerId = headerGerado.Id;
                        headerGerado.IdCarteira = model.IdCarteira.ToString();
                        headerGerado.NomeArquivo = model.NomeArquivo;
                        // The import date is the local date at midnight.
                        headerGerado.DataImportacao = DateTime.Now.Date;

                        var gravaHeader = importacaoNegocio.CriarHeaderBaixaNorrevia(headerGerado);
                        // The stored header's Id is read back by listing and taking the last
                        // match.
                        headerId = importacaoNegocio.ListarHeaderBaixaNorrevia(gravaHeader).LastOrDefault().Id;

                        // The details are parsed from every filtered line after the header.
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheBaixaElnodor(lines.Skip(1), tipoLayout);
                        dadosDetalhe.ForEach(x => x.IdHeaderRemessa = headerId);

                        var gravaDados = importacaoNegocio.CriarDetalhesBaixaNorrevia(dadosDetalhe);
                        // A failed insert deletes the header, logs and throws, after which the
                        // outer catch deletes and logs once more.
                        if (!gravaDados)
                        {
                            new ImportacaoNegocio().DeletarHeaderBaixaNorrevia(headerId);
                            var erro = "Erro ao importar o Arquivo Layout Elnodor Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Elnodor Baixa";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = erro;
                            this.InserirLogImportacao(log);
                            throw new Exception(erro);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";
                        this.InserirLogImportacao(log);
                    }
                }
            }
            catch (Exception ex)
            {
                // The write-off header is deleted with the current headerId before the wrapped
                // exception is thrown.
                new ImportacaoNegocio().DeletarHeaderBaixaNorrevia(headerId);
                var erro = $"Erro ao importar o Arquivo Layout Elnodor Baixa, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = erro;
                this.InserirLogImportacao(log);
                throw new Exception(erro);
            }
        }

        /// <summary>
        /// Imports a Selveren remittance file. Every title must have an emission date no later than its
        /// settlement date, otherwise the whole file is rejected.
        /// </summary>
        private void ImportarLayoutSelverenRemessa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // Log setup for the Selveren remittance import.
            var log = this.FactoryLogImportacao(model, "5f608b89-abb2-4b31-93ce-e860ad003e25");
            var headerId = 0;

            try
            {
                using (var sr = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();

                        sb.Append(sr.ReadToEnd());
                        var arq = sb.ToString();

                        var lines = arq.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        if (!lines.Any() || string.IsNullOrEmpty(arq))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        // Filtering happens before the header is parsed, as in the Elnodor return
                        // import.
                        lines = lines.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();

                        var headerGerado = arquivoRecNegocio.GerarHeaderRemessaSelveren(lines[0], tipoLayout);
                        if (headerGerado == null)
                            return;

                        headerId = headerGerado.Id;
                        // The portfolio Id is set before the details are parsed, because the
                        // parser receives it from the header.
                        headerGerado.IdCarteira = model.IdCarteira;
                        headerGerado.NomeArquivo = model.NomeArquivo;

                        var gravaHeader = importacaoNegocio.CriarHeaderRemessaSelveren(headerGerado);
                        // The Id is read back by listing the created header and taking the first
                        // match.
                        headerId = importacaoNegocio.ListarHeaderRemessaSelveren(gravaHeader).FirstOrDefault().Id;

                        // The recording date is passed to the detail parser as the movement date.
                        var dataMovimentoGerado = headerGerado.DtGravacao;

                        List<ArquivoRemessaSelveren> dadosDetalhe = arquivoRecNegocio.GerarDetalheRemessaSelveren(lines.Skip(1), tipoLayout, headerGerado.IdCarteira, dataMovimentoGerado);

                        // This check runs after the header is stored and before any detail is
                        // written. One title with a later emission date rejects the file and
                        // deletes the header. For example, emission on day 10 with settlement on
                        // day 5 is rejected, while equal dates pass.
                        if (dadosDetalhe.Any(x => x.DataEmissao > x.DataLiquidacao))
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaSelveren(headerId);
                            var msgErro = "Erro ao importar o Arquivo Layout Padrão Selveren Remessa, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Liquidação";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = msgErro;
                            this.InserirLogImportacao(log);
                            throw new Exception(msgErro);
                        }

                        // Each detail gets the stored header Id and the request's portfolio Id,
                        // overwriting any value the parser set.
                        dadosDetalhe.ToList().ForEach(x => { x.IdHeaderRemessa = headerId; x.IdCarteira = model.IdCarteira; });
                        var gravaDados = importacaoNegocio.CriarDetalhesRemessaSelveren(dadosDetalhe);

                        // A failed insert deletes the header and logs; the outer catch then
                        // repeats both.
                        if (!gravaDados)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaSelveren(headerId);
                            var erro = "Erro ao importar o Arquivo Layout Selveren Remessa, segue exceção: Erro ao criar o arquivo detalhes Layout Selveren Remessa";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = erro;
                            this.InserirLogImportacao(log);
                            throw new Exception(erro);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";
                        this.InserirLogImportacao(log);
                    }
                }
            }
            catch (Exception ex)
            {
                // The Selveren header is deleted by the current headerId before the wrapped
                // exception is thrown.
                new ImportacaoNegocio().DeletarHeaderRemessaSelveren(headerId);
                var erro = $"Erro ao importar o Arquivo Layout Selveren Remessa, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = erro;
                this.InserirLogImportacao(log);
                throw new Exception(erro);
            }
        }

        /// <summary>
        /// Imports a CNAB 500 remittance. The header is parsed from the raw first line and its name
        /// and date are validated before storage. Details are then parsed from the filtered lines,
        /// any title whose emission date is after its settlement date rejects the file, missing
        /// debtors are registered, and the details are stored.
        /// </summary>
        private void ImportarLayoutCnabRemessaRalrotro(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // Log setup for the CNAB 500 import.
            var log = this.FactoryLogImportacao(model, "2152abe2-11fe-4678-bf5f-dfac102f9a90");
            var headerId = 0;

            try
            {
                using (var sr = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(sr.ReadToEnd());
                        var arq = sb.ToString();

                        var lines = arq.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        if (!lines.Any() || string.IsNullOrEmpty(arq))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        // As in the Elnodor remittance, the header is parsed from the unfiltered
                        // first line.
                        var headerGerado = arquivoRecNegocio.GerarHeaderRemessaRalrotroCnab500(lines[0], tipoLayout);
                        if (headerGerado == null)
                            return;

                        // The file name is validated against the file recording date before
                        // anything is stored.
                        this.ValidarNomeArquivoDia(model.NomeArquivo, headerGerado.DataGravacaoArquivo);

                        headerId = headerGerado.Id;
                        headerGerado.IdCarteira = model.IdCarteira;
                        headerGerado.NomeArquivo = model.NomeArquivo;
                        // Builds the local date at midnight from its parts, the same value
                        // DateTime.Now.Date gives.
                        headerGerado.DataImportacao = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        headerGerado.LinhaArquivo = lines[0];
                        // The trailer is the last element of the unfiltered list, so for a file
                        // ending in "\r\n" it is the empty string after that final separator.
                        headerGerado.Trailer = lines.LastOrDefault();

                        var gravaHeader = importacaoNegocio.CriarHeaderRemessaRalrotroCnab500(headerGerado);
                        // The stored header's Id is read back by listing and taking the last
                        // match.
                        headerId = importacaoNegocio.ListarHeaderRemessaRalrotroCnab500(gravaHeader).LastOrDefault().Id;

                        var dataMovimentoGerado = headerGerado.DataGravacaoArquivo;
                        // Empty lines and "9" lines are removed only after the header is stored;
                        // Skip(1) below then passes over the header line.
                        lines = lines.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRemessaRalrotroCnab500(lines.Skip(1), tipoLayout, headerGerado.IdCarteira, dataMovimentoGerado);

                        // The same emission versus settlement rule as the Selveren import, using
                        // this layout's emission field; one violation deletes the header and
                        // aborts.
                        if (dadosDetalhe.Any(x => x.DataEmissaoTitulo > x.DataLiquidacao))
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaRalrotroCnab500(headerId);
                            var msgErro = "Erro ao importar o Arquivo Layout CNAB 500 Remessa, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Liquidação";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = msgErro;
                            this.InserirLogImportacao(log);
                            throw new Exception(msgErro);
                        }

                        // Here the header link is the IdHeader field, and the portfolio Id is
                        // overwritten from the request.
                        dadosDetalhe.ToList().ForEach(x => { x.IdHeader = headerId; x.IdCarteira = model.IdCarteira; });
                        // Debtors are registered before the details are written. The error paths
                        // below delete only the header, so debtors created here stay if the detail
                        // insert fails.
                        CriarSacadoCNAB500(headerGerado, dadosDetalhe);
                        var gravaDados = importacaoNegocio.CriarDetalhesRemessaRalrotroCnab500(dadosDetalhe);

                        if (!gravaDados)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaRalrotroCnab500(headerId);
                            var erro = "Erro ao importar o Arquivo Layout CNAB 500 Remessa, segue exceção: Erro ao criar o arquivo detalhes Layout CNAB 500 Remessa";
                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = erro;
                            this.InserirLogImportacao(log);
                            throw new Exception(erro);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";
                        this.InserirLogImportacao(log);
                    }
                }
            }
            catch (Exception ex)
            {
                // The CNAB 500 header is deleted by the current headerId, then the wrapped
                // exception is thrown.
                new ImportacaoNegocio().DeletarHeaderRemessaRalrotroCnab500(headerId);
                var erro = $"Erro ao importar o Arquivo Layout CNAB 500 Remessa, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";
                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = erro;
                this.InserirLogImportacao(log);
                throw new Exception(erro);
            }
        }
        /// <summary>
        /// Adds a debtor record for each distinct document number in the details that is not yet in
        /// the debtor register. It does nothing unless the header's portfolio has
        /// HabilitarCadastroSacado set.
        /// </summary>
        private static void CriarSacadoCNAB500(ArquivoHeaderCnab500RemessaRalrotro headerGerado, List<ArquivoCnab500RemessaRalrotro> dadosDetalhe)
        {
            // The portfolio is looked up by the header's portfolio Id, which the caller copied
            // from the request before this call.
            var carteira = new CarteiraNegocio().GetCarteiraById(headerGerado.IdCarteira);
            if (carteira.HabilitarCadastroSacado)
            {
                // Rows are grouped on the cleaned document number, so each debtor yields one
                // entry. The first row of each group supplies the type, name, address and CEP.
                var cpfCnpjsGrupo = dadosDetalhe.GroupBy(a => a.NumeroInscricaoSacado.LimparCpfCnpj())
                     .Select(g => new
                     {
                         idTipoInscricaoSacado = g.First().IdTipoInscricaoSacado,
                         numeroInscricaoSacado = g.Key,
                         nomeSacado = g.First().NomeSacado,
                         enderecoCompleto = g.First().EnderecoCompleto,
                         cep = g.First().CEP
                     });
                // The set holds the cleaned document number of every registered debtor. Both sides
                // are cleaned by the same LimparCpfCnpj call, so differences in formatting do not
                // prevent a match.
                HashSet<string> cpfsREC = new HashSet<string>(new SacadoNegocio().ConsultaTodos().Select(x => x.CpfCnpj.LimparCpfCnpj()));
                // Repeated document numbers within the file were already merged by the grouping,
                // so each missing debtor is added once. For example, three rows covering two
                // numbers, one of which is already registered, yield one new debtor.
                var cpfsForaDoREC = cpfCnpjsGrupo.Where(l => !cpfsREC.Contains(l.numeroInscricaoSacado)).ToList();
                // Every date on the new record comes from the file's recording date, not the
                // current clock.
                var sacados = cpfsForaDoREC.Select(item => new ALROREN.Model.Sacado.SacadoModel
                {
                    CpfCnpj = item.numeroInscricaoSacado,
                    Nome = item.nomeSacado,
                    Endereco = item.enderecoCompleto,
                    Cep = item.cep,
                    TipoPessoa = item.idTipoInscricaoSacado == "01" ? 1 : 2,
                    Status = 2,
                    DataCadastro = headerGerado.DataGravacaoArquivo,
                    DataConstituicao = headerGerado.DataGravacaoArquivo,
                    DataCadastroItem = headerGerado.DataGravacaoArquivo,
                    DataAlteracao = headerGerado.DataGravacaoArquivo,
                    DataVencimento = headerGerado.DataGravacaoArquivo.AddYears(1),
                }).ToList();
                SacadoNegocio negocio = new SacadoNegocio();
                // This call is made even when no debtor is missing and the list is empty.
                negocio.CriarSacados(sacados);
            }
        }

    }
}
