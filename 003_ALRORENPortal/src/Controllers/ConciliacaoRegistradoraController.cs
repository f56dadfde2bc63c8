/*
 * Drives reconciliation of receivables between the local REC data and the Grafeno registrar for
 * one portfolio and date. Every path starts from ConsultarConciliacao, which asks
 * ConciliacaoNegocio for the reconciled rows using the portfolio, the date and two margin strings.
 * The grid action renders those rows, and both send actions rebuild them before acting. Sending
 * edits or finalizes individual duplicatas through IntegracaoRegistradoraGrafenoService. Finishing
 * the reconciliation first does that update for every row and then closes the registrar's
 * reconciliation with a count and a total.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using AtlasRec.Negocio.Helpers;
using ALROREN.Model;
using ALROREN.Model.API.Integracao.Grafeno.Requests.Conciliacao;
using ALROREN.Model.API.Integracao.Grafeno.Requests.Duplicatas;
using ALROREN.Model.API.Integracao.Grafeno.Responses.Conciliacao;
using ALROREN.Model.IntegracaoGrafeno;
using ALROREN.Model.ViewModel;
using Newtonsoft.Json;
using EvraTix;
using ALROREN.Portal.Models;
using Atlas.Rec.ExternalServices.Grafeno;
using Atlas.Rec.Utils;
using EvraTix.Cadastros;

namespace ALROREN.Portal.Controllers
{
	public class ConciliacaoRegistradoraController : BaseController
	{
		private readonly string _guidCliente = AppSettingsProvider.Get("ClienteControle");
		
		[RecAuthorize("ConciliacaoRegistradora", Atlas.Rec.Utils.PermissionType.View)]
		public ActionResult Index()
		{
			// ViewBag.Insert is set from the Add permission before the view renders; GetCarga then
			// supplies the portfolio list as defaults, with no portfolio chosen (id 0) and today's
			// date.
			SetCollections();
			var carga = GetCarga();

			return View(carga);
		}

		[HttpPost]
		public ActionResult ConsultaConciliacaoRegistradora(int idCarteira, DateTime dataConsulta, string margemVl, string margemTx)
		{
			SetCollections();
			try
			{
				// On success the response is the grid partial's HTML; on any exception it is JSON
				// with sucesso false and the message, so the caller has to handle both shapes.
				return PartialView("_GridConciliacaoRegistradora", ConsultarConciliacao(idCarteira, dataConsulta, margemVl, margemTx));
			}
			catch (Exception ex)
			{
				return Json(new { sucesso = false, mensagem = ex.Message });
			}
		}

		[HttpPost]
		[RecAuthorize("ConciliacaoRegistradora", Atlas.Rec.Utils.PermissionType.Add)]
		public JsonResult EnviarValoresGrafeno(List<EnvioConciliacaoGrafenoDto> dtos, int idCarteira, DateTime dataConsulta, string margemVl, string margemTx)
		{
			try
			{
				// Only the AssertId of each posted item is used. The rows are reloaded from the
				// query with the same filters, so values such as the present-value difference come
				// from the server and not from the client.
				AtualizarDadosRegistradora(dtos.Select(x => x.AssertId), idCarteira, dataConsulta, margemVl, margemTx);
				return Json(new { sucesso = true });
			}
			catch (Exception e)
			{
				// Failures are reported only as sucesso false, with no message.
				return Json(new { sucesso = false });
			}
		}
		
		[HttpPost]
		[RecAuthorize("ConciliacaoRegistradora", Atlas.Rec.Utils.PermissionType.Add)]
		public JsonResult FinalizarConciliacaoGrafeno(int idCarteira, DateTime dataConsulta, string margemVl, string margemTx)
		{
			try
			{
				// The whole reconciliation is reloaded so the checks below see every row for the
				// portfolio and date, not only the rows the client sent.
				var conciliacoes = ConsultarConciliacao(idCarteira, dataConsulta, margemVl, margemTx);

				if (conciliacoes != null && !conciliacoes.Any())
					return Json(new { sucesso = false, mensagem = "Não encontrado registros para o envio" });
				// Finishing is refused while any row is "Divergente" or "Apenas REC"; matched rows
				// and "Apenas Registradora" rows may go through.
				var notFounds = conciliacoes.Any(x => x.StatusGlobal == "Divergente" || x.StatusGlobal == "Apenas REC");
				if (notFounds)
					return Json(new { sucesso = false, mensagem = "Existem registros que não foram batidos para serem enviados a Registradora" });
				// Order matters here: the duplicatas are updated at the registrar before the
				// reconciliation is finalized, and the finalization counts the same rows. If the
				// update throws, finalization is not attempted.
				AtualizarDadosRegistradora(conciliacoes.Select(x => x.AssertId), idCarteira, dataConsulta, margemVl, margemTx);
				EnviarFinalizarConciliacaoGrafeno(conciliacoes, dataConsulta);
				return Json(new { sucesso = true });
			}
			catch (Exception e)
			{
				return Json(new { sucesso = false });
			}
		}

		#region Privados
		
		/// <summary>
		/// Builds one batch update from the freshly queried rows whose AssertId is in assertIds;
		/// ids missing from the query are dropped.
		/// </summary>
		private void AtualizarDadosRegistradora(IEnumerable<string> assertIds, int idCarteira, DateTime dataConsulta, string margemVl, string margemTx)
		{
			try
			{
				var conciliacao = ConsultarConciliacao(idCarteira, dataConsulta, margemVl, margemTx);
				conciliacao = conciliacao.Where(x => assertIds.Contains(x.AssertId)).ToList();
				var participantId = AppSettingsProvider.Get("Grafeno:ParticipantId");
				var participantDocumentNumber = AppSettingsProvider.Get("Grafeno:ParticipantDocumentNumber");
				var data = new DuplicataUpdateBatchRequestGrafeno()
				{
					ParticipantId = participantId,
					ParticipantDocumentNumber = participantDocumentNumber,
					Data = new List<DuplicataUpdateDataGrafeno>()
				};
				// Rows found only at the registrar are sent as "finalize", and every other row is
				// sent as "edit" with its debt balance set to ValorPresenteDiferenca.
				// InvariantCulture keeps a dot as the decimal separator whatever the server
				// culture, so 1234.5 is sent as "1234.5".
				foreach (var registro in conciliacao)
				{
					if (registro.StatusGlobal == "Apenas Registradora")
					{
						data.Data.Add(new DuplicataUpdateDataGrafeno()
						{
							AssetId = registro.AssertId,
							Action = "finalize",
							AssetType = "asset_trade_bill"
						});
					}
					else
					{
						data.Data.Add(new DuplicataUpdateDataGrafeno()
						{
							AssetId = registro.AssertId,
							Action = "edit",
							DebtBalance = registro.ValorPresenteDiferenca.ToString(CultureInfo.InvariantCulture),
							AssetType = "asset_trade_bill"
						});
					}
				}
				// No call is made when no requested id matched.
				if (data.Data.Any())
					new IntegracaoRegistradoraGrafenoService().AtualizarDuplicata(data);
			}
			catch (Exception e)
			{
				// Any failure, including one from the query, is rethrown as an exception with this
				// fixed message.
				throw new Exception("Erro ao enviar os dados para atualizar a duplicata");
			}
		}

		private void EnviarFinalizarConciliacaoGrafeno(IEnumerable<ConciliacaoVM> dtos, DateTime dataConsulta)
		{
			try
			{
				var service = new IntegracaoRegistradoraGrafenoService();
				// The registrar's reconciliation for the date is fetched, and the Id of its first
				// entry selects the reconciliation to close.
				var retorno = service.BuscarConciliacao(dataConsulta);
				
				var conciliacao = JsonConvert.DeserializeObject<ConciliacaoResponseGrafeno>(retorno.Content);

				var data = conciliacao.Data.FirstOrDefault();
				
				// Count and total come from the local rows. For two rows with ValorPresenteExterno
				// 100.00 and 50.25, the request carries 2 and 150.25.
				service.FinalizarConciliacao(new FinalizacaoConciliacaoRequestGrafeno
				{
					ConciliationResourcesCount = dtos.Count(),
					ConciliationResourcesTotal = dtos.Sum(x => x.ValorPresenteExterno)
				}, data.Id);
				
			}
			catch (Exception e)
			{
				throw new Exception("Erro ao enviar os dados para finalizar");
			}
		}

		private void SetCollections()
		{
            ViewBag.Insert = Acesso.AcessoLiberado("ConciliacaoRegistradora", PermissionType.Add);
		}

		private static CargaVM GetCarga()
		{
			var carga = new CargaVM();

			carga.Carteiras = new CarteiraNegocio().ListarCarteirasView();
			carga.IdCarteira = 0;
			carga.Data = DateTime.Today;
			return carga;
		}
		
		
		
		/// <summary>
		/// This single query is shared by the grid and both send actions, so all of them see the
		/// same filters; margemVl and margemTx pass through as strings.
		/// </summary>
		private IEnumerable<ConciliacaoVM> ConsultarConciliacao(int idCarteira, DateTime dataConsulta, string margemVl, string margemTx)
		{
			return new ConciliacaoNegocio().ListarDadosConciliacaoRegistradora(idCarteira, dataConsulta, margemVl, margemTx);
		}
		#endregion
	}
}
