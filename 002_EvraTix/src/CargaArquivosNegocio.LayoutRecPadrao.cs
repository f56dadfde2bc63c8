/*
 * Imports receivable assignment (cessão) and settlement (baixa) records in the standard Rec
 * layout, either from an uploaded file or from an API payload, into one header row plus its detail
 * rows. Every import builds a log entry first, creates the header to obtain its Id, stamps that Id
 * on each detail and then inserts the details, writing a "Sucesso" log at the end. On any failure
 * it calls the matching delete with the header Id, writes an "Erro" log and throws a new Exception
 * carrying the message. Cessão imports reject batches with a title issued after it was acquired,
 * and the file-based cessão import can also register unknown debtors. API payloads are turned into
 * detail models by the DePara mapping methods.
 */
using Atlas.Rec.Utils.Utils;
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.PadraoRec;
using ALROREN.Model.Sacado;
using System;
using System.Collections.Generic;
using System.Linq;
using ALROREN.Model.Cedente;

namespace EvraTix
{
    public partial class CargaArquivosNegocio
    {
        /// <summary>
        ///     *** PADRÃO REC *** Importar arquivo Cessão Rec Padrão para a tabela [ArquivoHeaderCessaoRecFidc] &
        ///     [ArquivoDetalheRecCessaoFidc]
        /// </summary>
        /// <param name="model"></param>
        private void ImportarLayoutRecPadraoCessao(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio)
        {
            // The log object is built before anything else, so every exit path below can fill in
            // IdHeader, Status and Observacao on the same instance and insert it.
            var log = FactoryLogImportacao(model, "c1289278-8f7c-4b36-b16f-2f1db4e8bffc");
            // Stays 0 until the header is created. A failure before that point still reaches the
            // catch block, which then calls the delete with 0.
            var idHeader = 0;

            try
            {
                using (var negocio = new ImportacaoNegocio())
                {
                    // The file is parsed before any database write. The out parameter returns the
                    // date read from the file, and that date becomes the header's import date
                    // instead of today's date.
                    var listaDetalhe =
                        arquivoRecNegocio.GerarDetalheCessaoRecPadrao(model.Arquivo, model.IdCarteira,
                            out var data);
                    var header = new ArquivoHeaderCessaoPadraoRec
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = data,
                        NomeArquivo = model.NomeArquivo,
                    };

                    // Runs before the header is created, so if this check throws, the catch block
                    // runs with idHeader still 0.
                    ValidarNomeArquivoDia(model.NomeArquivo, header.DataImportacao);

                    var headerGerado = negocio.CriarHeaderCessaoRecPadrao(header);
                    // A null header ends the import silently: no detail is saved, no log is
                    // written and no exception is raised.
                    if (headerGerado == null) return;

                    idHeader = headerGerado.Id;

                    // A title whose emission date is later than its acquisition date rejects the
                    // whole batch. Because the header already exists, it is deleted by Id before
                    // the error is logged.
                    if (listaDetalhe.Any(x => x.DataEmissaoTitulo > x.DataAquisicaoTitulo))
                    {
                        new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                        var path =
                            $"{@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Aquisição"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        // This throw is inside the try, so the outer catch also handles it: it
                        // deletes again, writes a second "Erro" log and rethrows with this message
                        // wrapped inside its own text.
                        throw new Exception(path);
                    }

                    // Each detail gets the generated header Id so the detail rows point to the
                    // header just inserted.
                    listaDetalhe.ToList().ForEach(x => { x.IdHeader = headerGerado.Id; });

                    //Criar Sacado DE/PARA arquivo ItensCessao
                    CriarSacadoRECCessao(header, listaDetalhe.ToList());

                    // Debtor registration above has already run at this point, so it happens
                    // whether or not this detail insert succeeds.
                    var detalheCriado = negocio.CriarDetalhesCessaoRecPadrao(listaDetalhe);

                    // A false result is treated like an exception: the header is removed, the
                    // error is logged and the method throws, which again passes through the outer
                    // catch.
                    if (detalheCriado == false)
                    {
                        new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                        var path = $"{@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: Erro ao criar o arquivo detalhes Layout Padrão Rec Cessão"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        throw new Exception(path);
                    }

                    log.IdHeader = idHeader;
                    log.Status = "Sucesso";
                    // The success note records how many detail rows were imported, for example
                    // "Importado 3 registros em detalhes" for a three-row file.
                    log.Observacao = $@"Importado {listaDetalhe.Count()} registros em detalhes";
                    InserirLogImportacao(log);
                }
            }
            catch (Exception e)
            {
                // Single cleanup point for every failure, including those raised inside the try on
                // purpose. The message includes the original message and the inner exception.
                new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                var path = $@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: {e.Message} - InnerExepcton: {e.InnerException}";
                log.IdHeader = idHeader;
                log.Status = "Erro";
                log.Observacao = path;

                InserirLogImportacao(log);

                throw new Exception(path);
            }
        }

        /// <summary>
        /// Registers debtors from the imported rows that do not yet exist in the debtor table. It
        /// receives the header built in memory and uses only its IdCarteira and DataImportacao.
        /// </summary>
        private static void CriarSacadoRECCessao(ArquivoHeaderCessaoPadraoRec headerGerado, List<ArquivoPadraoRecCessao> dadosDetalhe)
        {
            // The carteira decides whether automatic debtor registration is enabled. If it is
            // disabled, the method does nothing.
            var carteira = new CarteiraNegocio().GetCarteiraById(headerGerado.IdCarteira);

            if (carteira.HabilitarCadastroSacado)
            {
                // Rows are grouped on the cleaned document, so each debtor yields one entry. The
                // first row of each group supplies the name, address and CEP.
                var getItensFromDetalheCriado = dadosDetalhe.GroupBy(a => a.CpfCnpjSacado.LimparCpfCnpj())
                                .Select(g => (
                           g.Key.Length <= 11 ? 1 : 2,
                           cpfCnpj: g.Key,
                                     g.First().NomeSacado, g.First().Endereco, g.First().Cep));

                // Every existing debtor document is loaded and cleaned the same way as the
                // grouping key, so two differently formatted copies of one document match. The
                // HashSet makes each lookup a constant-time check.
                var cpfsREC = new HashSet<string>(new SacadoNegocio().ConsultaTodos().Select(x => x.CpfCnpj.LimparCpfCnpj()));
                // Only groups whose cleaned document is absent from the table survive, so running
                // the same file twice does not insert the same debtor twice.
                var getItensWithoutExistingCpfCnpj = getItensFromDetalheCriado.Where(l => !cpfsREC.Contains(l.cpfCnpj)).ToList();

                // The tuple's first item becomes TipoPessoa. A cleaned document of 11 characters
                // or fewer gives 1, and a longer one, such as 14 characters, gives 2.
                var novosSacados = getItensWithoutExistingCpfCnpj
                    .Select(item => new SacadoModel
                    {
                        CpfCnpj = item.cpfCnpj,
                        Nome = item.NomeSacado,
                        Endereco = item.Endereco,
                        Cep = item.Cep,
                        TipoPessoa = item.Item1,
                        Status = 2,
                        DataCadastro = headerGerado.DataImportacao,
                        DataConstituicao = headerGerado.DataImportacao,
                        DataCadastroItem = headerGerado.DataImportacao,
                        DataAlteracao = headerGerado.DataImportacao,
                        DataVencimento = headerGerado.DataImportacao.AddYears(1)
                    })
                    .ToList();

                // CriarSacados is called even when the list is empty, which happens when every
                // debtor in the batch already exists.
                var negocioSacado = new SacadoNegocio();
                negocioSacado.CriarSacados(novosSacados);
            }
        }

        /// <summary>
        ///     *** PADRÃO REC *** Importar arquivo Cessão Rec Padrão para a tabela [ArquivoHeaderCessaoRecFidc] &
        ///     [ArquivoDetalheRecCessaoFidc]
        /// </summary>
        /// <param name="model"></param>
        public void ImportarLayoutRecPadraoCessaoApi(ImportacaoDTO model, RecCessao recCessao, CarteiraModel carteira)
        {

            // Used only for the eligibility step below.
            var arquivoRec = new ArquivoRecNegocio();
            // Uses the same log identifier as the file-based cessão import, so both entry points
            // log under the same import type.
            var log = FactoryLogImportacao(model, "c1289278-8f7c-4b36-b16f-2f1db4e8bffc");
            var idHeader = 0;

            try
            {
                using (var negocio = new ImportacaoNegocio())
                {
                    // Unlike the file path, the import date here is today's date, and the
                    // file-name/day validation is not run.
                    var header = new ArquivoHeaderCessaoPadraoRec
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = DateTime.Now.Date,
                        NomeArquivo = model.NomeArquivo,
                    };

                    var headerGerado = negocio.CriarHeaderCessaoRecPadrao(header);
                    if (headerGerado == null) return;

                    idHeader = headerGerado.Id;

                    // Mapping happens after the header exists, so a mapping failure goes to the
                    // catch block with a real header Id, and that header is deleted.
                    var listaDetalhe = DeParaRecPadraoCessaoApi(recCessao, carteira);

                    // When the carteira enables eligibility criteria, the mapped list is replaced
                    // by whatever the eligibility step returns. Only those rows are checked and
                    // saved.
                    if (carteira.HabilitarCriterioElegibilidade)
                        listaDetalhe = arquivoRec.RodarElegibilidadePadraoRecCessao(carteira, listaDetalhe.ToList());

                    // The null test applies only to this date check. The statements that follow
                    // use the list without testing for null.
                    if (listaDetalhe != null && listaDetalhe.Any(x => x.DataEmissaoTitulo > x.DataAquisicaoTitulo))
                    {
                        new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                        var path =
                            $"{@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Aquisição"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        throw new Exception(path);
                    }

                    // This API path stamps the header Id but does not register debtors. Only the
                    // file-based cessão import does that.
                    listaDetalhe.ToList().ForEach(x =>
                    {
                        x.IdHeader = headerGerado.Id;
                    });

                    // The insert, the rollback on false and the success log follow the same
                    // sequence as in the file-based cessão import.
                    var detalheCriado = negocio.CriarDetalhesCessaoRecPadrao(listaDetalhe);

                    if (detalheCriado == false)
                    {
                        new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                        var path = $"{@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: Erro ao criar o arquivo detalhes Layout Padrão Rec Cessão"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        throw new Exception(path);
                    }

                    log.IdHeader = idHeader;
                    log.Status = "Sucesso";
                    log.Observacao = $@"Importado {listaDetalhe.Count()} registros em detalhes";
                    InserirLogImportacao(log);
                }
            }
            catch (Exception e)
            {
                new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                var path = $@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: {e.Message} - InnerExepcton: {e.InnerException}";
                log.IdHeader = idHeader;
                log.Status = "Erro";
                log.Observacao = path;

                InserirLogImportacao(log);

                throw new Exception(path);
            }
        }

        /// <summary>
        /// Same flow as ImportarLayoutRecPadraoCessaoApi, but it reports the outcome. It returns
        /// the new header Id on success and 0 when header creation returns null. Every other
        /// failure throws after cleanup.
        /// </summary>
        public int ImportarLayoutRecPadraoCessaoApiComRetorno(ImportacaoDTO model, RecCessao recCessao, CarteiraModel carteira)
        {

            var arquivoRec = new ArquivoRecNegocio();
            var log = FactoryLogImportacao(model, "c1289278-8f7c-4b36-b16f-2f1db4e8bffc");
            var idHeader = 0;

            try
            {
                using (var negocio = new ImportacaoNegocio())
                {
                    var header = new ArquivoHeaderCessaoPadraoRec
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = DateTime.Now.Date,
                        NomeArquivo = model.NomeArquivo,
                    };

                    var headerGerado = negocio.CriarHeaderCessaoRecPadrao(header);
                    // A return value of 0 is the only signal of a null header. No log is written
                    // in that case.
                    if (headerGerado == null) return 0;

                    idHeader = headerGerado.Id;

                    var listaDetalhe = DeParaRecPadraoCessaoApi(recCessao, carteira);

                    if (carteira.HabilitarCriterioElegibilidade)
                        listaDetalhe = arquivoRec.RodarElegibilidadePadraoRecCessao(carteira, listaDetalhe.ToList());

                    if (listaDetalhe != null && listaDetalhe.Any(x => x.DataEmissaoTitulo > x.DataAquisicaoTitulo))
                    {
                        new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                        var path =
                            $"{@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: Existem títulos com a Data de Emissão maior que a Data de Aquisição"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        throw new Exception(path);
                    }

                    listaDetalhe.ToList().ForEach(x =>
                    {
                        x.IdHeader = headerGerado.Id;
                    });

                    var detalheCriado = negocio.CriarDetalhesCessaoRecPadrao(listaDetalhe);

                    if (detalheCriado == false)
                    {
                        new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                        var path = $"{@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: Erro ao criar o arquivo detalhes Layout Padrão Rec Cessão"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        throw new Exception(path);
                    }

                    log.IdHeader = idHeader;
                    log.Status = "Sucesso";
                    log.Observacao = $@"Importado {listaDetalhe.Count()} registros em detalhes";
                    InserirLogImportacao(log);

                    // The header Id is returned only after the success log has been inserted.
                    return idHeader;
                }
            }
            catch (Exception e)
            {
                new ImportacaoNegocio().DeletarCessaoRecPadrao(idHeader);
                var path = $@"Erro ao importar o Arquivo Layout Padrão Rec Cessão, segue exceção: {e.Message} - InnerExepcton: {e.InnerException}";
                log.IdHeader = idHeader;
                log.Status = "Erro";
                log.Observacao = path;

                InserirLogImportacao(log);

                throw new Exception(path);
            }
        }

        /// <summary>
        ///     Mapear Cessão API x Cessão DomailF.
        /// </summary>
        /// <param name="recCessao">Modelo API.</param>
        /// <param name="carteira">Modelo carteira.</param>
        /// <returns>Modelo API mapeado.</returns>
        private IEnumerable<ArquivoPadraoRecCessao> DeParaRecPadraoCessaoApi(RecCessao recCessao, CarteiraModel carteira)
        {
            // A new mapper is built from the shared configuration on each call. The AutoMapper
            // profile determines which API fields fill each detail property.
            var mapperRecPadraoCessao = MapperConfig.CreateMapper();
            // Converts the API rows into cessão detail models, which the loop below then adjusts
            // in place before returning them.
            var headerDetalheRecPadrao = mapperRecPadraoCessao.Map<IEnumerable<ArquivoPadraoRecCessao>>(recCessao.Dados);

            foreach (var recPadraoCessao in headerDetalheRecPadrao)
            {
                recPadraoCessao.IdCarteira = carteira.Id;
                // The row's import timestamp keeps the time of day, while the header stores only
                // the date.
                recPadraoCessao.DataImportacao = DateTime.Now;
                // The time part is dropped from both dates so that the emission/acquisition check
                // compares calendar days. Rebuilding the values also leaves their Kind as Unspecified.
                recPadraoCessao.DataAquisicaoTitulo = new DateTime(recPadraoCessao.DataAquisicaoTitulo.Year, recPadraoCessao.DataAquisicaoTitulo.Month, recPadraoCessao.DataAquisicaoTitulo.Day);
                recPadraoCessao.DataEmissaoTitulo = new DateTime(recPadraoCessao.DataEmissaoTitulo.Year, recPadraoCessao.DataEmissaoTitulo.Month, recPadraoCessao.DataEmissaoTitulo.Day);
                // Each document field is formatted as a CPF when IsCpf accepts it; any other value
                // is formatted as a CNPJ. The same rule is applied to the assignor, debtor,
                // originator and carteira documents.
                recPadraoCessao.CpfCnpjCedente = recPadraoCessao.CpfCnpjCedente.IsCpf() ? recPadraoCessao.CpfCnpjCedente.FormatCpf() : recPadraoCessao.CpfCnpjCedente.FormatCnpj();
                recPadraoCessao.CpfCnpjSacado = recPadraoCessao.CpfCnpjSacado.IsCpf() ? recPadraoCessao.CpfCnpjSacado.FormatCpf() : recPadraoCessao.CpfCnpjSacado.FormatCnpj();
                recPadraoCessao.CpfCnpjOriginador = recPadraoCessao.CpfCnpjOriginador.IsCpf() ? recPadraoCessao.CpfCnpjOriginador.FormatCpf() : recPadraoCessao.CpfCnpjOriginador.FormatCnpj();
                recPadraoCessao.CnpjCarteira = recPadraoCessao.CnpjCarteira.IsCpf() ? recPadraoCessao.CnpjCarteira.FormatCpf() : recPadraoCessao.CnpjCarteira.FormatCnpj();
            }

            // The same sequence that was modified in the loop is returned. The callers then set
            // IdHeader on these objects before saving them.
            return headerDetalheRecPadrao;
        }

        /// <summary>
        ///     *** PADRÃO REC *** Importar arquivo Baixa Rec Padrão para a tabela [ArquivoHeaderBaixaRecFidc] &
        ///     [ArquivoDetalheRecBaixaFidc]
        /// </summary>
        /// <param name="model"></param>
        private void ImportarLayoutRecPadraoBaixa(ImportacaoDTO model, ArquivoRecNegocio arquivoRecNegocio)
        {
            // The baixa imports use their own log identifier, separate from the cessão one.
            var log = FactoryLogImportacao(model, "773bc88c-8c84-48d9-8da5-575281fb186c");
            var idHeader = 0;

            try
            {
                using (var negocio = new ImportacaoNegocio())
                {
                    // The header takes today's date rather than a date read from the file. No
                    // emission/acquisition check is made for settlements.
                    var header = new ArquivoHeaderBaixaPadraoRec
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = DateTime.Now.Date,
                        NomeArquivo = model.NomeArquivo,
                    };
                    var headerGerado = negocio.CriarHeaderBaixaRecPadrao(header);
                    if (headerGerado == null) return;

                    idHeader = headerGerado.Id;

                    // Parsing runs after the header is created, so a malformed file reaches the
                    // catch block and removes that header.
                    var listaDetalhe =
                        arquivoRecNegocio.GerarDetalheBaixaRecPadrao(model.Arquivo, model.IdCarteira);

                    listaDetalhe.ToList().ForEach(x => { x.IdHeader = headerGerado.Id; });


                    // The file path inserts directly, without the per-carteira, per-day delete
                    // that the API baixa import runs first.
                    var detalheCriado = negocio.CriarDetalhesBaixaRecPadrao(listaDetalhe);

                    if (detalheCriado == false)
                    {
                        // Uses the baixa delete with the header Id, which pairs with
                        // CriarHeaderBaixaRecPadrao just as the cessão delete pairs with the
                        // cessão header.
                        new ImportacaoNegocio().DeletarBaixaRecPadrao(idHeader);
                        var path = $"{@"Erro ao importar o Arquivo Layout Padrão Rec Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Padrão Rec Baixa"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        throw new Exception(path);
                    }

                    log.IdHeader = idHeader;
                    log.Status = "Sucesso";
                    log.Observacao = $@"Importado {listaDetalhe.Count()} registros em detalhes";
                    InserirLogImportacao(log);
                }
            }
            catch (Exception e)
            {
                // Every baixa failure, including the throw just above, ends here with cleanup by
                // header Id and a rethrow.
                new ImportacaoNegocio().DeletarBaixaRecPadrao(idHeader);
                var path = $@"Erro ao importar o Arquivo Layout Padrão Rec Baixa, segue exceção: {e.Message} - InnerExepcton: {e.InnerException}";
                log.IdHeader = idHeader;
                log.Status = "Erro";
                log.Observacao = path;

                InserirLogImportacao(log);

                throw new Exception(path);
            }

        }

        /// <summary>
        ///     *** PADRÃO REC *** Importar arquivo Baixa Rec Padrão para a tabela [ArquivoHeaderBaixaRecFidc] &
        ///     [ArquivoDetalheRecBaixaFidc]
        /// </summary>
        /// <param name="model"></param>
        public void ImportarLayoutRecPadraoBaixaApi(ImportacaoDTO model, RecBaixa recBaixa, CarteiraModel carteira)
        {
            var log = FactoryLogImportacao(model, "773bc88c-8c84-48d9-8da5-575281fb186c");
            var idHeader = 0;

            try
            {
                using (var negocio = new ImportacaoNegocio())
                {
                    // Same header construction as the file-based baixa import. The details come
                    // from the API payload instead of a file.
                    var header = new ArquivoHeaderBaixaPadraoRec
                    {
                        IdCarteira = model.IdCarteira,
                        DataImportacao = DateTime.Now.Date,
                        NomeArquivo = model.NomeArquivo,
                    };
                    var headerGerado = negocio.CriarHeaderBaixaRecPadrao(header);
                    if (headerGerado == null) return;

                    idHeader = headerGerado.Id;

                    // Mapping only sets carteira and timestamp fields. Dates and documents are
                    // kept as the API sent them.
                    var listaDetalhe = DeParaRecPadraoBaixaApi(recBaixa, carteira);

                    listaDetalhe.ToList().ForEach(x => { x.IdHeader = headerGerado.Id; });

                    // An overload that takes the carteira Id and today's date, separate from the
                    // Id-only overload used on failure. It runs after the new header is created
                    // and before the details are inserted.
                    negocio.DeletarBaixaRecPadrao(model.IdCarteira, DateTime.Now.Date);

                    var detalheCriado = negocio.CriarDetalhesBaixaRecPadrao(listaDetalhe);

                    // If the insert fails, only the new header Id is deleted. Whatever the per-day
                    // delete above removed is not restored here.
                    if (detalheCriado == false)
                    {
                        new ImportacaoNegocio().DeletarBaixaRecPadrao(idHeader);
                        var path = $"{@"Erro ao importar o Arquivo Layout Padrão Rec Baixa, segue exceção: Erro ao criar o arquivo detalhes Layout Padrão Rec Baixa"}";
                        log.IdHeader = idHeader;
                        log.Status = "Erro";
                        log.Observacao = path;

                        InserirLogImportacao(log);

                        throw new Exception(path);
                    }

                    log.IdHeader = idHeader;
                    log.Status = "Sucesso";
                    log.Observacao = $@"Importado {listaDetalhe.Count()} registros em detalhes";
                    InserirLogImportacao(log);
                }
            }
            catch (Exception e)
            {
                // The catch block runs for mapping, delete and insert failures alike, always with
                // the Id of the header created in this call.
                new ImportacaoNegocio().DeletarBaixaRecPadrao(idHeader);
                var path = $@"Erro ao importar o Arquivo Layout Padrão Rec Baixa, segue exceção: {e.Message} - InnerExepcton: {e.InnerException}";
                log.IdHeader = idHeader;
                log.Status = "Erro";
                log.Observacao = path;

                InserirLogImportacao(log);

                throw new Exception(path);
            }
        }

        /// <summary>
        ///     *** PADRÃO REC *** Mapear Baixa API x Baixa DomailF.
        /// </summary>
        /// <param name="recBaixa">API Baixa.</param>
        /// <param name="carteira">Carteira rodando baixa.</param>
        /// <returns>Modelo API mapeado.</returns>
        private IEnumerable<ArquivoPadraoRecBaixa> DeParaRecPadraoBaixaApi(RecBaixa recBaixa, CarteiraModel carteira)
        {
            // The same shared mapper configuration as the cessão mapping, here producing baixa
            // detail models.
            var mapperRecPadraoBaixa = MapperConfig.CreateMapper();
            var headerDetalheRecPadraoBaixa = mapperRecPadraoBaixa.Map<IEnumerable<ArquivoPadraoRecBaixa>>(recBaixa.Dados);
            // Unlike the cessão mapping, no date truncation and no CPF/CNPJ formatting is applied
            // to settlement rows.
            foreach (var recBaixaPadrao in headerDetalheRecPadraoBaixa)
            {
                recBaixaPadrao.IdCarteira = carteira.Id;
                // Each row's timestamp includes the time of day, while the header created by the
                // caller stores only the date.
                recBaixaPadrao.DataImportacao = DateTime.Now;
            }

            return headerDetalheRecPadraoBaixa;
        }
    }
}
