/*
 * Runs the eligibility checks for a list of remittance rows against the rules set on a portfolio.
 * Each row ends up Accepted or Rejected, with the failed rules recorded on it. Lookups that every
 * row shares are loaded once before the loop: approved assignors and debtors, overdue debtors,
 * concentration totals, stock value, dashboard figures and the portfolio's custom algorithms. Each
 * row then collects rejection reasons into one string from built-in checks and from custom SQL
 * algorithms. The status fields are set from that string, and rows that an algorithm flags for
 * removal are taken out of the list only after the loop ends.
 */
using ALROREN.Model;
using System.Collections.Generic;
using System.Linq;
using System;
using EvraTix.Dados;
using ALROREN.Model.Dashboards;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using System.IO.Compression;
using System.Data;
using Atlas.Rec.Utils.Utils;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Changes the rows in place, sets MotivosElegibilidade, StatusElegibilidade and
        /// CriteriosAplicados on each checked row, and returns the same list instance with the
        /// flagged rows removed.
        /// </summary>
        private List<ArquivoRemessaRalrotro> RodarElegibilidadeRemessaRalrotro(
            List<ArquivoRemessaRalrotro> retorno,
            CarteiraModel dadosCarteira,
            DateTime dataAquisicao
        )
        {
            var idCarteira = dadosCarteira.Id;
            // Holds the base criteria text, which is copied into each row and then extended with
            // the titles of the custom algorithms.
            var criteriosAplicados = VerificaCriteriosAplicados(dadosCarteira);
            var listaParaDeletar = new List<ArquivoRemessaRalrotro>();

            // These lists stay empty unless their registration checks are switched on; the checks
            // that read them later use the same flags, so an empty list never rejects a row by
            // itself.
            var listaCedentesAprovados = new List<CedenteModel>().AsEnumerable();
            if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
            {
                listaCedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados();
            }

            var listaSacadosAprovados = new List<string>().AsEnumerable();
            if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
            {
                listaSacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }

            // A null result becomes an empty list so that Any() can be called safely on it.
            var periodos = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();
            MonitoramentoPeriodoModel periodo = null;
            if (periodos.Any())
            {
                periodo = periodos.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            // A null setting becomes 0 days, which turns off the overdue-debtor lookup below and
            // changes how the overdue-title check behaves.
            var daystoSearchInadimplencia = dadosCarteira.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault();
            // The overdue-debtor check runs only when the setting equals 1 and the day count is
            // positive; with 0 days the debtor list stays empty and is never queried.
            var isDeterminadoDiasInadimplencia = dadosCarteira.ElegibilidadeAceitaSacadoInadimplente == 1 && daystoSearchInadimplencia > 0;

            List<string> lstsacadoInadimplente = new List<string>();
            if (isDeterminadoDiasInadimplencia)
            {
                lstsacadoInadimplente = ConsultaSacadosInadimplentes(dadosCarteira.Id, daystoSearchInadimplencia).Select(x => x.CpfCnpjSacado).ToList();
            }

            var listaAlgoritmo = new CarteiraAlgoritmosElegibilidadeNegocio().ConsultaPorIdCarteira(idCarteira);
            // A null or empty algorithm list turns off the custom algorithm step for every row.
            bool isAlgoritmoCarteira = listaAlgoritmo != null ? listaAlgoritmo.Any() : false;

            var valorEstoqueAComprarCarteira = BuscarPLCarteira(idCarteira);

            // Reads the dashboard for the portfolio's position date, or for the acquisition date
            // when no position date is set; its DireitosCreditorios value is the base for the
            // concentration ratios.
            DashBoardQuadrosInicias dadosDash = new DashBoardQuadrosIniciasNegocio().ListarPorIdCarteiraData(idCarteira, dadosCarteira.DataPosicao.GetValueOrDefault(dataAquisicao));

            List<DadosRecCalculadoModel> valorConcentracaoSacado = new List<DadosRecCalculadoModel>();
            // Debtor concentration is also loaded when custom algorithms exist, because each
            // algorithm query gets that debtor's summed nominal value as a parameter.
            if (dadosCarteira.HabilitarElegibilidadeSacado || isAlgoritmoCarteira)
                valorConcentracaoSacado = BuscaConcentracaoSacado(idCarteira);

            List<DadosRecCalculadoModel> valorConcentracaoCedente = new List<DadosRecCalculadoModel>();
            if (dadosCarteira.HabilitarElegibilidadeCedente || isAlgoritmoCarteira)
                valorConcentracaoCedente = BuscaConcentracaoCedente(idCarteira);

            // Counts rows only for the debug trace; the count plays no part in eligibility.
            int index = 0;
            foreach (var item in retorno)
            {
                index++;
                System.Diagnostics.Debug.WriteLine("Analisando linha " + index.ToString());
                var mensagemErroElegibilidade = "";
                // Starts from the shared criteria text, so the algorithm titles added for one row
                // do not carry over to the next row.
                var criteriosAplicadosItem = criteriosAplicados;
                // A row with one of these occurrence codes is skipped completely, so its status,
                // reasons and criteria fields keep whatever values they had before.
                var codigosGravacao = new List<string>() { "14", "71", "72", "73", "74", "75", "77", "76" };
                if (codigosGravacao.Contains(item.IdOcorrencia))
                {
                    continue;
                }

                // A row can collect several reasons; every failed check appends its own text, and
                // the row is rejected as soon as the string is not empty.
                if (item.DataEmissaoTitulo > item.DataVencimentoTitulo)
                    mensagemErroElegibilidade += "Data de emissão do título maior que a data de vencimento.";

                if (dadosCarteira.HabilitarElegibilidadeCedente)
                {
                    // The concentration value comes from the row's assignor, its face value, the
                    // dashboard receivables total and the concentration list loaded earlier; the
                    // row is rejected when the value reaches or passes the configured limit (>=),
                    // and a null limit counts as 0.
                    var valorConcentracaoCedenteAtual = CalcularElegibilidadeConcentracaoCedenteDireto(item.Cedente, item.ValorTitulo, dadosDash.DireitosCreditorios, valorConcentracaoCedente);
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (valorConcentracaoCedenteAtual >= dadosCarteira.ElegibilidadeCedente.GetValueOrDefault(0) ? "Concentração Cedente;" : "");
                }

                if (dadosCarteira.HabilitarElegibilidadeSacado)
                {
                    var valorConcentracaoSacadoAtual = CalcularElegibilidadeConcentracaoSacadoDireto(item.NumeroInscricaoSacado, item.ValorTitulo, dadosDash.DireitosCreditorios, valorConcentracaoSacado);
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (valorConcentracaoSacadoAtual >= dadosCarteira.ElegibilidadeSacado.GetValueOrDefault(0) ? "Concentração Sacado;" : "");
                }

                if (isDeterminadoDiasInadimplencia)
                {
                    mensagemErroElegibilidade += lstsacadoInadimplente.Contains(item.NumeroInscricaoSacado) ? "Sacado Inadimplente;" : "";
                }

                if (dadosCarteira.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var valorConcentracaoTitulo = CalcularElegibilidadeConcentracaoTitulo(item.ModalidadeOperacao, item.ValorTitulo);
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (valorConcentracaoTitulo >= dadosCarteira.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault(0) ? "Concentração Título;" : "");
                }

                // Both due-date terms are computed only when at least one of the three term rules
                // is active.
                if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo ||
                    dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo ||
                    dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // A due date after the acquisition date gives 0; otherwise the helper's result
                    // is negated. Only the second value is used for the maximum and minimum
                    // checks.
                    var prazoVencimentoTitularApenasPositivo = item.DataVencimentoTitulo > dataAquisicao ? 0 : CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao) * -1;
                    var prazoVencimentoTitularApenasNegativo = CalcularElegibilidadePrazoVencimento(item.DataVencimentoTitulo, dataAquisicao);

                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        mensagemErroElegibilidade = mensagemErroElegibilidade + (prazoVencimentoTitularApenasNegativo > dadosCarteira.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault(0) ? "Prazo Vencimento Máximo;" : "");
                    }

                    if (dadosCarteira.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        mensagemErroElegibilidade = mensagemErroElegibilidade + (prazoVencimentoTitularApenasNegativo < dadosCarteira.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault(0) ? "Prazo Vencimento Mínimo;" : "");
                    }

                    // With a 0-day setting the comparison is x > x, so no row is flagged. For
                    // example, with a 30-day setting, a value of 45 is flagged and a value of 30
                    // is not.
                    if (dadosCarteira.ElegibilidadeAceitaTitulosVencido == 1 && prazoVencimentoTitularApenasPositivo > (daystoSearchInadimplencia == 0 ? prazoVencimentoTitularApenasPositivo : daystoSearchInadimplencia))
                    {
                        mensagemErroElegibilidade = mensagemErroElegibilidade + "Título Vencido;";
                    }
                }

                if (dadosCarteira.HabilitarElegibilidadeInadiplencia)
                {
                    // Any count above zero rejects the row; the count is taken per debtor within
                    // this portfolio.
                    var quantidadeInadiplencia = CalcularElegibilidadeInadimplencia(item.NumeroInscricaoSacado, idCarteira);
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (quantidadeInadiplencia > 0 ? "Inadimplência Sacado;" : "");
                }

                if (dadosCarteira.HabilitarElegibilidadeTaxaCessao)
                {
                    // The assignment rate is the face value over the present value, minus 1, times
                    // 100. For example, 102 over 100 gives 2. A present value of 0 gives 0, which
                    // avoids dividing by zero.
                    var taxaCessaoTitulo = item.ValorPresenteParcela == 0 ? 0 : (((item.ValorTitulo / item.ValorPresenteParcela) - 1) * 100);

                    var taxaCessaoOperacaoInformada = 0M;
                    var basePeriodo = dadosCarteira.BasePeriodo.GetValueOrDefault();

                    // A period base below Indefinido means the simple rate is used without change;
                    // otherwise the rate is converted using the number of business days between
                    // issue and due date.
                    if (basePeriodo < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessaoOperacaoInformada = taxaCessaoTitulo;
                    }
                    else
                    {
                        var dias = new DatasNegocio().QuantidadeDiasUteis(item.DataEmissaoTitulo, item.DataVencimentoTitulo);
                        // Turns the percentage into a growth factor; the *100/100 leaves the value
                        // unchanged, so 2% becomes 1.02.
                        double fatorTaxa = ((double)((taxaCessaoTitulo / 100M) + 1) * 100 / 100);

                        // Sets the exponent to 21/days for a monthly base and 252/days for any
                        // other base. For example, monthly with 21 days gives exponent 1, so 1.02
                        // stays at 2%; with 42 days it gives 0.5, so 1.02^0.5 is about 1.00995, or
                        // 0.995%.
                        decimal baseperiodo = dias == 0 ? 0M : (basePeriodo == (int)EFatorDeCalculo.Mensal ? (21M / dias) : (252M / dias));

                        double result = Math.Pow(fatorTaxa, (double)baseperiodo);

                        // With zero business days the exponent is 0 and the result would be
                        // meaningless, so the simple rate is kept instead.
                        taxaCessaoOperacaoInformada = dias == 0 ? taxaCessaoTitulo : (decimal)(result - 1) * 100M;
                    }

                    var taxaCessaoMaxima = dadosCarteira.ElegibilidadeTaxaCessaoMaxima ?? 0;
                    var taxaCessaoMinima = dadosCarteira.ElegibilidadeTaxaCessaoMinima ?? 0;
                    // Only the bounds that are set are checked; when neither is set the rate is
                    // never rejected, even though the rule is switched on.
                    if (dadosCarteira.ElegibilidadeTaxaCessaoMaxima != null && dadosCarteira.ElegibilidadeTaxaCessaoMinima != null)
                    {
                        mensagemErroElegibilidade = mensagemErroElegibilidade + ((taxaCessaoMinima <= taxaCessaoOperacaoInformada && taxaCessaoOperacaoInformada <= taxaCessaoMaxima) ? "" : "Taxa de Cessão;");
                    }
                    else if (dadosCarteira.ElegibilidadeTaxaCessaoMaxima != null)
                    {
                        mensagemErroElegibilidade = mensagemErroElegibilidade + (taxaCessaoOperacaoInformada <= taxaCessaoMaxima ? "" : "Taxa de Cessão;");
                    }
                    else if (dadosCarteira.ElegibilidadeTaxaCessaoMinima != null)
                    {
                        mensagemErroElegibilidade = mensagemErroElegibilidade + (taxaCessaoMinima <= taxaCessaoOperacaoInformada ? "" : "Taxa de Cessão;");
                    }
                }

                // The nominal bounds use the face value (ValorTitulo), and the acquisition bounds
                // below use the present value (ValorPresenteParcela); a null bound counts as 0.
                if (dadosCarteira.HabilitarElegibilidadeValorNominalMaximo)
                {
                    var valorNominalMaximo = dadosCarteira.ElegibilidadeValorNominalMaximo.GetValueOrDefault();
                    var valorOperacaoNominal = item.ValorTitulo;
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (valorOperacaoNominal > valorNominalMaximo ? "Valor Nominal Máximo;" : "");
                }


                if (dadosCarteira.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var valorNominalMinimo = dadosCarteira.ElegibilidadeValorNominalMinimo.GetValueOrDefault();
                    var valorOperacaoNominal = item.ValorTitulo;
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (valorOperacaoNominal < valorNominalMinimo ? "Valor Nominal Mínimo;" : "");
                }

                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var valorAquisicaoMaximo = dadosCarteira.ElegibilidadeValorAquisicaoMaximo.GetValueOrDefault();
                    var valorOperacaoAquisicao = item.ValorPresenteParcela;
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (valorOperacaoAquisicao > valorAquisicaoMaximo ? "Valor Aquisição Máximo;" : "");
                }

                if (dadosCarteira.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valorAquisicaoMinimo = dadosCarteira.ElegibilidadeValorAquisicaoMinimo.GetValueOrDefault();
                    var valorOperacaoAquisicao = item.ValorPresenteParcela;
                    mensagemErroElegibilidade = mensagemErroElegibilidade + (valorOperacaoAquisicao < valorAquisicaoMinimo ? "Valor Aquisição Mínimo;" : "");
                }

                // The assignor counts as a company when its person type is "PESSOA JURÍDICA"
                // (compared in upper case) or the code "02"; any other value is treated as an
                // individual. A null type throws on Trim.
                bool isPessoaJuridicaCedente = item.TipoPessoaCedente.Trim().ToUpper() == "PESSOA JURÍDICA" || item.TipoPessoaCedente.Trim() == "02";

                // Takes the last 14 characters for a company or the last 11 for an individual
                // before cleaning; a shorter Cedente value makes Substring throw
                // ArgumentOutOfRangeException.
                var valorCedenteImportado = isPessoaJuridicaCedente ? item.Cedente.Substring(item.Cedente.Length - 14, 14).LimparCnpj() : item.Cedente.Substring(item.Cedente.Length - 11, 11).LimparCnpj();

                if (isPessoaJuridicaCedente)
                {
                    if (!ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                        mensagemErroElegibilidade += $"Cedente CNPJ {valorCedenteImportado} inválido;";
                }
                else
                {
                    if (!ValidadorCPF.ValidarCPF(valorCedenteImportado))
                        mensagemErroElegibilidade += $"Cedente CPF {valorCedenteImportado} inválido;";
                }

                if (dadosCarteira.HabilitarElegibilidadeCadastroCedente)
                {
                    // Compares the cleaned assignor document with the approved list; the same
                    // cleaned value is also used for the stock lookup and for the algorithm
                    // parameters.
                    mensagemErroElegibilidade += listaCedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";
                    if (dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN || dadosCarteira.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        var cedenteLimite = listaCedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);
                        // The credit limit is checked only for a registered assignor whose limit
                        // is set and greater than zero.
                        if (cedenteLimite != null && cedenteLimite.LimiteCredito != null && cedenteLimite.LimiteCredito.GetValueOrDefault() > 0M && cedenteLimite.LimiteCredito != null)
                        {
                            var isElegibilidadeVN = dadosCarteira.HabilitarElegibilidadeLimiteCreditoVN;
                            var valorOperacaoNominalVpa = isElegibilidadeVN ? item.ValorTitulo : item.ValorPresenteParcela;
                            var valorEstoque = BuscarEstoque(idCarteira, valorCedenteImportado, isElegibilidadeVN);
                            // When the nominal (VN) rule is on, it takes priority and uses the
                            // face value; otherwise the present value is used. Each is added to
                            // the assignor's current stock of the same kind, and the sum must stay
                            // at or below the limit. For example, a face value of 100 plus a stock
                            // of 950 against a limit of 1000 is rejected.
                            mensagemErroElegibilidade = mensagemErroElegibilidade + ((valorOperacaoNominalVpa + valorEstoque) > cedenteLimite?.LimiteCredito.GetValueOrDefault() && cedenteLimite?.LimiteCredito != null ? isElegibilidadeVN ? "Limite Crédito VN;" : "Limite Crédito VPA;" : "");
                        }
                    }
                }

                // The cleaned debtor document is used for the validity checks, the registration
                // check, the matching of substitution pairs and the algorithm parameters.
                var valorSacadoImportado = item.NumeroInscricaoSacado.LimparCnpj();

                // The document has to pass as either a CPF or a CNPJ; only then is the portfolio's
                // required person type checked.
                if (!($"{valorSacadoImportado}".ValidarCPF() || $"{valorSacadoImportado}".ValidarCNPJ()))
                {
                    mensagemErroElegibilidade += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";
                }
                else
                {
                    // Enum values other than Fisica and Juridica add no reason.
                    switch (dadosCarteira.TipoPessoaSacadoEnum)
                    {
                        case TipoPessoaSacadoEnum.Fisica:
                            if (!$"{valorSacadoImportado}".ValidarCPF())
                            {
                                mensagemErroElegibilidade += $"Sacado CPF/CNPJ {valorSacadoImportado} não é uma pessoa física;";
                            }
                            break;
                        case TipoPessoaSacadoEnum.Juridica:
                            if (!$"{valorSacadoImportado}".ValidarCNPJ())
                            {
                                mensagemErroElegibilidade += $"Sacado CPF/CNPJ {valorSacadoImportado} não é uma pessoa jurídica;";
                            }
                            break;
                    }
                }

                if (dadosCarteira.HabilitarElegibilidadeCadastroSacado)
                {
                    // Looks up the cleaned document in the approved-debtor list, which is empty
                    // when the rule is off.
                    mensagemErroElegibilidade += listaSacadosAprovados.Contains(valorSacadoImportado) ? "" : "Cadastro Sacado;";
                }

                var codigosDupNum = new List<string>() { "01", "81", "84" };

                // Duplicate documents are looked up only for these occurrence codes, once against
                // earlier remittances for the same acquisition date and once against movements.
                // Both reasons end in "; " with a trailing space.
                if (dadosCarteira.HabilitarElegibilidadeNumeroDocumento && codigosDupNum.Contains(item.IdOcorrencia))
                {
                    var existeDocumentoRemessa = new ImportacaoNegocio().ConsultaExisteDocumentoRemessaRalrotro(item.NumeroDocumento, idCarteira, item.NumeroInscricaoSacado, dataAquisicao);
                    mensagemErroElegibilidade += existeDocumentoRemessa ? $"Número Documento Duplicado - Data Compra: {dataAquisicao.ToString("dd/MM/yy")}; " : "";

                    var existeDocumentoMovimento = new ImportacaoNegocio().ConsultaExisteDocumentoMovimento(item.NumeroDocumento, idCarteira, item.NumeroInscricaoSacado);
                    // An empty string from the movement lookup means no duplicate; any other value
                    // is put into the reason text.
                    mensagemErroElegibilidade += existeDocumentoMovimento == "" ? "" : $"Número Documento Duplicado - {existeDocumentoMovimento}; ";
                }

                var lstRecompraEntrada = new List<string>() { "81", "84" };
                // Both counts run over the whole list and not only the current row, so the result
                // is the same for every row. When only one side of the repurchase pair appears in
                // the file, every processed row is rejected.
                var cont = retorno.Where(x => lstRecompraEntrada.Contains(x.IdOcorrencia)).Count();
                var lstRecompraSaida = new List<string>() { "71", "74" };
                var contSaida = retorno.Where(x => lstRecompraSaida.Contains(x.IdOcorrencia)).Count();
                if (cont > 0 && contSaida <= 0 || cont == 0 && contSaida > 0)
                    mensagemErroElegibilidade = mensagemErroElegibilidade + "Recompra sem a contraparte;";

                var lstSubstituicao = new List<string>() { "90", "91" };
                // Substitution code 90 needs a 92 row, and 91 needs a 93 row, whose debtor
                // document contains this row's cleaned debtor document; otherwise the row is
                // rejected.
                if (lstSubstituicao.Contains(item.IdOcorrencia))
                {
                    string correspondecia = string.Empty;
                    switch(item.IdOcorrencia)
                    {
                        case "90":
                            correspondecia = "92";
                            break;
                        case "91":
                            correspondecia = "93";
                            break;
                    }
                    bool isContraCorrente = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado) );
                    if (isContraCorrente == false)
                        mensagemErroElegibilidade = mensagemErroElegibilidade + "Substituição sem a contraparte;";
                }


                var lstContraCorrente = new List<string>() { "92", "93" };
                // This is the reverse direction of the pairing: code 92 looks for a 90 row and 93
                // looks for a 91 row, and both directions use the same reason text.
                if (lstContraCorrente.Contains(item.IdOcorrencia))
                {
                    string correspondecia = string.Empty;
                    switch (item.IdOcorrencia)
                    {
                        case "92":
                            correspondecia = "90";
                            break;
                        case "93":
                            correspondecia = "91";
                            break;
                    }
                    bool isContraCorrente = retorno.Any(x => x.IdOcorrencia == correspondecia && x.NumeroInscricaoSacado.Contains(valorSacadoImportado) );
                    if (isContraCorrente == false)
                        mensagemErroElegibilidade = mensagemErroElegibilidade + "Substituição sem a contraparte;";
                }


                // Every configured algorithm runs for each row; the algorithm titles are added to
                // this row's criteria whatever the outcome.
                if (isAlgoritmoCarteira)
                {
                    var dataEmissao = item.DataEmissaoTitulo;
                    var cpfCnpjCedente = valorCedenteImportado;
                    var cpfCnpjSacado = valorSacadoImportado;
                    var especieTitulo = item.EspecieTitulo;
                    var dataVencimento = item.DataVencimentoTitulo;
                    // Decimals are turned into text with commas changed to dots, so they can be
                    // placed straight into the SQL text no matter the culture's decimal separator.
                    var valorTitulo = item.ValorTitulo.ToString().Replace(",", ".");
                    var valorCompra = item.ValorPresenteParcela.ToString().Replace(",", ".");
                    var numeroDocumento = item.NumeroDocumento;
                    var codigoBarras = string.Empty;
                    var coobrigacao = item.Coobrigacao;
                    // Counts how many rows in the whole list share this row's control number and
                    // document number, the row itself included, so a unique value gives 1.
                    var countNumeroControle = retorno.Where(x => x.NumeroControleParticipante == item.NumeroControleParticipante).Count(); ;
                    var countNumeroDocumento = retorno.Where(x => x.NumeroDocumento == item.NumeroDocumento).Count(); ;

                    foreach (var algoritmo in listaAlgoritmo)
                    {
                        criteriosAplicadosItem += algoritmo.Query.TituloResumido + ";";
                        // Sums the nominal value of the concentration entries for this debtor; the
                        // result is 0 when the concentration data was not loaded or the debtor has
                        // no entries.
                        var valorConcentracaoSacadoSelecionado = valorConcentracaoSacado.Where(x => x.CpfCnpjSacado == cpfCnpjSacado).Sum(a => a.ValorNominal);
                        using (var dao = new SATDao(_connectionStringRec))
                        {
                            var substituicoesParametros = new object[]
                            {
                                idCarteira.ToString(),
                                DateTimeUtils.ConvertDateSql(dataEmissao),
                                algoritmo.Variavel1,
                                algoritmo.Variavel2,
                                EscaparValorSql(cpfCnpjCedente),
                                EscaparValorSql(cpfCnpjSacado),
                                EscaparValorSql(especieTitulo),
                                DateTimeUtils.ConvertDateSql(dataVencimento),
                                valorTitulo,
                                valorCompra,
                                EscaparValorSql(numeroDocumento),
                                codigoBarras,
                                EscaparValorSql(coobrigacao),
                                valorEstoqueAComprarCarteira,
                                countNumeroControle.ToString(),
                                countNumeroDocumento.ToString(),
                                valorConcentracaoSacadoSelecionado.ToString()
                            };

                            // The query text uses positional placeholders {0} to {16}, filled in
                            // the order of the array above, so the array order must match the
                            // placeholders in every stored query.
                            var consulta = string.Format(algoritmo.Query.Consulta, substituicoesParametros);
                            
                            var resultadoRegra = dao.ConsultaWithQueryParam<AlgoritmoElegibilidadeDTO>(consulta).FirstOrDefault();

                            // Only the first result row is read. A result of 1 rejects with the
                            // algorithm's title, 2 rejects with a support message, and 5 marks the
                            // row for removal; any other value, or no result, adds nothing.
                            if (resultadoRegra?.Retorno == 1)
                                mensagemErroElegibilidade += algoritmo.Query.TituloResumido + ";";
                            else if(resultadoRegra?.Retorno == 2)
                                mensagemErroElegibilidade += $"ERRO ao aplicar regra: {algoritmo.Query.TituloResumido}. Acionar o suporte!;";
                            else if (resultadoRegra?.Retorno == 5)
                                listaParaDeletar.Add(item);
                        }
                    }
                }

                // A row marked for removal still gets its status set here before it is taken out
                // after the loop.
                item.MotivosElegibilidade = mensagemErroElegibilidade;
                item.StatusElegibilidade = string.IsNullOrEmpty(mensagemErroElegibilidade) ? "Aceito" : "Rejeitado";
                item.CriteriosAplicados = criteriosAplicadosItem;
            }

            // Rows are removed only after the loop, because removing them from the list while
            // iterating over it with foreach would throw InvalidOperationException.
            foreach (var deleta in listaParaDeletar)
            {
                retorno.Remove(deleta);
            }

            return retorno;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal; a null
        /// input returns null.
        /// </summary>
        private static string EscaparValorSql(string valor)
        {
            return valor?.Replace("'", "''");
        }
    }
}
