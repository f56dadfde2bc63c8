/*
 * Loads file-layout definitions and configuration values from a remote service, turns the lines of
 * a remittance file into header and detail records, and screens the detail records with the
 * portfolio's eligibility rules. The constructor that takes a layout id fetches that layout into
 * _layoutArquivo, which the header and detail parsers read. The parameterless constructor sets
 * only the token, so with it those parsers return empty results. Each service method checks the
 * token first and returns an empty result when it is missing. Detail parsing hands field mapping
 * for each line to LayoutsRecNegocio, then splits the records between a general eligibility run
 * and one run per exception.
 */
using Atlas.Rec.ExternalServices.PAS;
using AtlasRec.Negocio.Helpers;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using Atlas.Rec.Utils.Configuracoes;
using ALROREN.Model.Importacao;
using EvraTix.Helpers;
using EvraTix.Repositorio;
using ClosedXML.Excel;
using Dapper;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Holds the response of the latest service call; each method overwrites it and reads its
        /// Content at once.
        /// </summary>
        private RetornoWS _retornoSendWS;
        private readonly Repositorio<DadosRecCalculadoModel> _repositorioPosicao;
        private readonly Repositorio<CarteiraModel> _repositorioCarteira;
        /// <summary>
        /// Stays null with the parameterless constructor or when no token is set; header and detail
        /// generation check for this and return empty results.
        /// </summary>
        public LayoutRec _layoutArquivo { get; set; }
        /// <summary>
        /// Client identifier read from settings once per instance; it is sent with the layout
        /// requests and used to filter configurations in GetConfigLayou.
        /// </summary>
        private string guidCliente = AppSettingsProvider.Get("ClienteControle");
        private readonly string _connectionStringRec = ConnectionStringHelper.GetAtlasRecConnectionString();
        private Usuario _token = new Usuario();

        public ArquivoRecNegocio(string guidLayout)
        {
            _token.Token = "<JWT_TOKEN>";
            if (_token != null)
                if (!string.IsNullOrEmpty(_token.Token))
                {
                    // The layout is fetched only when the token is non-empty; otherwise
                    // _layoutArquivo stays null. The deserialized layout carries its configuration
                    // flags and its list of header and detail field definitions.
                    _retornoSendWS = new BarramentoService().GetLayout(guidCliente, guidLayout, _token.Token);
                    _layoutArquivo = JsonConvert.DeserializeObject<LayoutRec>(_retornoSendWS.Content);
                }
            // The repositories are created whether or not the layout loads; the parameterless
            // constructor leaves them null, so detail generation needs this constructor to reach
            // the portfolio lookup.
            _repositorioPosicao = new Repositorio<DadosRecCalculadoModel>();
            _repositorioCarteira = new Repositorio<CarteiraModel>();
        }

        public ArquivoRecNegocio()
        {
            _token.Token = "<JWT_TOKEN>";
        }
        /// <summary>
        /// Holds nothing to release; it only lets callers wrap the instance in a using block.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Fetches the client's layout configurations and keeps those whose GuidCliente, compared
        /// in upper case, occurs anywhere inside the configured client value; for example, a
        /// setting "ABC;DEF" keeps configurations for client "abc" and for client "def".
        /// </summary>
        public List<RecConfigLayoutArquivo> GetConfigLayou()
        {
            if (_token == null)
                return new List<RecConfigLayoutArquivo>();
            if (string.IsNullOrEmpty(_token.Token))
                return new List<RecConfigLayoutArquivo>();

            _retornoSendWS = new BarramentoService().GetConfigLayouts(guidCliente, _token.Token);

            List<RecConfigLayoutArquivo> LstConfigLayout;

            LstConfigLayout = JsonConvert.DeserializeObject<List<RecConfigLayoutArquivo>>(_retornoSendWS.Content);

            return LstConfigLayout.Where(x => guidCliente.ToUpper().Contains(x.GuidCliente.ToString().ToUpper())).ToList();
        }

        /// <summary>
        /// Layout ids from GetConfigLayou as strings, with duplicates removed; the sequence is
        /// empty when there is no token.
        /// </summary>
        public IEnumerable<string> GetGuidLayoutsLiberados()
        {
            return GetConfigLayou().Select(x => x.Guid.ToString()).Distinct();
        }

        /// <summary>
        /// Reads the client's non-layout settings and copies seven known keys into static
        /// ConfiguracoesRec properties; any key that is absent sets its property to null.
        /// </summary>
        private void CarregarLayouts()
        {
            var uriCnab = AppSettingsProvider.Get("ClienteControle");
            var negocio = new ConfiguracaoNegocio();

            var lstCnab = negocio.ListarTodosLayoutsPorCliente(uriCnab);
            var lstConfiguracoes = negocio.ListarTodosNaoLayoutsPorCliente(uriCnab);
            ConfiguracoesRec.OutroAtivoDC = lstConfiguracoes.FirstOrDefault(x => x.Chave == "OutroAtivoDC")?.Valor;
            ConfiguracoesRec.OutroAtivoVNP = lstConfiguracoes.FirstOrDefault(x => x.Chave == "OutroAtivoVNP")?.Valor;
            ConfiguracoesRec.OutroAtivoPDD = lstConfiguracoes.FirstOrDefault(x => x.Chave == "OutroAtivoPDD")?.Valor;
            ConfiguracoesRec.Clearing = lstConfiguracoes.FirstOrDefault(x => x.Chave == "Clearing")?.Valor;
            ConfiguracoesRec.DC = lstConfiguracoes.FirstOrDefault(x => x.Chave == "DC")?.Valor;
            ConfiguracoesRec.VNP = lstConfiguracoes.FirstOrDefault(x => x.Chave == "VNP")?.Valor;
            ConfiguracoesRec.PDD = lstConfiguracoes.FirstOrDefault(x => x.Chave == "PDD")?.Valor;
        }

        /// <summary>
        /// Unlike GetConfigLayou, this applies no client filter; Distinct relies on the equality
        /// that RecConfigLayoutArquivo defines.
        /// </summary>
        public List<RecConfigLayoutArquivo> GetConfigLayoutTodos()
        {
            if (_token == null)
                return new List<RecConfigLayoutArquivo>();
            if (string.IsNullOrEmpty(_token.Token))
                return new List<RecConfigLayoutArquivo>();

            _retornoSendWS = new BarramentoService().GetConfigLayoutsTodos(guidCliente, _token.Token);

            List<RecConfigLayoutArquivo> LstConfigLayout;

            LstConfigLayout = JsonConvert.DeserializeObject<List<RecConfigLayoutArquivo>>(_retornoSendWS.Content);

            return LstConfigLayout.Distinct().ToList();
        }


        /// <summary>
        /// Looks up one setting by key through the service. Content is JSON, so it is deserialized
        /// as a JSON string rather than returned raw. Returns an empty string when there is no
        /// token.
        /// </summary>
        public string GetValor(string chave)
        {
            if (_token == null)
                return string.Empty;
            if (string.IsNullOrEmpty(_token.Token))
                return string.Empty;

            _retornoSendWS = new BarramentoService().GetValor(chave, _token.Token);

            string response;

            response = JsonConvert.DeserializeObject<string>(_retornoSendWS.Content);

            return response;
        }

        #region [Remessa Ralrotro - BRS-395]
        /// <summary>
        /// Returns an empty header when the layout or its configuration is missing, or when the
        /// header is disabled. Header definitions are those typed "HEADER" in any letter case, and
        /// the first one's config id selects the LayoutsRecNegocio that fills the header. Only the
        /// layout type named in the switch is filled; any other type gets an empty object.
        /// </summary>
        public ArquivoHeaderRemessaRalrotro GerarHeaderRemessaRalrotro(string header, string tipoLayout)
        {
            if (_layoutArquivo == null)
                return new ArquivoHeaderRemessaRalrotro();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderRemessaRalrotro();
            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderRemessaRalrotro();

            var layoutHeader = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();

            if (layoutHeader == null)
                throw new Exception($"Layout Header não cadastrado para o layout {tipoLayout}");

            string guidHeader = layoutHeader.FirstOrDefault()?.GuidConfigLayout.ToString();

            ArquivoHeaderRemessaRalrotro cabecalho = new ArquivoHeaderRemessaRalrotro();
            switch (tipoLayout)
            {
                case "71f94251-425f-4dce-b631-c695224001a4":
                    new LayoutsRecNegocio(guidHeader).InsumosRemessaHeader(header, cabecalho, layoutHeader);
                    break;
            }

            return cabecalho;
        }

        /// <summary>
        /// Returns an empty list when there is no layout or configuration. Lines are parsed only
        /// for the listed layout type.
        /// </summary>
        public List<ArquivoRemessaRalrotro> GerarDetalheRemessaRalrotro(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoRemessaRalrotro>();
            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRemessaRalrotro>();

            // Detail definitions are those typed "DETAIL" in any letter case; a single
            // LayoutsRecNegocio, built from the first definition's config id, parses every line.
            var layoutDetalhe = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();

            if (layoutDetalhe == null)
                throw new Exception($"Layout Detalhes não cadastrado para o layout {tipoLayout}");

            string guidDetalhe = layoutDetalhe.FirstOrDefault()?.GuidConfigLayout.ToString();
            LayoutsRecNegocio negocio = new LayoutsRecNegocio(guidDetalhe);
            var response = new List<ArquivoRemessaRalrotro>();
            // Each mapped record keeps its raw line in LinhaArquivo. For a layout type outside the
            // switch, no lines produce records.
            foreach (var linha in linhas)
            {
                ArquivoRemessaRalrotro detalhe = new ArquivoRemessaRalrotro();
                switch (tipoLayout)
                {
                    case "71f94251-425f-4dce-b631-c695224001a4":
                        negocio.InsumosRemessaDetalheRalrotro(linha, detalhe, layoutDetalhe, dataAquisicao);
                        detalhe.LinhaArquivo = linha;
                        response.Add(detalhe);
                        break;
                }
            }

            // When the portfolio has eligibility disabled, screening is skipped and every parsed
            // record is returned.
            var carteira = _repositorioCarteira.First(x => x.Id == idCarteira);
            if (carteira.HabilitarCriterioElegibilidade == false)
                return response;

            var cedenteSacadoExcecao = new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(carteira.Id);

            // With no exceptions registered for the portfolio, every record goes through the
            // ordinary eligibility run.
            if (!cedenteSacadoExcecao.Any())
                return RodarElegibilidadeRemessaRalrotro(response, carteira, dataAquisicao);

            // Exceptions are split by their Cedente flag into debtor and assignor documents, both
            // normalized by LimparCnpj. The record's assignor document is the last 14 characters
            // of Cedente for a legal entity (type "PESSOA JURÍDICA" or "02") and the last 11
            // otherwise. For example, "XX12345678000199" typed "02" compares as "12345678000199".
            var sacadosExcecao = cedenteSacadoExcecao.Where(x => !x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();
            var cedentesExcecao = cedenteSacadoExcecao.Where(x => x.Cedente).Select(x => x.CpfCnpj.LimparCnpj()).ToList();

            //Titulos onde o cedente ou sacado nao seja removido
            var titulos = response.Select(item => new
            {
                item,
                cedenteDado = (item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" ||
                    item.TipoPessoaCedente.ToUpper() == "02") ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11),
            }).Select(
                a => new
                {
                    a,
                    sacadoDado = a.item.NumeroInscricaoSacado.LimparCnpj(),
                }
            ).Where(
                a => !cedentesExcecao.Contains(a.a.cedenteDado) && !sacadosExcecao.Contains(a.sacadoDado)
            ).Select(a => a.a.item).ToList();

            // Only records that match no exception go through the general rules. This result list
            // is then extended in place with the exception records that pass.
            var elegiveis = RodarElegibilidadeRemessaRalrotro(titulos, carteira, dataAquisicao);
            //Insere os titulos de excessao nos titulos normais
            foreach (var excecao in cedenteSacadoExcecao)
            {
                // Each pass picks the receivables matching the current exception's assignor or
                // debtor document, skipping those already in the list, and checks them against that
                // exception's rules. Results from all passes are appended.
                var titulosExcecao = response.Select(item => new
                {
                    item,
                    cedenteDado = (item.TipoPessoaCedente.ToUpper() == "PESSOA JURÍDICA" ||
                    item.TipoPessoaCedente.ToUpper() == "02") ? item.Cedente.Substring(item.Cedente.Length - 14, 14) : item.Cedente.Substring(item.Cedente.Length - 11, 11),
                }).Select(
                    a => new
                    {
                        a,
                        sacadoDado = a.item.NumeroInscricaoSacado.LimparCnpj(),
                    }
                ).Where(
                    a => (excecao.Cedente ? a.a.cedenteDado == excecao.CpfCnpj.LimparCnpj() : a.sacadoDado == excecao.CpfCnpj.LimparCnpj())
                        && !elegiveis.Contains(a.a.item)
                ).Select(a => a.a.item).ToList();

                // A receivable is screened and added once, by the first exception that matches it.
                titulosExcecao = RodarElegibilidadeExcecaoRemessaRalrotro(titulosExcecao, carteira, dataAquisicao, excecao);
                if (titulosExcecao.Any())
                    elegiveis.AddRange(titulosExcecao);
            }

            // Holds the records that passed the general rules, followed by those that passed
            // exception rules, in the order of the exceptions.
            return elegiveis;
        }

        #endregion [Remessa Ralrotro - BRS-395]

        /// <summary>
        /// Builds a list of the eligibility criteria enabled on the portfolio, each ending in a
        /// semicolon and in a fixed order. For example, with only debtor concentration and maximum
        /// term enabled, it returns "Concentração Sacado;Prazo máximo;". It returns an empty string
        /// when no criterion is enabled.
        /// </summary>
        private string VerificaCriteriosAplicados(CarteiraModel dadosCarteira)
        {
            string response = "";
            if (dadosCarteira.HabilitarElegibilidadeCedente)
                response += "Concentração Cedente;";
            if (dadosCarteira.HabilitarElegibilidadeSacado)
                response += "Concentração Sacado;";
            if (dadosCarteira.HabilitarElegibilidadeInadiplencia)
                response += "Inadimplência Sacado;";
            if (dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo)
                response += "Concentração Título;";
            if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                response += "Prazo máximo;";
            if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                response += "Prazo mínimo;";
            if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                response += "Título Vencido;";
            // Cession-rate limits: with both set, one combined label is added; with exactly one
            // set, that limit's own label is added; with neither, nothing is added.
            if (dadosCarteira.ElegibilidadeTaxaCessaoMaxima.HasValue && dadosCarteira.ElegibilidadeTaxaCessaoMinima.HasValue)
                response += "Taxa Cessão Mínima e Máxima;";
            if (dadosCarteira.ElegibilidadeTaxaCessaoMaxima.HasValue && dadosCarteira.ElegibilidadeTaxaCessaoMinima == null)
                response += "Taxa Cessão Máxima;";
            if (dadosCarteira.ElegibilidadeTaxaCessaoMinima.HasValue && dadosCarteira.ElegibilidadeTaxaCessaoMaxima == null)
                response += "Taxa Cessão Mínima;";
            if (dadosCarteira.HabilitarElegibilidadeValorNominalMaximo)
                response += "Valor Nominal Máximo;";
            if (dadosCarteira.HabilitarElegibilidadeValorNominalMinimo)
                response += "Valor Nominal Mínimo;";
            if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo)
                response += "Valor Aquisição Máximo;";
            if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo)
                response += "Valor Aquisição Mínimo;";
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                response += "Verifica cadastro cedente;";
            // Either credit-limit flag, by nominal or by acquisition value, adds the same single
            // label.
            if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN || dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                response += "Limite de crédito cadastro cedente;";
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                response += "Verifica cadastro sacado;";
            if (dadosCarteira.HabilitarElegibilidadeNumeroDocumento)
                response += "Unicidade Número Documento;";
            return response;
        }
    }
}
