/*
 * Applies a portfolio's eligibility rules to remittance items, and turns three import formats into
 * model lists: liquidation lines from comma- or semicolon-separated text, liquidation lines from
 * semicolon-separated text with at least 35 fields, and remittance rows from the first sheet of an
 * xlsx workbook. The eligibility pass loads the approved assignor and debtor documents, the latest
 * monitoring period and the overdue debtors once. It then walks every item and appends one reason
 * per failed rule to a text that decides acceptance. The three parsers are independent of each
 * other and of the eligibility pass. Each one reads fields by fixed position, turns unparsable
 * numbers into zero or null, stamps the portfolio id and today's date, and returns a new list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.Cedente;
using ALROREN.Model.Importacao;
using ALROREN.Model.Importacao.Garretix;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using ClosedXML.Excel;
using System.Runtime.CompilerServices;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {

        #region Elegibilidade Importacao Excecao


        /// <summary>
        /// Mutates each item in place and returns the same list instance. It sets
        /// MotivosElegibilidade to the concatenated reasons, and StatusElegibilidade to "Aceito"
        /// when no rule failed or "Rejeitado" otherwise. Lookups that depend only on the portfolio
        /// run once before the loop. The concentration, overdue-history, business-day and stock
        /// helpers run once per item, so cost grows with the item count. Disabled rules add nothing
        /// to the text. An empty list comes back unchanged after the preloads.
        /// </summary>
        private List<ArquivoRemessaSelveren> RodarElegibilidadeExcecaoRemessaSelveren(List<ArquivoRemessaSelveren> dados, CarteiraModel dadosCarteira, DateTime dataAquisicao, CarteiraExcecaoElegibilidade excecao)
        {
            var idCarteira = dadosCarteira.Id;
            // This is filled only when the assignor registry rule is on, which is the same
            // condition that guards every later read of it.
            IEnumerable<CedenteModel> cedentesAprovados = new List<CedenteModel>();

            if (excecao.HabilitarElegibilidadeCadastroCedente)
            {
                cedentesAprovados = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados();
            }

            // The debtor registry comes back as plain document strings rather than models, so the
            // later check compares the cleaned debtor document directly against this list.
            IEnumerable<string> sacadosAprovados = new List<string>();

            if (excecao.HabilitarElegibilidadeCadastroSacado)
            {
                sacadosAprovados = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }

            //buscando periodos de monitoramento da carteira
            var periodosMonitoramento = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List<MonitoramentoPeriodoModel>();

            //encontrando o último periodo de monitoramento baseado na data fim
            MonitoramentoPeriodoModel ultimoPeriodoMonitoramento = null;

            if (periodosMonitoramento.Any())
            {
                // The period with the latest DataFim supplies the concentration switches and
                // maxima for every item. When the portfolio has no periods, the whole monitoring
                // block is skipped for all items.
                ultimoPeriodoMonitoramento = periodosMonitoramento.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            // A null day count becomes 0. The overdue-debtor rule runs only when its flag equals 1
            // and the day count is positive. The same day count is reused as the limit in the
            // overdue-title rule further down.
            var prazoMaximoConsiderarSacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplenteDias.GetValueOrDefault();
            var considerarSacadoInadimplente = excecao.ElegibilidadeAceitaSacadoInadimplente == 1 && prazoMaximoConsiderarSacadoInadimplente > 0;
            var sacadosInadimplentes = new List<string>();

            // Only the CpfCnpjSacado values of the returned records are kept. The per-item check
            // cleans the item's debtor document before comparing, so these values match only when
            // they are stored in that same cleaned form.
            if (considerarSacadoInadimplente)
            {
                // se habilitado considerar o sacados dentro do seu prazo
                sacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, prazoMaximoConsiderarSacadoInadimplente).Select(x => x.CpfCnpjSacado).ToList();
            }

            // Each rule below appends its own reason, so one item can collect several reasons. The
            // order of the checks fixes the order of the reasons in the final text.
            foreach (var item in dados)
            {
                var msg = "";

                // Only a strictly later emission date fails; equal emission and due dates pass.
                if (item.DataEmissao > item.DataVencimento)
                {
                    msg += "Data de emissão do título maior que a data de vencimento.";
                }


                #region Regras Monitoramento

                if (ultimoPeriodoMonitoramento != null)
                {

                    // Both concentration helpers receive the item's own value and the acquisition
                    // date. A result equal to the maximum already fails, because the comparison is
                    // greater-or-equal, and a null maximum counts as 0.
                    if (ultimoPeriodoMonitoramento.HabilitarConcentracaoCedente)
                    {
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(item.NrInscCedente, item.ValorTitulo, idCarteira, dataAquisicao);
                        msg += concentracaoCedente >= ultimoPeriodoMonitoramento.MaximoConcentracaoCedente.GetValueOrDefault() ? "Concentração Cedente;" : "";
                    }

                    if (ultimoPeriodoMonitoramento.HabilitarConcentracaoSacado)
                    {
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(item.NrInscSacado, item.ValorTitulo, idCarteira, dataAquisicao);
                        msg += concentracaoSacado >= ultimoPeriodoMonitoramento.MaximoConcentracaoSacado.GetValueOrDefault() ? "Concentração Sacado;" : "";
                    }
                }

                #endregion
                #region Regras Excecao

                if (considerarSacadoInadimplente)
                {
                    // The debtor document is trimmed and cleaned before the lookup, so punctuation
                    // or spacing in the file does not prevent a match.
                    msg += sacadosInadimplentes.Contains(item.NrInscSacado.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }


                if (excecao.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    var concentracaoTipoTitulo = CalcularElegibilidadeConcentracaoTitulo(item.EspecieTitulo, item.ValorTitulo);
                    // As with the monitoring concentrations, reaching the limit already rejects,
                    // and a null limit counts as 0.
                    msg += concentracaoTipoTitulo >= excecao.ElegibilidadeConcentracaoTipoTitulo.GetValueOrDefault() ? "Concentração Título;" : "";
                }


                if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo || excecao.HabilitarElegibilidadePrazoVencimentoMinimo || excecao.ElegibilidadeAceitaTitulosVencido == 1)
                {
                    // Titles not yet due at the acquisition date count as 0; the rest take the
                    // negated result of CalcularElegibilidadePrazoVencimento, so the overdue check
                    // below compares the days already overdue.
                    var prazoVencimento = item.DataVencimento > dataAquisicao ? 0 : (CalcularElegibilidadePrazoVencimento(item.DataVencimento, dataAquisicao) * -1);
                    // Unlike the value above, this keeps the helper's raw result for every title,
                    // whether due or not. It feeds both the maximum and the minimum limit.
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(item.DataVencimento, dataAquisicao);

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        // The comparison is strict, so a term exactly at the maximum passes; a
                        // null maximum is 0.
                        msg += prazoAVencer > excecao.ElegibilidadePrazoVencimentoMaximo.GetValueOrDefault() ? "Prazo Vencimento Máximo;" : "";
                    }

                    if (excecao.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        // This is also strict, so a term exactly at the minimum passes.
                        msg += prazoAVencer < excecao.ElegibilidadePrazoVencimentoMinimo.GetValueOrDefault() ? "Prazo Vencimento Mínimo;" : "";
                    }

                    if (excecao.ElegibilidadeAceitaTitulosVencido == 1)
                    {
                        // A title fails when its overdue days exceed the debtor day limit read
                        // earlier. When that limit is 0, the value is compared with itself and
                        // this rule adds nothing. Titles not yet due carry 0 overdue days and
                        // pass. Example: with a limit of 5 and 8 days overdue, 8 > 5 appends
                        // "Título Vencido;".
                        msg += prazoVencimento > (prazoMaximoConsiderarSacadoInadimplente == 0 ? prazoVencimento : prazoMaximoConsiderarSacadoInadimplente) ? "Título Vencido;" : "";
                    }
                }


                if (excecao.HabilitarElegibilidadeInadiplencia)
                {
                    // Any positive result from this debtor's overdue history in the portfolio
                    // rejects the item. This is independent of the day-limit rules above.
                    var inadimplenciaSacado = CalcularElegibilidadeInadimplencia(item.NrInscSacado, idCarteira);
                    msg += inadimplenciaSacado > 0 ? "Inadimplência Sacado;" : "";
                }

                if (excecao.HabilitarElegibilidadeTaxaCessao) //Taxa cessão
                {
                    // This is the rate implied by face value over present value, as a percentage.
                    // Example: ValorTitulo 110 and ValorPresenteParcela 100 give (1.1 - 1) * 100 =
                    // 10. A zero present value yields 0 instead of dividing by zero.
                    var taxaCessao = item.ValorPresenteParcela == decimal.Zero ? decimal.Zero : ((item.ValorTitulo / item.ValorPresenteParcela) - 1) * 100;

                    decimal taxaCessaoConvertida = 0;
                    const int taxaCessaoMesComercial = 3;

                    var basePeriodoTaxaCessao = excecao.BasePeriodo.GetValueOrDefault(0);

                    // Bases below the Indefinido value keep the raw rate. All others convert it by
                    // compounding over the business days of the title.
                    if (basePeriodoTaxaCessao < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessaoConvertida = taxaCessao;
                    }
                    else
                    {
                        // Business days are counted between DataEmissao and DataVencimento of the
                        // item, not from the acquisition date.
                        var diasUteisEntreDataAquisicaoeVencimento = new DatasNegocio().QuantidadeDiasUteis(item.DataEmissao, item.DataVencimento);
                        // Example: a rate of 10 stays 10 here and becomes 1.1 in the next step.
                        var taxaEmPercentagem = (double)taxaCessao;
                        var taxaMensalEfetiva = ((taxaEmPercentagem / 100) + 1);
                        // Base 3 scales by 21 business days, every other base of 2 or more by 252,
                        // each divided by the business days from emission to due date; with no
                        // business days between them the rate is kept unconverted.
                        var periodoPesquisa = diasUteisEntreDataAquisicaoeVencimento == 0 ? 1 : basePeriodoTaxaCessao == taxaCessaoMesComercial ? 21.0 / diasUteisEntreDataAquisicaoeVencimento : 252.0 / diasUteisEntreDataAquisicaoeVencimento;
                        // Example with base 3 and 42 business days: the exponent is 21 / 42 = 0.5,
                        // and 1.1^0.5 is about 1.0488, so the converted rate is about 4.88. With
                        // another base and 126 business days, the exponent is 252 / 126 = 2, and
                        // 1.1^2 = 1.21 gives 21.
                        var taxaCalculada = Math.Pow(taxaMensalEfetiva, periodoPesquisa);

                        taxaCessaoConvertida = (decimal)(taxaCalculada - 1) * 100;
                    }

                    var minimoTaxaCessaoRegra = excecao.ElegibilidadeTaxaCessaoMinima.GetValueOrDefault();
                    var maximoTaxaCessaoRegra = excecao.ElegibilidadeTaxaCessaoMaxima.GetValueOrDefault();
                    // Both limits become 0 when null, and the rate must lie within the closed
                    // range from minimum to maximum. Example: with limits 1 and 5, a converted
                    // rate of 4.88 passes, while 21 appends "Taxa Cessão;".
                    msg += taxaCessaoConvertida < minimoTaxaCessaoRegra || taxaCessaoConvertida > maximoTaxaCessaoRegra ? "Taxa Cessão;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMaximo)
                {
                    // The face-value limits compare ValorTitulo and the acquisition limits below
                    // compare ValorPresenteParcela. All four comparisons are strict, and a null
                    // limit becomes 0.
                    var valorNominalMax = excecao.ElegibilidadeValorNominalMaximo.GetValueOrDefault();
                    var valorTitulo = item.ValorTitulo;
                    msg += valorTitulo > valorNominalMax ? "Valor Nominal Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMinimo)
                {
                    var valorNominalMin = excecao.ElegibilidadeValorNominalMinimo.GetValueOrDefault();
                    var valorTitulo = item.ValorTitulo;
                    msg += valorTitulo < valorNominalMin ? "Valor Nominal Mínimo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    var valorAquisicaoMax = excecao.ElegibilidadeValorAquisicaoMaximo.GetValueOrDefault();
                    var valorPresenteParcela = item.ValorPresenteParcela;
                    msg += valorPresenteParcela > valorAquisicaoMax ? "Valor Aquisição Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    var valorAquisicaoMin = excecao.ElegibilidadeValorAquisicaoMinimo.GetValueOrDefault();
                    var valorPresenteParcela = item.ValorPresenteParcela;
                    msg += valorPresenteParcela < valorAquisicaoMin ? "Valor Aquisição Mínimo;" : "";
                }

                // The assignor document is cleaned once and reused by the validity check, the
                // registry lookup and the stock query. An invalid document rejects the item even
                // when every registry rule is off, and the reason carries the cleaned value.
                var valorCedenteImportado = item.NrInscCedente.TrimCompleto().LimparCnpj();
                if (!ValidadorCPF.ValidarCPF(valorCedenteImportado) && !ValidadorCNPJ.ValidarCNPJ(valorCedenteImportado))
                {
                    msg += $"Cedente CPF/CNPJ {valorCedenteImportado} inválido;";
                }

                if (excecao.HabilitarElegibilidadeCadastroCedente)
                {
                    // The projection of registry documents is enumerated again for each item. A
                    // document that is valid but not registered appends "Cadastro Cedente;".
                    msg += cedentesAprovados.Select(x => x.CpfCnpj).Contains(valorCedenteImportado) ? "" : "Cadastro Cedente;";


                    if (excecao.HabilitarElegibilidadeLimiteCreditoVN || excecao.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        // FirstOrDefault returns null for an unregistered assignor, and the
                        // null-conditional reads then skip the limit check. Such an item therefore
                        // only collects the registry reason. A null or zero credit limit also
                        // skips the check.
                        var dadosCedente = cedentesAprovados.FirstOrDefault(x => x.CpfCnpj == valorCedenteImportado);

                        if (dadosCedente?.LimiteCredito != null && dadosCedente?.LimiteCredito > 0 && dadosCedente?.LimiteCredito != null)
                        {

                            var limiteVN = excecao.HabilitarElegibilidadeLimiteCreditoVN;
                            // When both the VN and VPA switches are on, VN wins. The face value
                            // plus the face-value stock is checked, and only "Limite Crédito VN;"
                            // can appear. Otherwise the present value is checked against the
                            // present-value stock.
                            var valorOperacao = limiteVN ? item.ValorTitulo : item.ValorPresenteParcela;
                            var estoqueCedente = BuscarEstoque(idCarteira, valorCedenteImportado, limiteVN);

                            // Example: with a limit of 1000, a stock of 900 and an operation value
                            // of 150, the total 1050 > 1000 rejects. A total exactly at the limit
                            // passes.
                            msg += valorOperacao + estoqueCedente > dadosCedente?.LimiteCredito ? limiteVN ? "Limite Crédito VN;" : "Limite Crédito VPA;" : "";
                        }
                    }
                }


                var valorSacadoImportado = item.NrInscSacado.TrimCompleto().LimparCnpj();
                // The debtor document follows the same cleaning and CPF-or-CNPJ validity rule as
                // the assignor, independent of the registry switch.
                if (!ValidadorCPF.ValidarCPF(valorSacadoImportado) && !ValidadorCNPJ.ValidarCNPJ(valorSacadoImportado))
                {
                    msg += $"Sacado CPF/CNPJ {valorSacadoImportado} inválido;";
                }


                if (excecao.HabilitarElegibilidadeCadastroSacado)
                {
                    msg += sacadosAprovados.Contains(valorSacadoImportado) ? "" : "Cadastro Sacado;";
                }
                #endregion


                item.MotivosElegibilidade = msg;
                // An empty reason text is the only way an item is accepted. The reasons stay in
                // MotivosElegibilidade alongside the status.
                item.StatusElegibilidade = string.IsNullOrEmpty(msg) ? "Aceito" : "Rejeitado";
            }

            return dados;
        }

        #endregion

        #region Arquivo Liquidacao Garretix

        /// <summary>
        /// Gera lista detalhe de liquidação do Garretix, informado um IEnumerable de linhas e o id da carteira
        /// </summary>
        /// <param name="linhas">Linhas lidas do arquivo CSV</param>
        /// <param name="idCarteira">ID da carteira a ser importada a baixa</param>
        /// <returns>Lista de baixa detalhe Garretix</returns>
        public List<ArquivoBaixaGarretix> GerarDetalheBaixaGarretix(IEnumerable<string> linhas, int idCarteira)
        {
            // Builds one ArquivoBaixaGarretix per line, reading fields 0 to 8 by position. Each
            // line must yield at least nine fields; fewer throws ArgumentOutOfRangeException and
            // aborts the whole list.
            var retornoGarretix = new List<ArquivoBaixaGarretix>();

            foreach (var linha in linhas)
            {
                var baixa = new ArquivoBaixaGarretix();

                string linha2 = linha;
                //caso possua aspas no begin pode estar vindo aspas na taxa %, locallizar e retirar as vírgulas restantes de dentro das aspas
                var field = linha2.Split('\"');
                // When the line holds at least one pair of quotes, commas are removed from the
                // text between the first two quotes. Replace applies this to every occurrence of
                // that text in the line, and the quotes stay in place. Without this, a quoted
                // "1,250.00" would be cut in two by the comma split that follows.
                if (field.Count() >= 3) linha2 = linha2.Replace(field[1], field[1].Replace(",", ""));

                //criando a lista de campos quebrados pelo csv
                var camposQuebradosDoCsv = linha2.Split(',', ';').ToList();

                //verificando se foi lido todas as colunas do arquivo
                if (!camposQuebradosDoCsv.Any())
                {
                    // The error ends the whole import rather than skipping the line.
                    throw new Exception("Não foram encontrados valores na leitura do arquivo.");
                }

                #region Montagem de valores lidos do arquivo
                //Id_Registro
                baixa.IdRegistro = camposQuebradosDoCsv[0];

                //CCB
                baixa.CCB = camposQuebradosDoCsv[1];

                //Prestacao
                int prestacao;
                var valueParcela = camposQuebradosDoCsv[2];
                try
                {
                    // A non-numeric or empty installment leaves 0 from TryParse.
                    int.TryParse(valueParcela, out prestacao);
                }
                catch (Exception e)
                {
                    prestacao = 0;
                }
                baixa.Parcela = prestacao;

                DateTime dataPagamento;
                var valueCarteira = camposQuebradosDoCsv[3];

                try
                {
                    dataPagamento = DateTime.FromOADate(Convert.ToDouble(valueCarteira));
                }
                catch (Exception e) // caso o valor da data de pagamento seja um texto
                {
                    // The fallback text parse also uses the current culture. A failed parse leaves
                    // the default DateTime, which is turned into an exception, so a row without a
                    // readable payment date stops the whole import.
                    DateTime.TryParse(valueCarteira, out dataPagamento);

                    if (dataPagamento == new DateTime())
                        throw new Exception("Erro na leitura da data de pagamento.");
                }

                baixa.DataPagamento = dataPagamento;

                //ValorPago
                decimal valorPago;
                // Commas are stripped before parsing, so they act only as thousands separators,
                // and the period of the fresh NumberFormatInfo is the decimal point. Example:
                // "1,234.56" becomes "1234.56" and parses to 1234.56. Leftover quotes are removed
                // for this field only, and a failed parse leaves 0.
                string pago = camposQuebradosDoCsv[4].Replace(",", "");

                try
                {
                    decimal.TryParse(pago.Replace("\"", ""), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out valorPago);
                }
                catch (Exception e)
                {
                    valorPago = 0;
                }

                baixa.Valor = valorPago;

                //Principal
                decimal principal;
                // Principal, interest, late fee and discount in fields 5 to 8 follow the same
                // comma-stripping parse. Each one falls back to 0.
                var principalValor = camposQuebradosDoCsv[5].Replace(",", "");

                try
                {
                    decimal.TryParse(principalValor, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out principal);
                }
                catch (Exception e)
                {
                    principal = 0;
                }

                baixa.Principal = principal;

                //Juros
                decimal juros;
                var jurosValor = camposQuebradosDoCsv[6].Replace(",", "");

                try
                {
                    decimal.TryParse(jurosValor, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out juros);
                }
                catch (Exception e)
                {
                    juros = 0;
                }

                baixa.Juros = juros;

                //MultaMora
                decimal multaMora;
                var valueMultaMora = camposQuebradosDoCsv[7].Replace(",", "");

                try
                {
                    decimal.TryParse(valueMultaMora, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out multaMora);
                }
                catch (Exception e)
                {
                    multaMora = 0;
                }

                baixa.MultaMora = multaMora;

                //Tipo_Desconto
                decimal tipoDesconto;
                var valueEspecie = camposQuebradosDoCsv[8].Replace(",", "");

                try
                {
                    decimal.TryParse(valueEspecie, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out tipoDesconto);
                }
                catch (Exception e)
                {
                    tipoDesconto = 0;
                }

                // Field 8 is parsed as a number and stored in Desconto.
                baixa.Desconto = tipoDesconto;

                baixa.IdCarteira = idCarteira;
                // The import date comes from the local clock with the time of day cut off.
                baixa.DataImportacao = DateTime.Now.Date;

                #endregion

                retornoGarretix.Add(baixa);
            }

            return retornoGarretix;
        }

        #endregion
        #region Liquidacao Selveren
        /// <summary>
        /// Builds one ArquivoBaixaSelveren per line, split on semicolons only. Fields 0 to 17 hold
        /// text and day/month/year dates, 18 the installment, 19 to 25 amounts, and 26 to 34 text.
        /// A line with fewer than 35 fields, or any malformed date, throws and stops the whole
        /// import. Unparsable numbers become 0. Every record gets the portfolio id, the header id,
        /// today's date and a null DataExclusao.
        /// </summary>
        public List<ArquivoBaixaSelveren> GerarDetalheBaixaSelveren(IEnumerable<string> linhas, int idCarteira, int idHeader)
        {

            var retornoSelveren = new List<ArquivoBaixaSelveren>();

            foreach (var linha in linhas)
            {
                var baixa = new ArquivoBaixaSelveren();
                baixa.IdCarteira = idCarteira;
                baixa.DataImportacao = DateTime.Now.Date;

                string linha2 = linha;
                //caso possua aspas no begin pode estar vindo aspas na taxa %, locallizar e retirar as vírgulas restantes de dentro das aspas
                var field = linha2.Split('\"');
                if (field.Count() >= 3)
                {
                    // Commas inside the first quoted segment become periods instead of being
                    // removed, so a quoted decimal comma turns into a decimal point. The quotes
                    // themselves stay in the line.
                    linha2 = linha2.Replace(field[1], field[1].Replace(",", "."));
                }

                //criando a lista de campos quebrados pelo csv

                //ArquivoBaixaSelveren
                var camposQuebradosDoCsv = linha2.Split(';').ToList();

                //verificando se foi lido todas as colunas do arquivo
                if (!camposQuebradosDoCsv.Any())
                {
                    throw new Exception("Não foram encontrados valores na leitura do arquivo.");
                }

                int parcelaLiquidada = 0;
                // A non-numeric installment leaves 0.
                int.TryParse(camposQuebradosDoCsv[18], out parcelaLiquidada);


                decimal valorPresente = 0;
                // Example: "12,50" becomes "12.50" and parses to 12.50, using the period decimal
                // point of the fresh NumberFormatInfo. An unreadable value leaves 0.
                decimal.TryParse(camposQuebradosDoCsv[19].Replace(",","."), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out valorPresente);


                decimal valorPago = 0;
                decimal.TryParse(camposQuebradosDoCsv[20].Replace(",","."), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out valorPago);


                decimal valorFace = 0;
                decimal.TryParse(camposQuebradosDoCsv[21].Replace(",","."), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out valorFace);


                decimal valorFaceCorrigido = 0;
                decimal.TryParse(camposQuebradosDoCsv[22].Replace(",","."), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out valorFaceCorrigido);


                decimal valorAquisicao = 0;
                decimal.TryParse(camposQuebradosDoCsv[23].Replace(",","."), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out valorAquisicao);


                decimal valorAbatimento = 0;
                decimal.TryParse(camposQuebradosDoCsv[24].Replace(",","."), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out valorAbatimento);


                decimal diferenca = 0;
                decimal.TryParse(camposQuebradosDoCsv[25].Replace(",","."), NumberStyles.Any, new NumberFormatInfo() { NumberDecimalDigits = 46 }, out diferenca);

                baixa.NmArquivo = camposQuebradosDoCsv[0];
                // Each date is split on '/' and built as day, month and year from parts 0, 1 and
                // 2. A missing part, non-numeric text or trailing time text throws from
                // Convert.ToInt32. An impossible day or month throws from the DateTime
                // constructor.
                baixa.DataReferencia = new DateTime(Convert.ToInt32(camposQuebradosDoCsv[1].Split('/')[2]), Convert.ToInt32(camposQuebradosDoCsv[1].Split('/')[1]), Convert.ToInt32(camposQuebradosDoCsv[1].Split('/')[0]));
                baixa.DataEntrada = new DateTime(Convert.ToInt32(camposQuebradosDoCsv[2].Split('/')[2]), Convert.ToInt32(camposQuebradosDoCsv[2].Split('/')[1]), Convert.ToInt32(camposQuebradosDoCsv[2].Split('/')[0]));
                baixa.DataMovimento = new DateTime(Convert.ToInt32(camposQuebradosDoCsv[3].Split('/')[2]), Convert.ToInt32(camposQuebradosDoCsv[3].Split('/')[1]), Convert.ToInt32(camposQuebradosDoCsv[3].Split('/')[0]));
                baixa.FeitoEm = new DateTime(Convert.ToInt32(camposQuebradosDoCsv[4].Split('/')[2]), Convert.ToInt32(camposQuebradosDoCsv[4].Split('/')[1]), Convert.ToInt32(camposQuebradosDoCsv[4].Split('/')[0]));
                // Fields 5 and 9 to 17 are copied as raw text, without trimming or cleaning.
                baixa.FeitoPor = camposQuebradosDoCsv[5];
                baixa.DataBaixa = new DateTime(Convert.ToInt32(camposQuebradosDoCsv[6].Split('/')[2]), Convert.ToInt32(camposQuebradosDoCsv[6].Split('/')[1]), Convert.ToInt32(camposQuebradosDoCsv[6].Split('/')[0]));
                baixa.DataLiquidacao = new DateTime(Convert.ToInt32(camposQuebradosDoCsv[7].Split('/')[2]), Convert.ToInt32(camposQuebradosDoCsv[7].Split('/')[1]), Convert.ToInt32(camposQuebradosDoCsv[7].Split('/')[0]));
                baixa.DataVencimento = new DateTime(Convert.ToInt32(camposQuebradosDoCsv[8].Split('/')[2]), Convert.ToInt32(camposQuebradosDoCsv[8].Split('/')[1]), Convert.ToInt32(camposQuebradosDoCsv[8].Split('/')[0]));
                baixa.CNPJOperacao = camposQuebradosDoCsv[9];
                baixa.NmFundo = camposQuebradosDoCsv[10];
                baixa.NomeCedente = camposQuebradosDoCsv[11];
                baixa.CodigoCedente = camposQuebradosDoCsv[12];
                baixa.NomeSacado = camposQuebradosDoCsv[13];
                baixa.InsricaoSacado = camposQuebradosDoCsv[14];
                baixa.CodigoContrato = camposQuebradosDoCsv[15];
                baixa.CodigoCCB = camposQuebradosDoCsv[16];
                baixa.SeuNumero = camposQuebradosDoCsv[17];
                baixa.NrParcelaLiquidada = parcelaLiquidada;
                baixa.ValorPresente = valorPresente;
                baixa.ValorPago = valorPago;
                baixa.ValorFace = valorFace;
                baixa.ValorFaceCorrigido = valorFaceCorrigido;
                baixa.ValorAquisicao = valorAquisicao;
                baixa.ValorAbatimento = valorAbatimento;
                baixa.Diferenca = diferenca;
                baixa.TipoBaixa = camposQuebradosDoCsv[26];
                baixa.DetalheCompra = camposQuebradosDoCsv[27];
                baixa.CodigoProduto = camposQuebradosDoCsv[28];
                baixa.CodigoLoja = camposQuebradosDoCsv[29];
                baixa.CodigoSetorSacado = camposQuebradosDoCsv[30];
                baixa.CodigoTipoFinanciamento = camposQuebradosDoCsv[31];
                baixa.NrNF = camposQuebradosDoCsv[32];
                baixa.CodigoIndice = camposQuebradosDoCsv[33];
                baixa.CodigoBeneficio = camposQuebradosDoCsv[34];
                baixa.IdHeader = idHeader;
                baixa.DataExclusao = null;
                retornoSelveren.Add(baixa);
            }

            return retornoSelveren;
        }
        #endregion

        #region Remessa Garretix

        /// <summary>
        /// Gera lista detalhe de remessa do Garretix, informado um stream do arquivo e o id da carteira. 
        /// </summary>
        /// <param name="stream">Stream contendo arquivo Garretix em xlsx</param>
        /// <param name="idCarteira">ID da carteira a ser importada a remessa</param>
        /// <returns>Lista de remessa detalhe Garretix</returns>
        public IEnumerable<ArquivoRemessaGarretix> GerarDetalheRemessaGarretix(Stream stream, int idCarteira)
        {
            // Reads the xlsx workbook from the stream and uses only its first sheet. That sheet
            // must have a row 0; otherwise reading LastCellNum throws.
            var wb = new XSSFWorkbook(stream);
            ISheet sheet = wb.GetSheetAt(0);
            IRow headerRow = sheet.GetRow(0);
            int cellCount = headerRow.LastCellNum;
            var retornoGarretix = new List<ArquivoRemessaGarretix>();

            // Row 0 is the header, so data starts at 1. LastRowNum is the zero-based index of the
            // last row, hence the inclusive bound.
            for (int j = 1; (j <= sheet.LastRowNum); j++)
            {
                IRow row = sheet.GetRow(j);

                // Missing rows, and rows whose every defined cell is blank, are skipped, so gaps
                // in the sheet do not produce empty records.
                if (row == null || row.Cells.All(d => d.CellType == CellType.Blank)) continue;

                // A missing cell becomes an empty string. Column 5 is never read, so the later
                // columns keep their fixed positions 6 to 28.
                string Originador = (row.GetCell(0) == null ? "" : row.GetCell(0).ToString());
                string Cedente = (row.GetCell(1) == null ? "" : row.GetCell(1).ToString());
                string Emissao = (row.GetCell(2) == null ? "" : row.GetCell(2).ToString());
                var ccb = (row.GetCell(3) == null ? "" : row.GetCell(3).ToString());
                var tipoCCB = (row.GetCell(4) == null ? "" : row.GetCell(4).ToString());
                var cliente = (row.GetCell(6) == null ? "" : row.GetCell(6).ToString());
                var cpfCnpj = (row.GetCell(7) == null ? "" : row.GetCell(7).ToString());
                var endereco = (row.GetCell(8) == null ? "" : row.GetCell(8).ToString());
                var cep = (row.GetCell(9) == null ? "" : row.GetCell(9).ToString());
                var cidade = (row.GetCell(10) == null ? "" : row.GetCell(10).ToString());
                var uf = (row.GetCell(11) == null ? "" : row.GetCell(11).ToString());
                var valorEmprestimo = (row.GetCell(12) == null ? "" : row.GetCell(12).ToString());
                var taxaJuros = (row.GetCell(13) == null ? "" : row.GetCell(13).ToString());
                var parcela = (row.GetCell(14) == null ? "" : row.GetCell(14).ToString());
                var principal = (row.GetCell(15) == null ? "" : row.GetCell(15).ToString());
                var juros = (row.GetCell(16) == null ? "" : row.GetCell(16).ToString());
                var iof = (row.GetCell(17) == null ? "" : row.GetCell(17).ToString());
                var comissao = (row.GetCell(18) == null ? "" : row.GetCell(18).ToString());
                var totalParcelas = (row.GetCell(19) == null ? "" : row.GetCell(19).ToString());
                var parcela2 = (row.GetCell(20) == null ? "" : row.GetCell(20).ToString());
                var dataEmissao = (row.GetCell(21) == null ? "" : row.GetCell(21).ToString());
                var dataVencimento = (row.GetCell(22) == null ? "" : row.GetCell(22).ToString());
                var dataCompraCCB = (row.GetCell(23) == null ? "" : row.GetCell(23).ToString());
                var carencia = (row.GetCell(24) == null ? "" : row.GetCell(24).ToString());
                var taxaAjustada = (row.GetCell(25) == null ? "" : row.GetCell(25).ToString());
                var informacoesAdicionais1 = (row.GetCell(26) == null ? "" : row.GetCell(26).ToString());
                var informacoesAdicionais2 = (row.GetCell(27) == null ? "" : row.GetCell(27).ToString());
                var informacoesAdicionais3 = (row.GetCell(28) == null ? "" : row.GetCell(28).ToString());

                decimal valorEmprestimoValidacao;
                // Decimal columns use the current-culture TryParse, so an empty or unreadable cell
                // becomes 0 rather than an error.
                decimal.TryParse(valorEmprestimo, out valorEmprestimoValidacao);
                decimal taxaJurosValidacao;
                decimal.TryParse(taxaJuros, out taxaJurosValidacao);
                decimal parcelaValidacao;
                decimal.TryParse(parcela, out parcelaValidacao);
                decimal principalValidacao;
                decimal.TryParse(principal, out principalValidacao);
                decimal jurosValidacao;
                decimal.TryParse(juros, out jurosValidacao);
                decimal iofValidacao;
                decimal.TryParse(iof, out iofValidacao);
                decimal comissaoValidacao;
                decimal.TryParse(comissao, out comissaoValidacao);
                int? totalParcelasValidacao;
                // Installment counts fall back to null when Convert.ToInt32 throws, including for
                // an empty cell. The grace period falls back to 0 instead.
                try { totalParcelasValidacao = Convert.ToInt32(totalParcelas); } catch (Exception e) { totalParcelasValidacao = null; }
                int? parcela2Validacao;
                try { parcela2Validacao = Convert.ToInt32(parcela2); } catch (Exception e) { parcela2Validacao = null; }
                int carenciaValidacao;
                try { carenciaValidacao = Convert.ToInt32(carencia); } catch (Exception e) { carenciaValidacao = 0; }
                DateTime dataEmissaoValidacao;
                // Unreadable dates fall back to DateTime.Now, including the current time of day,
                // instead of failing the row.
                try { dataEmissaoValidacao = Convert.ToDateTime(dataEmissao); } catch (Exception e) { dataEmissaoValidacao = DateTime.Now; }
                DateTime dataVencimentoValidacao;
                try { dataVencimentoValidacao = Convert.ToDateTime(dataVencimento); } catch (Exception e) { dataVencimentoValidacao = DateTime.Now; }
                DateTime dataCompraCCBValidacao;
                try { dataCompraCCBValidacao = Convert.ToDateTime(dataCompraCCB); } catch (Exception e) { dataCompraCCBValidacao = DateTime.Now; }
                decimal taxaAjustadaValidacao;
                decimal.TryParse(taxaAjustada, out taxaAjustadaValidacao);

                // Each row gets a new Guid, so importing the same sheet twice yields distinct
                // identifiers for identical rows.
                var arquivoRemessaGarretix = new ArquivoRemessaGarretix()
                {
                    Guid = System.Guid.NewGuid(),
                    Originador = Originador,
                    Cedente = Cedente,
                    Emissao = Emissao,
                    CCB = ccb,
                    TipoCCB = tipoCCB,
                    Cliente = cliente,
                    CpfCnpj = cpfCnpj,
                    Endereco = endereco,
                    Cep = cep,
                    Cidade = cidade,
                    Uf = uf,
                    ValorEmprestimo = valorEmprestimoValidacao,
                    TaxaJuros = taxaJurosValidacao,
                    Parcela = parcelaValidacao,
                    Principal = principalValidacao,
                    Juros = jurosValidacao,
                    Iof = iofValidacao,
                    Comissao = comissaoValidacao,
                    TotalParcelas = totalParcelasValidacao,
                    Parcela2 = parcela2Validacao,
                    DataEmissao = dataEmissaoValidacao,
                    DataVencimento = dataVencimentoValidacao,
                    DataCompraCCB = dataCompraCCBValidacao,
                    Carencia = carenciaValidacao,
                    TaxaAjustada = taxaAjustadaValidacao,
                    InformacoesAdicionais1 = informacoesAdicionais1,
                    InformacoesAdicionais2 = informacoesAdicionais2,
                    InformacoesAdicionais3 = informacoesAdicionais3,
                    IdCarteira = idCarteira,
                    DataImportacao = DateTime.Now.Date
                };

                retornoGarretix.Add(arquivoRemessaGarretix);
            }

            return retornoGarretix;
        }

        #endregion
    }
}
