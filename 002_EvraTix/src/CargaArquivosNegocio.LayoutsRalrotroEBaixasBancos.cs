/*
 * Imports line-based text files into header and detail records for four Ralrotro layouts (remessa,
 * retorno, baixa, RET baixa) and for the baixa layouts read by ImportarLayoutBancoBrasilBaixa and
 * ImportarLayoutItauBaixa. Each of the six import methods reads the whole stream and splits it
 * into lines. It sends a first line to an ArquivoRecNegocio header parser and the remaining lines
 * to a detail parser. It then inserts the header through ImportacaoNegocio, reads that row back by
 * the returned Guid to get its integer Id, stamps the Id on every detail, and inserts the details.
 * On any exception the header is deleted by the id held at that moment, an error entry is written
 * through InserirLogImportacao, and a new Exception carrying the original text is thrown; success
 * writes one entry with the detail count. The remessa import also registers unknown debtors
 * through CriarSacadoCNAB444 and stores attached documents after the details.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Sacado;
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
        /// Steps run in a fixed order: header parse, name and date check, header insert and
        /// read-back, detail parse, date check, debtor registration, detail insert, attachments,
        /// success log. The header is inserted first because its integer Id has to be stamped on
        /// each detail before the details are written.
        /// </summary>
        private void ImportarLayoutRalrotroRemessa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // The log object is created before the try block, so the success path and the catch
            // block fill in and insert the same instance; the second argument is passed to
            // FactoryLogImportacao as given.
            var logImportacao = FactoryLogImportacao(model, "71f94251-425f-4dce-b631-c695224001a4");
            // Stays 0 until the header row has been read back, so a failure before that point
            // reaches the catch block with 0 as the id to delete and log.
            int idHeader = default;
            try
            {
                // Both using blocks dispose their objects when an exception leaves them, before
                // the catch block runs and creates its own ImportacaoNegocio for the deletion.
                using (var arquivoImportado = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        var arquivostr = new StringBuilder();
                        arquivostr.Append(arquivoImportado.ReadToEnd());
                        string conteudoArquivo = arquivostr.ToString();

                        // The file is split both ways and the split with more pieces is kept.
                        // "H\nD1\nD2" gives 1 piece on CRLF and 3 on LF, so the LF split is used.
                        // "H\r\nD\r\n" gives 3 pieces either way, so the CRLF split stays and no
                        // line keeps a trailing carriage return.
                        var linhas = conteudoArquivo.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();
                        var linhas2 = conteudoArquivo.Split(new[] { "\n" }, StringSplitOptions.None).ToList();

                        if (linhas2.Count() > linhas.Count())
                            linhas = linhas2;

                        // Split always returns at least one element, so an empty file arrives here
                        // as a single empty string and is rejected by the IsNullOrEmpty test.
                        if (!linhas.Any() || string.IsNullOrEmpty(conteudoArquivo))
                            throw new Exception("Arquivo sem linhas encontradas.");

                        // Header
                        var headerDTO = arquivoRecNegocio.GerarHeaderRemessaRalrotro(linhas[0], tipoLayout);

                        // A null header ends the import with nothing written and no log entry.
                        if (headerDTO == null)
                            return;

                        headerDTO.NomeArquivo = model.NomeArquivo;
                        // Runs before any insert, so a rejection here reaches the catch block
                        // while idHeader is still 0.
                        ValidarNomeArquivoDia(model.NomeArquivo, headerDTO.DataGravacaoArquivo);
                        headerDTO.IdCarteira = model.IdCarteira;
                        headerDTO.LinhaArquivo = linhas[0];
                        // Taken from the unfiltered list, so a file that ends with a line break
                        // stores the empty string that follows it.
                        headerDTO.Trailer = linhas.LastOrDefault();
                        Guid headerId = importacaoNegocio.CriarHeaderRemessaRalrotro(headerDTO);
                        // The Guid from the insert is used to find the new row. If no row comes
                        // back, FirstOrDefault yields null and reading .Id throws, which the catch
                        // block handles.
                        int headerIDinsert = importacaoNegocio.ListarHeaderRemessaRalrotro(headerId).FirstOrDefault().Id;

                        var dtGravacaoCnab444 = headerDTO.DataGravacaoArquivo;

                        idHeader = headerIDinsert;
                        // Detalhe
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();
                        // The filter just above drops empty lines and any line whose first
                        // character is "9". Skip(1) then drops the first remaining line, which is
                        // the header as long as it is neither empty nor starts with "9". The
                        // header's carteira and recording date go to the detail parser.
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRemessaRalrotro(linhas.Skip(1), tipoLayout, headerDTO.IdCarteira, dtGravacaoCnab444);

                        // A single record whose issue date is after its settlement date rejects
                        // the whole file. The header is deleted here, and the throw then lands in
                        // the catch block, which deletes by the same id and logs the wrapped
                        // message.
                        if (dadosDetalhe.Any(x => x.DataEmissaoTitulo > x.DataLiquidacao))
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaRalrotro(idHeader);
                            throw new Exception("Erro ao importar o Arquivo Layout Padrão Ralrotro Remessa, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Liquidação");
                        }

                        // Every detail receives the integer Id read back above, linking it to the
                        // header row.
                        dadosDetalhe.ToList().ForEach(x => { x.IdHeaderRemessa = headerIDinsert; });
                        // Debtor registration happens before the details are inserted and uses the
                        // header's carteira and recording date.
                        CriarSacadoCNAB444(headerDTO, dadosDetalhe);


                        var resultado = importacaoNegocio.CriarDetalhesRemessaRalrotro(dadosDetalhe);

                        // The error is logged here with its own message. The throw that follows is
                        // also caught below, which deletes by the same id and logs a second entry
                        // with this text wrapped.
                        if (!resultado)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaRalrotro(idHeader);

                            var mensagemErro = "Erro ao importar o Arquivo Layout Ralrotro Remessa, segue exceção: Erro ao criar o arquivo detalhes Layout Ralrotro Remessa";
                            logImportacao.IdHeader = idHeader;
                            logImportacao.Status = "Erro";
                            logImportacao.Observacao = mensagemErro;
                            InserirLogImportacao(logImportacao);

                            throw new Exception(mensagemErro);
                        }

                        // Attachments are stored only after the details were inserted. Each one
                        // gets its own DocumentosHeaderNegocio and is linked to the header id and
                        // layout.
                        if (model.Anexos != null)
                        {
                            foreach (var item in model.Anexos)
                            {
                                // ArquivoAnexo must be Base64 text; invalid text makes
                                // FromBase64String throw FormatException, which sends the import
                                // to the catch block and its header deletion.
                                var base64EncodedBytes = Convert.FromBase64String(item.ArquivoAnexo);
                                var docInserir = new DocumentosHeader();
                                docInserir.IdHeader = idHeader;
                                docInserir.Layout = tipoLayout;
                                docInserir.NomeArquivo = item.NomeArquivo;
                                docInserir.DataUpload = DateTime.Now;
                                docInserir.FileBytes = base64EncodedBytes;
                                // Every attachment stored by this import carries the same fixed
                                // user name, and DataUpload uses the server's local time.
                                docInserir.Usuario = "Integração";

                                var documentosHeaderNegocio = new DocumentosHeaderNegocio();
                                documentosHeaderNegocio.Criar(docInserir);
                            }
                        }

                        logImportacao.IdHeader = idHeader;
                        logImportacao.Status = "Sucesso";
                        // The count is taken from the list that was passed to
                        // CriarDetalhesRemessaRalrotro.
                        logImportacao.Observacao = string.Format("Importado {0} registros em detalhes", dadosDetalhe.Count());
                        InserirLogImportacao(logImportacao);
                    }
                }
            }
            catch (Exception ex)
            {
                // Runs for every exception inside the try, including those thrown on purpose
                // above. ex.InnerException is formatted through ToString, so the message can
                // include the inner exception's type and stack trace, or nothing when it is null.
                new ImportacaoNegocio().DeletarHeaderRemessaRalrotro(idHeader);
                var mensagemErro = string.Format("Erro ao importar o Arquivo Layout Ralrotro Remessa, segue exceção: {0} - InnerExepcton: {1}", ex.Message, ex.InnerException);

                logImportacao.IdHeader = idHeader;
                logImportacao.Status = "Erro";
                logImportacao.Observacao = mensagemErro;
                InserirLogImportacao(logImportacao);
                // The new exception carries only the text; the caught exception is not attached as
                // its InnerException.
                throw new Exception(mensagemErro);
            }
        }

        /// <summary>
        /// Registers, for carteiras that allow it, each debtor in the detail records whose cleaned
        /// CPF/CNPJ is not yet among the stored sacados. New records take every date from the
        /// header's recording date.
        /// </summary>
        private static void CriarSacadoCNAB444(ArquivoHeaderRemessaRalrotro headerGerado, List<ArquivoRemessaRalrotro> dadosDetalhe)
        {
            var carteiraHabilitadaCriarSacado = new CarteiraNegocio().GetCarteiraById(headerGerado.IdCarteira);
            // If HabilitarCadastroSacado is false, the method returns without creating anything.
            if (carteiraHabilitadaCriarSacado.HabilitarCadastroSacado)
            {
                // Records are grouped on the cleaned document, so each debtor yields one entry.
                // The first record of each group supplies the type, name, address and CEP.
                var listarSacados = dadosDetalhe.GroupBy(a => a.NumeroInscricaoSacado.LimparCpfCnpj())
                    .Select(g => new { tipoPessoa = g.First().IdTipoInscricaoSacado, cpfCnpj = g.Key, nome = g.First().NomeSacado, end = g.First().EnderecoCompleto, cep = g.First().CEP });

                // Stored documents are cleaned with the same LimparCpfCnpj call as the grouping
                // key, so both sides compare in one format. The HashSet makes each lookup
                // constant-time across every stored sacado.
                var cpfsREC = new HashSet<string>(new SacadoNegocio().ConsultaTodos().Select(x => x.CpfCnpj.LimparCpfCnpj()));
                var sacadoVerificarExiste = listarSacados.Where(l => !cpfsREC.Contains(l.cpfCnpj)).ToList();
                // TipoPessoa is 1 only when the type code is exactly "01" and 2 for any other
                // value, including null. DataVencimento is one year after the recording date; a
                // recording date of 29 February gives 28 February, as DateTime.AddYears does.
                var listaSacado = sacadoVerificarExiste.Select(item => new SacadoModel()
                {
                    CpfCnpj = item.cpfCnpj,
                    Nome = item.nome,
                    Endereco = item.end,
                    Cep = item.cep,
                    TipoPessoa = item.tipoPessoa == "01" ? 1 : 2,
                    Status = 2,
                    DataCadastro = headerGerado.DataGravacaoArquivo,
                    DataConstituicao = headerGerado.DataGravacaoArquivo,
                    DataCadastroItem = headerGerado.DataGravacaoArquivo,
                    DataAlteracao = headerGerado.DataGravacaoArquivo,
                    DataVencimento = headerGerado.DataGravacaoArquivo.AddYears(1),
                }).ToList();
                // CriarSacados is called even when the list is empty because every debtor already
                // exists.
                var sacadoNegocio = new SacadoNegocio();
                sacadoNegocio.CriarSacados(listaSacado);
            }
        }

        /// <summary>
        /// Follows the remessa flow without date validation, debtor registration or attachments.
        /// Empty lines and lines starting with "9" are removed before the header is parsed, so the
        /// header comes from the first kept line.
        /// </summary>
        private void ImportarLayoutRalrotroRetorno(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var logImportacao = FactoryLogImportacao(model, "01692a43-b65e-417b-be75-ee1fa2a9a3b3");
            int idHeader = default;
            try
            {
                using (var arquivoImportado = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        var arquivostr = new StringBuilder();
                        arquivostr.Append(arquivoImportado.ReadToEnd());
                        string conteudoArquivo = arquivostr.ToString();

                        // Only CRLF is used to split here. In a file with LF-only line breaks, the
                        // whole content stays one element and becomes linhas[0].
                        var linhas = conteudoArquivo.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        if (!linhas.Any() || string.IsNullOrEmpty(conteudoArquivo))
                            throw new Exception("Arquivo sem linhas encontradas.");

                        // Header
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();
                        // If the filter removed every line, linhas[0] throws
                        // ArgumentOutOfRangeException, which the catch block reports.
                        var headerDTO = arquivoRecNegocio.GerarHeaderRetornoRalrotro(linhas[0], tipoLayout);

                        if (headerDTO == null)
                            return;

                        // The id used for cleanup and logging starts from the parsed header and is
                        // replaced by the id read back after the insert, which the details use too.
                        idHeader = headerDTO.Id;
                        headerDTO.NomeArquivo = model.NomeArquivo;
                        headerDTO.IdCarteira = model.IdCarteira;

                        Guid headerId = importacaoNegocio.CriarHeaderRetornoRalrotro(headerDTO);
                        // The header is read back with LastOrDefault, so if the Guid matches
                        // several rows, the last one returned supplies the Id.
                        int headerIDinsert = importacaoNegocio.ListarHeaderRetornoRalrotro(headerId).LastOrDefault().Id;
                        idHeader = headerIDinsert;

                        // Detalhe
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRetornoRalrotro(linhas.Skip(1), tipoLayout);

                        // dadosDetalhe is used directly as a List here, without a copy.
                        dadosDetalhe.ForEach(x => { x.IdHeaderRemessa = headerIDinsert; });
                        var resultado = importacaoNegocio.CriarDetalhesRetornoRalrotro(dadosDetalhe);

                        // Logs and throws; the catch block then deletes by the same id again and
                        // writes a second entry with this message wrapped.
                        if (!resultado)
                        {
                            new ImportacaoNegocio().DeletarHeaderRetornoRalrotro(idHeader);

                            var mensagemErro = "Erro ao importar o Arquivo Layout Ralrotro Retorno, segue exceção: Erro ao criar o arquivo detalhes Layout Ralrotro Retorno";
                            logImportacao.IdHeader = idHeader;
                            logImportacao.Status = "Erro";
                            logImportacao.Observacao = mensagemErro;
                            InserirLogImportacao(logImportacao);

                            throw new Exception(mensagemErro);
                        }

                        logImportacao.IdHeader = idHeader;
                        logImportacao.Status = "Sucesso";
                        logImportacao.Observacao = string.Format("Importado {0} registros em detalhes", dadosDetalhe.Count());
                        InserirLogImportacao(logImportacao);
                    }
                }
            }
            catch (Exception ex)
            {
                // idHeader is 0, the parsed header's Id, or the read-back Id, depending on how far
                // the import got.
                new ImportacaoNegocio().DeletarHeaderRetornoRalrotro(idHeader);
                var mensagemErro = string.Format("Erro ao importar o Arquivo Layout Ralrotro Retorno, segue exceção: {0} - InnerExepcton: {1}", ex.Message, ex.InnerException);

                logImportacao.IdHeader = idHeader;
                logImportacao.Status = "Erro";
                logImportacao.Observacao = mensagemErro;
                InserirLogImportacao(logImportacao);
                throw new Exception(mensagemErro);
            }
        }

        /// <summary>
        /// Same flow as the retorno import, with baixa-specific parsers and tables. The line split
        /// falls back to LF when CRLF yields no second line.
        /// </summary>
        private void ImportarLayoutRalrotroBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var logImportacao = FactoryLogImportacao(model, "3a82211f-31a3-4856-a714-8b1bd6963625");
            int idHeader = default;
            try
            {
                using (var arquivoImportado = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        var arquivostr = new StringBuilder();
                        arquivostr.Append(arquivoImportado.ReadToEnd());
                        string conteudoArquivo = arquivostr.ToString();

                        var linhas = conteudoArquivo.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        // The CRLF split is kept only when it produced two or more pieces. "H\nD"
                        // gives a single piece, so it is split again on LF into "H" and "D".
                        if (!(linhas.Count() > 1))
                        {
                            linhas = conteudoArquivo.Split(new[] { "\n" }, StringSplitOptions.None).ToList();
                        }


                        if (!linhas.Any() || string.IsNullOrEmpty(conteudoArquivo))
                            throw new Exception("Arquivo sem linhas encontradas.");

                        // Header
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();
                        // The header is the first line left after empty lines and lines starting
                        // with "9" are removed.
                        var headerDTO = arquivoRecNegocio.GerarHeaderBaixaRalrotro(linhas[0], tipoLayout);

                        if (headerDTO == null)
                            return;

                        idHeader = headerDTO.Id;
                        headerDTO.IdCarteira = model.IdCarteira;
                        headerDTO.NomeArquivo = model.NomeArquivo;
                        Guid headerId = importacaoNegocio.CriarHeaderBaixaRalrotro(headerDTO);
                        // The integer Id read back here replaces the parsed Id for the detail
                        // stamping, the cleanup and the log.
                        int headerIDinsert = importacaoNegocio.ListarHeaderBaixaRalrotro(headerId).LastOrDefault().Id;
                        idHeader = headerIDinsert;

                        // Detalhe
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheBaixaRalrotro(linhas.Skip(1), tipoLayout);

                        // Links every parsed detail to the header row inserted above.
                        dadosDetalhe.ForEach(x => { x.IdHeaderRemessa = headerIDinsert; });
                        var resultado = importacaoNegocio.CriarDetalhesBaixaRalrotro(dadosDetalhe);

                        if (!resultado)
                        {
                            // Deletion here uses the ByIdHeader variant, which takes the integer
                            // id.
                            new ImportacaoNegocio().DeletarHeaderBaixaRalrotroByIdHeader(idHeader);
                            var mensagemErro = "Erro ao importar o Arquivo Layout Ralrotro Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Ralrotro Baixa";
                            logImportacao.IdHeader = idHeader;
                            logImportacao.Status = "Erro";
                            logImportacao.Observacao = mensagemErro;
                            InserirLogImportacao(logImportacao);

                            throw new Exception(mensagemErro);
                        }

                        logImportacao.IdHeader = idHeader;
                        logImportacao.Status = "Sucesso";
                        logImportacao.Observacao = string.Format("Importado {0} registros em detalhes", dadosDetalhe.Count());
                        InserirLogImportacao(logImportacao);
                    }
                }
            }
            catch (Exception ex)
            {
                // Uses the same deletion as the failure branch, with whatever id was held when the
                // exception arose.
                new ImportacaoNegocio().DeletarHeaderBaixaRalrotroByIdHeader(idHeader);
                var mensagemErro = string.Format("Erro ao importar o Arquivo Layout Ralrotro Baixa, segue exceção: {0} - InnerExepcton: {1}", ex.Message, ex.InnerException);

                logImportacao.IdHeader = idHeader;
                logImportacao.Status = "Erro";
                logImportacao.Observacao = mensagemErro;
                InserirLogImportacao(logImportacao);
                throw new Exception(mensagemErro);
            }
        }

        /// <summary>
        /// Same flow as the retorno import, using the RET baixa parsers and tables; lines are split
        /// on CRLF only.
        /// </summary>
        private void ImportarLayoutRalrotroRETBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var logImportacao = FactoryLogImportacao(model, "5a656d76-d345-4ee3-960f-ad31b1b3218e");
            int idHeader = default;
            try
            {
                using (var arquivoImportado = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        var arquivostr = new StringBuilder();
                        arquivostr.Append(arquivoImportado.ReadToEnd());
                        string conteudoArquivo = arquivostr.ToString();

                        // With no CRLF in the file, the split yields one element holding the whole
                        // content.
                        var linhas = conteudoArquivo.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        if (!linhas.Any() || string.IsNullOrEmpty(conteudoArquivo))
                            throw new Exception("Arquivo sem linhas encontradas.");

                        // Header
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();
                        // Receives the first line left after filtering; if nothing is left, the
                        // index throws and the catch block reports it.
                        var headerDTO = arquivoRecNegocio.GerarHeaderBaixaRetRalrotro(linhas[0], tipoLayout);

                        if (headerDTO == null)
                            return;
                        idHeader = headerDTO.Id;
                        headerDTO.IdCarteira = model.IdCarteira;
                        headerDTO.NomeArquivo = model.NomeArquivo;
                        Guid headerId = importacaoNegocio.CriarHeaderBaixaRetRalrotro(headerDTO);
                        // LastOrDefault picks the last row matching the Guid; if none is found,
                        // reading .Id throws inside the try.
                        int headerIDinsert = importacaoNegocio.ListarHeaderBaixaRetRalrotro(headerId).LastOrDefault().Id;
                        idHeader = headerIDinsert;

                        // Detalhe
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheBaixaRetRalrotro(linhas.Skip(1), tipoLayout);

                        dadosDetalhe.ForEach(x => { x.IdHeaderRemessa = headerIDinsert; });
                        // A false result is handled by the branch below; exceptions from this call
                        // go directly to the catch block.
                        var resultado = importacaoNegocio.CriarDetalhesBaixaRetRalrotro(dadosDetalhe);

                        if (!resultado)
                        {
                            new ImportacaoNegocio().DeletarHeaderBaixaRetRalrotroByIdHeader(idHeader);
                            var mensagemErro = "Erro ao importar o Arquivo Layout Ralrotro RET Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Ralrotro RET Baixa";
                            logImportacao.IdHeader = idHeader;
                            logImportacao.Status = "Erro";
                            logImportacao.Observacao = mensagemErro;
                            InserirLogImportacao(logImportacao);

                            throw new Exception(mensagemErro);
                        }

                        logImportacao.IdHeader = idHeader;
                        logImportacao.Status = "Sucesso";
                        logImportacao.Observacao = string.Format("Importado {0} registros em detalhes", dadosDetalhe.Count());
                        InserirLogImportacao(logImportacao);
                    }
                }
            }
            catch (Exception ex)
            {
                // Deletes by the integer id held at the moment of failure, then logs and rethrows
                // the wrapped text.
                new ImportacaoNegocio().DeletarHeaderBaixaRetRalrotroByIdHeader(idHeader);
                var mensagemErro = string.Format("Erro ao importar o Arquivo Layout Ralrotro RET Baixa, segue exceção: {0} - InnerExepcton: {1}", ex.Message, ex.InnerException);

                logImportacao.IdHeader = idHeader;
                logImportacao.Status = "Erro";
                logImportacao.Observacao = mensagemErro;
                InserirLogImportacao(logImportacao);
                throw new Exception(mensagemErro);
            }
        }

        /// <summary>
        /// Same flow as the retorno import, using the header and detail parsers and the
        /// ImportacaoNegocio methods that carry BancoBrasil in their names.
        /// </summary>
        private void ImportarLayoutBancoBrasilBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var logImportacao = FactoryLogImportacao(model, "5e869a89-f161-4281-a161-36e485c70002");
            int idHeader = default;
            try
            {
                using (var arquivoImportado = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        var arquivostr = new StringBuilder();
                        arquivostr.Append(arquivoImportado.ReadToEnd());
                        string conteudoArquivo = arquivostr.ToString();

                        // Only CRLF is used to split, so an LF-only file reaches the header parser
                        // as a single line.
                        var linhas = conteudoArquivo.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        if (!linhas.Any() || string.IsNullOrEmpty(conteudoArquivo))
                            throw new Exception("Arquivo sem linhas encontradas.");

                        // Header
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();
                        // Parses the first kept line; a null result ends the import without a log
                        // entry.
                        var headerDTO = arquivoRecNegocio.GerarHeaderBaixaBancoBrasil(linhas[0], tipoLayout);

                        if (headerDTO == null)
                            return;

                        idHeader = headerDTO.Id;
                        headerDTO.IdCarteira = model.IdCarteira;
                        headerDTO.NomeArquivo = model.NomeArquivo;
                        Guid headerId = importacaoNegocio.CriarHeaderBaixaBancoBrasil(headerDTO);
                        // The Id read back by the Guid becomes the id for the details, the cleanup
                        // and the log.
                        int headerIDinsert = importacaoNegocio.ListarHeaderBaixaBancoBrasil(headerId).LastOrDefault().Id;
                        idHeader = headerIDinsert;

                        // Detalhe
                        var dadosDetalhe = arquivoRecNegocio.GerarBaixaBancoBrasil(linhas.Skip(1), tipoLayout);

                        dadosDetalhe.ForEach(x => { x.IdHeaderRemessa = headerIDinsert; });
                        var resultado = importacaoNegocio.CriarDetalhesBaixaBancoBrasil(dadosDetalhe);

                        if (!resultado)
                        {
                            // This layout deletes with DeletarHeaderBaixaBancoBrasilById, both
                            // here and in the catch block.
                            new ImportacaoNegocio().DeletarHeaderBaixaBancoBrasilById(idHeader);
                            var mensagemErro = "Erro ao importar o Arquivo Layout Banco do Brasil Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Banco do Brasil Baixa";
                            logImportacao.IdHeader = idHeader;
                            logImportacao.Status = "Erro";
                            logImportacao.Observacao = mensagemErro;
                            InserirLogImportacao(logImportacao);
                            throw new Exception(mensagemErro);
                        }

                        logImportacao.IdHeader = idHeader;
                        logImportacao.Status = "Sucesso";
                        logImportacao.Observacao = string.Format("Importado {0} registros em detalhes", dadosDetalhe.Count());
                        InserirLogImportacao(logImportacao);
                    }
                }
            }
            catch (Exception ex)
            {
                new ImportacaoNegocio().DeletarHeaderBaixaBancoBrasilById(idHeader);
                var mensagemErro = string.Format("Erro ao importar o Arquivo Layout Banco do Brasil Baixa, segue exceção: {0} - InnerExepcton: {1}", ex.Message, ex.InnerException);

                logImportacao.IdHeader = idHeader;
                logImportacao.Status = "Erro";
                logImportacao.Observacao = mensagemErro;
                InserirLogImportacao(logImportacao);
                throw new Exception(mensagemErro);
            }
        }

        /// <summary>
        /// Same flow as the retorno import, using the Itau header and detail parsers and tables,
        /// with lines split on CRLF only.
        /// </summary>
        private void ImportarLayoutItauBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var logImportacao = FactoryLogImportacao(model, "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6");
            int idHeader = default;
            try
            {
                using (var arquivoImportado = new StreamReader(model.Arquivo))
                {
                    using (var importacaoNegocio = new ImportacaoNegocio())
                    {
                        var arquivostr = new StringBuilder();
                        arquivostr.Append(arquivoImportado.ReadToEnd());
                        string conteudoArquivo = arquivostr.ToString();

                        // No LF fallback here, unlike the remessa and Ralrotro baixa imports.
                        var linhas = conteudoArquivo.Split(new[] { "\r\n" }, StringSplitOptions.None).ToList();

                        if (!linhas.Any() || string.IsNullOrEmpty(conteudoArquivo))
                            throw new Exception("Arquivo sem linhas encontradas.");

                        // Header
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();
                        var headerDTO = arquivoRecNegocio.GerarHeaderBaixaItau(linhas[0], tipoLayout);

                        if (headerDTO == null)
                            return;

                        idHeader = headerDTO.Id;
                        headerDTO.IdCarteira = model.IdCarteira;
                        headerDTO.NomeArquivo = model.NomeArquivo;
                        Guid headerId = importacaoNegocio.CriarHeaderBaixaItau(headerDTO);
                        // If the Guid finds no row, reading .Id on null throws inside the try, and
                        // the catch block deletes by the parsed header's Id.
                        int headerIDinsert = importacaoNegocio.ListarHeaderBaixaItau(headerId).LastOrDefault().Id;
                        idHeader = headerIDinsert;

                        // Detalhe
                        var dadosDetalhe = arquivoRecNegocio.GerarBaixaItau(linhas.Skip(1), tipoLayout);

                        dadosDetalhe.ForEach(x => { x.IdHeaderRemessa = headerIDinsert; });
                        var resultado = importacaoNegocio.CriarDetalhesBaixaItau(dadosDetalhe);

                        if (!resultado)
                        {
                            // DeletarHeaderBaixaItau takes the same integer id as the catch block
                            // below.
                            new ImportacaoNegocio().DeletarHeaderBaixaItau(idHeader);
                            var mensagemErro = "Erro ao importar o Arquivo Layout Itau Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Itau Baixa";
                            logImportacao.IdHeader = idHeader;
                            logImportacao.Status = "Erro";
                            logImportacao.Observacao = mensagemErro;
                            InserirLogImportacao(logImportacao);
                            throw new Exception(mensagemErro);
                        }

                        logImportacao.IdHeader = idHeader;
                        logImportacao.Status = "Sucesso";
                        logImportacao.Observacao = string.Format("Importado {0} registros em detalhes", dadosDetalhe.Count());
                        InserirLogImportacao(logImportacao);
                    }
                }
            }
            catch (Exception ex)
            {
                new ImportacaoNegocio().DeletarHeaderBaixaItau(idHeader);
                var mensagemErro = string.Format("Erro ao importar o Arquivo Layout Itau Baixa, segue exceção: {0} - InnerExepcton: {1}", ex.Message, ex.InnerException);

                logImportacao.IdHeader = idHeader;
                logImportacao.Status = "Erro";
                logImportacao.Observacao = mensagemErro;
                InserirLogImportacao(logImportacao);
                // The caller receives only the formatted text; the log entry written just above
                // holds the same message.
                throw new Exception(mensagemErro);
            }
        }
    }
}
