/*
 * Parses fixed-layout remittance lines into header and detail models and, for the detail records,
 * applies a portfolio's eligibility criteria. The header and detail methods take their field
 * layout from _layoutArquivo, or in the L variant from a layout fetched through BarramentoService,
 * and hand each line to a LayoutsRecNegocio parser chosen by tipoLayout.
 * GerarDetalheRemessaNorrevia then splits records by the portfolio's eligibility exceptions.
 * Ordinary records go through RodarElegibilidadeRemessaElnodor and excepted ones through the
 * exception-specific check. Each checked record ends with a concatenated reason text and an Aceito
 * or Rejeitado status.
 */
using Atlas.Rec.ExternalServices.PAS;
using Atlas.Rec.Utils.Utils;
using ClosedXML.Excel;
using EvraTix.Dados;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using EvraTix.Repositorio;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace EvraTix
{    
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Builds the header model from one header line. An empty model comes back when there is no
        /// layout, when there is no layout configuration, or when the configuration says the file
        /// has no header.
        /// </summary>
        public ArquivoHeaderRemessaNorrevia GerarHeaderRemessaNorrevia(string header, string tipoLayout)
        {
            if (_layoutArquivo == null)
                return new ArquivoHeaderRemessaNorrevia();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new ArquivoHeaderRemessaNorrevia();

            if (!_layoutArquivo.ConfiguracaoLayout.Header)
                return new ArquivoHeaderRemessaNorrevia();

            else
            {

                // Keeps only the layout entries whose type is HEADER, compared in upper case so
                // any casing in the stored layout matches.
                var layout_header = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();
                if (layout_header == null)
                    throw new Exception("Layout Header não cadastrado para o layout " + tipoLayout);

                ArquivoHeaderRemessaNorrevia headerRetAtual = new ArquivoHeaderRemessaNorrevia();
                // Only the one layout identifier listed below fills the header. Any other
                // tipoLayout leaves headerRetAtual as a freshly created, empty model.
                switch (tipoLayout)
                {
                    
                    case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                        // The parser is built from the GuidConfigLayout of the first header entry
                        // and receives headerRetAtual, which is then returned as the result.
                        new LayoutsRecNegocio(layout_header?.FirstOrDefault()?.GuidConfigLayout.ToString()).TalnetraRemessaHeader(header, headerRetAtual, layout_header);
                        break;

                }

                return headerRetAtual;
            }
        }

        /// <summary>
        /// Parses each detail line into a model and, when the portfolio enables eligibility, tags
        /// each record with reasons and a status. Unlike the header, no Header-style flag is
        /// checked here, so only a missing layout or configuration yields an empty list.
        /// </summary>
        public List<ArquivoRemessaNorrevia> GerarDetalheRemessaNorrevia(IEnumerable<string> linhas, string tipoLayout, int idCarteira, DateTime dataAquisicao)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoRemessaNorrevia>();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRemessaNorrevia>();

            {

                // Selects the DETAIL entries of the layout. The parser is built once, outside the
                // loop, and reused for every line.
                var layout_header = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
                if (layout_header == null)
                    throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);
                LayoutsRecNegocio _LayoutsRecNegocio = new LayoutsRecNegocio(layout_header.FirstOrDefault()?.GuidConfigLayout.ToString());
                List<ArquivoRemessaNorrevia> models = new List<ArquivoRemessaNorrevia>();
                // Lines are parsed only when tipoLayout matches the single case; otherwise nothing
                // is added and the result is empty. The raw line is kept on LinhaArquivo next to
                // the parsed fields.
                foreach (var item in linhas)
                {
                    ArquivoRemessaNorrevia newslip = new ArquivoRemessaNorrevia();
                    switch (tipoLayout)
                    {                        
                        case "a5b5bdb4-c614-443e-a736-3f483615e8a8":
                            _LayoutsRecNegocio.TalnetraRemessaDetalhe(item, newslip, layout_header);
                            newslip.LinhaArquivo = item;
                            models.Add(newslip);
                            break;
                    }
                }

                // Expects a portfolio with idCarteira to exist in the repository. Its flags drive
                // every eligibility step below.
                var dadosCarteira = _repositorioCarteira.First(x => x.Id == idCarteira);

                // With eligibility disabled, the parsed records are returned as they are, with no
                // status or reasons set.
                if (!dadosCarteira.HabilitarCriterioElegibilidade)
                    return models;

                var excecoes = new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(dadosCarteira.Id);

                // Without exceptions, every record goes through the ordinary eligibility check.
                if (!excecoes.Any())
                {
                    return RodarElegibilidadeRemessaElnodor(models, dadosCarteira, dataAquisicao);
                }
                else
                {
                    // Exceptions are split by the Cedente flag into sacado documents and cedente
                    // documents. Both are cleaned with LimparCnpj so they compare with the cleaned
                    // record fields.
                    var sacadosExcecao = excecoes.Where(x => x.Cedente == false).Select(x => x.CpfCnpj.LimparCnpj()).ToList();
                    var cedentesExcecao = excecoes.Where(x => x.Cedente == true).Select(x => x.CpfCnpj.LimparCnpj()).ToList();

                    // A record is left out of the ordinary check when either its cedente or its
                    // sacado document is listed as an exception. For example, a record whose
                    // cedente matches a cedente exception skips this pass even if its sacado is
                    // ordinary.
                    var retorno = models.Where(x => !cedentesExcecao.Contains(x.NumeroInscricaoCedente.TrimCompleto().LimparCnpj())
                         && !sacadosExcecao.Contains(x.NumeroInscricao.TrimCompleto().LimparCnpj()))
                        .ToList();

                    retorno = RodarElegibilidadeRemessaElnodor(retorno, dadosCarteira, dataAquisicao);

                    // For each exception, some records are checked with that exception's rules,
                    // and whatever comes back is appended. These are records whose cedente or
                    // sacado document equals the exception's document, whatever its Cedente flag,
                    // and that are not already in retorno.
                    foreach (var excecao in excecoes)
                    {
                        var recebiveis = models.Where(x => excecao.CpfCnpj.LimparCnpj().Equals(x.NumeroInscricaoCedente.TrimCompleto().LimparCnpj())
                        || excecao.CpfCnpj.LimparCnpj().Equals(x.NumeroInscricao.TrimCompleto().LimparCnpj())).Where(x => !retorno.Contains(x)).ToList();
                        var listaExcecao = RodarElegibilidadeExcecaoRemessaElnodor(recebiveis, dadosCarteira, dataAquisicao, excecao);
                        if (listaExcecao.Any())
                            retorno.AddRange(listaExcecao);
                    }

                    return retorno;
                }
            }
        }

        /// <summary>
        /// Parses detail lines of the L layout. The layout comes from a remote service session
        /// rather than from _layoutArquivo, which is only tested for null here, and no eligibility
        /// is applied.
        /// </summary>
        public List<ArquivoRemessaNorreviaL> GerarDetalheRemessaNorreviaL(IEnumerable<string> linhas, string tipoLayout, DateTime dataPosicao, int idCarteira)
        {
            if (_layoutArquivo == null)
                return new List<ArquivoRemessaNorreviaL>();

            if (_layoutArquivo.ConfiguracaoLayout == null)
                return new List<ArquivoRemessaNorreviaL>();

            {
                // Opens a session, reads the token from the JSON response, and uses that token to
                // request the layout for guidCliente and a fixed layout identifier.
                var authentication = new BarramentoService().CreateSession("<USUARIO_BARRAMENTO>", "<SENHA_BARRAMENTO>");
                var validate = JsonConvert.DeserializeObject<UsuarioAutenticacao>(authentication.Content);

                var layout = new BarramentoService().GetLayout(guidCliente, "f861f06f-82a9-416b-9757-50c4fea5d7b3", validate.token);
                var auxiliarLayout = JsonConvert.DeserializeObject<LayoutRec>(layout.Content);

                // Uses the same DETAIL filtering and single-case parsing as the non-L method, but
                // writes into ArquivoRemessaNorreviaL models.
                var layout_header = auxiliarLayout.layoutArquivo.Where(a => a.Tipo.ToUpper() == "DETAIL").ToList();
                if (layout_header == null)
                    throw new Exception("Layout Detalhes não cadastrado para o layout " + tipoLayout);
                LayoutsRecNegocio _LayoutsRecNegocio = new LayoutsRecNegocio(layout_header.FirstOrDefault()?.GuidConfigLayout.ToString());
                List<ArquivoRemessaNorreviaL> models = new List<ArquivoRemessaNorreviaL>();
                foreach (var item in linhas)
                {
                    ArquivoRemessaNorreviaL newslip = new ArquivoRemessaNorreviaL();
                    switch (tipoLayout)
                    {
                        case "f861f06f-82a9-416b-9757-50c4fea5d7b3":
                            _LayoutsRecNegocio.TalnetraRemessaDetalheL(item, newslip, layout_header);
                            newslip.LinhaArquivo = item;
                            models.Add(newslip);
                            break;
                    }
                }
                return models;
            }
        }

        /// <summary>
        /// Runs every enabled eligibility rule on each record, writes the results onto the records
        /// themselves and returns the same list. Lookups that do not depend on the record are
        /// loaded once before the loop: approved cedentes and sacados, the monitoring period,
        /// overdue sacados, custom algorithms and the connection string.
        /// </summary>
        private List<ArquivoRemessaNorrevia> RodarElegibilidadeRemessaElnodor(List<ArquivoRemessaNorrevia> dados, CarteiraModel dadosCarteira, DateTime dataAquisicao)
        {
            var idCarteira = dadosCarteira.Id;

            // These lists start empty and are filled only when the matching registry check is
            // enabled. The checks below are guarded by the same flags.
            IEnumerable<CedenteModel> cedentesAprovados = new List<CedenteModel>();
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
            {
                cedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados();
            }

            IEnumerable<string> sacadosAprovados = new List<string>();
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
            {
                sacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }

            // A null result is replaced by an empty list, so Any below never sees null.
            var monitoramentoPeriodoList = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();

            MonitoramentoPeriodoModel ultimoMonitoramentoPeriodo = null;
            if (monitoramentoPeriodoList.Any())
            {
                // The period with the latest DataFim supplies the concentration flags and limits.
                // With no periods, concentration is not checked at all.
                ultimoMonitoramentoPeriodo = monitoramentoPeriodoList.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            var diasInadimplentes = dadosCarteira.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault(0);
            // The overdue-sacado check applies only when the flag equals 1 and a positive day
            // count is set. For example, flag 1 with null days gives 0 and turns the check off.
            var consideraSacadoInadimplente = dadosCarteira.ElegibilidadeAceitaSacadoInadimplente == 1 && diasInadimplentes > 0;

            var sacadosInadimplentes = new List<string>();
            if (consideraSacadoInadimplente)
            {
                sacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, diasInadimplentes).Select(x => x.CpfCnpjSacado).ToList();
            }

            var algoritmos = new CarteiraAlgoritmosElegibilidadeNegocio().ConsultaPorIdCarteira(idCarteira);
            // A null algorithm list is treated like an empty one, so no custom rules run.
            var executarAlgoritimo = algoritmos != null ? algoritmos.Any() : false;

            // This value is passed into each custom rule query as one of its format arguments.
            string connectionStringCnab = BuscarPLCarteira(idCarteira);

            foreach (var item in dados)
            {
                // Collects the rejection reasons for this record. It stays empty only if no rule
                // fires.
                var id = "";

                //Comparar data de emissão com a data de vencimento
                if (item.DataEmissaoNF > item.DataVencimento)
                {
                    id += "Data de emissão do título maior que a data de vencimento.";
                }

                #region CONCENTRAÇÃO
                // Concentration is flagged when the computed value reaches or passes the maximum.
                // A null maximum counts as 0.
                if (ultimoMonitoramentoPeriodo != null)
                {
                    if (ultimoMonitoramentoPeriodo.HabilitarConcentracaoCedente)
                    {
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(item.NumeroInscricaoCedente, item.ValorNominalSacado, idCarteira, dataAquisicao);
                        id += concentracaoCedente >= ultimoMonitoramentoPeriodo.MaximoConcentracaoCedente.GetValueOrDefault(0) ? "Concentração Cedente;" : "";
                    }

                    if (ultimoMonitoramentoPeriodo.HabilitarConcentracaoSacado)
                    {
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(item.NumeroInscricao, item.ValorNominalSacado, idCarteira, dataAquisicao);
                        id += concentracaoSacado >= ultimoMonitoramentoPeriodo.MaximoConcentracaoSacado.GetValueOrDefault(0) ? "Concentração Sacado;" : "";
                    }
                }
                #endregion

                #region SACADO INADIMPLENTE
                if (consideraSacadoInadimplente)
                {
                    // The sacado is compared after TrimCompleto and LimparCnpj, so formatting in
                    // the file does not hide a match.
                    id += sacadosInadimplentes.Contains(item.NumeroInscricao.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }
                #endregion

                #region CONCENTRAÇÃO TÍTULO
                // Uses the same reach-or-pass comparison as the concentration checks, against the
                // portfolio's per-title-type limit.
                if (dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var concentracaoTitulo = CalcularElegibilidadeConcentracaoTitulo(item.CodigoIdDocumento, item.ValorNominalSacado);
                    id += concentracaoTitulo >= dadosCarteira.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault(0) ? "Concentração Título;" : "";
                }
                #endregion

                #region VENCIMENTO
                if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo ||
                    dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo ||
                    dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // prazoVencimento is 0 when the due date is after the acquisition date.
                    // Otherwise it is the negated result of the same calculation that gives
                    // prazoAVencer.
                    var prazoVencimento = item.DataVencimento > dataAquisicao ? 0 : CalcularElegibilidadePrazoVencimento(item.DataVencimento, dataAquisicao) * -1;
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(item.DataVencimento, dataAquisicao);

                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        // The maximum and minimum checks compare prazoAVencer against limits,
                        // where a null limit counts as 0.
                        id += prazoAVencer > dadosCarteira.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault(0) ? "Prazo Vencimento Máximo;" : "";
                    }

                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        id += prazoAVencer < dadosCarteira.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault(0) ? "Prazo Vencimento Mínimo;" : "";
                    }

                    // The overdue test uses diasInadimplentes as a tolerance. With 30 days, a
                    // title is flagged only when prazoVencimento exceeds 30. With 0 days, the
                    // right side equals prazoVencimento itself, so the comparison is false and
                    // nothing is flagged.
                    if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (diasInadimplentes == 0 ? prazoVencimento : diasInadimplentes))
                    {
                        id += "Título Vencido;";
                    }
                }
                #endregion

                #region INADIMPLENCIA
                if (dadosCarteira.HabilitarElegibilidadeInadiplencia)
                {
                    // Any positive result from the default calculation rejects the record.
                    var inadimpencia = CalcularElegibilidadeInadimplencia(item.NumeroInscricao, idCarteira);
                    id += inadimpencia > 0 ? "Inadimplência Sacado;" : "";
                }
                #endregion

                #region TAXA
                if (dadosCarteira.HabilitarElegibilidadeTaxaCessao)
                {                    
                    // tx is the percentage markup of nominal value over present value: VN 1050 and
                    // VP 1000 give (1050/1000 - 1) * 100 = 5. A zero present value yields 0
                    // instead of dividing by zero.
                    var tx = item.ValorPresenteTitulo == 0 ? 0 : (item.ValorNominalSacado / item.ValorPresenteTitulo - 1) * 100;

                    decimal taxaMensal = 0;
                    var basePeriodo = dadosCarteira.BasePeriodo.GetValueOrDefault(0);
                    // Base periods below the Indefinido value use tx unchanged. Other base periods
                    // compound it over the business days between emission and due date.
                    if (basePeriodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaMensal = tx;
                    }
                    else
                    {
                        var DU = new DatasNegocio().QuantidadeDiasUteis(item.DataEmissaoNF, item.DataVencimento);
                        
                        double fatorTaxa = (double)(tx / 100 + 1);

                        // The exponent rescales the rate to 21 business days for Mensal and to 252
                        // otherwise. With tx 5 and DU 42 under Mensal, 1.05^(21/42) ≈ 1.0247, so
                        // taxaMensal ≈ 2.47. A DU of 0 keeps the exponent at 1, leaving taxaMensal
                        // equal to tx.
                        decimal expoente = DU == 0 ? 1 : basePeriodo == (int)EFatorDeCalculo.Mensal ? 21m / DU : 252m / DU;
                        var potencia = Math.Pow(fatorTaxa, (double)expoente);
                        taxaMensal = (decimal)(potencia - 1) * 100;
                    }

                    // Rejects unless taxaMensal lies within the inclusive range from the minimum
                    // to the maximum, with each null limit counting as 0.
                    id += !((dadosCarteira.ElegibilidadeTaxaCessaoMinima.GetValueOrDefault(0) <= taxaMensal) &&
                     (taxaMensal <= dadosCarteira.ElegibilidadeTaxaCessaoMaxima.GetValueOrDefault(0))) ? "Taxa Cessão;" : "";
                }
                #endregion

                #region VALOR NOMINAL SACADO
                // The four value checks are strict, so a value equal to its limit passes. A null
                // limit counts as 0.
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMaximo)
                {
                    var valor_maximo = dadosCarteira.ElegibilidadeValorNominalMaximo.GetValueOrDefault(0);
                    var valor_nominal = item.ValorNominalSacado;

                    id += valor_nominal > valor_maximo ? "Valor Nominal Máximo;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var valor_minimo = dadosCarteira.ElegibilidadeValorNominalMinimo.GetValueOrDefault(0);
                    var valor_nominal = item.ValorNominalSacado;

                    id += valor_nominal < valor_minimo ? "Valor Nominal Mínimo;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var valor_maximo = dadosCarteira.ElegibilidadeValorAquisicaoMaximo.GetValueOrDefault(0);
                    var valor_aquisicao = item.ValorPresenteTitulo;

                    id += valor_aquisicao > valor_maximo ? "Valor Aquisição Máximo;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valor_minimo = dadosCarteira.ElegibilidadeValorAquisicaoMinimo.GetValueOrDefault(0);
                    var valor_aquisicao = item.ValorPresenteTitulo;

                    id += valor_aquisicao < valor_minimo ? "Valor Aquisição Mínimo;" : "";
                }
                #endregion

                // The cedente document is cleaned after a plain Trim and must validate as a CPF or
                // a CNPJ. The cleaned text is also the key for the registry and credit checks.
                var valorCedenteImportado = item.NumeroInscricaoCedente.Trim().LimparCnpj();
                if (!ValidadorCPF.ValidarCPF(valorCedenteImportado) && !ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                {
                    id += $"Cedente CPF/CNPJ {valorCedenteImportado} inválido;";
                }

                #region CEDENTE
                if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                {
                    // Only an exact match with an approved cedente's CpfCnpj passes.
                    id += cedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";

                    if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN || dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var dadosCedente = cedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        // The limit check runs only for a registered cedente with a positive
                        // limit. VN takes precedence over VPA when both flags are on.
                        if (dadosCedente?.LimiteCredito != null && dadosCedente?.LimiteCredito > 0)
                        {
                            var utilizarVN = dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN;
                            var credito = utilizarVN ? item.ValorNominalSacado : item.ValorPresenteTitulo;
                            // Rejects when this record's amount plus the cedente's current stock,
                            // measured the same way, exceeds the limit. For example, limit 100000,
                            // stock 95000 and amount 6000 give 101000, which is rejected.
                            var estoqueCedente = BuscarEstoque(idCarteira, valorCedenteImportado, utilizarVN);

                            if (credito + estoqueCedente > dadosCedente?.LimiteCredito)
                            {
                                id += utilizarVN ? "Limite Crédito VN;" : "Limite Crédito VPA;";
                            }
                        }
                    }
                }
                #endregion

                #region SACADO
                // The sacado document is cleaned with TrimCompleto, unlike the cedente's plain
                // Trim.
                var valorSacadoImportado = item.NumeroInscricao.TrimCompleto().LimparCnpj();

                if (!ValidadorCPF.ValidarCPF(valorSacadoImportado) && !ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                {
                    id += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";
                }
                else
                {
                    // The person-type restriction is tested only for a document that already
                    // validated. PessoaFisica requires a valid CPF, and any other non-Ambos value
                    // requires a valid CNPJ.
                    if (dadosCarteira.TipoPessoaSacadoEnum != TipoPessoaSacadoEnum.Ambos)
                    {
                        if (dadosCarteira.TipoPessoaSacadoEnum == TipoPessoaSacadoEnum.PessoaFisica)
                        {
                            if (!ValidadorCPF.ValidarCPF(valorSacadoImportado))
                            {
                                id += $"Sacado CPF/CNPJ {valorSacadoImportado} não é uma pessoa física;";
                            }
                        }
                        else
                        {
                            if (!ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                            {
                                id += $"Sacado CPF/CNPJ {valorSacadoImportado} não é uma pessoa jurídica;";
                            }
                        }
                    }
                }

                if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                {
                    id += sacadosAprovados.Contains(valorSacadoImportado) ? "" : "Cadastro Sacado;";
                }
                #endregion

                #region NÚMERO DO DOCUMENTO
                // Duplicate checks apply only to records whose IdOcorrencia is "01". The first
                // looks for the same title number already imported on this acquisition date. The
                // second returns a description of an earlier movement, or an empty string when
                // there is none.
                if (dadosCarteira.HabilitarElegibilidadeNumeroDocumento && item.IdOcorrencia == "01")
                {
                    var existeJaImportado = new ImportacaoNegocio().ConsultaExisteDocumentoRemessaNorrevia(item.NumeroTItulo, idCarteira, dataAquisicao);
                    id += existeJaImportado ? $"Número Documento Duplicado - Data Compra: {dataAquisicao.ToString("dd/MM/yy")}; " : "";

                    var existeNoArquivoAntigo = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(item.NumeroTItulo, idCarteira, valorSacadoImportado);
                    id += existeNoArquivoAntigo == "" ? "" : $"Número Documento Duplicado - {existeNoArquivoAntigo}; ";
                }
                #endregion

                #region TALNETRA
                // Each custom rule carries a SQL template that is filled with string.Format. Text
                // values have their single quotes doubled and decimals are written with a dot, so
                // they fit as SQL literals.
                if (executarAlgoritimo)
                {
                    var dataEmissaoNF = item.DataEmissaoNF;
                    var cedenteSanitize = valorCedenteImportado?.Replace("'", "''");
                    var sacadoSanitize = valorSacadoImportado?.Replace("'", "''");
                    var codigoIdDocumento = item.CodigoIdDocumento?.Replace("'", "''");
                    var dataVencimento = item.DataVencimento;
                    var valorNominalSacado = item.ValorNominalSacado.ToString().Replace(",", ".");
                    var valorPresenteTitulo = item.ValorPresenteTitulo.ToString().Replace(",", ".");
                    var numeroTitulo = item.NumeroTItulo?.Replace("'", "''");
                    var avalistaDevedor = string.Empty;
                    var coobrigacaoCedente = item.CoobrigacaoCedente?.Replace("'", "''");
                    // Both counts run over the whole batch and include the record itself, so a
                    // unique value gives 1.
                    var sacadoDuplicado = dados.Count(x => x.NumeroTituloBanco == item.NumeroTituloBanco);
                    var numeroTituloDuplicado = dados.Count(x => x.NumeroTItulo == item.NumeroTItulo);

                    foreach (var regra in algoritmos)
                    {
                        // A new data access object is opened and disposed for every rule of every
                        // record.
                        using (var repositorio = new SATDao(_connectionStringRec))
                        {
                            // The argument order fixes the placeholder indices the templates rely
                            // on. {0} is the portfolio id, {1} the emission date, {2} and {3} the
                            // rule variables, {4} the cedente and {5} the sacado, continuing
                            // through {15}, the title-number count, and {16}, an empty string.
                            var query = string.Format(regra.Query.Consulta, idCarteira.ToString(), dataEmissaoNF.ConvertDateSql(),
                                regra.Variavel1, regra.Variavel2, cedenteSanitize, sacadoSanitize, codigoIdDocumento,
                                dataVencimento.ConvertDateSql(), valorNominalSacado, valorPresenteTitulo, numeroTitulo,
                                avalistaDevedor, coobrigacaoCedente, connectionStringCnab, sacadoDuplicado.ToString(),
                                numeroTituloDuplicado.ToString(), "");
                            var validarRegra = repositorio.ConsultaWithQueryParam<AlgoritmoElegibilidadeDTO>(query).FirstOrDefault();

                            // Retorno 1 adds the rule's short title as a reason, and 2 adds an
                            // error reason asking for support. Any other value, or no row at all,
                            // adds nothing.
                            if (validarRegra?.Retorno == 1)
                                id += $"{regra.Query.TituloResumido};";
                            else if (validarRegra?.Retorno == 2)
                                id += $"ERRO ao aplicar regra: {regra.Query.TituloResumido}. Acionar o suporte!;";
                        }
                    }
                }
                #endregion

                item.MotivosElegibilidade = id;
                // Any collected reason, including an error from a custom rule, makes the record
                // Rejeitado.
                item.StatusElegibilidade = string.IsNullOrEmpty(id) ? "Aceito" : "Rejeitado";
            }

            return dados;

        }
    }
}
