/*
 * Builds the financial settlement report rows for a date range and one wallet, or every active
 * wallet when idCarteira is -1. Settlements in the range are grouped per wallet and per distinct
 * settlement date. Each settlement becomes one row, or one row per cedente when it covers all of
 * them. Reimbursement rows are appended afterwards into the same list.
 */
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.RelatorioLiquidacaoFinanceira;
using ALROREN.Model.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace EvraTix
{
    public class RelatorioLiquidacaoFinanceiraNegocio
	{
		public List<RelatorioLiquidacaoFinanceiraVM> MontarRelatorio(System.DateTime dataInicial, System.DateTime dataFinal, int idCarteira)
		{
			var relatorios = new List<RelatorioLiquidacaoFinanceiraVM>();
			// With idCarteira -1 the id test compares each wallet with itself, so only the Ativo
			// filter applies.
			var carteiras = new CarteiraNegocio().ListarPor(x => (x.Id == (idCarteira == -1 ? x.Id : idCarteira)) && x.Ativo).ToList();

			// Both date bounds are inclusive; the same -1 rule selects settlements of every
			// wallet.
			var listaLiquidacoes = new LiquidacaoArquivoNegocio().ListarPor(x => x.IdCarteira == (idCarteira == -1 ? x.IdCarteira : idCarteira) && x.DataLiquidacao >= dataInicial && x.DataLiquidacao <= dataFinal).ToList();

			if (listaLiquidacoes.Any())
			{
				foreach (var carteira in carteiras)
				{
					IEnumerable<LiquidacaoArquivo> itensCarteira = listaLiquidacoes.Where(x => x.IdCarteira == carteira.Id);

					// Dates are sorted before Distinct, so each wallet's rows come out in
					// ascending date order.
					var distinctLiquidacao = itensCarteira.OrderBy(x => x.DataLiquidacao)
														 .Select(x => x.DataLiquidacao)
														 .Distinct();

					foreach (var data in distinctLiquidacao)
					{
						IEnumerable<LiquidacaoArquivo> liquidacoesPorData = itensCarteira.Where(x => x.DataLiquidacao == data);
						foreach (var itemLiquidacao in liquidacoesPorData)
						{
							var cedentesPorLiquidacao = new LiquidacaoArquivoNegocio().ConsultaCedentes(itemLiquidacao.IdHeader, itemLiquidacao.Origem);
							// The full cedente list is reloaded for every settlement.
							var listaCedentes = new CedenteNegocio().ConsultaTodosCedentes();
							// Strips punctuation so CNPJs are digit-only and can be searched for
							// inside the settlement's cedente strings.
							var listaCedentesAux = listaCedentes.Select(x => new { Nome = x.Nome, CNPJ = x.CpfCnpj.Replace(".", "").Replace("/", "").Replace("-", "") })
							   .ToList();

							var newList = new List<string>();

							foreach (var item in cedentesPorLiquidacao)
							{
								// A settlement string matches when it contains a known CNPJ; the
								// first match supplies the name, and unmatched strings are kept as
								// they are.
								IEnumerable<dynamic> result = listaCedentesAux.Where(x => item.Contains(x.CNPJ));
								if (result.Count() > 0)
								{
									dynamic cedente = result.FirstOrDefault();
									newList.Add(cedente.Nome + " CNPJ: " + cedente.CNPJ);
                            }
								else
									newList.Add(item);
							}

							// Settlements with no cedentes produce no row at all.
							if (!cedentesPorLiquidacao.Any())
								continue;

							if (itemLiquidacao.Cedente == "Todos")
							{
								// The value is split evenly, e.g. 300 over 3 cedentes gives 100
								// each; the check above keeps the count above zero.
								decimal valorPorCedente = itemLiquidacao.Valor / cedentesPorLiquidacao.Count();

								// Bank details are looked up with the display string built in
								// newList, not the raw cedente value.
								relatorios.AddRange(newList.Select(cedente => new
								{
									cedente,
									dadosBancariosCedente = new LiquidacaoArquivoNegocio().ConsultaDadosBancariosCedente(itemLiquidacao.IdHeader, itemLiquidacao.Origem, cedente)
								})
								.Select(a => new RelatorioLiquidacaoFinanceiraVM()
								{
									DescricaoCarteira = "Carteira: " + carteira.Nome.Trim(),
									DescricaoPagamento = "Pagamento em: " + data.ToShortDateString(),
									DescricaoTipo = "Cedente: " + a.cedente.Trim(),
									DescricaoDadosBancario = a.dadosBancariosCedente,
									Valor = NumberUtils.ConvertToNumberFormat(valorPorCedente)
								}));
							}
							else
							{
								// A settlement tied to a single cedente keeps its full value in
								// one row.
								string dadosBancariosCedente = new LiquidacaoArquivoNegocio().ConsultaDadosBancariosCedente(itemLiquidacao.IdHeader, itemLiquidacao.Origem, itemLiquidacao.Cedente);
								RelatorioLiquidacaoFinanceiraVM relatorioLiquidacao = new RelatorioLiquidacaoFinanceiraVM()
								{
									DescricaoCarteira = "Carteira: " + carteira.Nome.Trim(),
									DescricaoPagamento = "Pagamento em: " + data.ToShortDateString(),
									DescricaoTipo = "Cedente: " + itemLiquidacao.Cedente.Trim(),
									DescricaoDadosBancario = dadosBancariosCedente,
									Valor = NumberUtils.ConvertToNumberFormat(itemLiquidacao.Valor)
								};

								relatorios.Add(relatorioLiquidacao);
							}
						}
					}
				}
			}

			// Reimbursements are fetched even when no settlements were found, using the same
			// idCarteira value.
			var listaReembolso = new ReembolsoConsultorNegocio().ListarTodosPorIdCarteiraDataReembolso(idCarteira, dataInicial, dataFinal);

			if (listaReembolso.Any())
			{
				relatorios.AddRange(listaReembolso.Select(reembolso => new
				{
					reembolso,
					infoCarteira = carteiras.FirstOrDefault(x => x.Id == reembolso.IdCarteira) ?? new CarteiraNegocio().ListarPor(x => x.Id == reembolso.IdCarteira).FirstOrDefault()
				}).OrderBy(a => a.reembolso.DataReembolso).Select(a => new RelatorioLiquidacaoFinanceiraVM()
				{
					DescricaoCarteira = "Carteira: " + a.infoCarteira.Nome.Trim(),
					DescricaoPagamento = "Pagamento em: " + a.reembolso.DataReembolso.ToShortDateString(),
					DescricaoTipo = "Reembolso",
					DescricaoDadosBancario = "",
					Valor = NumberUtils.ConvertToNumberFormat(a.reembolso.Valor)
				}));
			}

			return relatorios;
		}
	}
}
