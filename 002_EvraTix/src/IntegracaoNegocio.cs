/*
 * Pushes a portfolio's daily positions to the PAS system as receivables movements and manual MTM
 * prices, then adjusts the PAS records through named SQL queries. IntegracaoOutrosAtivos drives a
 * run: it runs a clean-up query for the portfolio and date, splits the positions by Tipo into
 * three groups and hands them to IntegrarDC, IntegrarVNP and IntegrarPDD in that order, each
 * posting web-service calls for qualifying positions. The first rejected call ends the run with a
 * message built by RetornoErroIntegracao; only when all three groups succeed do the adjustment and
 * current-account queries run. The constructor reads credentials and asset codes into fields,
 * loading the codes into the static ConfiguracoesRec when no layouts are cached yet. The other
 * public methods read and update integration-file records through the REC connection.
 */
using Atlas.Rec.ExternalServices.PAS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ALROREN.Model;
using Atlas.Rec.Utils.Configuracoes;
using EvraTix.Dados;
using ALROREN.Model.Integracao;
using System.Data.SqlClient;
using EvraTix.Helpers;
using System.Web.Configuration;
using Atlas.Rec.Utils;
using System.Data;
using AtlasRec.Negocio.Helpers;
using Model = ALROREN.Model;

namespace EvraTix
{
    /// <summary>
    /// All state is fixed at construction, and each run's portfolio and date come in as parameters,
    /// so one instance can integrate several portfolios in turn.
    /// </summary>
    public class IntegracaoNegocio : IDisposable
    {
        /// <summary>
        /// Client for the PAS receivables service, built with the integration credentials; every
        /// movement and MTM price in this class is sent through it.
        /// </summary>
        readonly OutrosAtivoRecebiveisWS _outrosAtivoRecebiveisWS;

        /// <summary>
        /// Connection to the PAS database, used by IntegracaoOutrosAtivos for the clean-up,
        /// adjustment and current-account queries. Field initializers run before the constructor
        /// body, so both connection strings are set by the time any method runs.
        /// </summary>
        string connStrPAS = ConnectionStringHelper.GetAtlasPASConnectionString();
        /// <summary>
        /// Connection to the REC database, used by ConsultaConsolidada3040, ObterArquivoIntegracao
        /// and AtualizarStatus.
        /// </summary>
        string connStrREC = ConnectionStringHelper.GetAtlasRecConnectionString();
        /// <summary>
        /// Asset codes sent as CodigoAtivo, one per group (DC, VNP, PDD); copied from
        /// ConfiguracoesRec in the constructor.
        /// </summary>
        readonly string _ativoDC;
        readonly string _ativoVNP;
        readonly string _ativoPDD;
        /// <summary>
        /// Ids sent as IdOutroAtivo through Convert.ToInt32 on every movement of their group. A
        /// null setting converts to 0 and a non-numeric one throws FormatException where the
        /// movement is built; IntegracaoOutrosAtivos also joins the three strings for its queries.
        /// </summary>
        readonly string _outroAtivoDC;
        readonly string _outroAtivoVNP;
        readonly string _outroAtivoPDD;
        /// <summary>
        /// Clearing id, converted with Convert.ToInt32 into IdClearing on every movement of all
        /// three groups.
        /// </summary>
        readonly string _clearing;
        /// <summary>
        /// Credentials from the parameters record, held to build the web-service client.
        /// </summary>
        string _usuario = "";
        string _senha = "";

        /// <summary>
        /// Order matters here: the credentials are read before the client is built, and the static
        /// settings are loaded before they are copied into the readonly fields.
        /// </summary>
        public IntegracaoNegocio()
        {
            // Each call reads the parameters record again, so construction reads it twice.
            _usuario = pegaUsuarioSenhaConfiguracao("user");
            _senha = pegaUsuarioSenhaConfiguracao("pass");

            _outrosAtivoRecebiveisWS = new OutrosAtivoRecebiveisWS(_usuario, _senha);

            // The load runs only when no layouts are cached. Once LayoutsLiberados has items,
            // later instances copy whatever ConfiguracoesRec already holds; a client whose layout
            // list comes back empty triggers a reload on every construction.
            if (ConfiguracoesRec.LayoutsLiberados == null || !ConfiguracoesRec.LayoutsLiberados.Any())
            {
                CarregarLayouts();
            }

            // The values are copied at construction, so assigning new values to ConfiguracoesRec
            // afterwards does not reach an existing instance.
            _ativoDC = ConfiguracoesRec.DC;
            _ativoVNP = ConfiguracoesRec.VNP;
            _ativoPDD = ConfiguracoesRec.PDD;
            _outroAtivoDC = ConfiguracoesRec.OutroAtivoDC;
            _outroAtivoVNP = ConfiguracoesRec.OutroAtivoVNP;
            _outroAtivoPDD = ConfiguracoesRec.OutroAtivoPDD;
            _clearing = ConfiguracoesRec.Clearing;
        }

        /// <summary>
        /// Returns the integration user for "user", the password for "pass" and an empty string for
        /// any other key; a null column also becomes an empty string. It expects ListarPrimeiro to
        /// return a record, since its members are read without a null check.
        /// </summary>
        private string pegaUsuarioSenhaConfiguracao(string info)
        {
            var clienteNegocio = new DadosParametrosNegocio().ListarPrimeiro();
            if (info == "user")
                info = clienteNegocio.UsuarioIntegracao ?? "";
            else if (info == "pass")
                info = clienteNegocio.PsIntegracao ?? "";
            else
                info = "";
            return info;
        }

        /// <summary>
        /// Fills the static ConfiguracoesRec from the client configuration: layout rows become
        /// LayoutsLiberados, and the non-layout rows are searched by Chave for the seven asset,
        /// outro-ativo and clearing settings.
        /// </summary>
        private void CarregarLayouts()
        {
            // The ClienteControle app setting identifies the client and scopes both configuration
            // lists below.
            var UID = AppSettingsProvider.Get("ClienteControle");

            var configuracaoNegocio = new ConfiguracaoNegocio();

            var listaTodosLayouts = configuracaoNegocio.ListarTodosLayoutsPorCliente(UID);
            var listaTodosNaoLayouts = configuracaoNegocio.ListarTodosNaoLayoutsPorCliente(UID);

            // Only the Valor of each layout row is kept.
            ConfiguracoesRec.LayoutsLiberados = listaTodosLayouts.Select(x => x.Valor).ToList();

            // Each key takes the Valor of its first matching row; a missing key leaves the setting
            // null, and rows repeating a key after the first are ignored.
            ConfiguracoesRec.OutroAtivoDC = listaTodosNaoLayouts.FirstOrDefault(x => x.Chave == "OutroAtivoDC")?.Valor;
            ConfiguracoesRec.OutroAtivoVNP = listaTodosNaoLayouts.FirstOrDefault(x => x.Chave == "OutroAtivoVNP")?.Valor;
            ConfiguracoesRec.OutroAtivoPDD = listaTodosNaoLayouts.FirstOrDefault(x => x.Chave == "OutroAtivoPDD")?.Valor;
            ConfiguracoesRec.Clearing = listaTodosNaoLayouts.FirstOrDefault(x => x.Chave == "Clearing")?.Valor;
            ConfiguracoesRec.DC = listaTodosNaoLayouts.FirstOrDefault(x => x.Chave == "DC")?.Valor;
            ConfiguracoesRec.VNP = listaTodosNaoLayouts.FirstOrDefault(x => x.Chave == "VNP")?.Valor;
            ConfiguracoesRec.PDD = listaTodosNaoLayouts.FirstOrDefault(x => x.Chave == "PDD")?.Valor;
        }

        /// <summary>
        /// Integrates one portfolio for one date and returns an empty string on success or the
        /// error message of the first rejected call. Steps, in order: clean-up query, DC, VNP and
        /// PDD positions, adjustment query, then the current accounts. An error returns before the
        /// later steps, and movements already sent by then are not undone here.
        /// </summary>
        public string IntegracaoOutrosAtivos(int carteira, DateTime data)
        {
            // The portfolio is read by its local id; its CodigoPas is what the PAS queries below
            // receive.
            var carteiraNegocio = new CarteiraNegocio();
            var carteiraCli = carteiraNegocio.GetCarteiraById(carteira);
            var carteiraPas = carteiraNegocio.ConsultaCarteiraPorIdPAS(carteiraCli.CodigoPas);

            // Joins the three outro-ativo ids with comma and space, so settings A, B and C give
            // "A, B, C". ToString is called on each, so all three settings must be non-null at
            // this point.
            String lstOutroAtivo = _outroAtivoDC.ToString() + ", " + _outroAtivoVNP.ToString() + ", " + _outroAtivoPDD.ToString();

            // LimpaIntegracoes receives the PAS portfolio code, the date as eight digits in
            // yyyyMMdd order and the joined ids, and runs before any movement is sent.
            var query = string.Format(SqlQuery.GetQuery("LimpaIntegracoes"), carteiraCli.CodigoPas.ToString(), data.ToString("yyyyMMdd"), lstOutroAtivo);
            var dao = new SATDao(connStrPAS);

            dao.Executar(query, connStrPAS.ToString());

            var posicaoNegocio = new PosicaoNegocio();
            // Every operation for the portfolio and date arrives in one list; the Tipo lists below
            // split it into the three groups, and a position whose Tipo is in none of them is not
            // sent.
            var listaPosicoes = posicaoNegocio.ConsultaOperacoesIntegracao(carteira, data);

            //DC
            var tiposDC = new List<int>() { 1, 2, 3, 9, 11, 14, 15, 16, 20, 22, 31 };
            // Positions whose Tipo is in tiposDC; IntegrarDC then picks them apart by Tipo again.
            var operacoesDC = listaPosicoes.Where(x => tiposDC.Contains(x.Tipo)).ToList();
            // The integer id goes in alongside the model because IntegrarDC looks up
            // settlement-file entries by it. No account id is passed, so ContaCorrente is null on
            // every movement sent from this run.
            String DC = IntegrarDC(carteiraCli, data, operacoesDC, carteira);
            // A non-empty result is an error message; returning here skips VNP, PDD, the
            // adjustment and the account queries.
            if (!string.IsNullOrEmpty(DC)) return DC;

            //VNP
            var tiposVNP = new List<int>() { 4, 5, 10, 13, 12, 17, 21, 23, 30 };
            var operacoesVNP = listaPosicoes.Where(x => tiposVNP.Contains(x.Tipo)).ToList();
            // VNP positions are sent only after every DC call succeeded.
            String VNP = IntegrarVNP(carteiraCli, data, operacoesVNP);
            if (!string.IsNullOrEmpty(VNP)) return VNP;

            //PDD
            var tiposPDD = new List<int>() { 6, 7, 8 };
            var operacoesPDD = listaPosicoes.Where(x => tiposPDD.Contains(x.Tipo)).ToList();
            // PDD runs last and only when DC and VNP both returned empty.
            String PDD = IntegrarPDD(carteiraCli, data, operacoesPDD);
            if (!string.IsNullOrEmpty(PDD)) return PDD;

            // AjustaIntegracoes takes the PAS portfolio code and the date, without the outro-ativo
            // ids, and is reached only after all three groups succeeded.
            var queryPatch = string.Format(SqlQuery.GetQuery("AjustaIntegracoes"), carteiraCli.CodigoPas.ToString(), data.ToString("yyyyMMdd"));

            dao.Executar(queryPatch, connStrPAS.ToString());

            var contaCorrenteNegocio = new ContaCorrenteNegocio();
            // Keeps accounts flagged as main that already have a PAS id; accounts without
            // IdContaPas never reach the query.
            var listaOperacoesCC = contaCorrenteNegocio.ListarPorIdCarteira(carteira).Where(x => x.ContaPrincipal == true && x.IdContaPas != null).ToList();
            // With several matching accounts only the first in list order is used; with none,
            // SetContaCorrentePAS is not run.
            if (listaOperacoesCC.Count() > 0)
            {
                // IdContaPas is filtered to non-null above, so its text is the plain number.
                int? idContaPas = listaOperacoesCC.First().IdContaPas;
                string idcontaPas = idContaPas.ToString();
                // SetContaCorrentePAS takes the account id first, then the portfolio code, the
                // date and the joined outro-ativo ids.
                var queryCC = string.Format(SqlQuery.GetQuery("SetContaCorrentePAS"), idcontaPas, carteiraCli.CodigoPas.ToString(), data.ToString("yyyyMMdd"), lstOutroAtivo);
                dao = new SATDao(connStrPAS);
                dao.Executar(queryCC, connStrPAS.ToString());
            }
            // A second, independent lookup: accounts flagged IntegracaoBaixa with a PAS id drive
            // SetContaCorrentePASVenda. Both queries can run in the same call, and one account can
            // satisfy both filters.
            var listaOperacoesCCAposVenda = contaCorrenteNegocio.ListarPorIdCarteira(carteira).Where(x => x.IntegracaoBaixa == true && x.IdContaPas != null).ToList();
            if (listaOperacoesCCAposVenda.Count() > 0)
            {
                int? idContaPas = listaOperacoesCCAposVenda.First().IdContaPas;
                string idcontaPas = idContaPas.ToString();
                var queryCC = string.Format(SqlQuery.GetQuery("SetContaCorrentePASVenda"), idcontaPas, carteiraCli.CodigoPas.ToString(), data.ToString("yyyyMMdd"), lstOutroAtivo);
                dao = new SATDao(connStrPAS);
                dao.Executar(queryCC, connStrPAS.ToString());
            }

            // The empty string tells the caller the whole run succeeded.
            return string.Empty;
        }

        /// <summary>
        /// Sends the DC group: every Tipo 1 position as acquisitions, then the first position of
        /// each other handled Tipo as a sale, liquidation or position correction, and Tipo 2 as a
        /// manual MTM price. Calls run one after another and the first rejection returns its
        /// message; the empty string means all succeeded. idContaPas defaults to null and fills
        /// ContaCorrente.
        /// </summary>
        private string IntegrarDC(CarteiraModel carteira, DateTime data, List<ConsultaPosicoesIntegracaoDTO> operacoes, int idCarteira, int? idContaPas = null)
        {
            // Settlement-file entries for the portfolio and date; each entry's Valor is used as a
            // quantity when an acquisition is split.
            var liquidacaoArquivoNegocio = new LiquidacaoArquivoNegocio();
            var liquidacoesArquivo = liquidacaoArquivoNegocio.ListarPorIdCarteiraData(idCarteira, data, idCarteira);
            // Set on the first split, so the entries are spent on one position at most and later
            // Tipo 1 positions go out whole.
            bool liquidacoesEnviadas = false;

            // Unlike the other types, which take only the first match, every Tipo 1 position is
            // sent.
            foreach (var opDC in operacoes.Where(x => x.Tipo == 1))
            {
                if (opDC != null)
                {
                    // A position with zero or negative QTD sends nothing, not even through the
                    // settlement-file entries.
                    if (opDC.QTD > 0)
                    {
                        // With no settlement-file entries for the portfolio and date, or once an
                        // earlier position has used them, the whole position goes out as a single
                        // acquisition.
                        if (liquidacoesArquivo.Count() > 0 && !liquidacoesEnviadas)
                        {
                            liquidacoesEnviadas = true;
                            // rest is the position quantity not yet covered by entries; it goes
                            // negative when the entries add up to more than QTD, and then no
                            // remainder is sent.
                            decimal rest = opDC.QTD;
                            foreach (var liq in liquidacoesArquivo)
                            {
                                // Each entry sends its own Valor as the quantity, whatever the
                                // position's QTD, priced at the position's PU.
                                decimal quantidade = liq.Valor;
                                // A zero PU becomes 0.000000001, so no acquisition goes out with a
                                // zero price; the value is quantity times that price, e.g. 300
                                // units at PU 0 give 0.0000003.
                                decimal preco = opDC.PU == 0 ? Convert.ToDecimal(0.000000001) : opDC.PU;
                                decimal valor = (quantidade * preco);
                                rest = rest - quantidade;
                                // Worked split: QTD 1000 at PU 2 with entries of 300 and 500 sends
                                // 300 for 600 and 500 for 1000, each settling on its entry's
                                // DataLiquidacao, then the remaining 200 for 400 settles on the
                                // movement date.
                                var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                                {
                                    DataMovimento = data,
                                    Cnpj = carteira.Cnpj,
                                    CodigoAtivo = _ativoDC,
                                    TipoValor = 1,
                                    TipoMovimento = ((int)TipoMovimentoPAS.Aquisição).ToString(),
                                    Quantidade = quantidade,
                                    Preco = preco,
                                    ValorFinanceiro = valor,
                                    DataLiquidacaoFinanceira = liq.DataLiquidacao,
                                    ContaCorrente = idContaPas,
                                    IdCategoriaMovimentacao = null,
                                    IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                                    IdClearing = Convert.ToInt32(_clearing)
                                };

                                // A call that throws, or content that cannot be parsed, propagates
                                // as an exception to the caller instead of becoming an error
                                // string.
                                var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                                var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                                // A rejection ends the loop and the method; entries already sent
                                // stay sent.
                                if (!message.Sucesso)
                                {
                                    return RetornoErroIntegracao(carteira, message);
                                }
                            }
                            // Whatever quantity the entries left uncovered, if positive, is sent
                            // at the same price with the movement date as settlement date.
                            if (rest > 0)
                            {
                                var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                                {
                                    DataMovimento = data,
                                    Cnpj = carteira.Cnpj,
                                    CodigoAtivo = _ativoDC,
                                    TipoValor = 1,
                                    TipoMovimento = ((int)TipoMovimentoPAS.Aquisição).ToString(),
                                    Quantidade = rest,
                                    Preco = opDC.PU == 0 ? Convert.ToDecimal(0.000000001) : opDC.PU,
                                    ValorFinanceiro = rest * (opDC.PU == 0 ? Convert.ToDecimal(0.000000001) : opDC.PU),
                                    DataLiquidacaoFinanceira = data,
                                    ContaCorrente = idContaPas,
                                    IdCategoriaMovimentacao = null,
                                    IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                                    IdClearing = Convert.ToInt32(_clearing)
                                };

                                var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                                var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                                if (!message.Sucesso)
                                {
                                    return RetornoErroIntegracao(carteira, message);
                                }
                            }
                        }
                        else
                        {
                            // Whole-position path: unlike the split, ValorFinanceiro is the
                            // position's own Valor, falling back to QTD times 0.000000001 only
                            // when Valor is zero, and settlement uses DataLiqAgendada, or the
                            // movement date when that is null.
                            var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                            {
                                DataMovimento = data,
                                Cnpj = carteira.Cnpj,
                                CodigoAtivo = _ativoDC,
                                TipoValor = 1,
                                TipoMovimento = ((int)TipoMovimentoPAS.Aquisição).ToString(),
                                Quantidade = opDC.QTD,
                                Preco = opDC.PU == 0 ? Convert.ToDecimal(0.000000001) : opDC.PU,                               
                                ValorFinanceiro = opDC.Valor == 0 ? opDC.QTD * Convert.ToDecimal(0.000000001) : opDC.Valor,
                                DataLiquidacaoFinanceira = opDC.DataLiqAgendada.GetValueOrDefault(data),
                                ContaCorrente = idContaPas,
                                IdCategoriaMovimentacao = null,
                                IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                                IdClearing = Convert.ToInt32(_clearing)
                            };

                            var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                            var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                            if (!message.Sucesso)
                            {
                                return RetornoErroIntegracao(carteira, message);
                            }
                        }
                    }
                }
            }

            // From here on only the first position of each Tipo is sent; further positions of the
            // same Tipo in the list are ignored.
            var opAmoritzacao = operacoes.FirstOrDefault(x => x.Tipo == 11);

            if (opAmoritzacao != null)
            {
                if (opAmoritzacao.QTD > 0)
                {
                    // Tipo 11 goes out as a sale at its own PU and Valor; a zero PU is sent as it
                    // stands, with no substitute as in the acquisition path.
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opAmoritzacao.QTD,
                        Preco = opAmoritzacao.PU,
                        ValorFinanceiro = opAmoritzacao.Valor,
                        DataLiquidacaoFinanceira = opAmoritzacao.DataLiqAgendada.GetValueOrDefault(data),
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipo 22 is also a sale, settling on its scheduled date or on the movement date when
            // none is scheduled.
            var opAmoritzacaoAntecipada = operacoes.FirstOrDefault(x => x.Tipo == 22);

            if (opAmoritzacaoAntecipada != null)
            {
                if (opAmoritzacaoAntecipada.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opAmoritzacaoAntecipada.QTD,
                        Preco = opAmoritzacaoAntecipada.PU,
                        ValorFinanceiro = opAmoritzacaoAntecipada.Valor,
                        DataLiquidacaoFinanceira = opAmoritzacaoAntecipada.DataLiqAgendada.GetValueOrDefault(data),
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipo 14 follows the same sale shape as Tipo 11.
            var opLiquidacaoAntecipada = operacoes.FirstOrDefault(x => x.Tipo == 14);

            if (opLiquidacaoAntecipada != null)
            {
                if (opLiquidacaoAntecipada.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opLiquidacaoAntecipada.QTD,
                        Preco = opLiquidacaoAntecipada.PU,
                        ValorFinanceiro = opLiquidacaoAntecipada.Valor,
                        DataLiquidacaoFinanceira = opLiquidacaoAntecipada.DataLiqAgendada.GetValueOrDefault(data),
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipo 31 follows the same sale shape as well.
            var opVenda = operacoes.FirstOrDefault(x => x.Tipo == 31);

            if (opVenda != null)
            {
                if (opVenda.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opVenda.QTD,
                        Preco = opVenda.PU,
                        ValorFinanceiro = opVenda.Valor,
                        DataLiquidacaoFinanceira = opVenda.DataLiqAgendada.GetValueOrDefault(data),
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipo 2 sends no movement but a manual MTM price through SendAPIInsereMTMManual.
            var opOverAmoritzacao = operacoes.FirstOrDefault(x => x.Tipo == 2);

            if (opOverAmoritzacao != null)
            {
                // The guard checks PU, and the MTM price is computed as Valor divided by QTD. A
                // QTD of zero is therefore skipped as well. Example:
                // Valor 5000 and QTD 1000 give a PuMTM of 5.
                if (opOverAmoritzacao.PU > 0 && opOverAmoritzacao.QTD != 0)
                {
                    var insereMTM = new Model.IntegracaoPAS.InsereMTMManualModel()
                    {
                        CpfCnpj = carteira.Cnpj,
                        DataVigencia = data,
                        PuMTM = opOverAmoritzacao.Valor / opOverAmoritzacao.QTD,
                        CodigoAtivo = _ativoDC
                    };

                    // An MTM rejection stops the method the same way a movement rejection does.
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIInsereMTMManual(insereMTM);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipos 3, 15, 16 and 20 each send a position correction with the position's PU and
            // Valor unchanged, always settling on the movement date rather than a scheduled one.
            var opReducaoAmortizacao = operacoes.FirstOrDefault(x => x.Tipo == 3);

            if (opReducaoAmortizacao != null)
            {
                if (opReducaoAmortizacao.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(),
                        Quantidade = opReducaoAmortizacao.QTD,
                        Preco = opReducaoAmortizacao.PU,
                        ValorFinanceiro = opReducaoAmortizacao.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opManutencao = operacoes.FirstOrDefault(x => x.Tipo == 15);

            if (opManutencao != null)
            {
                if (opManutencao.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(),
                        Quantidade = opManutencao.QTD,
                        Preco = opManutencao.PU,
                        ValorFinanceiro = opManutencao.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opRebate = operacoes.FirstOrDefault(x => x.Tipo == 16);

            if (opRebate != null)
            {
                if (opRebate.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(), //retorno confirmado
                        Quantidade = opRebate.QTD,
                        Preco = opRebate.PU,
                        ValorFinanceiro = opRebate.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opArrasto = operacoes.FirstOrDefault(x => x.Tipo == 20);

            if (opArrasto != null)
            {
                if (opArrasto.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(), //retorno confirmado
                        Quantidade = opArrasto.QTD,
                        Preco = opArrasto.PU,
                        ValorFinanceiro = opArrasto.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opLiquidacao = operacoes.FirstOrDefault(x => x.Tipo == 9);

            if (opLiquidacao != null)
            {
                if (opLiquidacao.QTD > 0)
                {
                    // Tipo 9 is a liquidation and, like the acquisition path, replaces a zero PU
                    // with 0.000000001 and a zero Valor with QTD times that price.
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.Liquidacao).ToString(),
                        Quantidade = opLiquidacao.QTD,
                        Preco = opLiquidacao.PU == 0 ? Convert.ToDecimal(0.000000001) : opLiquidacao.PU,
                        ValorFinanceiro = opLiquidacao.Valor == 0 ? opLiquidacao.QTD * Convert.ToDecimal(0.000000001) : opLiquidacao.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipo 10 is sent as a liquidation with the same zero-price and zero-value substitutes
            // as Tipo 9.
            var opVendaAmortizada = operacoes.FirstOrDefault(x => x.Tipo == 10);

            if (opVendaAmortizada != null)
            {
                if (opVendaAmortizada.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoDC,
                        TipoValor = 1,
                        TipoMovimento = ((int)TipoMovimentoPAS.Liquidacao).ToString(),
                        Quantidade = opVendaAmortizada.QTD,
                        Preco = opVendaAmortizada.PU == 0 ? Convert.ToDecimal(0.000000001) : opVendaAmortizada.PU,
                        ValorFinanceiro = opVendaAmortizada.Valor == 0 ? opVendaAmortizada.QTD * Convert.ToDecimal(0.000000001) : opVendaAmortizada.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPas,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoDC),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Reached only when no call was rejected, including when the list is empty.
            return string.Empty;
        }

        /// <summary>
        /// Builds the message returned on rejection: the portfolio name followed by the first error
        /// in the response, e.g. "Erro ao integrar a carteira: X [Erro: Y]" for name X and first
        /// error Y. When reading that error throws, as with a null or empty Mensagem, the bracketed
        /// part is left out and only the name remains.
        /// </summary>
        private static String RetornoErroIntegracao(CarteiraModel carteira, Model.IntegracaoPAS.RetornoPASWS retornoPAS)
        {
            string ret = "";

            try
            {
                ret = " [Erro: " + retornoPAS.Mensagem.First().ErrorMessage + "]";
            }
            catch(Exception)
            {
                ret = "";
            }
            return "Erro ao integrar a carteira: " + carteira.Nome + ret;
        }

        /// <summary>
        /// Sends the VNP group with TipoValor 2, the VNP asset code and the VNP outro-ativo id.
        /// Only the first position of each Tipo is used and each needs a positive QTD, except Tipo
        /// 5, which sends an MTM price when its PU is positive. Every movement settles on the
        /// movement date, and the first rejection returns its message.
        /// </summary>
        private string IntegrarVNP(CarteiraModel carteira, DateTime data, List<ConsultaPosicoesIntegracaoDTO> operacoes, int? idContaPAS = null)
        {
            // Tipo 4 goes out as a sale at its own PU and Valor.
            var opDC = operacoes.FirstOrDefault(x => x.Tipo == 4);

            if (opDC != null)
            {
                if (opDC.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opDC.QTD,
                        Preco = opDC.PU,
                        ValorFinanceiro = opDC.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipos 23 and 13 are sales of the same shape as Tipo 4.
            var opAmoritzacao = operacoes.FirstOrDefault(x => x.Tipo == 23);

            if (opAmoritzacao != null)
            {
                if (opAmoritzacao.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opAmoritzacao.QTD,
                        Preco = opAmoritzacao.PU,
                        ValorFinanceiro = opAmoritzacao.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }


            var opLiquidacao = operacoes.FirstOrDefault(x => x.Tipo == 13);

            if (opLiquidacao != null)
            {
                if (opLiquidacao.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opLiquidacao.QTD,
                        Preco = opLiquidacao.PU,
                        ValorFinanceiro = opLiquidacao.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipos 12, 30, 17 and 21 are sent as position corrections.
            var opVendaAmortizada = operacoes.FirstOrDefault(x => x.Tipo == 12);

            if (opVendaAmortizada != null)
            {
                if (opVendaAmortizada.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(),
                        Quantidade = opVendaAmortizada.QTD,
                        Preco = opVendaAmortizada.PU,
                        ValorFinanceiro = opVendaAmortizada.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opRebate = operacoes.FirstOrDefault(x => x.Tipo == 30);

            if (opRebate != null)
            {
                if (opRebate.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(), //retorno confirmado
                        Quantidade = opRebate.QTD,
                        Preco = opRebate.PU,
                        ValorFinanceiro = opRebate.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opOutorizado = operacoes.FirstOrDefault(x => x.Tipo == 17);

            if (opOutorizado != null)
            {
                if (opOutorizado.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(), //retorno confirmado
                        Quantidade = opOutorizado.QTD,
                        Preco = opOutorizado.PU,
                        ValorFinanceiro = opOutorizado.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };
                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opArrasto = operacoes.FirstOrDefault(x => x.Tipo == 21);

            if (opArrasto != null)
            {
                if (opArrasto.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(), //retorno confirmado
                        Quantidade = opArrasto.QTD,
                        Preco = opArrasto.PU,
                        ValorFinanceiro = opArrasto.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipo 5 sends its PU directly as the MTM price, unlike DC's Tipo 2, which divides
            // Valor by QTD; a zero or negative PU sends nothing.
            var opMTM = operacoes.FirstOrDefault(x => x.Tipo == 5);

            if (opMTM != null)
            {
                if (opMTM.PU > 0)
                {
                    var insereMTM = new Model.IntegracaoPAS.InsereMTMManualModel()
                    {
                        CpfCnpj = carteira.Cnpj,
                        DataVigencia = data,
                        PuMTM = opMTM.PU,
                        CodigoAtivo = _ativoVNP
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIInsereMTMManual(insereMTM);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // Tipo 10 is a liquidation with the zero-price and zero-value substitutes, e.g. QTD 50
            // with PU 0 and Valor 0 sends price 0.000000001 and value 0.00000005.
            var opVendaOA = operacoes.FirstOrDefault(x => x.Tipo == 10);

            if (opVendaOA != null)
            {
                if (opVendaOA.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoVNP,
                        TipoValor = 2,
                        TipoMovimento = ((int)TipoMovimentoPAS.Liquidacao).ToString(),
                        Quantidade = opVendaOA.QTD,
                        Preco = opVendaOA.PU == 0 ? Convert.ToDecimal(0.000000001) : opVendaOA.PU,
                        ValorFinanceiro = opVendaOA.Valor == 0 ? opVendaOA.QTD * Convert.ToDecimal(0.000000001) : opVendaOA.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoVNP),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sends the PDD group with TipoValor 3 and the PDD codes: Tipo 6 as a sale, Tipo 8 as a
        /// position correction and Tipo 7 as an MTM price, taking the first position of each, in
        /// that order. The first rejection returns its message; the empty string means all
        /// succeeded.
        /// </summary>
        private string IntegrarPDD(CarteiraModel carteira, DateTime data, List<ConsultaPosicoesIntegracaoDTO> operacoes, int? idContaPAS = null)
        {
            var opAplicação = operacoes.FirstOrDefault(x => x.Tipo == 6);

            if (opAplicação != null)
            {
                if (opAplicação.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoPDD,
                        TipoValor = 3,
                        TipoMovimento = ((int)TipoMovimentoPAS.Venda).ToString(),
                        Quantidade = opAplicação.QTD,
                        Preco = opAplicação.PU,
                        ValorFinanceiro = opAplicação.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoPDD),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            var opLiquidacao = operacoes.FirstOrDefault(x => x.Tipo == 8);

            if (opLiquidacao != null)
            {
                if (opLiquidacao.QTD > 0)
                {
                    var movimento = new Model.IntegracaoPAS.MovimentoRecebiveisModel()
                    {
                        DataMovimento = data,
                        Cnpj = carteira.Cnpj,
                        CodigoAtivo = _ativoPDD,
                        TipoValor = 3,
                        TipoMovimento = ((int)TipoMovimentoPAS.CorrecaoPosicao).ToString(),
                        Quantidade = opLiquidacao.QTD,
                        Preco = opLiquidacao.PU,
                        ValorFinanceiro = opLiquidacao.Valor,
                        DataLiquidacaoFinanceira = data,
                        ContaCorrente = idContaPAS,
                        IdCategoriaMovimentacao = null,
                        IdOutroAtivo = Convert.ToInt32(_outroAtivoPDD),
                        IdClearing = Convert.ToInt32(_clearing)
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIImportaMovRecebiveis(movimento);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            // The MTM guard here is QTD rather than PU, so a position with positive QTD sends its
            // PU even when that PU is zero.
            var opMTM = operacoes.FirstOrDefault(x => x.Tipo == 7);

            if (opMTM != null)
            {
                if (opMTM.QTD > 0)
                {
                    var insereMTM = new Model.IntegracaoPAS.InsereMTMManualModel()
                    {
                        CpfCnpj = carteira.Cnpj,
                        DataVigencia = data,
                        PuMTM = opMTM.PU,
                        CodigoAtivo = _ativoPDD
                    };

                    var retorno = _outrosAtivoRecebiveisWS.SendAPIInsereMTMManual(insereMTM);
                    var message = JsonConvert.DeserializeObject<Model.IntegracaoPAS.RetornoPASWS>(retorno.Content);
                    if (!message.Sucesso)
                    {
                        return RetornoErroIntegracao(carteira, message);
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the rows of the ResumoIntegracao query for the portfolio and base date from the
        /// REC database as a list typed object. The list is materialized inside the using block, so
        /// the DAO is disposed only after every row is read.
        /// </summary>
        public object ConsultaConsolidada3040(int idCarteira, DateTime dataBase)
        {
            var retorno = new List<Object>();
            using (var dao = new SATDao(connStrREC))
            {
                var lista = dao.Consulta<object>("ResumoIntegracao", idCarteira.ToString(), Atlas.Rec.Utils.Utils.DateTimeUtils.ConvertDateSQL(dataBase)).ToList();

                retorno.AddRange(lista);
            }
            return retorno;
        }

        /// <summary>
        /// Looks up the integration-file record for the portfolio, assignment term, date and file
        /// type, passing tipoConsulta through with "1" as default. Returns the first row, or a new
        /// empty ArquivoIntegracaoAssinatura when none matches, so callers get an object or an
        /// exception, never null. The term is trimmed and the date is sent as yyyyMMdd.
        /// </summary>
        public ArquivoIntegracaoAssinatura ObterArquivoIntegracao(string termoCessao, int idCarteira, DateTime dataOperacao, string tipoArquivo, string tipoConsulta = "1")
        {
            try
            {
                SATDao dao = new SATDao(connStrREC);

                var arquivoAssinar = dao.Consulta<ArquivoIntegracaoAssinatura>("ArquivoRetornoCRDC", idCarteira.ToString(),
                    termoCessao.Trim(), dataOperacao.ToString("yyyyMMdd"), tipoArquivo, tipoConsulta).FirstOrDefault();

                if (arquivoAssinar == null)
                    return new ArquivoIntegracaoAssinatura();

                return arquivoAssinar;
            }
            catch (Exception ex)
            {
                // Any failure, including a null termoCessao, is rethrown as a plain Exception
                // whose message is the fixed prefix followed by the original message.
                throw new Exception("Erro ao obter status integração: " + ex.Message);
            }

        }

        /// <summary>
        /// Writes the given status on the portfolio's remittance headers of the assignment term; a
        /// failure throws, so true means the update ran.
        /// </summary>
        public bool AtualizarStatus(string idCarteira, string termoCessao, string status, DateTime dataOperacao)
        {
            // Runs AtualizarStatusCRDC with the portfolio id, the trimmed term, the date as
            // yyyyMMdd and the status; a null term throws here without the wrapping
            // ObterArquivoIntegracao adds.
            SATDao dao = new SATDao(connStrREC);

            var arquivoAssinar = dao.Consulta<ArquivoIntegracaoAssinatura>("AtualizarStatusCRDC", idCarteira.ToString(),
                termoCessao.Trim(), dataOperacao.ToString("yyyyMMdd"), status).FirstOrDefault();

            return true;
        }

        public void Dispose()
        {

        }
    }


}
