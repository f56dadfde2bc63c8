/*
 * Runs eligibility rules over imported receivables assignment records for one portfolio and marks
 * each record accepted or rejected. The entry method first loads the portfolio's eligibility
 * exceptions by document number. Records not tied to an exception go through the standard rule
 * pass; records tied to an exception go through the exception pass, grouped per exception. The
 * standard pass checks each record in turn against the portfolio's enabled limits (dates,
 * duplicates, concentration, overdue days, assignment rate, nominal and acquisition values,
 * CPF/CNPJ validity, registrations, credit limit) and any SQL eligibility algorithms attached to
 * the portfolio. It then writes the reasons, the status and the list of applied criteria back onto
 * the record.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao.PadraoRec;
using EvraTix.Dados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Returns the records with eligibility filled in. When the portfolio has no exceptions,
        /// the whole list goes through the standard pass. Otherwise the result lists the
        /// standard-pass records first, then the exception-pass records in exception order.
        /// </summary>
        public IEnumerable<ArquivoPadraoRecCessao> RodarElegibilidadePadraoRecCessao(CarteiraModel dadosCarteira, List<ArquivoPadraoRecCessao> listaDados)
        {
            //consulta as Excecoes
            var excecoes = new CarteiraExcecaoElegibilidadeNegocio().ConsultaPorIdCarteira(dadosCarteira.Id);

            // Exceptions flagged as Cedente exclude records by assignor document; the others
            // exclude records by debtor document. Both sides are normalised with LimparCnpj before
            // comparing.
            if (excecoes.Any())
            {
                //aplicar regras nas demais
                var sacadosExcecao = excecoes.Where(x => x.Cedente == false).Select(x => x.CpfCnpj.LimparCnpj()).ToList();
                var cedentesExcecao = excecoes.Where(x => x.Cedente == true).Select(x => x.CpfCnpj.LimparCnpj()).ToList();

                // Records whose debtor matches a debtor exception, or whose assignor matches an
                // assignor exception, are held out of the standard pass.
                var assigment = listaDados
                    .Where(x => !sacadosExcecao.Contains(x.CpfCnpjSacado.TrimCompleto().LimparCnpj()))
                    .Where(x => !cedentesExcecao.Contains(x.CpfCnpjCedente.TrimCompleto().LimparCnpj())).ToList();

                // The standard pass mutates the records in place and returns the same list, so
                // later AddRange calls append to it.
                assigment = RodarElegibilidadeRemessaPadraoRec(assigment, dadosCarteira);

                // Records already handed to an earlier exception are tracked here, so a record
                // that matches two exceptions is evaluated only by the first one.
                var processados = new HashSet<ArquivoPadraoRecCessao>();
                // Unlike the exclusion above, this match ignores the exception's Cedente flag and
                // compares its document with both the debtor and the assignor of each record.
                foreach (var excecao in excecoes)
                {
                    //separa o dados
                    var listaExcecao = listaDados
                        .Where(x => !processados.Contains(x))
                        .Where(x => excecao.CpfCnpj.LimparCnpj().Equals(x.CpfCnpjSacado.TrimCompleto().LimparCnpj()) ||
                                    excecao.CpfCnpj.LimparCnpj().Equals(x.CpfCnpjCedente.TrimCompleto().LimparCnpj())).ToList();
                    // The set is updated before the exception pass runs, so the next iteration
                    // already skips these records.
                    processados.UnionWith(listaExcecao);

                    var revisaoAgendamento = RodarElegibilidadeRemessaPadraoRecExcecao(listaExcecao, dadosCarteira, excecao);

                    // Records handled under an exception are appended after the standard ones.
                    if (revisaoAgendamento.Any())
                        assigment.AddRange(revisaoAgendamento);
                }

                return assigment;
            }

            return RodarElegibilidadeRemessaPadraoRec(listaDados, dadosCarteira);
        }

        /// <summary>
        /// Returns the portfolio's net worth as text with '.' as the decimal separator, ready to be
        /// placed into the algorithm SQL. The latest dashboard net worth is preferred; when there
        /// is none, it falls back to the portfolio's current value (0 when null). Any exception
        /// returns "0".
        /// </summary>
        private string BuscarPLCarteira(int idCarteiraREC)
        {
            // The default "0" stays the result if any lookup below throws.
            string plCarteiraStr = "0";
            try
            {
                var negocioCarteira = new CarteiraNegocio();

                var dadosCarteira = negocioCarteira.ConsultaCarteiraByIdComVinculadas(idCarteiraREC);

                var negocio = new DashBoardNegocio();

                // The dashboard is queried by the portfolio's CodigoPas, not by its Id.
                var quadroResumoModel = negocio.ConsultaUltimoPatrimonioCarteira(dadosCarteira.CodigoPas.ToString());
                if (quadroResumoModel == null)
                {
                    // The comma is replaced because ToString follows the current culture, so a
                    // value printed as 1234,56 becomes 1234.56.
                    plCarteiraStr = dadosCarteira.ValorAtual.GetValueOrDefault().ToString().Replace(",", ".");
                }
                else
                    plCarteiraStr = quadroResumoModel.Valor.ToString().Replace(",", ".");
            }
            catch (Exception)
            {
                return plCarteiraStr;
            }

            return plCarteiraStr;
        }

        /// <summary>
        /// Applies the standard rules to every record in listaDados and returns the same list. The
        /// portfolio-wide lookups below run once, before the loop; the per-record checks each
        /// append a reason to statusCriticas.
        /// </summary>
        private List<ArquivoPadraoRecCessao> RodarElegibilidadeRemessaPadraoRec(List<ArquivoPadraoRecCessao> listaDados, CarteiraModel dadosCarteira)
        {
            int idCarteira = dadosCarteira.Id;
            // These are the base criteria text for every record; algorithm titles are appended per
            // record later.
            string criteriosAplicados = VerificaCriteriosAplicados(dadosCarteira);

            // verifica se existe algum cedente na carteira e busca-os
            IEnumerable<CedenteModel> cedentesAprovados = new List<CedenteModel>() { };
            // The approved-assignor list is loaded only when registration checking is on. It is
            // needed both for the registration check and for the credit-limit check, which sits
            // inside that same flag.
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
            {
                cedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();
            }
            // verifica se existe algum sacado na carteira e busca-os
            IEnumerable<string> sacadosAprovados = new List<string>() { };
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
            {
                sacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }
            var negocioMonitoramentoPeriodo = new MonitoramentoPeriodoNegocio();

            // A null result is replaced by an empty list, so the check below never sees null.
            IEnumerable<MonitoramentoPeriodoModel> listMonitoramentosPeriodo = negocioMonitoramentoPeriodo.ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel dadosMonitoramentoPeriodo = null;
            if (listMonitoramentosPeriodo.Any())
            {
                // Only the monitoring period with the latest DataFim supplies the concentration
                // limits.
                dadosMonitoramentoPeriodo = listMonitoramentosPeriodo.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            //buscar dias inadimplencia de titulos
            int diasInadimplenciaTitulo = dadosCarteira.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault(0);
            // The overdue-debtor check needs the flag to equal 1 and a positive number of days.
            // The same day count also drives the overdue-title rule further down.
            var habilitarSacadoInadimplenteDias = dadosCarteira.ElegibilidadeAceitaSacadoInadimplente == 1 && diasInadimplenciaTitulo > 0;
            List<string> sacadosInadimplentesListagem = new List<string>();
            if (habilitarSacadoInadimplenteDias)
            {
                //buscar sacados inadimplentes
                sacadosInadimplentesListagem = ConsultaSacadosInadimplentes(dadosCarteira.Id, diasInadimplenciaTitulo).Select(x => x.CpfCnpjSacado).ToList();
            }

            //listar algoritmos de elegibilidade
            var listaElegibilidade = new CarteiraAlgoritmosElegibilidadeNegocio().ConsultaPorIdCarteira(idCarteira);
            // Algorithm rules run only when at least one is configured.
            var habilitarAlgoritmos = listaElegibilidade != null && listaElegibilidade.Any();
            // Net worth is fetched once and reused in every algorithm query.
            string plCarteiraStr = BuscarPLCarteira(idCarteira);

            foreach (var item in listaDados)
            {
                // Reasons accumulate as text; an empty string at the end means the record is
                // accepted.
                var statusCriticas = "";
                var criteriosItem = criteriosAplicados;

                if (item.DataEmissaoTitulo > item.DataVencimento)
                {
                    statusCriticas += "Data de emissão do título maior que a data de vencimento.";
                }

                var habilitarRemessaNumeroDocumento = dadosCarteira.HabilitarElegibilidadeNumeroDocumento;
                if (habilitarRemessaNumeroDocumento)
                {
                    // Two duplicate checks run: one against earlier REC remittances on the
                    // acquisition date, and one against movements for the same debtor. A non-empty
                    // documentoOrigem names the document that was found.
                    var existDocumento = new ImportacaoNegocio().ConsultaExisteDocumentoRemessaREC(item.NumeroDocumento, idCarteira, item.DataAquisicaoTitulo);
                    statusCriticas += (existDocumento) ? "Número Documento Duplicado; " : "";

                    var documentoOrigem = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(item.NumeroDocumento, idCarteira, item.CpfCnpjSacado);
                    statusCriticas += documentoOrigem == "" ? "" : "Número Documento Duplicado - " + documentoOrigem + "; ";
                }

                // The concentration checks run only when the portfolio has a monitoring period. A
                // limit that is null defaults to 0, and any concentration at or above the limit is
                // flagged.
                if (dadosMonitoramentoPeriodo != null)
                {
                    //verifica a concentração do Cedente
                    var habilitarElegibilidadeConcentracaoCedente = dadosMonitoramentoPeriodo.HabilitarConcentracaoCedente;
                    if (habilitarElegibilidadeConcentracaoCedente)
                    {
                        var valorConcentracaoCedente = CalcularElegibilidadeConcentracaoCedente(item.CpfCnpjCedente, item.ValorNominal, idCarteira, item.DataAquisicaoTitulo);
                        statusCriticas += valorConcentracaoCedente >= dadosMonitoramentoPeriodo.MaximoConcentracaoCedente.GetValueOrDefault(0) ? "Concentração Cedente;" : "";
                    }

                    var habilitarElegibilidadeConcentracaoSacado = dadosMonitoramentoPeriodo.HabilitarConcentracaoSacado;
                    if (habilitarElegibilidadeConcentracaoSacado)
                    {
                        var valorConcentracaoSacado = CalcularElegibilidadeConcentracaoSacado(item.CpfCnpjSacado, item.ValorNominal, idCarteira, item.DataAquisicaoTitulo);
                        statusCriticas += valorConcentracaoSacado >= dadosMonitoramentoPeriodo.MaximoConcentracaoSacado.GetValueOrDefault(0) ? "Concentração Sacado;" : "";
                    }
                }

                if (habilitarSacadoInadimplenteDias)
                {
                    // The stored overdue list is compared with the record's debtor after trimming
                    // and LimparCnpj.
                    statusCriticas += sacadosInadimplentesListagem.Contains(item.CpfCnpjSacado.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }

                var habilitarElegibilidadeConcentracaoTipoTitulo = dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo;
                // Type concentration is computed from the acquisition value, not the nominal
                // value.
                if (habilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var valorConcentracaoTipoTitulo = CalcularElegibilidadeConcentracaoTitulo(item.TipoTitulo, item.ValorAquisicao);
                    // The record is flagged when the computed concentration is at or above the
                    // portfolio limit (0 when null).
                    statusCriticas += valorConcentracaoTipoTitulo >= dadosCarteira.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault(0) ? "Concentração Título;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo
                    || dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo
                    || dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // busca a quantidade de dias do calculo só aqui para não ter processamento desnecessário! #performance
                    // O cálculo esta retornando positivo quando o titulo esta vencido (o certo é negativo)
                    var prazoVencimento = item.DataVencimento > item.DataAquisicaoTitulo ? 0 : CalcularElegibilidadePrazoVencimento(item.DataVencimento, item.DataAquisicaoTitulo) * -1;
                    // prazoAVencer is used for the maximum and minimum term checks.
                    // prazoVencimento is 0 when the due date is after the acquisition date;
                    // otherwise it is the negated day count.
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(item.DataVencimento, item.DataAquisicaoTitulo);
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        statusCriticas += prazoAVencer > dadosCarteira.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault(0) ? "Prazo Vencimento Máximo;" : "";
                    }
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        statusCriticas += prazoAVencer < dadosCarteira.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault(0) ? "Prazo Vencimento Mínimo;" : "";
                    }
                    // When diasInadimplenciaTitulo is 0, the right side becomes prazoVencimento
                    // itself, so the comparison is x > x, which is false, and no "Título Vencido"
                    // is added. Otherwise the record is flagged when prazoVencimento exceeds that
                    // many days.
                    if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (diasInadimplenciaTitulo == 0 ? prazoVencimento : diasInadimplenciaTitulo)) // se não possui dias de inadimplencia habilitada mas deixou vencidos aceitos
                    {
                        statusCriticas += "Título Vencido;";
                    }
                }

                var habilitarElegibilidadeInadiplencia = dadosCarteira.HabilitarElegibilidadeInadiplencia;
                if (habilitarElegibilidadeInadiplencia)
                {
                    var valorInadiplença = CalcularElegibilidadeInadimplencia(item.CpfCnpjSacado, idCarteira);
                    // Any positive overdue amount for the debtor flags the record.
                    statusCriticas += valorInadiplença > 0 ? "Inadimplência Sacado;" : "";
                }

                var habilitarElegibilidadeTaxaCessao = dadosCarteira.HabilitarElegibilidadeTaxaCessao;
                if (habilitarElegibilidadeTaxaCessao)
                {
                    // The rate comes from the nominal over acquisition ratio. For example, nominal
                    // 110 and acquisition 100 give 10; an acquisition of 0 gives 0.
                    var taxaTitulo = item.ValorAquisicao == 0 ? 0 : (item.ValorNominal / item.ValorAquisicao - 1) * 100;
                    decimal taxaCessao = 0;
                    int elegibilidadeMensurarBasePara = dadosCarteira.BasePeriodo.GetValueOrDefault(0);
                    // A base below EFatorDeCalculo.Indefinido uses the raw rate unchanged.
                    // Otherwise the rate is rescaled by business days: 21 for Mensal, and 252 for
                    // any other value.
                    if (elegibilidadeMensurarBasePara < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessao = taxaTitulo;
                    }
                    else
                    {
                        // Worked example: a rate of 10 gives a factor of 1.1. With 42 business
                        // days on the Mensal base, 1.1^(21/42) is about 1.0488, so taxaCessao is
                        // about 4.88. With 0 business days the exponent is 1, and the result
                        // equals the raw rate.
                        decimal uteis = new DatasNegocio().QuantidadeDiasUteis(item.DataAquisicaoTitulo, item.DataVencimento);
                        double taxaCessaoMensal = 0;
                        double taxaPercentual = Convert.ToDouble((taxaTitulo / 100) + 1) * 100;
                        double fatorTaxa = (taxaPercentual / 100);
                        if (elegibilidadeMensurarBasePara == (int)EFatorDeCalculo.Mensal)
                        {
                            decimal valorfixo21 = 21;
                            decimal num = uteis == 0 ? 1 : valorfixo21 / uteis;
                            taxaCessaoMensal = Math.Pow(fatorTaxa, (double)num);
                        }
                        else
                        {
                            decimal valorfixo252 = 252;
                            decimal num = uteis == 0 ? 1 : valorfixo252 / uteis;
                            taxaCessaoMensal = Math.Pow(fatorTaxa, (double)num);
                        }
                        taxaCessao = (decimal)(taxaCessaoMensal - 1) * 100;
                    }

                    var valorMinimo = dadosCarteira.ElegibilidadeTaxaCessaoMinima.GetValueOrDefault(0);
                    var valorMaximo = dadosCarteira.ElegibilidadeTaxaCessaoMaxima.GetValueOrDefault(0);
                    // The rate must fall within the closed range [minimum, maximum]. When both are
                    // null they become 0, and only a rate of exactly 0 passes.
                    statusCriticas += valorMinimo <= taxaCessao && taxaCessao <= valorMaximo ? "" : "Taxa Cessão;";
                }

                var habilitarElegibilidadeValorNominalMaximo = dadosCarteira.HabilitarElegibilidadeValorNominalMaximo;
                if (habilitarElegibilidadeValorNominalMaximo)
                {
                    // Each of the following four value limits defaults to 0 when null. The maximum
                    // checks use a strict >, and the minimum checks use a strict <.
                    var valorNominalMaximo = dadosCarteira.ElegibilidadeValorNominalMaximo.GetValueOrDefault(0);
                    var valorNominal = item.ValorNominal;
                    statusCriticas += valorNominal > valorNominalMaximo ? "Valor Nominal Máximo;" : "";
                }

                var habilitarElegibilidadeValorNominalMinimo = dadosCarteira.HabilitarElegibilidadeValorNominalMinimo;
                if (habilitarElegibilidadeValorNominalMinimo)
                {
                    var valorNominalMinimo = dadosCarteira.ElegibilidadeValorNominalMinimo.GetValueOrDefault(0);
                    var valorNominal = item.ValorNominal;
                    statusCriticas += valorNominal < valorNominalMinimo ? "Valor Nominal Mínimo;" : "";
                }

                var habilitarElegibilidadeValorAquisicaoMaximo = dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo;
                if (habilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var valorAquisicaoMaximo = dadosCarteira.ElegibilidadeValorAquisicaoMaximo.GetValueOrDefault(0);
                    var valorAquisicao = item.ValorAquisicao;
                    statusCriticas += valorAquisicao > valorAquisicaoMaximo ? "Valor Aquisição Máximo;" : "";
                }

                var habilitarElegibilidadeValorAquisicaoMinimo = dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo;
                if (habilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valorAquisicaoMinimo = dadosCarteira.ElegibilidadeValorAquisicaoMinimo.GetValueOrDefault(0);
                    var valorAquisicao = item.ValorAquisicao;
                    statusCriticas += valorAquisicao < valorAquisicaoMinimo ? "Valor Aquisição Mínimo;" : "";
                }
                var valorCedenteImportado = item.CpfCnpjCedente.TrimCompleto().LimparCnpj();
                // The document is rejected only if it passes neither the CPF nor the CNPJ
                // validation.
                if (!valorCedenteImportado.ValidarCPF() && !valorCedenteImportado.ValidarCNPJ())
                {
                    statusCriticas += "Cedente CPF/CNPJ " + valorCedenteImportado + " inválido;";
                }

                var habilitarElegibilidadeCadastroCedente = dadosCarteira.HabilitarElegibilidadeCadastroCedente;
                if (habilitarElegibilidadeCadastroCedente)
                {
                    // The approved list is compared with the normalised document, so a stored
                    // value with formatting would not match.
                    statusCriticas += !cedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "Cadastro Cedente;" : "";

                    // se o cadastro está sendo usado para validar limite, busca o cedente na listagem de cedentesAprovado
                    if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN ||
                        dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var cedente = cedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        // The limit applies only when the assignor is approved and has a positive
                        // limit. The VN rule takes priority when both VN and VPA are enabled.
                        if (cedente?.LimiteCredito != null && cedente.LimiteCredito > 0)
                        {
                            var isVN = dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN;
                            var operacao = isVN ? item.ValorNominal : item.ValorAquisicao;
                            var estoque = BuscarEstoque(idCarteira, valorCedenteImportado, isVN);
                            // The record fails when this operation plus the assignor's existing
                            // stock, both measured in the same basis, exceeds the limit.
                            statusCriticas += (operacao + estoque) > cedente?.LimiteCredito ? isVN ? "Limite Crédito VN;" : "Limite Crédito VPA;" : "";
                        }
                    }
                }

                var valorSacadoImportado = item.CpfCnpjSacado.TrimCompleto().LimparCnpj();
                if (!valorSacadoImportado.ValidarCPF() && !valorSacadoImportado.ValidarCNPJ())
                {
                    statusCriticas += "Sacado CPF/CNPJ " + valorSacadoImportado + " inválido;";
                }
                else
                {
                    // The person-type rule runs only for a valid document: Ambos accepts either,
                    // Fisica requires a CPF, and any other value requires a CNPJ.
                    switch (dadosCarteira.TipoPessoaSacadoEnum)
                    {
                        case TipoPessoaSacadoEnum.Ambos:
                            break;

                        case TipoPessoaSacadoEnum.Fisica:
                            if (!valorSacadoImportado.ValidarCPF())
                            {
                                statusCriticas += "Sacado CPF/CNPJ " + valorSacadoImportado + " não é uma pessoa física;";
                            }
                            break;

                        default:
                            if (!valorSacadoImportado.ValidarCNPJ())
                            {
                                statusCriticas += "Sacado CPF/CNPJ " + valorSacadoImportado + " não é uma pessoa jurídica;";
                            }
                            break;
                    }
                }

                var habilitarElegibilidadeCadastroSacado = dadosCarteira.HabilitarElegibilidadeCadastroSacado;
                if (habilitarElegibilidadeCadastroSacado)
                {
                    statusCriticas += !sacadosAprovados.Contains(valorSacadoImportado) ? "Cadastro Sacado;" : "";
                }

                if (habilitarAlgoritmos)
                {
                    var dataEmissao = item.DataEmissaoTitulo;
                    // Single quotes are doubled because these values are inserted as text into the
                    // rule's SQL through String.Format. Decimals get '.' for the same reason.
                    var valorCedente = valorCedenteImportado?.Replace("'", "''");
                    var valorSacado = valorSacadoImportado?.Replace("'", "''");
                    var valorTipoTitulo = item.TipoTitulo?.Replace("'", "''");
                    var vencimento = item.DataVencimento;
                    var valorNominal = item.ValorNominal.ToString().Replace(",", ".");
                    var valorAquisicao = item.ValorAquisicao.ToString().Replace(",", ".");
                    var numeroDocumento = item.NumeroDocumento?.Replace("'", "''");
                    var negociacaoSacado = String.Empty;
                    var coobrigacao = item.Coobrigacao?.Replace("'", "''");
                    // These counts cover the list passed to this method, so in the exception flow
                    // they count only the non-exception records.
                    int registrosSeuNumero = listaDados.Where(x => x.SeuNumero == item.SeuNumero).Count();
                    int registrosNumeroDocumento = listaDados.Where(x => x.NumeroDocumento == item.NumeroDocumento).Count();

                    // Every configured rule adds its title to the record's criteria, whether it
                    // passes or not.
                    foreach (var regra in listaElegibilidade)
                    {
                        criteriosItem += (regra.Query.TituloResumido + ";");
                        using (var sql = new SATDao(_connectionStringRec))
                        {
                            // Placeholders are positional: {0} is the portfolio id, {1} the issue
                            // date, {2} and {3} the rule variables, and so on up to {16}, which is
                            // an empty string. {11} is always empty.
                            var query = String.Format(regra.Query.Consulta, idCarteira.ToString(),
                                                                            dataEmissao.ConvertDateSql(),
                                                                            regra.Variavel1, regra.Variavel2,
                                                                            valorCedente, valorSacado, valorTipoTitulo,
                                                                            vencimento.ConvertDateSql(),
                                                                            valorNominal, valorAquisicao, numeroDocumento,
                                                                            negociacaoSacado, coobrigacao, plCarteiraStr,
                                                                            registrosSeuNumero.ToString(), registrosNumeroDocumento.ToString(), "");

                            // Only the first row returned is read.
                            var retornoBanco = sql.ConsultaWithQueryParam<AlgoritmoElegibilidadeDTO>(query).FirstOrDefault();

                            // A Retorno of 1 adds the rule title as a reason and 2 adds an error
                            // message. Null or any other value adds nothing.
                            if (retornoBanco?.Retorno == 1)
                                statusCriticas += regra.Query.TituloResumido + ";";
                            else if (retornoBanco?.Retorno == 2)
                                statusCriticas += "ERRO ao aplicar regra: " + regra.Query.TituloResumido + ". Acionar o suporte!;";
                        }
                    }
                }

                item.MotivosElegibilidade = statusCriticas;
                // Any reason at all, including an algorithm error message, makes the record
                // "Rejeitado".
                item.StatusElegibilidade = string.IsNullOrEmpty(statusCriticas) ? "Aceito" : "Rejeitado";
                item.CriteriosAplicados = criteriosItem;
            }

            return listaDados;
        }
    }
}
