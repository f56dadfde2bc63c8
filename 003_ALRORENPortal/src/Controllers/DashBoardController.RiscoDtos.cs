/*
 * Adds to the dashboard controller a static export list, two description/value DTOs and a GET
 * action that returns the risk help text as JSON.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.Dashboards;
using ALROREN.Model.Enum;
using ALROREN.Model.ViewModel;
using EvraTix;
using ALROREN.Portal.Models;
using ALROREN.Portal.Utils;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Web.Mvc;
using System.Web.UI;
using static ALROREN.Portal.Controllers.DashBoardController;

namespace ALROREN.Portal.Controllers
{
    public partial class DashBoardController : BaseController
    {
        /// <summary>
        /// Static, so one list is shared by every request and controller instance in the
        /// application rather than kept per user.
        /// </summary>
        public static List<ExportacaoRelatorioResumoConcentracao> _listExportacaoRelatorioResumoConcentracao = new List<ExportacaoRelatorioResumoConcentracao>();

        public class RiscoSubordinadaDto
        {
            public string Descricao { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// Valor is a string here, unlike the decimal in RiscoSubordinadaDto, so it carries text
        /// rather than a number.
        /// </summary>
        public class ConcentracaoVencimentosDto
        {
            public string Descricao { get; set; }
            public string Valor { get; set; }
        }

        /// <summary>
        /// Reads help-risco.txt from the site root as UTF-8. A missing file or any exception gives
        /// Success false with a Mensagem, not an error status.
        /// </summary>
        [HttpGet]
        [RecAuthorize("DashBoardRisco", PermissionType.Check)]
        public JsonResult ObterAjudaRisco()
        {
            try
            {
                var caminhoArquivo = Server.MapPath("~/help-risco.txt");

                if (!System.IO.File.Exists(caminhoArquivo))
                {
                    return Json(new { Success = false, Mensagem = "Arquivo de ajuda não encontrado." }, JsonRequestBehavior.AllowGet);
                }

                var conteudo = System.IO.File.ReadAllText(caminhoArquivo, System.Text.Encoding.UTF8);

                // AllowGet is needed because MVC refuses to return JSON to GET requests by
                // default.
                return Json(new { Success = true, Conteudo = conteudo }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex) { return Json(new { Success = false, Mensagem = "Erro ao carregar arquivo de ajuda: " + ex.Message }, JsonRequestBehavior.AllowGet); }
        }
    }
}
