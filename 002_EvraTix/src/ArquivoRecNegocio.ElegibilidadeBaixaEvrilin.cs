/*
 * Decides whether each title in an imported remittance list is eligible for a portfolio, and reads
 * settlement lines from a semicolon-separated text stream. Both eligibility routines follow the
 * same steps. They load the reference lists that the settings switch on and pick the monitoring
 * period with the latest DataFim. Then they test each record against a fixed sequence of rules,
 * appending one reason per failed rule to a single string that becomes MotivosElegibilidade; an
 * empty string gives Aceito, anything else Rejeitado. The main routine reads its limits from the
 * CarteiraModel and also runs per-portfolio SQL rules, while the exception routine reads them from
 * a CarteiraExcecaoElegibilidade and runs a shorter set. Both change the records they receive and
 * return the same list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Hosting;
using Atlas.Rec.Utils.Utils;
using AutoMapper;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao.Evrilin;
using EvraTix.Dados;
using ClosedXML.Excel;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.IO.Compression;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection.Emit;
using System.Data.Common;
using ALROREN.Model.Enum;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        #region Privados

        /// <summary>
        /// Applies the portfolio's eligibility rules to every record in dados, writing
        /// MotivosElegibilidade and StatusElegibilidade on each and returning the same list
        /// instance. Reference data is loaded once before the loop. The concentration, duplicate,
        /// default and stock checks and each SQL rule query storage per record, so cost grows with
        /// records times enabled rules. An empty dados still runs the setup queries and comes back
        /// unchanged.
        /// </summary>
        private List<ArquivoRemessaEvrilin> RodarElegibilidadeRemessaEvrilin(List<ArquivoRemessaEvrilin> dados, CarteiraModel dadosCarteira)
        {

            var idCarteira = dadosCarteira.Id;

            // Each reference list starts empty and is filled only when its setting is on, so later
            // Any() calls and lookups stay valid when a rule is off.
            IEnumerable<CedenteModel> cedentesAprovados = new List<CedenteModel>();
            IEnumerable<string> sacadosAprovados = new List<string>();
            IEnumerable<DadosSacadoEspecieDTO> especiesProibidas = new List<DadosSacadoEspecieDTO>();
            IEnumerable<DadosSacadoCedenteDTO> unioesProibidas = new List<DadosSacadoCedenteDTO>();
            // ToList holds the approved cedentes in memory; the per-record Select and
            // FirstOrDefault below scan that list each time.
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                cedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                sacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            if (dadosCarteira.HabilitarElegibilidadeEspecieEmpresa)
                especiesProibidas = new SacadoNegocio().ConsultaCpfCnpjEspeciesProibidas();
            if (dadosCarteira.HabilitarElegibilidadeUniaoEstavelEmpresa)
                unioesProibidas = new SacadoBBNegocio().ConsultaCpfCnpjUniaoProibida();
            // A null result from the period lookup is replaced with an empty list. With no period,
            // periodoModel stays null and the cedente, sacado and duplicate-document checks are
            // skipped for every record.
            IEnumerable<MonitoramentoPeriodoModel> periodosModel = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(dadosCarteira.Id) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel periodoModel = null;
            // When several periods exist, the one with the latest DataFim supplies the
            // concentration switches and maxima.
            if (periodosModel.Any())
                periodoModel = periodosModel.OrderByDescending(x => x.DataFim).FirstOrDefault();

            // A portfolio without a concentration start date falls back to today's date, so the
            // later cast to DateTime never meets a null.
            var dataInicioConcentracao = dadosCarteira.DataInicioConcentracao;
            if (dataInicioConcentracao == null)
                dataInicioConcentracao = DateTime.Now.Date;

            //Obter os dados de inadimplência de sacado
            int diasInadimplentes = dadosCarteira.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault(0);
            // The default-payer check needs both the acceptance setting equal to 1 and a positive
            // day count; with 0 days the list query is skipped. The same day count is reused below
            // as the tolerance for overdue titles.
            bool analisaInadinplente = dadosCarteira.ElegibilidadeAceitaSacadoInadimplente == 1 && diasInadimplentes > 0;
            var listaSacadoInadimplente = new List<string>();
            // Only the payer documents are kept, so the check inside the loop is a plain string
            // membership test.
            if (analisaInadinplente)
                listaSacadoInadimplente = ConsultaSacadosInadimplentes(dadosCarteira.Id, diasInadimplentes).Select(x => x.CpfCnpjSacado).ToList();

            //Obter lista de algoritmos externos de elegibilidade
            IEnumerable<CarteiraAlgoritmosElegibilidade> algoritmosElegibilidades = new CarteiraAlgoritmosElegibilidadeNegocio().ConsultaPorIdCarteira(idCarteira) ?? new List<CarteiraAlgoritmosElegibilidade>();

            //Buscar PL Carteira para consultas no banco de dados
            string plCarteira = BuscarPLCarteira(idCarteira);

            // Each record is judged on its own and no rule stops early, so a record collects every
            // failing reason in the order the checks run.
            foreach (var registro in dados)
            {
                // Reasons are concatenated, most ending in a semicolon; the final status depends
                // only on whether this string is still empty.
                var mensagem = "";

                //Regras Criticas -  Data de emissão > Data vencimento
                if (registro.DataBase > registro.DataVencimento)
                {
                    // A title whose base date is after its due date is rejected whatever the
                    // portfolio settings are.
                    mensagem += "Data de emissão do título maior que a data de vencimento.";
                }

                //Concentração Cedente / Sacado / tipo de título
                if (periodoModel != null)
                {
                    //Concentração Cedente
                    if (periodoModel.HabilitarConcentracaoCedente)
                    {
                        // Rejects when the cedente's concentration from the helper reaches or
                        // passes the period maximum; a null maximum counts as 0, so any
                        // concentration of 0 or more is flagged.
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(registro.CpfCnpjCedente, registro.ValorParcela, idCarteira, (DateTime)dataInicioConcentracao, registro.DataBase, registro.DataVencimento);
                        mensagem += concentracaoCedente >= periodoModel.MaximoConcentracaoCedente.GetValueOrDefault(0) ? "Concentração Cedente;" : "";
                    }

                    //Concentração Sacado
                    if (periodoModel.HabilitarConcentracaoSacado)
                    {
                        // Same rule for the sacado: reaching the period maximum rejects, and a
                        // null maximum counts as 0.
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(registro.CpfCnpjSacado, registro.ValorParcela, idCarteira, (DateTime)dataInicioConcentracao, registro.DataBase, registro.DataVencimento);
                        mensagem += concentracaoSacado >= periodoModel.MaximoConcentracaoSacado.GetValueOrDefault(0) ? "Concentração Sacado;" : "";
                    }

                    //SacadoDocumento
                    var concentracaoSacadoDocumento = CalcularElegibilidadeConcentracaoSacadoDocumento(registro.CpfCnpjSacado, registro.NumeroDocumento, registro.CpfCnpjCedente);
                    // Runs only when a monitoring period exists. Any stored position with the same
                    // sacado document, document number and cedente marks the title as duplicated;
                    // the values are passed as imported, without the trimming and cleaning used
                    // for other checks.
                    mensagem += concentracaoSacadoDocumento > 0 ? "SacadoDocumento Duplicada;" : "";
                }
                if (analisaInadinplente)
                {
                    // The payer document is trimmed and cleaned before the lookup in the default
                    // list loaded before the loop.
                    mensagem += listaSacadoInadimplente.Contains(registro.CpfCnpjSacado.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }

                //concentração tipo de título
                if (dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    // Flags the title type when its concentration reaches the portfolio limit, a
                    // null limit acting as 0.
                    var concentracaoTipoTitulo = CalcularElegibilidadeConcentracaoTitulo(registro.TipoTitulo, registro.CustoEfetivoTotal, registro.ValorNominal);
                    mensagem += concentracaoTipoTitulo >= dadosCarteira.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault(0) ? "Concentração Título;" : "";
                }

                //Prazo de vencimento / inadimplencia sacado / Titulo vencido

                if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo || dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo || dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // prazoVencimento is 0 for a title due after its base date; otherwise it is
                    // the helper's result with its sign flipped, and that value is compared with
                    // the overdue tolerance below.
                    var prazoVencimento = registro.DataVencimento > registro.DataBase ? 0 : CalcularElegibilidadePrazoVencimento(registro.DataVencimento, registro.DataBase) * -1;
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(registro.DataVencimento, registro.DataBase);

                    // The maximum and minimum term checks both use prazoAVencer and are strict, so
                    // a term equal to a limit passes.
                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                        mensagem += prazoAVencer > dadosCarteira.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault(0) ? "Prazo Vencimento Máximo;" : "";

                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                        mensagem += prazoAVencer < dadosCarteira.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault(0) ? "Prazo Vencimento Mínimo;" : "";

                    // The overdue rule tolerates up to diasInadimplentes: with 5 days, a
                    // prazoVencimento of 6 adds Título Vencido and 5 does not. When
                    // diasInadimplentes is 0 the value is compared with itself, which is never
                    // greater, so the rule adds nothing.
                    if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (diasInadimplentes == 0 ? prazoVencimento : diasInadimplentes))
                        mensagem += "Título Vencido;";
                }

                if (dadosCarteira.HabilitarElegibilidadeInadiplencia)
                {
                    // Unlike the list-based check above, this asks the helper once per record with
                    // the uncleaned sacado document, and any positive count rejects.
                    int inadimplencia = CalcularElegibilidadeInadimplencia(registro.CpfCnpjSacado, idCarteira);
                    mensagem += inadimplencia > 0 ? "Inadimplência Sacado;" : "";
                }

                //Taxa de Cessão
                if (dadosCarteira.HabilitarElegibilidadeTaxaCessao)
                {
                    var taxaOperacao = registro.TaxaAno;
                    var taxaOperacaoAplicada = 0m;

                    // A null BasePeriodo counts as 0 and is then compared with the
                    // calculation-factor enum.
                    var basePeriodo = dadosCarteira.BasePeriodo.GetValueOrDefault(0);

                    // Base-period values below EFatorDeCalculo.Indefinido take TaxaAno as it
                    // stands. Any other value converts the rate using the business days between
                    // DataBase and DataVencimento.
                    if (basePeriodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaOperacaoAplicada = taxaOperacao;
                    }
                    else
                    {
                        var qtdDias = new DatasNegocio().QuantidadeDiasUteis(registro.DataBase, registro.DataVencimento);
                        // Raises the factor (1 + taxa/100) to 21 divided by the business days for
                        // a monthly base, or 252 divided by them otherwise. For example, TaxaAno 2
                        // with a monthly base over 42 business days gives 1.02^0.5, about 1.00995.
                        // With 0 business days the exponent is taken as 1, avoiding a decimal
                        // division by zero and leaving the rate unchanged.
                        var percentualComposto = qtdDias == 0 ? (double)(taxaOperacao / 100 + 1) : Math.Pow((double)(taxaOperacao / 100 + 1), (double)((basePeriodo == (int)EFatorDeCalculo.Mensal ? 21m : 252m) / qtdDias));

                        // Turns the factor back into a percentage: 1.00995 becomes about 0.995.
                        taxaOperacaoAplicada = (decimal)(percentualComposto - 1) * 100;
                    }

                    // Both bounds are inclusive and become 0 when null, so with no maximum set
                    // only rates of 0 or less that also meet the minimum pass.
                    mensagem +=  (dadosCarteira.ElegibilidadeTaxaCessaoMinima.GetValueOrDefault(0) <= taxaOperacaoAplicada && taxaOperacaoAplicada <= dadosCarteira.ElegibilidadeTaxaCessaoMaxima.GetValueOrDefault(0))? "" : "Taxa Cessão;";
                }

                //Valores máximo e mínimo nominal /valor aquisição
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMaximo)
                {
                    // Nominal-value limits are strict and a null limit counts as 0, so a maximum
                    // left null rejects every positive nominal value.
                    var valorNominalMaximo = dadosCarteira.ElegibilidadeValorNominalMaximo.GetValueOrDefault(0);
                    var valorNominalAtual = registro.ValorNominal;
                    mensagem += valorNominalAtual > valorNominalMaximo ? "Valor Nominal Máximo;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var valorNominalMinimo = dadosCarteira.ElegibilidadeValorNominalMinimo.GetValueOrDefault(0);
                    var valorNominalAtual = registro.ValorNominal;
                    mensagem += valorNominalAtual < valorNominalMinimo ? "Valor Nominal Mínimo;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    // The acquisition-value limits are checked against ValorParcela, not
                    // ValorAquisicao.
                    var valorAquisicaoMaximo = dadosCarteira.ElegibilidadeValorAquisicaoMaximo.GetValueOrDefault(0);
                    var valorAquisicaoAtual = registro.ValorParcela;
                    mensagem += valorAquisicaoAtual > valorAquisicaoMaximo ? "Valor Aquisição Máximo;" : "";
                }
                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valorAquisicaoMinimo = dadosCarteira.ElegibilidadeValorAquisicaoMinimo.GetValueOrDefault(0);
                    var valorAquisicaoAtual = registro.ValorParcela;
                    mensagem += valorAquisicaoAtual < valorAquisicaoMinimo ? "Valor Aquisição Mínimo;" : "";
                }

                //Cadastro Cedente, limite VN e VPA
                string valorCedenteImportado = registro.CpfCnpjCedente.TrimCompleto().LimparCnpj();

                // The cedente document is trimmed and cleaned once, then reused by the
                // registration, credit-limit, union and SQL-rule checks. It counts as invalid only
                // when it passes neither the CPF nor the CNPJ validator.
                if (!ValidadorCPF.ValidarCPF(valorCedenteImportado) && !ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                    mensagem += $"Cedente CPF/CNPJ {valorCedenteImportado} inválido;";

                if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                {
                    // Registration is an exact string match against the approved cedentes' CpfCnpj
                    // values.
                    mensagem += cedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";
                    if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN || dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        // The credit limit is checked only for a cedente found among the approved
                        // ones with a positive LimiteCredito. A cedente that is not found was
                        // already flagged above and gets no limit reason.
                        var cedenteFound = cedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        if (cedenteFound?.LimiteCredito != null && cedenteFound?.LimiteCredito > 0)
                        {
                            // When both the VN and the VPA limits are enabled, only the nominal
                            // one is checked, because verificarVN is then true.
                            var verificarVN = dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN;
                            var valorTitulo = verificarVN ? registro.ValorNominal : registro.ValorParcela;
                            // The cedente's current stock comes from BuscarEstoque in the same
                            // measure, nominal or installment, as valorTitulo.
                            var valorEstoque = BuscarEstoque(idCarteira, valorCedenteImportado, verificarVN);

                            // Rejects when the new title would push the total past the limit. With
                            // a limit of 100000, stock of 95000 and a title of 6000 the total is
                            // 101000, which adds the VN or VPA reason; a total exactly equal to
                            // the limit passes.
                            mensagem += valorTitulo + valorEstoque > cedenteFound?.LimiteCredito
                                ? verificarVN ? "Limite Crédito VN;" : "Limite Crédito VPA;"
                                : "";
                        }
                    }
                }

                //Cadastro Sacado
                var valorSacadoImportado = registro.CpfCnpjSacado.TrimCompleto().LimparCnpj();
                // An invalid sacado document is reported and the person-type rule is skipped; that
                // rule runs only on a document that passes CPF or CNPJ validation.
                if (!ValidadorCPF.ValidarCPF(valorSacadoImportado) && !ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                    mensagem += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";
                else
                {
                    if (dadosCarteira.TipoPessoaSacadoEnum != 0)
                    {
                        // A TipoPessoaSacadoEnum of 1 demands a CPF and any other non-zero value
                        // demands a CNPJ.
                        if (Convert.ToInt32(dadosCarteira.TipoPessoaSacadoEnum) == 1)
                        {
                            // The document is left-padded with zeros to 11 digits, so a shorter
                            // number is still tested as a CPF.
                            if (!ValidadorCPF.ValidarCPF(valorSacadoImportado.PadLeft(11, '0')))
                                mensagem += $"Sacado CPF/CNPJ {valorSacadoImportado} não é uma pessoa física;";
                        }
                        else
                        {
                            if (!ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                                mensagem += $"Sacado CPF/CNPJ {valorSacadoImportado} não é uma pessoa jurídica;";
                        }
                    }
                }

                // Sacado registration is an exact string match against the approved documents,
                // using the cleaned value.
                if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                    mensagem += sacadosAprovados.Contains(valorSacadoImportado) ? "" : "Cadastro Sacado;";

                // The block is entered when either list has entries, but each rule inside is still
                // gated by its own enable flag.
                if (especiesProibidas.Any() || unioesProibidas.Any())
                {
                    // A forbidden union is keyed on the pair of this cedente and this sacado; a
                    // forbidden species is keyed on the sacado alone.
                    DadosSacadoCedenteDTO uniao = unioesProibidas.FirstOrDefault(x => x.CnpjCedente.Equals(valorCedenteImportado) && x.CpfCnpjSacado.Equals(valorSacadoImportado));
                    DadosSacadoEspecieDTO proibida = especiesProibidas.FirstOrDefault(x => x.CpfCnpj.Equals(valorSacadoImportado));

                    // The Status flags reverse the outcome: when true, a match is tolerated and no
                    // reason is added.
                    var regraProibida = dadosCarteira.HabilitarElegibilidadeEspecieEmpresaStatus;
                    var regraUniao = dadosCarteira.HabilitarElegibilidadeUniaoEstavelEmpresaStatus;

                    mensagem += dadosCarteira.HabilitarElegibilidadeUniaoEstavelEmpresa ? (uniao == null ? "" : regraUniao ? "" : "União não permitida;") : "";
                    mensagem += dadosCarteira.HabilitarElegibilidadeEspecieEmpresa ? (proibida == null ? "" : regraProibida ? "" : $"Espécie {proibida.Especie} proibida para esta empresa") : "";
                }

                //Algoritmos dinamicos extras de elegibilidade
                if (algoritmosElegibilidades.Any())
                {
                    // Only the date part of DataImportacao is sent to the SQL rules.
                    var normalizarDataImportacao = registro.DataImportacao.Date;

                    // Every configured SQL rule runs for every record, each with its own DAO
                    // opened and disposed inside the loop.
                    foreach (var algoritmos in algoritmosElegibilidades)
                    {
                        // The rule's query text is a format template filled by position: {0}
                        // portfolio id, {1} import date, {2} and {3} the rule's variables, {4}
                        // cedente, {5} sacado, {6} title type, {7} due date, {8} to {10} nominal,
                        // installment and acquisition values, {11} document number, {14} the value
                        // from BuscarPLCarteira, {15} and {16} the literals 1 and 0, and empty
                        // strings for {12}, {13} and {17}. Single quotes in text values are
                        // doubled so they stay inside quoted SQL literals, and decimal commas
                        // become dots.
                        var formatQuery = String.Format(algoritmos.Query.Consulta,
                                                                    idCarteira.ToString(),
                                                                            DateTimeUtils.ConvertDateSql(normalizarDataImportacao),
                                                                                    algoritmos.Variavel1,
                                                                                            algoritmos.Variavel2,
                                                                                                    valorCedenteImportado.Replace("'", "''"),
                                                                                                    valorSacadoImportado.Replace("'", "''"),
                                                                                                    registro.TipoTitulo?.Replace("'", "''"),
                                                                                                    DateTimeUtils.ConvertDateSql(registro.DataVencimento),
                                                                                                    registro.ValorNominal.ToString().Replace(",", "."),
                                                                                                    registro.ValorParcela.ToString().Replace(",", "."),
                                                                                                    registro.ValorAquisicao.ToString().Replace(",", "."),
                                                                                                    registro.NumeroDocumento?.Replace("'", "''"),
                                                                                                    string.Empty,
                                                                                                    string.Empty,
                                                                                                    plCarteira,
                                                                                                    "1",
                                                                                                    "0",
                                                                                                    string.Empty
                                                                                                   );

                        using (var dao = new SATDao(_connectionStringRec))
                        {
                            // Only the first row returned by the query is read.
                            var elegibilidade = dao.ConsultaWithQueryParam<AlgoritmoElegibilidadeDTO>(formatQuery);

                            // Retorno 1 rejects with the rule's short title and 2 adds an
                            // execution-error reason. Any other value, a null result or no rows
                            // leaves the record unaffected by this rule.
                            if (elegibilidade?.FirstOrDefault()?.Retorno == 1)
                                mensagem += $"{algoritmos.Query.TituloResumido};";
                            else if (elegibilidade?.FirstOrDefault()?.Retorno == 2)
                                mensagem += $"ERRO ao aplicar regra: {algoritmos.Query.TituloResumido}. Acionar o suporte!;";
                        }
                    }
                }

                // Both fields are overwritten here, replacing any earlier result on the record.
                registro.MotivosElegibilidade = mensagem;
                registro.StatusElegibilidade = string.IsNullOrEmpty(mensagem) ? "Aceito" : "Rejeitado";
            }

            // The input list is returned with every record annotated.
            return dados;
        }

        /// <summary>
        /// Concentração do cedente na posição da carteira na data base do registro.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoCedente(string cedente, decimal valorParcela, int idCarteira, DateTime dataInicioConcentracao, DateTime dataBase, DateTime dataVencimento)
        {
            // Forwards cedente, valorParcela, idCarteira and dataBase to the four-argument
            // overload; the start date and due date are not passed on.
            return CalcularElegibilidadeConcentracaoCedente(cedente, valorParcela, idCarteira, dataBase);
        }

        /// <summary>
        /// Concentração do sacado na posição da carteira na data base do registro.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoSacado(string sacado, decimal valorParcela, int idCarteira, DateTime dataInicioConcentracao, DateTime dataBase, DateTime dataVencimento)
        {
            // Forwards sacado, valorParcela, idCarteira and dataBase to the four-argument
            // overload; the start date and due date are not passed on.
            return CalcularElegibilidadeConcentracaoSacado(sacado, valorParcela, idCarteira, dataBase);
        }

        /// <summary>
        /// Concentração do tipo de título pelo valor nominal do registro.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoTitulo(string tipoTitulo, decimal custoEfetivoTotal, decimal valorNominal)
        {
            // Forwards only tipoTitulo and valorNominal to the two-argument overload.
            return CalcularElegibilidadeConcentracaoTitulo(tipoTitulo, valorNominal);
        }

        /// <summary>
        /// Quantas posições já existem com o mesmo sacado, número de documento e cedente; acima de zero o título é duplicado.
        /// </summary>
        private int CalcularElegibilidadeConcentracaoSacadoDocumento(string cpfCnpjSacado, string numeroDocumento, string cpfCnpjCedente)
        {
            // Matching is exact on all three strings, so a document formatted differently from the
            // stored positions is not counted.
            return _repositorioPosicao.Get(x => x.CpfCnpjSacado == cpfCnpjSacado && x.NumeroDocumento == numeroDocumento && x.CpfCnpjCedente == cpfCnpjCedente).Count();
        }

        /// <summary>
        /// Runs the eligibility rules with switches and limits taken from a portfolio exception
        /// instead of the portfolio itself, marking each record Aceito or Rejeitado and returning
        /// the same list. The monitoring period, the concentration start date and the concentration
        /// maxima still come from the portfolio and its period. Compared with
        /// RodarElegibilidadeRemessaEvrilin, it has no duplicate-document check, no sacado
        /// person-type check and no SQL rules.
        /// </summary>
        private List<ArquivoRemessaEvrilin> RodarElegibilidadeExcecaoRemessaEvrilin(List<ArquivoRemessaEvrilin> dados, CarteiraModel dadosCarteira, CarteiraExcecaoElegibilidade excecao)
        {

            var idCarteira = dadosCarteira.Id;

            IEnumerable<CedenteModel> cedentesAprovados = new List<CedenteModel>();
            IEnumerable<string> sacadosAprovados = new List<string>();
            IEnumerable<DadosSacadoEspecieDTO> especiesProibidas = new List<DadosSacadoEspecieDTO>();
            IEnumerable<DadosSacadoCedenteDTO> unioesProibidas = new List<DadosSacadoCedenteDTO>();
            // Reference lists are loaded only for the rules enabled on the exception.
            if (excecao.HabilitarElegibilidadeCadastroCedente)
                cedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();
            if (excecao.HabilitarElegibilidadeCadastroSacado)
                sacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            if (excecao.HabilitarElegibilidadeEspecieEmpresa)
                especiesProibidas = new SacadoNegocio().ConsultaCpfCnpjEspeciesProibidas();
            if (excecao.HabilitarElegibilidadeUniaoEstavelEmpresa)
                unioesProibidas = new SacadoBBNegocio().ConsultaCpfCnpjUniaoProibida();
            IEnumerable<MonitoramentoPeriodoModel> periodosModel = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(dadosCarteira.Id) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel periodoModel = null;
            if (periodosModel.Any())
                periodoModel = periodosModel.OrderByDescending(x => x.DataFim).FirstOrDefault();

            var dataInicioConcentracao = dadosCarteira.DataInicioConcentracao;
            if (dataInicioConcentracao == null)
                dataInicioConcentracao = DateTime.Now.Date;

            //Obter os dados de inadimplência de sacado
            int diasInadimplentes = excecao.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault(0);
            // The default-payer days also come from the exception and serve as the overdue
            // tolerance below.
            bool analisaInadinplente = excecao.ElegibilidadeAceitaSacadoInadimplente == 1 && diasInadimplentes > 0;
            var listaSacadoInadimplente = new List<string>();
            if (analisaInadinplente)
                listaSacadoInadimplente = ConsultaSacadosInadimplentes(dadosCarteira.Id, diasInadimplentes).Select(x => x.CpfCnpjSacado).ToList();

            foreach (var registro in dados)
            {
                var mensagem = "";

                //Regras Criticas -  Data de emissão > Data vencimento
                if (registro.DataBase > registro.DataVencimento)
                {
                    mensagem += "Data de emissão do título maior que a data de vencimento.";
                }

                //Concentração Cedente / Sacado / tipo de título
                if (periodoModel != null)
                {
                    //Concentração Cedente
                    if (periodoModel.HabilitarConcentracaoCedente)
                    {
                        // The cedente and sacado concentration switches and maxima are read from
                        // the monitoring period, not from the exception.
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(registro.CpfCnpjCedente, registro.ValorParcela, idCarteira, (DateTime)dataInicioConcentracao, registro.DataBase, registro.DataVencimento);
                        mensagem += concentracaoCedente >= periodoModel.MaximoConcentracaoCedente.GetValueOrDefault(0) ? "Concentração Cedente;" : "";
                    }

                    //Concentração Sacado
                    if (periodoModel.HabilitarConcentracaoSacado)
                    {
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(registro.CpfCnpjSacado, registro.ValorParcela, idCarteira, (DateTime)dataInicioConcentracao, registro.DataBase, registro.DataVencimento);
                        mensagem += concentracaoSacado >= periodoModel.MaximoConcentracaoSacado.GetValueOrDefault(0) ? "Concentração Sacado;" : "";
                    }
                }
                if (analisaInadinplente)
                {
                    mensagem += listaSacadoInadimplente.Contains(registro.CpfCnpjSacado.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }

                //concentração tipo de título
                if (excecao.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var concentracaoTipoTitulo = CalcularElegibilidadeConcentracaoTitulo(registro.TipoTitulo, registro.CustoEfetivoTotal, registro.ValorNominal);
                    mensagem += concentracaoTipoTitulo >= excecao.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault(0) ? "Concentração Título;" : "";
                }

                //Prazo de vencimento / inadimplencia sacado / Titulo vencido

                if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo || excecao.HabilitarElegibilidadePrazoVencimentoMinimo || excecao.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // Same term calculation as the main routine. The overdue tolerance uses the
                    // exception's diasInadimplentes, so a 0 there means Título Vencido is never
                    // added.
                    var prazoVencimento = registro.DataVencimento > registro.DataBase ? 0 : CalcularElegibilidadePrazoVencimento(registro.DataVencimento, registro.DataBase) * -1;
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(registro.DataVencimento, registro.DataBase);

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo)
                        mensagem += prazoAVencer > excecao.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault(0) ? "Prazo Vencimento Máximo;" : "";

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMinimo)
                        mensagem += prazoAVencer < excecao.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault(0) ? "Prazo Vencimento Mínimo;" : "";

                    if (excecao.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimento > (diasInadimplentes == 0 ? prazoVencimento : diasInadimplentes))
                        mensagem += "Título Vencido;";
                }

                if (excecao.HabilitarElegibilidadeInadiplencia)
                {
                    int inadimplencia = CalcularElegibilidadeInadimplencia(registro.CpfCnpjSacado, idCarteira);
                    mensagem += inadimplencia > 0 ? "Inadimplência Sacado;" : "";
                }

                //Taxa de Cessão
                if (excecao.HabilitarElegibilidadeTaxaCessao)
                {
                    var taxaOperacao = registro.TaxaAno;
                    var taxaOperacaoAplicada = 0m;

                    // The base period is read from the exception, and the same compounding as in
                    // the main routine follows.
                    var basePeriodo = excecao.BasePeriodo.GetValueOrDefault(0);

                    if (basePeriodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaOperacaoAplicada = taxaOperacao;
                    }
                    else
                    {
                        var qtdDias = new DatasNegocio().QuantidadeDiasUteis(registro.DataBase, registro.DataVencimento);
                        // With a non-monthly base, TaxaAno 10 over 504 business days gives
                        // 1.1^0.5, about 1.0488, which becomes about 4.88 after the conversion
                        // below.
                        var percentualComposto = qtdDias == 0 ? (double)(taxaOperacao / 100 + 1) : Math.Pow((double)(taxaOperacao / 100 + 1), (double)((basePeriodo == (int)EFatorDeCalculo.Mensal ? 21m : 252m) / qtdDias));

                        taxaOperacaoAplicada = (decimal)(percentualComposto - 1) * 100;
                    }

                    mensagem += (excecao.ElegibilidadeTaxaCessaoMinima.GetValueOrDefault(0) <= taxaOperacaoAplicada && taxaOperacaoAplicada <= excecao.ElegibilidadeTaxaCessaoMaxima.GetValueOrDefault(0)) ? "" : "Taxa Cessão;";
                }

                //Valores máximo e mínimo nominal /valor aquisição
                if (excecao.HabilitarElegibilidadeValorNominalMaximo)
                {
                    var valorNominalMaximo = excecao.ElegibilidadeValorNominalMaximo.GetValueOrDefault(0);
                    var valorNominalAtual = registro.ValorNominal;
                    mensagem += valorNominalAtual > valorNominalMaximo ? "Valor Nominal Máximo;" : "";
                }
                if (excecao.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var valorNominalMinimo = excecao.ElegibilidadeValorNominalMinimo.GetValueOrDefault(0);
                    var valorNominalAtual = registro.ValorNominal;
                    mensagem += valorNominalAtual < valorNominalMinimo ? "Valor Nominal Mínimo;" : "";
                }
                if (excecao.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var valorAquisicaoMaximo = excecao.ElegibilidadeValorAquisicaoMaximo.GetValueOrDefault(0);
                    var valorAquisicaoAtual = registro.ValorParcela;
                    mensagem += valorAquisicaoAtual > valorAquisicaoMaximo ? "Valor Aquisição Máximo;" : "";
                }
                if (excecao.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valorAquisicaoMinimo = excecao.ElegibilidadeValorAquisicaoMinimo.GetValueOrDefault(0);
                    var valorAquisicaoAtual = registro.ValorParcela;
                    mensagem += valorAquisicaoAtual < valorAquisicaoMinimo ? "Valor Aquisição Mínimo;" : "";
                }

                //Cadastro Cedente, limite VN e VPA
                string valorCedenteImportado = registro.CpfCnpjCedente.TrimCompleto().LimparCnpj();

                // The cedente validity reason is added whatever the exception's switches say.
                if (!ValidadorCPF.ValidarCPF(valorCedenteImportado) && !ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                    mensagem += $"Cedente CPF/CNPJ {valorCedenteImportado} inválido;";

                if (excecao.HabilitarElegibilidadeCadastroCedente)
                {
                    mensagem += cedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";
                    if (excecao.HabilitarElegibilidadeLimiteCreditoVN || excecao.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var cedenteFound = cedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        if (cedenteFound?.LimiteCredito != null && cedenteFound?.LimiteCredito > 0)
                        {
                            var verificarVN = excecao.HabilitarElegibilidadeLimiteCreditoVN;
                            var valorTitulo = verificarVN ? registro.ValorNominal : registro.ValorParcela;
                            var valorEstoque = BuscarEstoque(idCarteira, valorCedenteImportado, verificarVN);

                            mensagem += valorTitulo + valorEstoque > cedenteFound?.LimiteCredito
                                ? verificarVN ? "Limite Crédito VN;" : "Limite Crédito VPA;"
                                : "";
                        }
                    }
                }

                //Cadastro Sacado
                var valorSacadoImportado = registro.CpfCnpjSacado.TrimCompleto().LimparCnpj();
                // An invalid sacado is reported, and unlike the main routine no person-type rule
                // follows for a valid one.
                if (!ValidadorCPF.ValidarCPF(valorSacadoImportado) && !ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                    mensagem += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";

                if (excecao.HabilitarElegibilidadeCadastroSacado)
                    mensagem += sacadosAprovados.Contains(valorSacadoImportado) ? "" : "Cadastro Sacado;";

                // Same union and species rules as the main routine, gated and reversed by the
                // exception's own flags.
                if (especiesProibidas.Any() || unioesProibidas.Any())
                {
                    DadosSacadoCedenteDTO uniao = unioesProibidas.FirstOrDefault(x => x.CnpjCedente.Equals(valorCedenteImportado) && x.CpfCnpjSacado.Equals(valorSacadoImportado));
                    DadosSacadoEspecieDTO proibida = especiesProibidas.FirstOrDefault(x => x.CpfCnpj.Equals(valorSacadoImportado));

                    var regraProibida = excecao.HabilitarElegibilidadeEspecieEmpresaStatus;
                    var regraUniao = excecao.HabilitarElegibilidadeUniaoEstavelEmpresaStatus;

                    mensagem += excecao.HabilitarElegibilidadeUniaoEstavelEmpresa ? (uniao == null ? "" : regraUniao ? "" : "União não permitida;") : "";
                    mensagem += excecao.HabilitarElegibilidadeEspecieEmpresa ? (proibida == null ? "" : regraProibida ? "" : $"Espécie {proibida.Especie} proibida para esta empresa") : "";
                }

                // An empty reason string is the only path to Aceito.
                registro.MotivosElegibilidade = mensagem;
                registro.StatusElegibilidade = string.IsNullOrEmpty(mensagem) ? "Aceito" : "Rejeitado";
            }

            return dados;
        }

        /// <summary>
        /// Reads settlement lines from a semicolon-separated text stream and builds one
        /// ArquivoBaixaEvrilin per data line, each tagged with idCarteira and today's date as
        /// DataImportacao. The first line is treated as a header and blank lines are skipped.
        /// Disposing the StreamReader also closes the caller's stream.
        /// </summary>
        public IEnumerable<ArquivoBaixaEvrilin> GerarDetalheBaixaEvrilin(Stream stream, int idCarteira)
        {
            var retorno = new List<ArquivoBaixaEvrilin>();
            using (var streamReader = new StreamReader(stream))
            {
                string linha = "";
                int contador = 0;
                while ((linha = streamReader.ReadLine()) != null)
                {
                    // contador is raised only here, so it is 0 just for the first line read; that
                    // line is skipped even when it holds data.
                    if (linha.Length <= 0 || string.IsNullOrEmpty(linha) || contador == 0)
                    {
                        contador++;
                    }
                    else
                    {
                        // Fields are read by position. A line with fewer than 12 fields makes the
                        // index access throw ArgumentOutOfRangeException and stops the read, and
                        // extra fields are ignored.
                        var dados = linha.Split(';').ToList();
                        // Column order is document number, due date, installment value, amount
                        // paid, partial cancellation, reported date, reimbursement payment, fee,
                        // file name, total settled, stock acquisition value, acquisition date.
                        var numDoc = dados[0] == null ? "" : dados[0].ToString();

                        var dataVenc = dados[1] == null ? "" : dados[1].ToString();
                        var valParcela = dados[2] == null ? "" : dados[2].ToString();
                        var quantiPaga = dados[3] == null ? "" : dados[3].ToString();
                        var cancParcial = dados[4] == null ? "" : dados[4].ToString();
                        var dataRepor = dados[5] == null ? "" : dados[5].ToString();
                        var pagReemb = dados[6] == null ? "" : dados[6].ToString();
                        var scdFee = dados[7] == null ? "" : dados[7].ToString();
                        var fileName = dados[8] == null ? "" : dados[8].ToString();
                        var totBaix = dados[9] == null ? "" : dados[9].ToString();
                        var valAquisEstoq = dados[10] == null ? "" : dados[10].ToString();
                        var dataAquis = dados[11] == null ? "" : dados[11].ToString();

                        // Dots are turned into commas before parsing in pt-BR, where the comma is
                        // the decimal separator: 1234.56 becomes 1234,56 and parses as 1234.56. A
                        // value that fails to parse is left at 0 without an error.
                        var culturaVirgula = CultureInfo.GetCultureInfo("pt-BR");
                        decimal.TryParse(valParcela.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal valParcelaConv);
                        decimal.TryParse(quantiPaga.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal quantiPagaConv);
                        decimal.TryParse(totBaix.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal totBaixConv);
                        decimal.TryParse(valAquisEstoq.Replace(".", ","), NumberStyles.Number, culturaVirgula, out decimal valAquisEstoqConv);

                        // Date text goes through ConverterDatas, which returns a nullable date.
                        DateTime? dataVencConv = ConverterDatas(dataVenc);
                        DateTime? dataReporConv = ConverterDatas(dataRepor);
                        DateTime? dataAquisConv = ConverterDatas(dataAquis);

                        // DataVencimento and DataAquisicao are cast from nullable dates, so a line
                        // whose due or acquisition date does not convert throws
                        // InvalidOperationException and stops the whole read. DataReportado may
                        // stay null. Guid is left empty and Iof is null.
                        ArquivoBaixaEvrilin model = new ArquivoBaixaEvrilin
                        {
                            Guid = Guid.Empty,
                            IdCarteira = idCarteira,
                            DataImportacao = DateTime.Now.Date,
                            NumeroDocumento = numDoc,
                            DataVencimento = (DateTime)dataVencConv,
                            ValorParcela = valParcelaConv,
                            QuantiaPaga = quantiPagaConv,
                            CancelamentoParcial = cancParcial,
                            DataReportado = dataReporConv,
                            PagamentoReembolso = pagReemb,
                            SCDFee = scdFee,
                            Iof = null,
                            TotalBaixado = totBaixConv,
                            ValorAquisicaoEstoque = valAquisEstoqConv,
                            DataAquisicao = (DateTime)dataAquisConv,
                        };

                        retorno.Add(model);
                    }
                }
            }
            // Records come back in file order; a stream with only a header line gives an empty
            // list.
            return retorno;
        }

        #endregion
    }
}
