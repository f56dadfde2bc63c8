/*
 * Builds a portfolio movement report for one date and portfolio id. MontarRelatorio reads the
 * summary rows once through SATDao ("ConsultaOperacoesIntegracao"). From those same rows it
 * derives three aggregates by matching fixed Ds or Tipo strings: receivables to mature, overdue
 * unpaid receivables, and write-off titles. The aggregates feed a header section and two detail
 * sections, each a list of label/formatted-value pairs. PDD band figures and future liquidity come
 * from separate business classes and SATDao queries. The connection string is the only state
 * shared across calls, and every SATDao is disposed after its single query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.RelatorioMovimentacao;
using EvraTix.Dados;
using EvraTix.Helpers;

namespace EvraTix
{
    public class RelatorioMovimentacaoNegocio
    {
        /// <summary>
        /// Read once when the instance is created and reused by every SATDao opened in this class.
        /// </summary>
        private readonly string _connStr = ConnectionStringHelper.GetAtlasRecConnectionString();

        /// <summary>
        /// The summary query must run first, because the to-mature, overdue and write-off
        /// aggregations all filter that one list. The two aggregation methods each return a
        /// one-element list, so every FirstOrDefault below picks that single element and never
        /// yields null.
        /// </summary>
        public RelatorioMovimentacaoVM MontarRelatorio(DateTime dataConsulta, int idCarteira)
        {
            var dadosResumo = ConsultaDadosResumo(dataConsulta, idCarteira);

            var direitosCreditoriosVencer = ConsultaDireitoCreditorioVencer(dadosResumo);

            var direitosCreditoriosVencidosNaoPagos = ConsultaDireitoCreditorioVencidoNaoPago(dadosResumo);

            var faixasPdd = ConsultaFaixaPdd(dataConsulta, idCarteira);

            var liquidezFuturo = ConsultaLiquidezFuturo(dataConsulta, idCarteira);

            // Write-off totals come from the same summary rows, selected by Tipo code instead of
            // by the Ds label.
            var titulosWriteOffVM = TitulosWO(dadosResumo);

            // The header receives both whole lists for its cross-section totals, plus the single
            // to-mature element and the write-off totals.
            var header = MontarHeader(direitosCreditoriosVencer, direitosCreditoriosVencidosNaoPagos, direitosCreditoriosVencer.FirstOrDefault(), titulosWriteOffVM);

            return new RelatorioMovimentacaoVM
            {
                RelatorioMovimentacaoHeader = header,
                DireitosCreditoriosVencer = MontarDireitoCreditorioVencer(direitosCreditoriosVencer.FirstOrDefault()),
                DireitosCreditoriosVencidosNaoPagos = MontarDireitoCreditorioVencidoNaoPago(direitosCreditoriosVencidosNaoPagos.FirstOrDefault()),
                FaixaPdd = faixasPdd,
                LiquidezFuturo = liquidezFuturo
            };
        }

        /// <summary>
        /// Passes the portfolio id and the SQL-formatted date as string arguments. ToList
        /// materialises the rows before the using block disposes the DAO.
        /// </summary>
        private List<DireitosCreditoriosResumoVM> ConsultaDadosResumo(DateTime dataConsulta, int idCarteira)
        {
            using (var SATDao = new SATDao(_connStr))
            {
                return SATDao.Consulta<DireitosCreditoriosResumoVM>("ConsultaOperacoesIntegracao", new string[] {idCarteira.ToString(), DateTimeUtils.ConvertDateSQL(dataConsulta)}).ToList();
            }
        }

        /// <summary>
        /// Builds a one-element list in which each field sums one column over the rows whose Ds
        /// equals a fixed label. Matching is exact string equality, so the labels must match the
        /// query output character for character. With no matching rows Sum returns 0. PrecoMedio is
        /// the plain sum of PU over the "DC - Estoque" rows, so two rows with PU 1.5 and 2.0 give
        /// 3.5.
        /// </summary>
        private List<DireitosCreditoriosVencerVM> ConsultaDireitoCreditorioVencer(List<DireitosCreditoriosResumoVM> dados)
        {
            var accoes = new List<DireitosCreditoriosVencerVM>
            {
                new DireitosCreditoriosVencerVM
                {
                    Tipo = "Direitos Creditórios a Vencer",
                    NumeroRecebiveis = dados.Where(x => x.Ds == "DC - Estoque").Select(a => a.NrRecebiveis).Sum(),
                    Quantidade = dados.Where(x => x.Ds == "DC - Estoque").Select(a => a.Qtd).Sum(),
                    PrecoMedio = dados.Where(x => x.Ds == "DC - Estoque").Select(a => a.PU).Sum(),
                    ValorPresenteAtualizado = dados.Where(x => x.Ds == "DC - Estoque").Select(a => a.Valor).Sum(),
                    ValorNominal = dados.Where(x => x.Ds == "DC - Estoque").Select(a => a.VlNominal).Sum(),
                    ComprasData = dados.Where(x => x.Ds == "DC - Compra").Select(a => a.Valor).Sum(),
                    LiquidacaoData = dados.Where(x => x.Ds == "Liquidacao DC").Select(a => a.Valor).Sum(),
                    RetiradaNaoPagamento = dados.Where(x => x.Ds == "DC - Retirada por vencimento/WO").Select(a => a.Valor).Sum(),
                    TotalRendimentoApuradoDia = dados.Where(x => x.Ds == "DC - Total Rendimento").Select(a => a.Valor).Sum()
                }
            };

            return accoes;
        }

        /// <summary>
        /// Counts receivables and sums Valor over rows whose Tipo is "18" or "19". Contains
        /// compares strings, so these Tipo values must arrive as text. For example, rows of Tipo
        /// "18" with NrRecebiveis 2 and "19" with 3 give NrTitulosWO 5.
        /// </summary>
        private TitulosWriteOffVM TitulosWO(List<DireitosCreditoriosResumoVM> dados)
        {
            var lstTiposWO = new List<string>() { "18", "19" };
            return new TitulosWriteOffVM
            {
                Tipo = "Títulos Write Off",
                NrTitulosWO = dados.Where(x => lstTiposWO.Contains(x.Tipo)).Select(a => a.NrRecebiveis).Sum(),
                VlpTitulosWO = dados.Where(x => lstTiposWO.Contains(x.Tipo)).Select(a => a.Valor).Sum(),
            };
        }

        /// <summary>
        /// Turns the to-mature aggregate into nine label/value rows in fixed display order. The
        /// receivable count uses plain ToString, the unit value uses NumberUtils decimal
        /// formatting, and the other amounts use number formatting. Only the last row guards
        /// against null. The caller always passes the first element of a one-element list, so the
        /// argument is non-null here.
        /// </summary>
        private List<RelatorioMovimentacaoAcaoVM> MontarDireitoCreditorioVencer(DireitosCreditoriosVencerVM direitosCreditorios)
        {
            var accoes = new List<RelatorioMovimentacaoAcaoVM>
            {
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Número de Recebíveis",
                    Valor = direitosCreditorios.NumeroRecebiveis.ToString(),
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Quantidade",
                    Valor = direitosCreditorios.Quantidade.ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Unitário",
                    Valor = NumberUtils.ConvertToDecimalFormat(direitosCreditorios.PrecoMedio)
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Presente Atualizado",
                    Valor = NumberUtils.ConvertToNumberFormat(direitosCreditorios.ValorPresenteAtualizado)
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Nominal",
                    Valor = NumberUtils.ConvertToNumberFormat(direitosCreditorios.ValorNominal)
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Compras na data",
                    Valor = NumberUtils.ConvertToNumberFormat(direitosCreditorios.ComprasData)
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Liquidações na data",
                    Valor = NumberUtils.ConvertToNumberFormat(direitosCreditorios.LiquidacaoData)
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Retirada por não pagamento",
                    Valor = NumberUtils.ConvertToNumberFormat(direitosCreditorios.RetiradaNaoPagamento)
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Total de rendimento apurado no dia",
                    Valor = NumberUtils.ConvertToNumberFormat(direitosCreditorios == null ? 0m : direitosCreditorios.TotalRendimentoApuradoDia)
                },
            };

            return accoes;
        }

        /// <summary>
        /// Same pattern as the to-mature aggregation, over the "VNP" labels. The PDD stock comes
        /// from "PDD - Estoque" rows. Income here matches "Total Rendimento" without the "DC - "
        /// prefix, so it stays separate from the to-mature income.
        /// </summary>
        private List<DireitosCreditoriosVencidosNaoPagosVM> ConsultaDireitoCreditorioVencidoNaoPago(List<DireitosCreditoriosResumoVM> dados)
        {
            var direitoCreditoriosVencidosNaoPagos = new List<DireitosCreditoriosVencidosNaoPagosVM>();

            direitoCreditoriosVencidosNaoPagos.Add(
                new DireitosCreditoriosVencidosNaoPagosVM
                {
                    Tipo = "Direitos Creditórios Vencidos e não Pagos",
                    NumeroRecebiveis = dados.Where(x => x.Ds == "VNP - Estoque").Select(a => a.NrRecebiveis).Sum(),
                    Quantidade = dados.Where(x => x.Ds == "VNP - Estoque").Select(a => a.Qtd).Sum(),
                    PrecoMedio = dados.Where(x => x.Ds == "VNP - Estoque").Select(a => a.PU).Sum(),
                    ValorPresenteAtualizado = dados.Where(x => x.Ds == "VNP - Estoque").Select(a => a.Valor).Sum(),
                    DepositoPorNaoPagamento = dados.Where(x => x.Ds == "VNP - Depósito").Select(a => a.Valor).Sum(),
                    LiquidacaoData = dados.Where(x => x.Ds == "Liquidacao VNP").Select(a => a.Valor).Sum(),
                    ValorPdd = dados.Where(x => x.Ds == "PDD - Estoque").Select(a => a.Valor).Sum(),
                    TotalRendimentoApuradoDia = dados.Where(x => x.Ds == "Total Rendimento").Select(a => a.Valor).Sum()
                }
            );

            return direitoCreditoriosVencidosNaoPagos;
        }

        /// <summary>
        /// Builds seven label/value rows for the overdue section, each falling back to 0 when the
        /// argument is null. Unlike the to-mature section, the unit value here uses number
        /// formatting. TotalRendimentoApuradoDia is not listed here; it appears only in the header.
        /// </summary>
        private List<RelatorioMovimentacaoAcaoVM> MontarDireitoCreditorioVencidoNaoPago(DireitosCreditoriosVencidosNaoPagosVM direitosCreditorios)
        {
            var accoes = new List<RelatorioMovimentacaoAcaoVM>
            {
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Número de Recebíveis",
                    Valor = (direitosCreditorios == null ? 0 : direitosCreditorios.NumeroRecebiveis).ToString(),
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Quantidade",
                    Valor = (direitosCreditorios == null ? 0 : direitosCreditorios.Quantidade).ConvertToNumberFormat(),
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Unitário",
                    Valor = (direitosCreditorios == null ? 0 : direitosCreditorios.PrecoMedio).ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Presente Atualizado",
                    Valor = (direitosCreditorios == null ? 0 : direitosCreditorios.ValorPresenteAtualizado).ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Depósito por não pagamento na data",
                    Valor = (direitosCreditorios == null ? 0 : direitosCreditorios.DepositoPorNaoPagamento).ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Liquidações na data",
                    Valor = (direitosCreditorios == null ? 0 : direitosCreditorios.LiquidacaoData).ConvertToNumberFormat(),
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor PDD",
                    Valor = (direitosCreditorios == null ? 0 : direitosCreditorios.ValorPdd).ConvertToNumberFormat(),
                },
            };

            return accoes;
        }

        /// <summary>
        /// Sums over both one-element lists to produce the report header. For example, 10 to-mature
        /// receivables and 3 overdue give "Quantidade Total de Títulos" 13. Sum over an empty list
        /// would give 0.
        /// </summary>
        private List<RelatorioMovimentacaoAcaoVM> MontarHeader(
            List<DireitosCreditoriosVencerVM> direitoCreditoriosVencer,
            List<DireitosCreditoriosVencidosNaoPagosVM> direitoCreditoriosVenciadosNaoPagos,
            DireitosCreditoriosVencerVM direitosCreditorios,
            TitulosWriteOffVM titulosWriteOffVM)
        {
            var accoes = new List<RelatorioMovimentacaoAcaoVM>
            {
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Quantidade Total de Títulos",
                    Valor = (direitoCreditoriosVencer.Sum(x => x.NumeroRecebiveis) + direitoCreditoriosVenciadosNaoPagos.Sum(x => x.NumeroRecebiveis)).ToString(),
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Nominal da Carteira de Créditos",
                    Valor = (direitoCreditoriosVencer.Sum(x => x.ValorNominal) + direitoCreditoriosVenciadosNaoPagos.Sum(x => x.ValorPresenteAtualizado)).ConvertToNumberFormat(),

                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Presente Total de Recebíveis",
                    Valor = (direitoCreditoriosVencer.Sum(x => x.ValorPresenteAtualizado) + direitoCreditoriosVenciadosNaoPagos.Sum(x => x.ValorPresenteAtualizado)).ConvertToNumberFormat(),
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Total a Vencer",
                    Valor = direitoCreditoriosVencer.Sum(x => x.ValorPresenteAtualizado).ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Vencido e Não Pago",
                    Valor = direitoCreditoriosVenciadosNaoPagos.Sum(x => x.ValorPresenteAtualizado).ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor PDD",
                    Valor = direitoCreditoriosVenciadosNaoPagos.Sum(x => x.ValorPdd).ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Total de rendimento apurado no dia",
                    Valor = (direitosCreditorios == null ? 0 : direitoCreditoriosVenciadosNaoPagos.FirstOrDefault().TotalRendimentoApuradoDia).ConvertToNumberFormat()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Quantidade de títulos em Write Off",
                    Valor = (titulosWriteOffVM == null ? 0 : titulosWriteOffVM.NrTitulosWO).ToString()
                },
                new RelatorioMovimentacaoAcaoVM
                {
                    Tipo = "Valor Atualizado de títulos em Write Off",
                    Valor = (titulosWriteOffVM == null ? 0 : titulosWriteOffVM.VlpTitulosWO).ConvertToNumberFormat()
                },
            };

            return accoes;
        }
        
        /// <summary>
        /// Loads the PDD bands configured for the portfolio, then the PDD totals per band for the
        /// date. It stores each band's summed Total in Percentual and projects every band to a text
        /// label built from De and Ate. The value is formatted with "N2", which uses two decimals
        /// and the current culture. A band with no matching data shows 0.00.
        /// </summary>
        private List<RelatorioMovimentacaoQuadroPdd> ConsultaFaixaPdd(DateTime dataConsulta, int idCarteira)
        {
            using (var faixapDDNegocio = new FaixaPDDNegocio())
            {
                var lRelatorioMovimentacaoQuadroPdd = faixapDDNegocio.ListarFaixasPorCarteira(idCarteira);

                var _dashBoardNegocio = new DashBoardNegocio();

                // The portfolio id is passed as a string built by interpolation.
                var dados = _dashBoardNegocio.ConsultaPDDPorFaixa($"{idCarteira}", dataConsulta);

                foreach (var item in lRelatorioMovimentacaoQuadroPdd)
                {
                    // Rows are matched on Faixa equal to the band Id. For example, two rows for
                    // the band with Totals 1.25 and 0.75 give 2.00.
                    var percentual = dados.Where(x => x.Faixa == item.Id).Sum(x => x.Total);
                    item.Percentual = percentual;
                }

                return lRelatorioMovimentacaoQuadroPdd.Select(d => new RelatorioMovimentacaoQuadroPdd { Faixa = $"Atraso entre {d.De} e {d.Ate} dias.", Valor = d.Percentual.ToString("N2") }).ToList();
            }
        }

        /// <summary>
        /// A child portfolio queries its own id. Any other portfolio queries the distinct ids of
        /// its linked portfolios as one comma-separated argument. The rows are then converted into
        /// percentages of their combined Valor.
        /// </summary>
        private List<DadosLiquidezFuturo> ConsultaLiquidezFuturo(DateTime dataConsulta, int idCarteira)
        {
            var carteiraNegocio = new CarteiraNegocio();
            var carteira = carteiraNegocio.ConsultaCarteiraByIdComVinculadas(idCarteira);

            List <DadosLiquidezFuturo> liquidezFuturo;
            // The choice between the single-id query and the list query depends on
            // IsCarteiraFilha.
            if (carteira.IsCarteiraFilha())
            {
                using (var SATDao = new SATDao(_connStr))
                {
                    liquidezFuturo = SATDao.Consulta<DadosLiquidezFuturo>("ConsultaLiquidezFuturo", new string[] { idCarteira.ToString(), DateTimeUtils.ConvertDateSQL(dataConsulta) }).ToList();
                }
            }
            else
            {
                var listaCarteiras = carteira.CarteirasVinculadas.Select(x => x.Id.ToString()).Distinct().ToList();
                // A non-child portfolio with no linked portfolios yields an empty list. For ids
                // 4, 7 and 4 the argument is "4,7".
                if (!listaCarteiras.Any()) return new List<DadosLiquidezFuturo>();
                var carteirasVinculadasString = listaCarteiras.Aggregate((i, j) => (i + "," + j));
                using (var SATDao = new SATDao(_connStr))
                {
                    liquidezFuturo = SATDao.Consulta<DadosLiquidezFuturo>("ConsultaLiquidezFuturoLista", new string[] { carteirasVinculadasString, DateTimeUtils.ConvertDateSQL(dataConsulta) }).ToList();
                }
            }

            // Example: values 300 and 100 give a total of 400, so the percentages are 75 and 25.
            var total = liquidezFuturo.Sum(x => x.Valor);

            // A zero total, which includes an empty result, skips the division. The method then
            // returns an empty list, so rows whose Valor sums to zero are dropped.
            if (total != 0)
            {
                foreach (var item in liquidezFuturo)
                {
                    item.Percentual = (item.Valor * 100) / total;
                }

                return liquidezFuturo;
            }

            return new List<DadosLiquidezFuturo>();
        }
    }
}
