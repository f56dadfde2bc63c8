/*
 * Imports expense rows for receivable titles from an uploaded Excel sheet, lists imported expenses
 * by portfolio and date range, deletes them singly or in batches, and serves a blank template.
 * Upload reads the first sheet, validates each row against the portfolio list and the title
 * lookup, and builds entities in memory. It saves them in one CriarListaImportacao call only after
 * every row has passed. The template's column order matches the CellImportacaoDespesas indexes
 * that Upload reads, so a filled template can be imported back.
 */
using Atlas.Rec.Utils;
using Atlas.Rec.Utils.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel.ImportacaoDespesa;
using EvraTix;
using ALROREN.Portal.Models;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    public class ImportacaoDespesasController : BaseController
    {
        [RecAuthorize("ImportacaoDespesas", PermissionType.Read)]
        public ActionResult Index()
        {
            // Fills ViewBag.Carteiras with the per-user portfolio list from ListCarteiras before
            // rendering the page.
            SetCollections();
            ViewBag.Insert = Acesso.AcessoLiberado("ImportacaoDespesas", PermissionType.Insert);
            return View();
        }

        [RecAuthorize("ImportacaoDespesas", PermissionType.Read)]
        [HttpPost]
        public ActionResult ConsultaDados(int idCarteira, DateTime dataInicio, DateTime dataFinal)
        {
            // The grid partial receives both the insert and delete permission flags alongside the
            // query result.
            ViewBag.Insert = Acesso.AcessoLiberado("ImportacaoDespesas", PermissionType.Insert);
            ViewBag.Delete = Acesso.AcessoLiberado("ImportacaoDespesas", PermissionType.Delete);

            var model = new DespesaDadosRecCalculadoBaixadosNegocio().ConsultaDadosImportacaoDespesa(idCarteira, dataInicio, dataFinal);

            return PartialView("_GridDados", model);
        }

        [RecAuthorize("ImportacaoDespesas", PermissionType.Insert)]
        public ActionResult Importar()
        {
            return PartialView("_ModalUpload");
        }

        [RecAuthorize("ImportacaoDespesas", PermissionType.Insert)]
        [HttpPost]
        public ActionResult Upload([Bind] CargaVM model)
        {
            if (model.Arquivo == null)
            {
                AddModelError("Arquivo", "Por favor, subir um arquivo");
                return PartialView("_ModalUpload");
            }

            // The Id Carteira check uses the full combo list, not the per-user list that
            // ListCarteiras builds for Index.
            IEnumerable<int> carteiras = new CarteiraNegocio().ListarCarteirasCombo().Select(x => x.Id);

            #region Lendo Arquivo

            var workbook = new XSSFWorkbook(model.Arquivo.InputStream);
            var lista = new List<DespesaDadosRecCalculadoBaixados>();

            var planilha = workbook.GetSheetAt(0);

            // LastRowNum is a zero-based index, so the loop runs through the last row inclusively
            // and starts at 1 to skip the header row.
            int rowcount = planilha.LastRowNum;
            bool erro = false;
            for (int i = 1; i <= rowcount; i++)
            {
                IRow row = planilha.GetRow(i);
                if (row == null) continue;
                // A row whose Cells collection is empty also passes All and is skipped.
                if (row.Cells.All(d => d.CellType == CellType.Blank)) continue;

                // Every value is read as the cell's ToString text; a missing cell yields null,
                // which the checks below treat as blank or invalid.
                var strIdCarteira = row.GetCell((int)CellImportacaoDespesas.IdCarteira)?.ToString();
                var strTitulo = row.GetCell((int)CellImportacaoDespesas.Titulo)?.ToString();
                var strData = row.GetCell((int)CellImportacaoDespesas.Data)?.ToString();
                var strTipo = row.GetCell((int)CellImportacaoDespesas.Tipo)?.ToString();
                var strDescricao = row.GetCell((int)CellImportacaoDespesas.Descricao)?.ToString();
                var strValor = row.GetCell((int)CellImportacaoDespesas.Valor)?.ToString();

                DateTime? data;
                try
                {
                    // Text that Convert.ToDateTime cannot parse throws, and the catch leaves data
                    // null so the check below reports it.
                    data = Convert.ToDateTime(strData);
                }
                catch (Exception)
                {
                    data = null;
                }

                // On a failed parse idCarteira stays 0, and that 0 is still passed to the title
                // lookup below.
                if (!int.TryParse(strIdCarteira, out int idCarteira))
                {
                    erro = true;
                    // Messages use the zero-based sheet index, so the first data row below the
                    // header is reported as Linha 1.
                    AddModelError("Arquivo", $"Linha {i}, campo Id Carteira está em branco ou inválida.");
                }
                else
                {
                    if (!(carteiras.Contains(idCarteira)))
                    {
                        erro = true;
                        AddModelError("Arquivo", $"Linha {i}, campo Id Carteira não encontrado cadastro.");

                    }
                }

                if (string.IsNullOrEmpty(strTitulo))
                {
                    erro = true;
                    AddModelError("Arquivo", $"Linha {i}, campo Título está em branco.");
                }
                if (string.IsNullOrEmpty(strTipo))
                {
                    erro = true;
                    AddModelError("Arquivo", $"Linha {i}, campo Tipo está em branco.");
                }

                if (string.IsNullOrEmpty(strDescricao))
                {
                    erro = true;
                    AddModelError("Arquivo", $"Linha {i}, campo Descrição está em branco.");
                }

                if (!data.HasValue)
                {
                    erro = true;
                    AddModelError("Arquivo", $"Linha {i}, campo Data Baixa está em branco ou inválida.");
                }

                if (!decimal.TryParse(strValor, out decimal valor))
                {
                    erro = true;
                    AddModelError("Arquivo", $"Linha {i}, campo Valor está em branco ou inválida.");
                }

                // Called for every row, including one that has already failed a check, so all of
                // that row's errors are collected together.
                var dados = new DadosRecCalculadoBaixadosNegocio().ListarPorCarteiraETitulo(idCarteira, strTitulo);
                if (dados == null)
                {
                    erro = true;
                    AddModelError("Arquivo", $"Linha {i}, não encontrado o título no cadastro.");
                }

                // Stops at the first row with any error and returns all of that row's messages;
                // later rows are not checked and nothing is saved.
                if (erro)
                {
                    return PartialView("_ModalUpload");
                }

                // Passes the found title's Id as IdDadosRecCalculado; file name and bytes are left
                // empty for imported rows.
                var despesa = new DespesaDadosRecCalculadoBaixados() { IdDadosRecCalculado = dados.Id, Data = data.Value, Tipo = strTipo, Descricao = strDescricao, Valor = valor, NomeArquivo = string.Empty, FileBytes = null };

                lista.Add(despesa);

            }

            // Reached when every row after the header was null or blank, or the sheet had only the
            // header.
            if (!lista.Any())
            {
                AddModelError("Arquivo", "Arquivo vazio!");
                return PartialView("_ModalUpload");
            }

            #endregion Lendo Arquivo

            #region Salvando
            try
            {
                using (var da = new DespesaDadosRecCalculadoBaixadosNegocio())
                {
                    // The whole list goes to the data layer in one call, and disposing it ends the
                    // using block.
                    da.CriarListaImportacao(lista);
                }

                return Json(new { Success = true, Message = "Upload feito com sucesso" });
            }
            catch (Exception ex)
            {
                // Any exception from the save comes back as a model error on the upload modal
                // instead of the JSON success result.
                AddModelError("Arquivo", "Erro ao importar, segue a exceção:" + ex.Message);
                return PartialView("_ModalUpload");
            }
            #endregion Salvando

        }

        [RecAuthorize("ImportacaoDespesas", PermissionType.Delete)]
        [HttpPost]
        public JsonResult ExcluirImportacaoLotes(string dados)
        {
            // Expects comma-separated ids, such as "4,9,12", which deletes ids 4, 9 and 12 in that
            // order.
            var lstIds = dados.Split(',').ToList();

            var despesa = new DespesaDadosRecCalculadoBaixadosNegocio();

            foreach (var item in lstIds)
            {
                // Convert.ToInt32 throws on non-numeric text, and ids already deleted before that
                // point stay deleted.
                despesa.DeletarPorId(Convert.ToInt32(item));
            }
            return Json(new { Success = true });
        }

        [RecAuthorize("ImportacaoDespesas", PermissionType.Delete)]
        [HttpPost]
        public JsonResult ExcluirImportacaoIndividual(int id)
        {
            new DespesaDadosRecCalculadoBaixadosNegocio().DeletarPorId(id);
            return Json(new { Success = true });
        }

        /// <summary>
        /// Download do template de Despesas (Download Template Despesas)
        /// </summary>
        public FileResult ExportarTemplate()
        {
            // The list is empty, so the exported sheet holds only the header row.
            List<DespesaDadosRecCalculadoBaixados> model = new List<DespesaDadosRecCalculadoBaixados>();

            // Property names in columns pair by position with the labels in columnsHeader; for
            // example, Documento gets the header Titulo.
            string[] columns = { "IdCarteira", "Documento", "DataDespesa", "TipoDespesa", "DescricaoDespesa", "ValorDespesa" };
            string[] columnsHeader = { "Id Carteira", "Titulo", "Data (DD/MM/AAAA)", "Tipo", "Descrição", "Valor" };

            byte[] filecontent = Atlas.Rec.Utils.Utils.Excel<DespesaDadosRecCalculadoBaixados>.Export(model, "Despesas", columns, columnsHeader).ToArray();

            return File(filecontent, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", "Template Despesas.xlsx");
        }

        #region métodos privados

        private void SetCollections()
        {
            var carteiras = ListCarteiras();
            ViewBag.Carteiras = carteiras;
        }

        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            IEnumerable<CarteiraModel> lstCarteiras;
            // The list is taken inside the using so that it is read while the data object is still
            // open.
            using (var cart = new CarteiraNegocio())
            {
                lstCarteiras = cart.ListarCarteirasCombo();
                // Users for whom UsuarioSat returns true get every portfolio unfiltered.
                if (UsuarioSat())
                {
                    return lstCarteiras;
                }
                IEnumerable<int> carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                // ToList runs the filter before the using block disposes the data object.
                lstCarteiras = lstCarteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();
            }
            return lstCarteiras;
        }

        #endregion
        /// <summary>
        /// Zero-based column indexes that Upload reads; they follow the same order as the template
        /// headers, from Id Carteira at 0 to Valor at 5.
        /// </summary>
        public enum CellImportacaoDespesas
        {
            IdCarteira = 0,
            Titulo = 1,
            Data = 2,
            Tipo = 3,
            Descricao = 4,
            Valor = 5
        }
    }
}
