/*
 * Imports four kinds of fixed-width bank files into the database and exports one file back out as
 * text. The imports cover a CNAB 900 remittance, Itaú and Santander return files, and an Evrilin
 * remittance. Each import follows the same path: read the file and split it into lines, parse and
 * save a header, then parse the detail lines, stamp them with the saved header's id and save them.
 * A log entry is written at the end with status "Sucesso" or "Erro". The local headerId is shared
 * between the try body and the catch, so the catch can delete whatever header was saved before the
 * failure. ExportarLayoutCnab444Evrilin reads a saved Evrilin header with its details, builds a
 * header line plus detail lines, joins them with CRLF and returns the text as UTF-8 bytes.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.DemaisParticipantes;
using ALROREN.Model.Exportacao.Cnab444Evrilin;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Itau;
using ALROREN.Model.Importacao.Santander;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix.Repositorio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace EvraTix
{
    public partial class CargaArquivosNegocio
    {
        private void ImportarLayoutCnab900Remessa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            // The log object is built before the try, so the catch block can fill in and insert
            // the same entry whatever step failed.
            var log = FactoryLogImportacao(model, "0acc9999-bfa2-461c-9beb-9869a10bdb20");
            // headerId stays 0 until a header has been saved and read back, so any failure before
            // that point makes the catch call the delete with 0.
            int headerId = 0;
            try
            {
                using (StreamReader reader = new StreamReader(model.Arquivo))
                {
                    using (ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(reader.ReadToEnd());

                        var arquivo = sb.ToString();
                        // Lines are split only on CRLF, and empty entries are kept. A file ending
                        // in CRLF therefore yields an empty last element, and a file using bare LF
                        // yields a single element holding the whole text.
                        var linhas = arquivo.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                        // Split always returns at least one element, so an empty file is caught
                        // here by the IsNullOrEmpty test.
                        if (!linhas.Any() || string.IsNullOrEmpty(arquivo))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        // The header is parsed from the first raw line, before any filtering,
                        // using the layout chosen by tipoLayout.
                        ArquivoHeaderCnab900Remessa headerGerado = arquivoRecNegocio.GerarHeaderRemessaCnab900(linhas[0], tipoLayout);

                        // A null header ends the import quietly: nothing is saved, no log entry is
                        // inserted and no exception is thrown.
                        if (headerGerado == null) return;

                        // The file name is checked against the header's recording date before
                        // anything is written. If this throws, the catch runs with headerId still
                        // 0.
                        ValidarNomeArquivoDia(model.NomeArquivo, headerGerado.DataGravacaoArquivo);

                        headerId = headerGerado.Id;
                        headerGerado.IdCarteira = model.IdCarteira;
                        headerGerado.NomeArquivo = model.NomeArquivo;
                        // Keeps only the calendar date of the import, with the time part set to
                        // midnight.
                        headerGerado.DataImportacao = new DateTime(
                            DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        headerGerado.LinhaArquivo = linhas[0];
                        // The last split element is stored as the trailer. If the file ends with
                        // CRLF, that element is the empty string.
                        headerGerado.Trailer = linhas.LastOrDefault();

                        // The save returns a Guid, and the integer Id the details need is only
                        // available by reading the header back. If that read finds nothing,
                        // headerCriado.Id throws and the catch handles it.
                        Guid idHeadCriado = importacaoNegocio.CriarHeaderRemessaCnab900(headerGerado);
                        var headerCriado = importacaoNegocio.ListarHeaderRemessaCnab900(idHeadCriado).FirstOrDefault();

                        //pegar o id depois de criar, pois o save é em procedure e traz o Guid do registro.
                        headerId = headerCriado.Id;

                        // The header's recording date is passed to detail parsing, so every detail
                        // is built against the file's own date rather than the import date.
                        var data = headerGerado.DataGravacaoArquivo;

                        // filtar apenas as linhas do detalhe
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();

                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRemessaCnab900(linhas.Skip(1),
                                                                                        tipoLayout,
                                                                                        headerGerado.IdCarteira,
                                                                                        data);

                        // A single title whose issue date is later than its settlement date
                        // rejects the whole file.
                        var ArquivosEncontratosInvalidos = dadosDetalhe.Any(x => x.DataEmissaoTitulo > x.DataLiquidacao);
                        if (ArquivosEncontratosInvalidos)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaCnab900(headerId);

                            string mensagem = $"Erro ao importar o Arquivo Layout CNAB 900 Remessa, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Liquidação";

                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = mensagem;

                            InserirLogImportacao(log);
                            // This throw is caught by the outer catch below. That catch deletes
                            // the header again and inserts a second "Erro" log entry whose message
                            // wraps this one.
                            throw new Exception(mensagem);
                        }



                        // Every detail gets the id of the saved header and the portfolio id from
                        // the request before it is persisted.
                        dadosDetalhe.ToList().ForEach(x =>
                        {
                            x.IdHeader = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });

                        // Payers are registered before the details are saved. No step below
                        // deletes payers, so those added here remain even if saving the details
                        // fails.
                        CriarSacadoCNAB900(headerGerado, dadosDetalhe);

                        // The save reports failure through its return value, not an exception, so
                        // the header cleanup and log entry for that case are done here.
                        var sucessoDetalhe = importacaoNegocio.CriarDetalhesRemessaCnab900(dadosDetalhe);
                        if (!sucessoDetalhe)
                        {
                            new ImportacaoNegocio().DeletarHeaderRemessaCnab900(headerId);

                            string mensagem = $"Erro ao importar o Arquivo Layout CNAB 900 Remessa, segue exceção: Erro ao criar o arquivo detalhes Layout CNAB 900 Remessa";

                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = mensagem;

                            InserirLogImportacao(log);
                            throw new Exception(mensagem);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        // Count() is taken over all parsed details, which are the rows just saved.
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";

                        InserirLogImportacao(log);
                        Atlas.Rec.Utils.Utils.LogInfoSAT.LogarInfoSAT("Erro", "Erro Integração CNAB 2000", log.Observacao, "");
                    }
                }
            }
            catch (Exception ex)
            {
                // Receives every failure in the try block, including the two explicit throws
                // above. headerId is 0 if the header was never saved.
                new ImportacaoNegocio().DeletarHeaderRemessaCnab900(headerId);

                // Interpolating InnerException inserts its ToString() text, or nothing when it is
                // null.
                string mensagem = $"Erro ao importar o Arquivo Layout CNAB 900 Remessa, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";

                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = mensagem;
                InserirLogImportacao(log);
                Atlas.Rec.Utils.Utils.LogInfoSAT.LogarInfoSAT("Erro", "Erro Integração CNAB 2000", log.Observacao, ex.StackTrace);
                // The new exception carries only the message text; the original is not attached as
                // its InnerException. Its stack trace survives only in the LogarInfoSAT call
                // above.
                throw new Exception(mensagem);
            }
        }

        /// <summary>
        /// Adds payers found in the detail lines that are not yet registered, but only when the
        /// portfolio has payer registration enabled. A null portfolio makes the property access
        /// throw.
        /// </summary>
        private static void CriarSacadoCNAB900(ArquivoHeaderCnab900Remessa headerGerado, List<ArquivoCnab900Remessa> dadosDetalhe)
        {
            var sacadoNegocio = new SacadoNegocio();

            var carteira = new CarteiraNegocio().GetCarteiraById(headerGerado.IdCarteira);
            if (carteira.HabilitarCadastroSacado)
            {
                // Detail rows are grouped by the cleaned CPF/CNPJ, and the first row of each group
                // supplies the person type, name, address and CEP. For example, three rows where
                // two share a document after cleaning produce two entries, the shared one taking
                // the earlier row's name.
                var cpfsCnpjsArquivo = dadosDetalhe.Select(a => new
                {
                    tipoPessoa = a.IdTipoInscricaoSacado,
                    cpfCnpj = a.NumeroInscricaoSacado,
                    nome = a.NomeSacado,
                    end = a.EnderecoCompleto,
                    cep = a.CEP
                }).GroupBy(a => a.cpfCnpj.LimparCpfCnpj())
                  .Select(g => new
                  {
                      tipoPessoa = g.First().tipoPessoa,
                      cpfCnpj = g.Key,
                      nome = g.First().nome,
                      end = g.First().end,
                      cep = g.First().cep
                  });

                // Every registered payer is loaded, and the documents are cleaned with the same
                // LimparCpfCnpj as the file side. A formatted and an unformatted copy of one
                // document therefore compare equal in the HashSet lookup.
                var cpfsREC = new HashSet<string>(
                sacadoNegocio.ConsultaTodos()
                             .Select(x => x.CpfCnpj.LimparCpfCnpj())
                           );

                // Keeps only documents absent from the registry, so running the same file twice
                // adds no duplicate payers.
                var itensInexistentes = cpfsCnpjsArquivo
                                        .Where(l => !cpfsREC.Contains(l.cpfCnpj))
                                        .ToList();

                // Person type "01" maps to 1 and any other code maps to 2. All date fields take
                // the file's recording date, and DataVencimento is one year later; AddYears turns
                // a 29 February into 28 February.
                var sacadosAdicionar = itensInexistentes.Select(item => new ALROREN.Model.Sacado.SacadoModel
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
                    DataVencimento = headerGerado.DataGravacaoArquivo.AddYears(1)
                }).ToList();

                // If every document already exists, CriarSacados receives an empty list.
                SacadoNegocio negocio = new SacadoNegocio();
                negocio.CriarSacados(sacadosAdicionar);
            }
        }


        /// <summary>
        /// Imports an Itaú return file. Detail lines are split into two groups by the character at
        /// index 13: "T" rows are saved first, then "U" rows, both under the same header.
        /// </summary>
        private void ImportarLayoutRetornoItau(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var log = FactoryLogImportacao(model, "db4ac65d-7dd8-442e-9eae-eb3b439571b0");
            int headerId = 0;
            try
            {
                using (StreamReader reader = new StreamReader(model.Arquivo))
                {
                    using (ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(reader.ReadToEnd());

                        var arquivo = sb.ToString();
                        var linhas = arquivo.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                        if (!linhas.Any() || string.IsNullOrEmpty(arquivo))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        // filtar apenas as linhas do detalhe
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();

                        ArquivoHeaderRetornoItau headerGerado = arquivoRecNegocio.GerarHeaderRetornoItau(linhas[0], tipoLayout);

                        if (headerGerado == null) return;

                        headerId = headerGerado.Id;
                        headerGerado.IdCarteira = model.IdCarteira;
                        headerGerado.NomeArquivo = model.NomeArquivo;
                        headerGerado.DataImportacao = new DateTime(
                            DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        Guid idHeadCriado = importacaoNegocio.CriarHeaderRetornoItau(headerGerado);
                        // Reads the saved header back by its Guid to obtain the integer Id.
                        // LastOrDefault is used here where the CNAB 900 import uses
                        // FirstOrDefault.
                        var headerCriado = importacaoNegocio.ListarHeaderRetornoItau(idHeadCriado).LastOrDefault();

                        //pegar o id depois de criar, pois o save é em procedure e traz o Guid do registro.
                        headerId = headerCriado.Id;

                        // Substring(13, 1) throws for any remaining line shorter than 14
                        // characters, and that exception sends the import to the catch.
                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRetornoItau(linhas.Skip(1).Where(x => x.Substring(13, 1) == "T"),
                                                                                        tipoLayout, headerGerado.IdCarteira);
                        dadosDetalhe.ToList().ForEach(x =>
                        {
                            x.IdHeader = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var sucessoDetalhe = importacaoNegocio.CriarRetornoItau(dadosDetalhe);
                        if (!sucessoDetalhe)
                        {
                            new ImportacaoNegocio().DeletarHeaderRetornoItau(headerId);

                            string mensagem = $"Erro ao importar o Arquivo Layout Retorno Itaú, segue exceção: Erro ao criar o arquivo detalhes Layout Retorno Itaú";

                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = mensagem;

                            InserirLogImportacao(log);
                            throw new Exception(mensagem);
                        }


                        // The "U" rows are parsed by a separate ArquivoRecNegocio built with its
                        // own fixed layout id, which is also passed in place of tipoLayout.
                        var arquivoRecNegocioTipoU = new ArquivoRecNegocio("e80e1e7a-94ec-4106-9731-315e6c87f2d3");
                        var dadosDetalheU = arquivoRecNegocioTipoU.GerarDetalheRetornoItauTipoU(
                             linhas.Skip(1).Where(x => x.Substring(13, 1) == "U"),
                                                                                        "e80e1e7a-94ec-4106-9731-315e6c87f2d3", headerGerado.IdCarteira);

                        dadosDetalheU.ToList().ForEach(x =>
                        {
                            x.IdHeader = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var sucessoDetalheU = importacaoNegocio.CriarRetornoItauTipoU(dadosDetalheU);
                        if (!sucessoDetalheU)
                        {
                            // When saving the "U" rows fails, the "T" details already saved are
                            // deleted first, then the header.
                            new ImportacaoNegocio().DeletarDetalhesRetornoItauIdHeader(headerId);
                            new ImportacaoNegocio().DeletarHeaderRetornoItau(headerId);

                            string mensagem = $"Erro ao importar o Arquivo Layout Retorno Itaú, segue exceção: Erro ao criar o arquivo detalhes Layout Retorno Itaú";

                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = mensagem;

                            InserirLogImportacao(log);
                            throw new Exception(mensagem);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        // The logged count covers only the "T" rows; the "U" rows are not
                        // included.
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";

                        InserirLogImportacao(log);
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch deletes only the header; the "T" details are deleted only on the
                // explicit "U" failure path above.
                new ImportacaoNegocio().DeletarHeaderRetornoItau(headerId);

                string mensagem = $"Erro ao importar o Arquivo Layout Retorno Itaú, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";

                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = mensagem;
                InserirLogImportacao(log);
                throw new Exception(mensagem);
            }
        }

        /// <summary>
        /// Imports a Santander return file with the same steps as the Itaú import. The "T" rows are
        /// parsed by the caller's layout, and the "U" rows by a second parser with a fixed layout
        /// id.
        /// </summary>
        private void ImportarLayoutRetornoSantander(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var log = FactoryLogImportacao(model, "522dda44-3010-42f2-9bae-deae3e43cd0a");
            int headerId = 0;
            try
            {
                using (StreamReader reader = new StreamReader(model.Arquivo))
                {
                    using (ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio())
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append(reader.ReadToEnd());

                        var arquivo = sb.ToString();
                        var linhas = arquivo.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                        if (!linhas.Any() || string.IsNullOrEmpty(arquivo))
                        {
                            throw new Exception("Arquivo sem linhas encontradas.");
                        }

                        // filtar apenas as linhas do detalhe
                        linhas = linhas.Where(x => x.Length > 0 && x.Substring(0, 1) != "9").ToList();

                        ArquivoHeaderRetornoSantander headerGerado = arquivoRecNegocio.GerarHeaderRetornoSantander(linhas[0], tipoLayout);

                        if (headerGerado == null) return;

                        headerId = headerGerado.Id;
                        headerGerado.IdCarteira = model.IdCarteira;
                        headerGerado.NomeArquivo = model.NomeArquivo;
                        headerGerado.DataImportacao = new DateTime(
                            DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        Guid idHeadCriado = importacaoNegocio.CriarHeaderRetornoSantander(headerGerado);
                        var headerCriado = importacaoNegocio.ListarHeaderRetornoSantander(idHeadCriado).LastOrDefault();

                        //pegar o id depois de criar, pois o save é em procedure e traz o Guid do registro.
                        headerId = headerCriado.Id;

                        var dadosDetalhe = arquivoRecNegocio.GerarDetalheRetornoSantander(linhas.Skip(1).Where(x => x.Substring(13, 1) == "T"),
                                                                                        tipoLayout, headerGerado.IdCarteira);
                        dadosDetalhe.ToList().ForEach(x =>
                        {
                            x.IdHeader = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var sucessoDetalhe = importacaoNegocio.CriarRetornoSantander(dadosDetalhe);
                        if (!sucessoDetalhe)
                        {
                            // On a "T" save failure only the header is removed; on a "U" failure
                            // (below) the details are removed as well.
                            new ImportacaoNegocio().DeletarHeaderRetornoSantader(headerId);

                            string mensagem = $"Erro ao importar o Arquivo Layout Retorno Santander, segue exceção: Erro ao criar o arquivo detalhes Layout Retorno Santander";

                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = mensagem;

                            InserirLogImportacao(log);
                            throw new Exception(mensagem);
                        }

                        var arquivoRecNegocioTipoU = new ArquivoRecNegocio("424f07eb-29cd-4a67-84b8-151f34aefb78");
                        var dadosDetalheU = arquivoRecNegocioTipoU.GerarDetalheRetornoSantanderTipoU(
                             linhas.Skip(1).Where(x => x.Substring(13, 1) == "U"),
                                                                                        "424f07eb-29cd-4a67-84b8-151f34aefb78", headerGerado.IdCarteira);

                        dadosDetalheU.ToList().ForEach(x =>
                        {
                            x.IdHeader = headerId;
                            x.IdCarteira = model.IdCarteira;
                        });
                        var sucessoDetalheU = importacaoNegocio.CriarRetornoSantanderTipoU(dadosDetalheU);
                        if (!sucessoDetalheU)
                        {
                            new ImportacaoNegocio().DeletarDetalhesRetornoSantanderIdHeader(headerId);
                            new ImportacaoNegocio().DeletarHeaderRetornoSantander(headerId);

                            string mensagem = $"Erro ao importar o Arquivo Layout Retorno Santander, segue exceção: Erro ao criar o arquivo detalhes Layout Retorno Santander TIPO U";

                            log.IdHeader = headerId;
                            log.Status = "Erro";
                            log.Observacao = mensagem;

                            InserirLogImportacao(log);
                            throw new Exception(mensagem);
                        }

                        log.IdHeader = headerId;
                        log.Status = "Sucesso";
                        // As in the Itaú import, only the "T" rows are counted in the success
                        // message.
                        log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";

                        InserirLogImportacao(log);
                    }
                }
            }
            catch (Exception ex)
            {
                new ImportacaoNegocio().DeletarHeaderRetornoSantader(headerId);

                string mensagem = $"Erro ao importar o Arquivo Layout Retorno Santander, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";

                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = mensagem;
                InserirLogImportacao(log);
                throw new Exception(mensagem);
            }
        }

        /// <summary>
        /// Imports an Evrilin remittance. There is no header line here: the whole stream is parsed
        /// into details first, and the header record is then built from the request and the first
        /// detail.
        /// </summary>
        private void ImportarLayoutRemessaEvrilin(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio, string tipoLayout)
        {
            var log = FactoryLogImportacao(model, "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1");
            int headerId = 0;
            try
            {
                using (ImportacaoNegocio importacaoNegocio = new ImportacaoNegocio())
                {
                    // IdCedente.Value throws when the request has no payee id. The payee found is
                    // passed to the detail parser.
                    var cedenteModel = new CedenteNegocio().ListarPrimeiroPor(x => x.Id == model.IdCedente.Value);
                    // The raw file stream is handed straight to the parser, so no CRLF split or
                    // line filtering happens in this method.
                    var dadosDetalhe = arquivoRecNegocio.GerarDetalheRemessaEvrilin(
                       model.Arquivo,
                                                                                     model.IdCarteira,
                                                                                     cedenteModel);
                    // The header's import date is taken from the first detail's DataBase. An empty
                    // detail list makes FirstOrDefault return null, and the property access then
                    // throws into the catch.
                    var headerGerado = new ArquivoHeaderRemessaEvrilin
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = dadosDetalhe.FirstOrDefault().DataBase,
                        NomeArquivo = model.NomeArquivo
                    };

                    // The name check uses that DataBase date, not the current day.
                    ValidarNomeArquivoDia(model.NomeArquivo, headerGerado.DataImportacao);

                    ArquivoHeaderRemessaEvrilin header = importacaoNegocio.CriarHeaderRemessaEvrilin(headerGerado);

                    // Here the saved header comes back directly as an object, so no Guid lookup is
                    // needed; a null result ends the import without a log entry.
                    if (header == null) return;

                    headerId = header.Id;
                    dadosDetalhe.ToList().ForEach(x =>
                    {
                        x.IdHeader = header.Id;
                    });


                    var sucessoDetalhe = importacaoNegocio.CriarDetalhesRemessaEvrilin(dadosDetalhe);
                    if (!sucessoDetalhe)
                    {
                        // On failure the details are deleted here by header id. The throw below
                        // then reaches the catch, which deletes the header itself.
                        new ImportacaoNegocio().DeletarDetalhesRemessaEvrilinIdHeader(headerId);

                        string mensagem = $"Erro ao importar o Arquivo Layout Remessa Evrilin, segue exceção: Erro ao criar o arquivo detalhes Layout Remessa Evrilin";

                        log.IdHeader = headerId;
                        log.Status = "Erro";
                        log.Observacao = mensagem;

                        InserirLogImportacao(log);
                        throw new Exception(mensagem);
                    }

                    log.IdHeader = headerId;
                    log.Status = "Sucesso";
                    log.Observacao = $"Importado {dadosDetalhe.Count()} registros em detalhes";

                    InserirLogImportacao(log);
                }
            }
            catch (Exception ex)
            {
                // headerId is 0 if the failure happened before the header was saved.
                new ImportacaoNegocio().DeletarHeaderRemessaEvrilin(headerId);

                string mensagem = $"Erro ao importar o Arquivo Layout Remessa Evrilin, segue exceção: {ex.Message} - InnerExepcton: {ex.InnerException}";

                log.IdHeader = headerId;
                log.Status = "Erro";
                log.Observacao = mensagem;
                InserirLogImportacao(log);
                throw new Exception(mensagem);
            }
        }

        /// <summary>
        /// Builds the Evrilin export for one saved header. It loads the portfolio, the portfolio's
        /// main checking account, the portfolio's first other participant and that participant's
        /// main bank account, throwing a descriptive exception when the header, portfolio,
        /// participant or account is missing.
        /// </summary>
        public byte[] ExportarLayoutCnab444Evrilin(FiltroGeracaoCnab444EvrilinDto filtro)
        {
            var repositorioHeaderRemessaEvrilin = new Repositorio<ArquivoHeaderRemessaEvrilin>();
            var detalhesRemessaEvrilinRepositorio = new Repositorio<ArquivoRemessaEvrilin>();

            // The detail rows are read with the same IdHeader that the Evrilin import stamped on
            // them.
            var headerRemessaEvrilin = repositorioHeaderRemessaEvrilin.First(x => x.Id == filtro.IdHeader);
            if (headerRemessaEvrilin == null) throw new Exception("Não foi possível encontrar o Header do arquivo solicitado.");

            var carteira = new CarteiraNegocio().GetCarteiraById(headerRemessaEvrilin.IdCarteira);
            if (carteira == null) throw new Exception("Não foi possível encontrar a carteira do arquivo solicitado.");

            //Encontra a Conta Corrente Principal da Carteira do arquivo
            var contaCorrenteCarteira = new ContaCorrenteNegocio().ListarPorIdCarteiraPrincipal(carteira.Id);


            // Only the first participant linked to the portfolio is used; its originator code and
            // name go into the header line.
            var demaisParticipantes = new DemaisParticipantesNegocio().ListarPrimeiroPor(x => x.IdCarteira == carteira.Id);
            if (demaisParticipantes == null) throw new Exception("Não foi possível encontrar um demais participante para o arquivo solicitado.");

            // The participant's Guid is passed as a string to find its main bank account, whose
            // bank code fills the header line.
            var dadosContaCorrenteDemaisParticipantes = new DemaisParticipantesNegocio().
                                                        ConsultaContasPorIdDemaisParticipantesPrincipal(demaisParticipantes.Guid.ToString());

            if (dadosContaCorrenteDemaisParticipantes == null) throw new Exception("Não foi possível encontrar uma conta corrente principal, para o demais participante para o arquivo solicitado.");

            // Every detail row saved under the header is exported, in the order the repository
            // returns them.
            var detalhesRemessaEvrilin = detalhesRemessaEvrilinRepositorio.Get(x => x.IdHeader == filtro.IdHeader).ToList();

            //Monta arquivo Txt
            string headerTxt = CreateHeaderLayoutCnab444Evrilin(demaisParticipantes, headerRemessaEvrilin, dadosContaCorrenteDemaisParticipantes);

            // The portfolio's checking account is passed to the detail builder without a null
            // check here.
            var detailsTxt = CreateDetailsLayoutCnab444Evrilin(detalhesRemessaEvrilin, filtro, contaCorrenteCarteira);

            //Montagem em string para poder colocar o \r\n no final da linha
            var detailsTxtlist = new List<string>() { headerTxt };
            detailsTxtlist.AddRange(detailsTxt);

            StringBuilder txtFormat = new StringBuilder();
            // Appends every line except the last followed by CRLF, then the last line with no
            // terminator. For three lines this gives "L0\r\nL1\r\nL2"; with no details the loop
            // does not run and only the header line is written.
            for (int index = 1; index < detailsTxtlist.Count; index++)
            {
                txtFormat.Append(detailsTxtlist[index - 1]);
                txtFormat.Append("\r\n");
            }
            // Encoding.UTF8.GetBytes writes no byte-order mark, and any accented character in a
            // name takes two bytes, so the byte length can exceed the character count.
            txtFormat.Append(detailsTxtlist.LastOrDefault());
            //montando arquivo
            return Encoding.UTF8.GetBytes(txtFormat.ToString());
        }

        /// <summary>
        /// Builds the single header line for the Evrilin export from the participant's originator
        /// code and name, the bank code of the participant's account, and the header's import date.
        /// </summary>
        private string CreateHeaderLayoutCnab444Evrilin(DemaisParticipantesModel demaisParticipante,
                                                       ArquivoHeaderRemessaEvrilin header,
                                                       ContaBancariaDemaisParticipantesModel contaCorrente)
        {
            // PadLeft only lengthens, so a code longer than 20 characters is kept whole and shifts
            // every field after it.
            string codigoTransmissao = $"{demaisParticipante.CodigoOriginador.PadLeft(20, '0')}";
            string nomeTransmissao = $"{demaisParticipante.Nome.PadRight(30, ' ')}";
            // String interpolation turns a null bank code into an empty string instead of
            // throwing.
            string codigoBanco = $"{contaCorrente.Banco}";

            // The bank code appears a second time here, padded to 15 characters, followed by the
            // import date as six digits (day, month, two-digit year). If Vazio(n) yields n
            // characters, this part is 365 characters long for a bank code of up to 15 characters,
            // and the full line reaches 444 characters only when the bank code has three
            // characters.
            string complementoRegistro = $"{codigoBanco.PadRight(15, ' ')}{header.DataImportacao:ddMMyy}{Vazio(8)}MX0000001{Vazio(321)}000001";

            //montado para 444 caracteres
            string linhaHeader = $"01REMESSA01COBRANCA       {codigoTransmissao}{nomeTransmissao}{codigoBanco}{complementoRegistro}";
            return linhaHeader;
        }
    }
}
