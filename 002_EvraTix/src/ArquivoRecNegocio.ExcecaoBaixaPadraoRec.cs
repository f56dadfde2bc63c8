/*
 * Scores incoming receivable-assignment records against a portfolio's exception eligibility rules,
 * reads a settlement spreadsheet into settlement records, and fills a CNAB 500 header from the
 * configured layout. The eligibility routine loads its lookups once: approved assignor and debtor
 * documents, the latest monitoring period and the overdue debtors. It then walks every item and
 * appends one reason text per failed check, and some checks query the database again for each item
 * through SATDao named queries. The spreadsheet reader expects the first sheet, a header in row 0
 * and twelve fixed columns. The header builder depends on the instance's _layoutArquivo.
 */
using AutoMapper;
using ALROREN.Model.Importacao;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Data;
using ALROREN.Model;
using ALROREN.Model.Importacao.PadraoRec;
using static Atlas.Rec.Utils.Utils.StringExtensions;
using Atlas.Rec.Utils.Utils;
using Model = ALROREN.Model;

namespace EvraTix
{
    public partial class ArquivoRecNegocio : IDisposable
    {
        /// <summary>
        /// Marks every item in place and returns the same list, so callers see the changes
        /// whichever reference they keep. Each enabled rule adds a reason ending in ";" to one
        /// string, and only an empty string means acceptance.
        /// </summary>
        private List<ArquivoPadraoRecCessao> RodarElegibilidadeRemessaPadraoRecExcecao(List<ArquivoPadraoRecCessao> listaDados, CarteiraModel dadosCarteira, CarteiraExcecaoElegibilidade excecao)
        {
            var idCarteira = dadosCarteira.Id;
            // Computed once and copied onto every item at the end, whatever the outcome.
            string criteriosAplicados = VerificaCriteriosAplicados(dadosCarteira);
            // Empty defaults keep the lookups below from meeting null when the related rule is
            // disabled.
            IEnumerable<Model.Cedente.CedenteModel> consultaCedente = new List<Model.Cedente.CedenteModel>();

            if (excecao.HabilitarElegibilidadeCadastroCedente)
            {
                consultaCedente = new CedenteNegocio().ConsultaCpfCnpjCedentesAprovados().ToList();
            }

            IEnumerable<string> consultaSacado = new List<string>();
            if (excecao.HabilitarElegibilidadeCadastroSacado)
            {
                consultaSacado = new SacadoNegocio().ConsultaCpfCnpjSacadosAprovados();
            }

            // A null result is turned into an empty list, so Any() below is safe.
            var monitoramento = new MonitoramentoPeriodoNegocio().ListarPorIdCarteira(idCarteira) ?? new List <MonitoramentoPeriodoModel>();

            MonitoramentoPeriodoModel periodo = null;

            if (monitoramento.Any())
            {
                // Only the period with the latest DataFim is used for the concentration limits.
                // With no period, both concentration checks are skipped.
                periodo = monitoramento.OrderByDescending(x => x.DataFim).FirstOrDefault();
            }

            // The same day count drives two rules: the overdue-debtor list and the overdue-title
            // tolerance at the "Título Vencido" check.
            int aceitaSacadosInadimplentesDias = excecao.ElegibilidadeAceitaSacadoInadimplenteDias ?? 0;
            bool aceitaSacadosinadimplentes = false;
            if ((excecao.ElegibilidadeAceitaSacadoInadimplente == 1) && (aceitaSacadosInadimplentesDias > 0))
            {
                aceitaSacadosinadimplentes = true;
            }

            var listaSacadosInadimplentes = new List<string>();

            if (aceitaSacadosinadimplentes == true)
            {
                // Loaded once before the loop. Each item's debtor document is compared against
                // this list after trimming and cleaning.
                listaSacadosInadimplentes = ConsultaSacadosInadimplentes(dadosCarteira.Id, aceitaSacadosInadimplentesDias).Select(x => x.CpfCnpjSacado).ToList();
            }
            foreach (var item in listaDados)
            {
                string motivosInelegibilidadeamento = "";
                if (item.DataEmissaoTitulo > item.DataVencimento)
                {
                    motivosInelegibilidadeamento += "Data de emissão do título maior que a data de vencimento.";
                }

                if (periodo != null)
                {
                    if (periodo.HabilitarConcentracaoCedente)
                    {
                        // Each call opens its own connection and runs a query for this item, so
                        // the cost grows with the file size.
                        var concentracaoCedente = CalcularElegibilidadeConcentracaoCedente(item.CpfCnpjCedente, item.ValorNominal, idCarteira, item.DataAquisicaoTitulo);
                        // The ratio is compared with >=, so reaching the limit exactly rejects the
                        // item. A null maximum becomes 0, which any result, including the 0
                        // returned when no rows exist, meets.
                        motivosInelegibilidadeamento += concentracaoCedente >= (periodo.MaximoConcentracaoCedente ?? 0) ? "Concentração Cedente;" : "";

                    }

                    if (periodo.HabilitarConcentracaoSacado)
                    {
                        var concentracaoSacado = CalcularElegibilidadeConcentracaoSacado(item.CpfCnpjSacado, item.ValorNominal, idCarteira, item.DataAquisicaoTitulo);
                        motivosInelegibilidadeamento += concentracaoSacado >= (periodo.MaximoConcentracaoSacado ?? 0) ? "Concentração Sacado;" : "";
                    }
                }
                if (aceitaSacadosinadimplentes == true)
                {
                    motivosInelegibilidadeamento += listaSacadosInadimplentes.Contains(item.CpfCnpjSacado.TrimCompleto().LimparCnpj()) ? "Sacado Inadimplente;" : "";
                }
                if (excecao.HabilitarElegibilidadeConcentracaoTipoTitulo)
                {
                    // ValorAquisicao is passed as the parameter named valorNominalTituloOp, so the
                    // type share includes this item's acquisition value.
                    var concentracaoTitulo = CalcularElegibilidadeConcentracaoTitulo(item.TipoTitulo, item.ValorAquisicao);
                    motivosInelegibilidadeamento += concentracaoTitulo >= (excecao.ElegibilidadeConcentracaoTipoTitulo ?? 0) ? "Concentração Título;" : "";
                }
                // Both day counts are computed only when at least one of the three term rules is
                // active.
                if ((excecao.HabilitarElegibilidadePrazoVencimentoMaximo) || (excecao.HabilitarElegibilidadePrazoVencimentoMinimo) || (excecao.ElegibilidadeAceitaTitulosVencido == 1))
                {
                    // Days past due, or 0 when the title falls due after acquisition. Example: due
                    // 10 days before acquisition gives TotalDays -10, and multiplying by -1 yields
                    // 10.
                    var prazoVencimento = (item.DataVencimento > item.DataAquisicaoTitulo) ? 0 : CalcularElegibilidadePrazoVencimento(item.DataVencimento, item.DataAquisicaoTitulo) * -1;
                    // Signed days from acquisition to due date. It is negative for titles already
                    // due, so those always fall under any positive minimum.
                    var prazoAVencer = CalcularElegibilidadePrazoVencimento(item.DataVencimento, item.DataAquisicaoTitulo);
                    if (excecao.HabilitarElegibilidadePrazoVencimentoMaximo)
                    {
                        motivosInelegibilidadeamento += prazoAVencer > (excecao.ElegibilidadePrazoVencimentoMaximo ?? 0) ? "Prazo Vencimento Máximo;" : "";
                    }
                    if (excecao.HabilitarElegibilidadePrazoVencimentoMinimo)
                    {
                        motivosInelegibilidadeamento += prazoAVencer < (excecao.ElegibilidadePrazoVencimentoMinimo ?? 0) ? "Prazo Vencimento Mínimo;" : "";
                    }
                    if (excecao.ElegibilidadeAceitaTitulosVencido == 1)
                    {
                        // With the day count at 0, the limit equals prazoVencimento itself and the
                        // comparison is false. Otherwise a title overdue by more than that many
                        // days is flagged: with 30, 31 days past due adds the reason.
                        if (prazoVencimento > (aceitaSacadosInadimplentesDias == 0 ? prazoVencimento : aceitaSacadosInadimplentesDias))
                        {
                            motivosInelegibilidadeamento += "Título Vencido;";
                        }
                    }
                }

                if (excecao.HabilitarElegibilidadeInadiplencia)
                {
                    // Any positive count of records from the delinquency query rejects the item.
                    var sacadoInadimplente = CalcularElegibilidadeInadimplencia(item.CpfCnpjSacado, idCarteira);
                    motivosInelegibilidadeamento += sacadoInadimplente > 0 ? "Inadimplência Sacado;" : "";
                }

                if (excecao.HabilitarElegibilidadeTaxaCessao)
                {
                    // Whole-term rate in percent from nominal over acquisition value. Example: 110
                    // over 100 gives 10. A zero acquisition value gives 0 and avoids division by
                    // zero.
                    var taxaCessao = item.ValorAquisicao == 0 ? 0 : ((item.ValorNominal / item.ValorAquisicao) - 1) * 100;
                    decimal taxaCessaoMensal = 0;
                    // A base period below Indefinido, or a null one, keeps the whole-term rate
                    // without conversion.
                    if ((excecao.BasePeriodo ?? 0) < (int)EFatorDeCalculo.Indefinido)
                    {
                        taxaCessaoMensal = taxaCessao;
                    }
                    else
                    {
                        // The count comes from the business-day routine.
                        // A result of 0 keeps the whole-term rate.
                        decimal diasUteis = new DatasNegocio().QuantidadeDiasUteis(item.DataAquisicaoTitulo, item.DataVencimento);
                        var juros = (double)taxaCessao;
                        var baseJuros = (juros / 100) + 1;
                        // The monthly base uses 21 business days and any other base uses 252.
                        // Example: 10% over 42 business days in the monthly base gives an exponent
                        // of 0.5, so 1.1^0.5 - 1 ≈ 4.88%.
                        var expoente = diasUteis == 0 ? 1 : ((excecao.BasePeriodo ?? 0) == (int)EFatorDeCalculo.Mensal ? 21 / diasUteis : 252 / diasUteis);
                        var potencia = Math.Pow(baseJuros, (double)expoente);
                        taxaCessaoMensal = (decimal)(potencia - 1) * 100;
                    }

                    var taxaCessaoMinima = excecao.ElegibilidadeTaxaCessaoMinima ?? 0;
                    var taxaCessaoMaxima = excecao.ElegibilidadeTaxaCessaoMaxima ?? 0;
                    // Both bounds are inclusive. A null maximum becomes 0, so any positive rate is
                    // then rejected.
                    motivosInelegibilidadeamento += taxaCessaoMinima <= taxaCessaoMensal && taxaCessaoMensal <= taxaCessaoMaxima ? "" : "Taxa Cessão;";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMaximo)
                {
                    // Every value-limit check below uses strict comparisons, so a value exactly at
                    // a limit passes. A null limit counts as 0.
                    decimal valorMaximoValorNominal = excecao.ElegibilidadeValorNominalMaximo ?? 0;
                    decimal valorNominal = item.ValorNominal;
                    motivosInelegibilidadeamento += valorNominal > valorMaximoValorNominal ? "Valor Nominal Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorNominalMinimo)
                {
                    decimal valorMinimoValorNominal = excecao.ElegibilidadeValorNominalMinimo ?? 0;
                    decimal valorNominal = item.ValorNominal;
                    motivosInelegibilidadeamento += valorNominal < valorMinimoValorNominal ? "Valor Nominal Mínimo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMaximo)
                {
                    decimal valorMaximoValorAquisicao = excecao.ElegibilidadeValorAquisicaoMaximo ?? 0;
                    decimal valorAquisicao = item.ValorAquisicao;
                    motivosInelegibilidadeamento += valorAquisicao > valorMaximoValorAquisicao ? "Valor Aquisição Máximo;" : "";
                }

                if (excecao.HabilitarElegibilidadeValorAquisicaoMinimo)
                {
                    decimal valorMinimoValorAquisicao = excecao.ElegibilidadeValorAquisicaoMinimo ?? 0;
                    decimal valorAquisicao = item.ValorAquisicao;
                    motivosInelegibilidadeamento += valorAquisicao < valorMinimoValorAquisicao ? "Valor Aquisição Mínimo;" : "";
                }

                // The document check runs for every item regardless of flags. After cleaning, the
                // text must pass either the CPF or the CNPJ validator.
                string somenteNumeroCedente = item.CpfCnpjCedente.TrimCompleto().LimparCnpj();
                if(!Atlas.Rec.Utils.Utils.ValidadorCPF.ValidarCPF(somenteNumeroCedente) && !Atlas.Rec.Utils.Utils.ValidadorCNPJ.ValidarCNPJ(somenteNumeroCedente))
                {
                    motivosInelegibilidadeamento += "Cedente CPF/CNPJ " + somenteNumeroCedente + " inválido;";
                }

                if (excecao.HabilitarElegibilidadeCadastroCedente)
                {
                    // Membership is exact string equality between the cleaned document and the
                    // stored CpfCnpj values.
                    motivosInelegibilidadeamento += consultaCedente.Select(x => x.CpfCnpj).Contains(somenteNumeroCedente) ? "" : "Cadastro Cedente;";
                    if(excecao.HabilitarElegibilidadeLimiteCreditoVN || excecao.HabilitarElegibilidadeLimiteCreditoVPA)
                    {
                        // The credit limit is checked only for an assignor found among the
                        // approved ones whose limit is set and positive. Otherwise no limit reason
                        // is added.
                        var cedente = consultaCedente.FirstOrDefault(x => x.CpfCnpj == somenteNumeroCedente);

                        if (cedente?.LimiteCredito != null)
                        {
                            if (cedente?.LimiteCredito != null && cedente?.LimiteCredito > 0)
                            {
                                // When both limit flags are on, the nominal value wins and the
                                // acquisition-value variant is not checked.
                                var vnOuVpa = excecao.HabilitarElegibilidadeLimiteCreditoVN;

                                var vn = vnOuVpa ? item.ValorNominal : item.ValorAquisicao;

                                var estoque = BuscarEstoque(idCarteira, somenteNumeroCedente, vnOuVpa);

                                // The item's value plus the assignor's current stock must not
                                // exceed the limit. Example: limit 1000, stock 900 and item 150
                                // give 1050, so the item is rejected.
                                motivosInelegibilidadeamento += vn + estoque > cedente?.LimiteCredito ? vnOuVpa ? "Limite Crédito VN;" : "Limite Crédito VPA;" : "";

                            }
                        }
                    }
                }

                string somenteNumeroSacado = item.CpfCnpjSacado.TrimCompleto().LimparCnpj();
                if (!Atlas.Rec.Utils.Utils.ValidadorCPF.ValidarCPF(somenteNumeroSacado) && !Atlas.Rec.Utils.Utils.ValidadorCNPJ.ValidarCNPJ(somenteNumeroSacado))
                {
                    motivosInelegibilidadeamento += "Sacado CPF/CNPJ " + somenteNumeroSacado + " inválido;";
                }
                if (excecao.HabilitarElegibilidadeCadastroSacado)
                {
                    // The debtor lookup holds plain document strings, so the cleaned document is
                    // searched directly.
                    motivosInelegibilidadeamento += consultaSacado.Contains(somenteNumeroSacado) ? "" : "Cadastro Sacado;";
                }

                item.MotivosElegibilidade = motivosInelegibilidadeamento;
                // Status depends only on whether any reason text was added.
                item.StatusElegibilidade = string.IsNullOrEmpty(motivosInelegibilidadeamento) ? "Aceito" : "Rejeitado";
                item.CriteriosAplicados = criteriosAplicados;
            }

            return listaDados;
        }

        /// <summary>
        /// Builds one settlement record per non-empty data row. The first exception thrown for any
        /// row discards every record read so far.
        /// </summary>
        public IEnumerable<ArquivoPadraoRecBaixa> GerarDetalheBaixaRecPadrao(Stream stream, int idCarteira)
        {
            XSSFWorkbook xls = new XSSFWorkbook(stream);

            ISheet detalheBaixas = xls.GetSheetAt(0);

            IRow primeiraLinha = detalheBaixas.GetRow(0);
            // Row 0 is treated as the header. LastRowNum is a zero-based inclusive index, hence
            // the <= in the loop.
            int numeroDeColunas = primeiraLinha.LastCellNum;

            List<ArquivoPadraoRecBaixa> dadosBaixas = new List<ArquivoPadraoRecBaixa>();
            int lastRowUsed = detalheBaixas.LastRowNum;

            for (int i = 1; i <= lastRowUsed; i++)
            {
                var row = detalheBaixas.GetRow(i);
                // Rows that were never created in the sheet come back as null and are skipped.
                if (row == null)
                    continue;

                // Rows whose existing cells are all blank are also skipped, so trailing formatted
                // rows add nothing.
                if (row.Cells.All(d => d.CellType == CellType.Blank))
                    continue;

                // Columns are read by fixed position from 0 to 11. A missing cell becomes an empty
                // string.
                var cnpjCarteira = row.GetCell(0) == null ? "" : row.GetCell(0).ToString();
                var nomeCarteira = row.GetCell(1) == null ? "" : row.GetCell(1).ToString();
                var cpfCnpjCedente = row.GetCell(2) == null ? "" : row.GetCell(2).ToString();
                var nomeCedente = row.GetCell(3) == null ? "" : row.GetCell(3).ToString();
                var cpfCnpjSacado = row.GetCell(4) == null ? "" : row.GetCell(4).ToString();
                var nomeSacado = row.GetCell(5) == null ? "" : row.GetCell(5).ToString();
                var numeroDocumento = row.GetCell(6) == null ? "" : row.GetCell(6).ToString();
                var dataVencimento = row.GetCell(7) == null ? "" : row.GetCell(7).ToString();
                var dataPagamento = row.GetCell(8) == null ? "" : row.GetCell(8).ToString();
                var valorPago = row.GetCell(9) == null ? "" : row.GetCell(9).ToString();
                var seuNumero = row.GetCell(10) == null ? "" : row.GetCell(10).ToString();
                var tipoBaixa = row.GetCell(11) == null ? "" : row.GetCell(11).ToString();

                var idDaCarteira = idCarteira;

                try
                {
                    idDaCarteira = Convert.ToInt32(idDaCarteira);
                }
                catch (Exception)
                {
                }

                // The portfolio is loaded again for every row, and its stored name replaces the
                // name read from column 1.
                var carteira = new CarteiraNegocio().GetCarteiraById(idDaCarteira);
                nomeCarteira = carteira.Nome;
                decimal valorPagoDecimal = 0;
                // An unparsable paid value is left at 0 instead of failing. Parsing follows the
                // current culture.
                decimal.TryParse(valorPago, out valorPagoDecimal);

                List<string> tipoBaixasValidos = new List<string> { "1", "2", "3", "4", "5", "6", "10", "11", "71", "74", "92", "93", "96", "97" };

                // A non-empty settlement type outside this list aborts the import. An empty one is
                // later treated as "1".
                if (!string.IsNullOrEmpty(tipoBaixa))
                    if (!tipoBaixasValidos.Contains(tipoBaixa))
                        throw new Exception("Tipo baixa inválido!");

                int.TryParse(string.IsNullOrEmpty(tipoBaixa) ? "1" : tipoBaixa, out int tpBaixaInt);

                DateTime dtVencimento = DateTime.MinValue;
                try
                {
                    // A due or payment date that is empty or cannot be parsed aborts the whole
                    // import, like an invalid settlement type.
                    dtVencimento = Convert.ToDateTime(dataVencimento);
                }
                catch (Exception)
                {
                    throw new Exception("Data vencimento inválida!");
                }

                DateTime dtPagamento = DateTime.MinValue;
                try
                {
                    dtPagamento = Convert.ToDateTime(dataPagamento);
                }
                catch (Exception)
                {
                    throw new Exception("Data pagamento inválida!");
                }

                // Each record gets a fresh Guid and today's date with no time part. IdCarteira
                // comes from the parameter, not from the sheet's CNPJ column.
                ArquivoPadraoRecBaixa novoDadoDetalheBaixa = new ArquivoPadraoRecBaixa()
                {
                    Guid = Guid.NewGuid(),
                    IdCarteira = idCarteira,
                    DataImportacao = DateTime.Now.Date,
                    CnpjCarteira = cnpjCarteira,
                    NomeCarteira = nomeCarteira,
                    CpfCnpjCedente = cpfCnpjCedente,
                    NomeCedente = nomeCedente,
                    CpfCnpjSacado = cpfCnpjSacado,
                    NomeSacado = nomeSacado,
                    NumeroDocumento = numeroDocumento,
                    DataVencimento = dtVencimento,
                    DataPagamento = dtPagamento,
                    ValorPago = valorPagoDecimal,
                    SeuNumero = seuNumero,
                    TipoBaixa = tpBaixaInt
                };

                dadosBaixas.Add(novoDadoDetalheBaixa);
            }

            return dadosBaixas;
        }

        /// <summary>
        /// Returns the assignor's share of the portfolio's nominal value as a fraction, counting
        /// the new item on both sides. Example: assignor 200, total 1000, new 100 gives 300/1100 ≈
        /// 0.27.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoCedente(string cedente, decimal valorNominalRemessaOp, int idCarteira, DateTime dataAquisicao)
        {
            using (var satDAO = new Dados.SATDao(_connectionStringRec))
            {
                // The position date goes to the query as yyyyMMdd, followed by the portfolio id
                // and the document, in that order.
                string dataPosicaoStr = dataAquisicao.ToString("yyyyMMdd");
                var resultados = satDAO.Consulta<ConcentracaoCedenteDTO>("ConsultaConcentracaoCedente", new[] { dataPosicaoStr, idCarteira.ToString(), cedente }).ToList();
                // No position rows for that date and assignor give 0, not an error.
                if (resultados.Count() == 0)
                    return 0;
                var vlNominalTotal = resultados.First().VlNominalTotal + valorNominalRemessaOp;
                var concentracaoCedente = vlNominalTotal == 0 ? 0 : (resultados.First().VlNominalCedente + valorNominalRemessaOp) / vlNominalTotal;
                return concentracaoCedente;
            }
        }
        /// <summary>
        /// Returns the assignor's current stock total. The query's last argument is "0" for nominal
        /// value and "1" for acquisition value.
        /// </summary>
        private decimal BuscarEstoque(int idCarteira, string cpfcnpjCedente, bool valorNominal)
        {
            using (var satDAO = new Dados.SATDao(_connectionStringRec))
            {

                var estoqueTotalCedente = satDAO.Consulta<TotalizadorCedenteDTO>("ConsultaTotalValorCedente", new[] { idCarteira.ToString(), cpfcnpjCedente, valorNominal ? "0" : "1"})
                    .FirstOrDefault();
                            
                // No row, or a null value, counts as zero stock.
                return estoqueTotalCedente?.Valor ?? 0;

            }
        }

        /// <summary>
        /// Same calculation as the assignor share, applied to the debtor and the
        /// ConsultaConcentracaoSacado query.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoSacado(string sacado, decimal valorNominalSacadoOp, int idCarteira, DateTime dataAquisicao)
        {
            using (var satDAO = new Dados.SATDao(_connectionStringRec))
            {
                string dataPosicaoStr = dataAquisicao.ToString("yyyyMMdd");
                var resultados = satDAO.Consulta<ConcentracaoSacadoDTO>("ConsultaConcentracaoSacado", new[] { dataPosicaoStr, idCarteira.ToString(), sacado }).ToList();
                if (resultados.Count() == 0)
                    return 0;
                var vlNominalTotal = resultados.First().VlNominalTotal + valorNominalSacadoOp;
                var concentracaoSacado = vlNominalTotal == 0 ? (decimal)0 : (resultados.First().VlNominalSacado + valorNominalSacadoOp) / vlNominalTotal;
                return concentracaoSacado;
            }
        }

        /// <summary>
        /// Works on an in-memory list instead of the database. It takes the first matching record's
        /// nominal value plus the movement and divides by the portfolio net worth. A null
        /// ValorNominal throws at .Value, and a zero plCarteira with a non-zero total throws
        /// DivideByZeroException.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoSacadoDireto(string sacado, decimal vlMovSacado, decimal plCarteira, List<DadosRecCalculadoModel> listSacados)
        {
            var listSacado = listSacados.Where(x => x.CpfCnpjSacado == sacado);
            if (listSacado.Count() == 0)
                return 0;
            var vlNominalTotal = listSacado.First().ValorNominal.Value + vlMovSacado;
            var concentracaoSacado = vlNominalTotal == 0 ? 0 : vlNominalTotal / plCarteira;
            return concentracaoSacado;
        }

        /// <summary>
        /// Assignor version of the in-memory calculation above, with the same first-match and
        /// division rules.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoCedenteDireto(string cedente, decimal vlMovCedente, decimal plCarteira, List<DadosRecCalculadoModel> listCedentes)
        {
            var cedentes = listCedentes.Where(x => x.CpfCnpjCedente == cedente);
            if (cedentes.Count() == 0)
                return 0;
            var vlNominalTotal = cedentes.First().ValorNominal.Value + vlMovCedente;
            var concentracaoCedente = vlNominalTotal == 0 ? 0 : vlNominalTotal / plCarteira;
            return concentracaoCedente;
        }

        /// <summary>
        /// Finds the most recent position date for this title type, then measures the type's share
        /// of every record to be processed on that date, counting the new value on both sides.
        /// </summary>
        private decimal CalcularElegibilidadeConcentracaoTitulo(string tipoTitulo, decimal valorNominalTituloOp)
        {
            var posicaoCalculado = _repositorioPosicao.Get(x => x.TipoTitulo == tipoTitulo).OrderByDescending(x => x.DataPos).FirstOrDefault();
            // A type never seen in any position yields 0.
            if (posicaoCalculado == null)
                return 0;
            // The query is deferred, so each of the two sums below enumerates it and runs its own
            // database query.
            var resultados = ConsultaPosicaoAProcessarCalculado(posicaoCalculado.DataPos);
            // Null nominal values count as 0 in both sums.
            var vlTipoDeTitulo = resultados.Where(x => x.TipoTitulo == tipoTitulo).Sum(x => x.ValorNominal.GetValueOrDefault(0));
            var vlNominalTotal = resultados.Sum(x => x.ValorNominal.GetValueOrDefault(0)) + valorNominalTituloOp;
            var concentracaoTitulo = vlNominalTotal == 0 ? 0 : (vlTipoDeTitulo + valorNominalTituloOp) / vlNominalTotal;
            return concentracaoTitulo;
        }

        private int CalcularElegibilidadeInadimplencia(string sacado, int idcarteira)
        {
            using (var satDAO = new Dados.SATDao(_connectionStringRec))
            {
                var consultar = satDAO.Consulta<TotaisPosicao>("ConsultaInadimplenciaSacado", new[] { idcarteira.ToString(), sacado }).ToList();
                // Returns the record count from the first row of the delinquency query.
                return consultar.FirstOrDefault().TotalRegistros;
            }
        }

        private int CalcularElegibilidadePrazoVencimento(DateTime dataVencimentoOp, DateTime dataAquisicao)
        {
            // Whole days between the dates, rounded to the nearest integer by Convert.ToInt32.
            return Convert.ToInt32((dataVencimentoOp - dataAquisicao).TotalDays);
        }

        private IEnumerable<DadosRecCalculadoModel> ConsultaPosicaoCalculado(DateTime dataPosicao)
        {
            // AsNoTracking keeps these read-only rows out of the change tracker. The DataPos match
            // is exact, including the time part.
            return _repositorioPosicao.Context.DadosRecCalculado.AsNoTracking().Where(d => d.DataPos == dataPosicao).AsEnumerable();
        }

        private IEnumerable<PosicaoAProcessarModel> ConsultaPosicaoAProcessarCalculado(DateTime dataPosicao)
        {
            return _repositorioPosicao.Context.PosicaoAProcessar.AsNoTracking().Where(d => d.DataPos == dataPosicao).AsEnumerable();
        }

        private IEnumerable<DadosSacadoDTO> ConsultaSacadosInadimplentes(int idCarteira, int dias)
        {
            using (var satDAO = new Dados.SATDao(_connectionStringRec))
            {
                // ToList runs the query while the DAO is still open, before the using block
                // disposes it.
                return satDAO.Consulta<DadosSacadoDTO>("ConsultaSacadosVencidos", new[] { idCarteira.ToString(), dias.ToString() }).ToList();
            }
        }

        /// <summary>
        /// Returns an empty header when no layout is loaded, when it has no configuration, or when
        /// its configuration disables the header.
        /// </summary>
        public ArquivoHeaderCnab500RemessaRalrotro GerarHeaderRemessaRalrotroCnab500(string header, string tipoLayout)
        {
            if (_layoutArquivo == null) return new ArquivoHeaderCnab500RemessaRalrotro();
            if (_layoutArquivo.ConfiguracaoLayout == null) return new ArquivoHeaderCnab500RemessaRalrotro();
            if (!_layoutArquivo.ConfiguracaoLayout.Header) return new ArquivoHeaderCnab500RemessaRalrotro();

            // Keeps only layout entries whose type is HEADER, ignoring case.
            var aHeader = _layoutArquivo.layoutArquivo.Where(a => a.Tipo.ToUpper() == "HEADER").ToList();

            if (aHeader == null)
                throw new Exception("Layout Header não cadastrado para o layout " + tipoLayout);
            // The identifier of the first header entry is passed on, or null when the list is
            // empty.
            var guidHeader = aHeader.FirstOrDefault()?.GuidConfigLayout.ToString();
            var headerArquivo = new ArquivoHeaderCnab500RemessaRalrotro();

            // Only one layout identifier fills the header. Any other layout type returns the empty
            // header object.
            switch (tipoLayout)
            {
                case "2152abe2-11fe-4678-bf5f-dfac102f9a90":
                    new LayoutsRecNegocio(guidHeader).Cnab500RemessaHeader(header, headerArquivo, aHeader);
                    break;
            }
            return headerArquivo;
        }
    }
}
