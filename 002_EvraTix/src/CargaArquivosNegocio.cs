/*
 * Runs a batch of file imports and keeps one import-control record per file. RealizarImportacoes
 * gets a layout description from the first item's Tipo. If the duplicate-name setting is on, it
 * cancels any file whose name already imported successfully for the same IdCarteira. For each
 * other file it calls ImportarArquivo inside try/catch/finally, so the record ends as Sucesso or
 * Erro with a finish time. ImportarArquivo splits each item's Tipo into a layout GUID and an
 * operation name, checks that the layout has entries, and dispatches to a per-layout handler.
 * FactoryLogImportacao and InserirLogImportacao build and then persist a layout import log entry.
 */
using ClosedXML.Excel;
using ALROREN.Model;
using ALROREN.Model.Importacao;
using EvraTix;
using Microsoft.Win32;
using Newtonsoft.Json;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Atlas.Rec.Utils.Utils;

namespace EvraTix
{
    public partial class CargaArquivosNegocio
    {
        /// <summary>
        /// Returns an empty string when no file fails. Otherwise it returns "Erro:" plus the
        /// message of the last failing file, because each failure overwrites the earlier text.
        /// Exceptions from one file are absorbed so the remaining files still run.
        /// </summary>
        public string RealizarImportacoes(IEnumerable<ImportacaoDTO> importacoes)
        {
            string layoutArquivoGuidSelecionado = string.Empty;
            string erroOcorrido = "";
            // Tipo is expected as "guid|name", for example "773bc88c-...|Baixa" gives the GUID
            // "773bc88c-...". Only the first item is read here, so every control record in the
            // batch gets this GUID as TipoLayout and this description, even when later items carry
            // another Tipo.
            if (!string.IsNullOrEmpty(importacoes.FirstOrDefault().Tipo) && importacoes.FirstOrDefault().Tipo.Contains("|"))
            {
                layoutArquivoGuidSelecionado = importacoes.FirstOrDefault().Tipo.Split('|')[0];
            }

            var descricaoArquivo = this.ConsultaLayoutArquivos(layoutArquivoGuidSelecionado);

            foreach (var importacao in importacoes)
            {

                // The setting is read again on every pass of the loop. When the key is missing,
                // the duplicate check defaults to "SIM", and the ToUpper comparison also accepts
                // "sim".
                var itemImportacaoDup = new ConfiguracaoNegocio().Listar().Where(x => x.Chave == "Validar duplicidade nome arquivos remessa");
                var valorImportacaoDup = itemImportacaoDup.Count() > 0 ? itemImportacaoDup.First().Valor : "SIM"; //caso não tiver configuração usa por padrão "SIM"
                using (var controleImportacaoNegocio = new ControleImportacaoNegocio())
                {
                    var controleCanceladoExisteComMesmoNome = false;
                    var dataImportacaoDoControleSucesso = "";

                    //primeiro verifica se existe na tabela controleImportacao já existe alguma importação de arquivo com o mesmo nome
                    if(valorImportacaoDup.ToUpper() == "SIM")
                    {
                        // The lookup is by both file name and IdCarteira, so the same name under
                        // another IdCarteira is not treated as a duplicate.
                        var consultaControleImportacaoRegistroExistente = controleImportacaoNegocio.ConsultaNomeArquivo(importacao.NomeArquivo, importacao.IdCarteira);
                        if (consultaControleImportacaoRegistroExistente.Any())
                            if (consultaControleImportacaoRegistroExistente.Where(x => x.Status == "Sucesso").Count() > 0)
                            {
                                controleCanceladoExisteComMesmoNome = true;
                                // When several earlier imports succeeded, the newest
                                // DataImportacao wins. Its string form goes into the cancel
                                // observation.
                                dataImportacaoDoControleSucesso = consultaControleImportacaoRegistroExistente.Where(x => x.Status == "Sucesso").OrderByDescending(x => x.DataImportacao).Select(a => a.DataImportacaoString).FirstOrDefault();
                            }
                    }

                    // A duplicate gets a record that is already closed: Status "Cancelado", the
                    // last success date in Observacao, and a DataFinalizacao set on the next line.
                    // A new file starts as "Iniciado" with an empty Observacao.
                    var controleImportacao = new ControleImportacao
                    {
                        IdCarteira = importacao.IdCarteira,
                        DataImportacao = DateTime.Now,
                        Usuario = importacao.Usuario,
                        Status = controleCanceladoExisteComMesmoNome ? "Cancelado" : "Iniciado",
                        Observacao = controleCanceladoExisteComMesmoNome ? "Importado por último em: " + dataImportacaoDoControleSucesso : "",
                        TipoLayout = layoutArquivoGuidSelecionado,
                        NomeArquivo = importacao.NomeArquivo,
                        TipoArquivo = descricaoArquivo
                    };
                    if (controleCanceladoExisteComMesmoNome) controleImportacao.DataFinalizacao = DateTime.Now;
                    // The record returned by Criar replaces the local one, so the later Atualizar
                    // works on the persisted instance.
                    controleImportacao = controleImportacaoNegocio.Criar(controleImportacao);

                    if (!controleCanceladoExisteComMesmoNome) //só importa se tiver Status diferente de cancelado (controleCanceladoExisteComMesmoNome == false)
                    {
                        try
                        {
                            // ImportarArquivo reparses this item's own Tipo, so the handler is
                            // chosen per file even though TipoLayout came from the first item.
                            ImportarArquivo(importacao);
                            controleImportacao.Status = "Sucesso";
                        }
                        catch (Exception ex)
                        {
                            controleImportacao.Status = "Erro";
                            // The exception message becomes the record's Observacao, which
                            // replaces the empty value set at creation.
                            controleImportacao.Observacao = ex.Message;
                            LogInfoSAT.LogarInfoSAT("Erro", "Erro Integração CNAB 2000", controleImportacao.Observacao, ex.StackTrace);
                            erroOcorrido = "Erro:" + ex.Message;
                        }
                        finally
                        {
                            // This runs for both outcomes, so a record that was not cancelled
                            // never stays "Iniciado" once the call returns.
                            controleImportacao.DataFinalizacao = DateTime.Now;
                            controleImportacaoNegocio.Atualizar(controleImportacao);
                        }
                    }
                }
            }

            return erroOcorrido;
        }

        /// <summary>
        /// The ArquivoRecNegocio created with an empty GUID is used only to list all layout
        /// configurations. Guid.ToString() gives the lowercase hyphenated form, so the passed GUID
        /// must be in that exact form to match. The result is "Nome - Tipo", for example "X - Y".
        /// </summary>
        private string ConsultaLayoutArquivos(string guid)
        {
            using (var arqRecNegocio = new ArquivoRecNegocio(""))
            {
                var layoutArquivos = arqRecNegocio.GetConfigLayou();
                var layout = layoutArquivos.FirstOrDefault(x => x.Guid.ToString() == guid);

                return layout.Nome + " - " + layout.Tipo;
            }
        }

        /// <summary>
        /// Any exception is logged with the layout GUID and rethrown with "throw;", which keeps the
        /// original stack trace for the caller's Erro handling.
        /// </summary>
        private void ImportarArquivo(ImportacaoDTO model)
        {
            var layoutArquivoNome = string.Empty;
            string layoutArquivoGuidSelecionado = string.Empty;
            try
            {
                // With Tipo "guid|Cessão", the GUID is segment 0 and the name is segment 1.
                // Without a "|", both stay empty, so no case of the switch below matches.
                if (!string.IsNullOrEmpty(model.Tipo) && model.Tipo.Contains("|"))
                {
                    layoutArquivoGuidSelecionado = model.Tipo.Split('|')[0];
                    layoutArquivoNome = model.Tipo.Split('|')[1];
                }

                //desabilitado validação de layout desses arquivos
                List<string> arquivos = new List<string>();
                arquivos.Add("b9d0f69f-0dce-4189-97b2-e0832b8a9770"); //CESSÃO PADRAO CARREGAMENTO NOVO
                arquivos.Add("773bc88c-8c84-48d9-8da5-575281fb186c"); //BAIXA PADRAO REC CUSTOMIZADO
                arquivos.Add("c1289278-8f7c-4b36-b16f-2f1db4e8bffc"); //CESSÃO PADRAO CARREGAMENTO
                arquivos.Add("0e74c489-f194-4197-833e-d258cdf057de");
                arquivos.Add("9d4928ff-a847-4613-8e40-d9fe3ea71cba");
                arquivos.Add("d5654c15-0b5d-4402-a44b-e30b0d9776ba");
                arquivos.Add("f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1");
                arquivos.Add("2f3e8948-8c6b-45df-ac2b-27ab2fbd3083"); //CESSAO PADRAO REC PADRAO v2

                // This instance is built for the selected GUID and passed to the chosen handler,
                // so the handler works on that layout's configuration.
                var arqRecNegocio = new ArquivoRecNegocio(layoutArquivoGuidSelecionado);
                if (!arquivos.Contains(layoutArquivoGuidSelecionado))
                {
                    // The exception is thrown only when a layout object exists and its
                    // layoutArquivo list is empty. A null _layoutArquivo passes the check without
                    // error.
                    if (arqRecNegocio._layoutArquivo != null)
                    {
                        if (!arqRecNegocio._layoutArquivo.layoutArquivo.Any())
                            throw new Exception("Não há layout cadastrado para essa opção");
                    }
                }

                // The name is lowercased and trimmed before matching, so " Cessão " becomes
                // "cessão". The accent must still be present to match.
                switch (layoutArquivoNome.ToLower().Trim())
                {
                    // All three names lead to the same GUID switch, so one remessa GUID can be
                    // reached through any of them.
                    case "cessão":
                    case "cessão v2":
                    case "remessa":
                        // Some handlers receive the GUID as an extra argument and others only get
                        // the ArquivoRecNegocio. A GUID with no case here returns without
                        // importing and without throwing.
                        switch (layoutArquivoGuidSelecionado)
                        {
                            //CESSÃO PADRÃO PARAMETRIZADO NOVO
                            case "b9d0f69f-0dce-4189-97b2-e0832b8a9770":
                                ImportarLayoutGarretixCessao(model, arqRecNegocio);
                                break;
                            //CESSÃO PADRÃO PARAMETRIZADO
                            case "c1289278-8f7c-4b36-b16f-2f1db4e8bffc":
                            case "2f3e8948-8c6b-45df-ac2b-27ab2fbd3083":
                                ImportarLayoutRecPadraoCessao(model, arqRecNegocio);
                                break;
                            //RALROTRO REM
                            case "71f94251-425f-4dce-b631-c695224001a4":
                                ImportarLayoutRalrotroRemessa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //ELNODOR REMESSA CESSÃO
                            case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                                ImportarLayoutElnodorRemessa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            case "5f608b89-abb2-4b31-93ce-e860ad003e25":
                                ImportarLayoutSelverenRemessa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //RALROTRO CNAB 2000
                            case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                                ImportarLayoutCnabRemessaRalrotro(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //CNAB 900
                            case "0acc9999-bfa2-461c-9beb-9869a10bdb20":
                                ImportarLayoutCnab900Remessa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            case "f3dcaef6-5dd4-42e0-8c7d-9c38aa0858a1":
                                ImportarLayoutRemessaEvrilin(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            case "266ec09f-bf92-4155-89a0-676ad8c2e674":
                                ImportarLayoutElvolix(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                        }
                        break;
                    case "retorno":
                        // Only the four GUIDs below are handled for this operation. Any other GUID
                        // falls through without action.
                        switch (layoutArquivoGuidSelecionado)
                        {
                            //RALROTRO
                            case "01692a43-b65e-417b-be75-ee1fa2a9a3b3":
                                ImportarLayoutRalrotroRetorno(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //ELNODOR
                            case "7838602b-ca50-413e-ad37-5b5016f00b9e":
                                ImportarLayoutElnodorRetorno(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //ITAU
                            case "db4ac65d-7dd8-442e-9eae-eb3b439571b0":
                                ImportarLayoutRetornoItau(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //SANTANDER
                            case "522dda44-3010-42f2-9bae-deae3e43cd0a":
                                ImportarLayoutRetornoSantander(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                        }
                        break;
                    case "baixa":
                        // Both the exempt GUIDs and the checked ones are dispatched here, and each
                        // case calls its own handler.
                        switch (layoutArquivoGuidSelecionado)
                        {
                            //BAIXA REC PADRAO PARAMETRIZADO
                            case "773bc88c-8c84-48d9-8da5-575281fb186c":
                                ImportarLayoutRecPadraoBaixa(model, arqRecNegocio);
                                break;
                            //RALROTRO BAIXA
                            case "3a82211f-31a3-4856-a714-8b1bd6963625":
                                ImportarLayoutRalrotroBaixa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //RALROTRO RET BAIXA
                            case "5a656d76-d345-4ee3-960f-ad31b1b3218e":
                                ImportarLayoutRalrotroRETBaixa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //BANCO DO BRASIL
                            case "5e869a89-f161-4281-a161-36e485c70002":
                                ImportarLayoutBancoBrasilBaixa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            //ITAU
                            case "2d7ae16f-f635-4ffc-b4b6-9e3da9ceb7e6":
                                ImportarLayoutItauBaixa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;

                            //ELNODOR BAIXA
                            case "655d87ac-a9dc-48a3-b836-1ef526666d8b":
                                ImportarLayoutElnodorBaixa(model, arqRecNegocio, layoutArquivoGuidSelecionado);
                                break;
                            case "0e74c489-f194-4197-833e-d258cdf057de":
                                ImportarLayoutGarretixBaixa(model, arqRecNegocio);
                                break;
                            case "9d4928ff-a847-4613-8e40-d9fe3ea71cba":
                                ImportarLayoutSelverenBaixa(model, arqRecNegocio);
                                break;
                            case "d5654c15-0b5d-4402-a44b-e30b0d9776ba":
                                ImportarLayoutBaixaEvrilin(model, arqRecNegocio);
                                break;

                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the GUID and the stack trace are logged here. The message itself reaches
                // the control record through the caller's catch.
                LogInfoSAT.LogarInfoSAT("Erro", "Erro leitura arquivos", "Erro leitura arquivo: " + layoutArquivoGuidSelecionado, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Builds the entry without saving it, so InserirLogImportacao must be called afterwards to
        /// persist it. Each call gets a fresh Guid and the current time. Guid.Parse throws
        /// FormatException when guidLayout is not a valid GUID, so an empty layout GUID fails here.
        /// </summary>
        private LogImportacaoLayout FactoryLogImportacao(ImportacaoDTO importacao, string guidLayout)
        {
            var logImportacao = new LogImportacaoLayout
            {
                IdCarteira = importacao.IdCarteira,
                DataInsercao = DateTime.Now,
                Guid = Guid.NewGuid(),
                Operacao = "Importação",
                Usuario = importacao.Usuario,
                GuidLayout = Guid.Parse(guidLayout)
            };

            return logImportacao;
        }

        private void InserirLogImportacao(LogImportacaoLayout logImportacao)
        {
            // A new business object is created for each insert, and Criar's return value is
            // discarded.
            var logImportacaoNegocio = new LogImportacaoLayoutNegocio();

            logImportacaoNegocio.Criar(logImportacao);
        }
    }
}
