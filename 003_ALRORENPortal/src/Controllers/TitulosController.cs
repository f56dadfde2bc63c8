/*
 * Backs the portal screens for titles and their movements: grids, detail view, expense and
 * document attachments, autocomplete filters, and manual movements such as settlement, withdrawal,
 * repurchase and renegotiation. Every action creates its own business-layer object per call and
 * passes results to a partial view or returns JSON, so the actions share no state beyond the
 * per-request ViewBag. The four manual-movement actions depend on a prior AtualizarTipoTitulo
 * call. Each loads the stored record through BuscarCalculadosPorId, refuses to go on while its
 * TipoTitulo is empty, and then copies its party, date and value fields into a new InclusaoManual
 * row. ConsultaMovimentosBaixados then merges those manual rows back into the computed movement
 * grid.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using ALROREN.Model.ViewModel.TelaDocumentos;
using EvraTix;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// Declares no fields of its own; each action creates new business objects, so this class keeps
    /// nothing between requests.
    /// </summary>
    public class TitulosController : BaseController
    {
        #region Construtor

        public TitulosController() : base()
        {
        }

        #endregion

        #region Action super simples

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult Index()
        {
            return View("Index");
        }

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        [HttpPost]
        public ActionResult ConsultaGridDadosBaixados(FiltroDocumentosBaixadosVM filtro)
        {
            // The posted filter goes unchanged to the business layer, and the returned collection
            // becomes the model of the grid partial.
            var dados = new DadosRecCalculadoBaixadosNegocio().ConsultaDadosDocumentosBaixados(filtro);
            return PartialView("_GridDadosBaixados", dados);
        }

        public ActionResult Visualizar(int idBaixado)
        {
            // Loads every operation model into ViewBag.TipoTitulo next to the characteristics
            // record for the given id, so the view receives both.
            ViewBag.TipoTitulo = ConsultaModOperacao();
            var dados = BuscarCaracteristica(idBaixado);
            return View("Visualizar", dados);
        }

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        [HttpPost]
        public ActionResult ConsultaMovimentosBaixados(FiltroDocumentosBaixadosVM filtro)
        {
            // Builds the grid from two sources, computed movements and manual inclusions. Both
            // queries take the same filter, and dados must support Exists and Add because manual
            // rows are appended to it.
            var dados = new DadosRecCalculadoBaixadosNegocio().ConsultaMovimentosDocumentosBaixados(filtro);
            var dadosInclusaoManual = new DadosRecCalculadoBaixadosNegocio().ConsultaMovimentosInclusaoManual(filtro);

            foreach (var item in dadosInclusaoManual)
            {
                // A manual row is appended only when no computed row matches it on document
                // number, trimmed cedente, due date, portfolio, date, movement type and the value
                // rules below. For types containing "Repactuação", "Recompra" or "Liquidação
                // Parcial", the payment test compares x.ValorPagamento with itself and always
                // passes. For "Repactuação" and "Recompra" the nominal values must be equal, and
                // for every other type the nominal test always passes. So a computed row paying
                // 100 and a manual "Recompra" paying 80, with equal keys and nominal, count as one
                // movement, and nothing is appended. A null Cedente or TipoMovimento throws here.
                if (!dados.Exists(x => x.NumeroDocumento == item.NumeroDocumento &&
                x.Cedente.Trim() == item.Cedente.Trim() &&
                x.DataVencimento == item.DataVencimento &&
                x.IdCarteira == item.IdCarteira &&
                x.Data == item.Data &&
                x.ValorPagamento == (item.TipoMovimento.Contains("Repactuação")
                || item.TipoMovimento.Contains("Recompra")
                || item.TipoMovimento.Contains("Liquidação Parcial") ? x.ValorPagamento : item.ValorPagamento) &&
                x.ValorNominal == (item.TipoMovimento.Contains("Repactuação")
                || item.TipoMovimento.Contains("Recompra") ? item.ValorNominal : x.ValorNominal) &&
                x.TipoMovimento == item.TipoMovimento))
                {
                    // Flags the appended row so it stays distinguishable from computed movements
                    // in the merged list.
                    item.InclusaoManual = true;
                    dados.Add(item);
                }

            }

            // This second pass runs over the merged list, including the manual rows just appended.
            // It matches on the six key fields only, with no value test.
            foreach (var item in dados)
            {

                var dadosSomado = dadosInclusaoManual.Where(x => x.NumeroDocumento == item.NumeroDocumento &&
                x.Cedente.Trim() == item.Cedente.Trim() &&
                x.DataVencimento == item.DataVencimento &&
                x.IdCarteira == item.IdCarteira &&
                x.Data == item.Data &&
                x.TipoMovimento == item.TipoMovimento);
                // The payment is overwritten only when exactly one manual row matches. In the
                // example above, the computed row then shows 80. With two matching manual rows it
                // keeps 100. An appended manual row usually matches itself, so its value stays the
                // same. Count() and FirstOrDefault() each enumerate the deferred query separately.
                if (dadosSomado.Count() == 1)
                    item.ValorPagamento = dadosSomado.FirstOrDefault().ValorPagamento;
            }

            return PartialView("_GridMovimentosBaixados", dados);
        }

        [HttpPost]
        [RecAuthorize("Titulos", PermissionType.Alteracao)]
        public JsonResult AtualizarTipoTitulo(int idTipoTitulo, int idBaixado)
        {
            try
            {
                // Stores the DescSub of the chosen operation model as the record's title type.
                // This is the value the Liquidar, Retirar, Recomprar and Repactuar actions require
                // to be non-empty. A failure anywhere, including a lookup that returns null, ends
                // in the data=false JSON.
                new DadosRecCalculadoBaixadosNegocio().AtualizarTipoTitulo(idBaixado, ConsultaModOperacaoPorId(idTipoTitulo).DescSub);
                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao excluir a despesa" });
            }
        }

        [HttpPost]
        [RecAuthorize("Titulos", PermissionType.Excluir)]
        public JsonResult DeletarInclusaoManual(int id)
        {
            try
            {
                // The exception thrown here is caught below, so an invalid model state reaches the
                // client through the same errors list as a delete failure.
                if (!ModelState.IsValid)
                    throw new Exception("ModelState Error.");

                new InclusaoManualNegocio().Deletar(id);
            }
            catch (Exception ex)
            {
                AddModelError(ex.Message, ex);
            }

            // Always answers with the id and the collected errors, whether or not the delete
            // succeeded. The client must inspect errors to tell the two outcomes apart, and GET
            // requests are accepted.
            return Json(new { data = id, errors = GetModelErrors() }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Despesas

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult ConsultaDespesas(int idMovimentacao)
        {
            // Lists the expenses linked to the movement id and renders them in the expense grid
            // partial.
            var dados = new DespesaDadosRecCalculadoBaixadosNegocio().ListarPorIdDadosRecBaixados(idMovimentacao);
            return PartialView("_GridDespesas", dados);
        }

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult ModalDespesas(int idMovimentacao)
        {
            // The movement id travels to the modal through ViewBag.IdBaixado, because the partial
            // receives no model.
            ViewBag.IdBaixado = idMovimentacao;
            return PartialView("_ModalDespesas");
        }

        // Incluir Despesa modal
        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Inclusao)]
        public ActionResult CriarDespesa([Bind] DespesaDadosRecCalculadoBaixados model)
        {
            // ValidateInput(false) turns off ASP.NET request validation, so markup in posted
            // fields reaches the model. An invalid model returns the modal HTML again, while
            // success or failure returns JSON, so the caller must handle both response kinds.
            try
            {
                if (!ModelState.IsValid)
                {
                    ViewBag.IdBaixado = model.IdDadosRecCalculado;
                    return PartialView("_ModalDespesas");
                }

                DespesaDadosRecCalculadoBaixadosNegocio n = new DespesaDadosRecCalculadoBaixadosNegocio();

                HttpFileCollectionBase files = Request.Files;
                // Only the first uploaded file is read, and any further files are ignored. With no
                // file, the expense is saved without a name or bytes from this request.
                if (files.Count > 0)
                {
                    byte[] fileBytes = null;

                    using (var inputStream = new BinaryReader(files[0].InputStream))
                    {
                        // Reads exactly ContentLength bytes from the upload stream. The
                        // BinaryReader disposes the stream when the using block ends.
                        fileBytes = inputStream.ReadBytes(files[0].ContentLength);
                    }
                    // Wrapping the bytes in a MemoryStream and calling ToArray yields an array
                    // with the same content as fileBytes.
                    var stream = new MemoryStream(fileBytes);
                    model.NomeArquivo = files[0].FileName;
                    model.FileBytes = stream.ToArray();
                }
                n.Criar(model);

                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }

        [HttpPost]
        [RecAuthorize("Titulos", PermissionType.Excluir)]
        public JsonResult ExcluirDespesa(int id)
        {
            try
            {
                new DespesaDadosRecCalculadoBaixadosNegocio().DeletarPorId(id);
                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao excluir a despesa" });
            }
        }

        public FileResult DownloadComprovante(string guid)
        {
            // If no expense has this guid and the lookup returns null, the extension checks below
            // throw.
            var model = new DespesaDadosRecCalculadoBaixadosNegocio().ListarPorGuid(guid);

            // The content type comes from a case-sensitive extension check. "a.pdf" is served as
            // PDF, "a.xls" and "a.xlsx" as octet-stream, and "a.PDF" or any other name as
            // text/plain. The file name is also sent as the download name.
            if (model.NomeArquivo.EndsWith(".pdf"))
                return File(model.FileBytes, "application/pdf", model.NomeArquivo);
            else if (model.NomeArquivo.EndsWith(".xlsx") || model.NomeArquivo.EndsWith(".xls"))
                return File(model.FileBytes, "application/octet-stream", model.NomeArquivo);
            else
                return File(model.FileBytes, "text/plain", model.NomeArquivo);
        }

        #endregion

        #region Documentos

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult ConsultaDocumentos(int idMovimentacao)
        {
            // Lists the documents attached to the movement id and renders them in the documents
            // grid partial.
            var dados = new DocumentoDadosRecCalculadoBaixadosNegocio().ListarPorIdDadosRecBaixados(idMovimentacao);
            return PartialView("_GridDocumentos", dados);
        }

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult ModalDocumentos(int idMovimentacao)
        {
            // Passes the movement id to the upload modal through ViewBag, as the expense modal
            // does.
            ViewBag.IdBaixado = idMovimentacao;
            return PartialView("_ModalDocumentos");
        }

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Inclusao)]
        public ActionResult UploadDocumento([Bind] UploadDocumentoBaixadoVM documentosHeader)
        {
            // Both checks look only at the bound view model. After they pass, the loop reads
            // Request.Files, not documentosHeader.Arquivo. Unlike the other posting actions, this
            // one has no try/catch, so a failure in reading or in Criar propagates out of the
            // action.
            if (documentosHeader.Arquivo == null)
            {
                ViewBag.IdBaixado = documentosHeader.IdBaixado;
                AddModelError("Arquivo", "Por favor, subir um arquivo");
                return PartialView("_ModalDocumentos");
            }
            if (string.IsNullOrEmpty(documentosHeader.Descricao))
            {
                ViewBag.IdBaixado = documentosHeader.IdBaixado;
                AddModelError("Descricao", "Por favor, informar uma descrição");
                return PartialView("_ModalDocumentos");
            }

            DocumentoDadosRecCalculadoBaixadosNegocio n = new DocumentoDadosRecCalculadoBaixadosNegocio();

            HttpFileCollectionBase files = Request.Files;
            // Each uploaded file becomes its own record. All records share the description and the
            // movement id, and each gets a fresh Guid and its own DateTime.Now. Three files
            // therefore produce three rows that differ in guid, time, name and bytes.
            for (int i = 0; i < files.Count; i++)
            {
                byte[] fileBytes = null;

                using (var inputStream = new BinaryReader(files[i].InputStream))
                {
                    fileBytes = inputStream.ReadBytes(files[i].ContentLength);
                }
                var stream = new MemoryStream(fileBytes);

                var dados = new DocumentoDadosRecCalculadoBaixados
                {
                    Guid = Guid.NewGuid(),
                    Descricao = documentosHeader.Descricao,
                    IdDadosRecCalculado = documentosHeader.IdBaixado,
                    DataUpload = DateTime.Now,
                    FileBytes = stream.ToArray(),
                    Usuario = GetUsuarioNome(),
                    NomeArquivo = files[i].FileName
                };

                n.Criar(dados);
            }

            return Json(new { data = true });
        }

        [HttpPost]
        [RecAuthorize("Titulos", PermissionType.Excluir)]
        public JsonResult ExcluirDocumento(int id)
        {
            try
            {
                // Failures are reported to the client only as data=false, and the exception detail
                // is not passed on.
                new DocumentoDadosRecCalculadoBaixadosNegocio().DeletarPorId(id);
                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao excluir o documento" });
            }
        }

        public FileResult DownloadDocumento(string guid)
        {
            var model = new DocumentoDadosRecCalculadoBaixadosNegocio().ListarPorGuid(guid);

            // Uses the same case-sensitive extension-to-content-type rule as DownloadComprovante.
            if (model.NomeArquivo.EndsWith(".pdf"))
                return File(model.FileBytes, "application/pdf", model.NomeArquivo);
            else if (model.NomeArquivo.EndsWith(".xlsx") || model.NomeArquivo.EndsWith(".xls"))
                return File(model.FileBytes, "application/octet-stream", model.NomeArquivo);
            else
                return File(model.FileBytes, "text/plain", model.NomeArquivo);
        }
        #endregion

        #region Filtro

        public JsonResult ProcurarNumeroDocumento(string search)
        {
            // Autocomplete source that uses Descricao as both Value and Text, so the selected
            // value is the shown text itself. GET is allowed so the lookup can be called with a
            // query string.
            var data = new DadosRecCalculadoBaixadosNegocio().ConsultaDocumentos(search).Select(s => new { Value = s.Descricao, Text = s.Descricao }).ToArray();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarSeuNumero(string search)
        {
            // Same Value/Text mapping as ProcurarNumeroDocumento, over the SeuNumero lookup.
            var data = new DadosRecCalculadoBaixadosNegocio().ConsultaSeuNumero(search).Select(s => new { Value = s.Descricao, Text = s.Descricao }).ToArray();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public JsonResult ProcurarCpfCnpjSacado(string search)
        {
            // Same Value/Text mapping as ProcurarNumeroDocumento, over the sacado CPF/CNPJ lookup.
            var data = new DadosRecCalculadoBaixadosNegocio().ConsultaCpfCnpjSacado(search).Select(s => new { Value = s.Descricao, Text = s.Descricao }).ToArray();
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Liquidar

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult ModalLiquidar(int idMovimentacao, string valorTitulo)
        {
            ViewBag.TipoTitulo = ConsultaModOperacao();
            ViewBag.IdBaixado = idMovimentacao;
            // valorTitulo reaches the view as the string it was received as, with no parsing or
            // formatting.
            ViewBag.ValorTitulo = valorTitulo;
            return PartialView("_ModalLiquidar");
        }

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Inclusao)]
        public ActionResult Liquidar([Bind] LiquidarVM model)
        {
            try
            {
                // On an invalid model the modal is rebuilt with the type list and id, and it is
                // returned as HTML instead of JSON.
                if (!ModelState.IsValid)
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    return PartialView("_ModalLiquidar");
                }

                // If no record exists and the lookup returns null, the property access below
                // throws, and the catch answers data=false.
                var calculado = BuscarCalculadosPorId(model.IdBaixado);

                if (string.IsNullOrEmpty(calculado.TipoTitulo))
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    AddModelError("", "Por favor, atualizar o Tipo Título");
                    return PartialView("_ModalLiquidar");
                }

                // The manual row copies the record's parties, with Originador and Cedente both
                // taken from the cedente. Missing emission, acquisition or due dates fall back to
                // the current time. Both ValorRenegociado and ValorPago take the posted
                // ValorRenegociado, and absent Juros or Mora become 0. ValorEmissao reuses the
                // record's acquisition value, and TipoRegistro comes from the posted
                // TipoLiquidacao.
                var inclusaoManual = new InclusaoManual()
                {
                    Guid = Guid.NewGuid(),
                    DataOperacao = model.DataMovimentacao,
                    IdCarteira = calculado.IdCarteira,
                    Originador = calculado.NomeCedente,
                    CnpjOriginador = calculado.CpfCnpjCedente,
                    Cedente = calculado.NomeCedente,
                    CnpjCedente = calculado.CpfCnpjCedente,
                    Sacado = calculado.NomeSacado,
                    CnpjSacado = calculado.CpfCnpjSacado,
                    DataEmissao = calculado.DataEmissaoTitulo.HasValue ? calculado.DataEmissaoTitulo.Value : DateTime.Now,
                    DataAquisicao = calculado.DataAquisicaoTitulo.HasValue ? calculado.DataAquisicaoTitulo.Value : DateTime.Now,
                    DataVencimento = calculado.DataVencimento.HasValue ? calculado.DataVencimento.Value : DateTime.Now,
                    TipoTitulo = calculado.TipoTitulo,
                    TipoRegistro = model.TipoLiquidacao,
                    SeuNumero = calculado.SeuNumero,
                    NumeroTitulo = calculado.NumeroDocumento,
                    IdentificacaoAdicional = model.IdentificacaoAdicional,
                    Juros = model.Juros.GetValueOrDefault(),
                    Mora = model.Mora.GetValueOrDefault(),
                    ValorRenegociado = model.ValorRenegociado,
                    ValorPago = model.ValorRenegociado,
                    ValorNominal = calculado.ValorNominal.GetValueOrDefault(),
                    ValorEmissao = calculado.ValorAquisicao.GetValueOrDefault(),
                    ValorAquisicao = calculado.ValorAquisicao.GetValueOrDefault()
                };

                new InclusaoManualNegocio().Inserir(inclusaoManual);

                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }

        #endregion

        #region Retirar

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult ModalRetirar(int idMovimentacao)
        {
            // Supplies the type list and the id to the withdrawal modal.
            ViewBag.TipoTitulo = ConsultaModOperacao();
            ViewBag.IdBaixado = idMovimentacao;
            return PartialView("_ModalRetirar");
        }

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Inclusao)]
        public ActionResult Retirar([Bind] RetirarVM model)
        {
            try
            {
                // Rebuilds the same ViewBag entries as ModalRetirar so the returned modal renders
                // the same way.
                if (!ModelState.IsValid)
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    return PartialView("_ModalRetirar");
                }

                var calculado = BuscarCalculadosPorId(model.IdBaixado);

                if (string.IsNullOrEmpty(calculado.TipoTitulo))
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    AddModelError("", "Por favor, atualizar o Tipo Título");
                    return PartialView("_ModalRetirar");
                }

                // Differs from Liquidar in four ways. The withdrawal date is used as both
                // operation date and due date. TipoRegistro is the fixed value 6, not a posted
                // one. ValorPago is the posted Valor. Juros, Mora and ValorRenegociado are left
                // unset.
                var inclusaoManual = new InclusaoManual()
                {
                    Guid = Guid.NewGuid(),
                    DataOperacao = model.DataRetirada,
                    IdCarteira = calculado.IdCarteira,
                    Originador = calculado.NomeCedente,
                    CnpjOriginador = calculado.CpfCnpjCedente,
                    Cedente = calculado.NomeCedente,
                    CnpjCedente = calculado.CpfCnpjCedente,
                    Sacado = calculado.NomeSacado,
                    CnpjSacado = calculado.CpfCnpjSacado,
                    DataEmissao = calculado.DataEmissaoTitulo.HasValue ? calculado.DataEmissaoTitulo.Value : DateTime.Now,
                    DataAquisicao = calculado.DataAquisicaoTitulo.HasValue ? calculado.DataAquisicaoTitulo.Value : DateTime.Now,
                    DataVencimento = model.DataRetirada,
                    TipoTitulo = calculado.TipoTitulo,
                    TipoRegistro = 6,
                    SeuNumero = calculado.SeuNumero,
                    NumeroTitulo = calculado.NumeroDocumento,
                    IdentificacaoAdicional = model.IdentificacaoAdicional,
                    ValorPago = model.Valor,
                    ValorNominal = calculado.ValorNominal.GetValueOrDefault(),
                    ValorEmissao = calculado.ValorAquisicao.GetValueOrDefault(),
                    ValorAquisicao = calculado.ValorAquisicao.GetValueOrDefault()
                };

                new InclusaoManualNegocio().Inserir(inclusaoManual);

                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }
        #endregion

        #region Recomprar

        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public ActionResult ModalRecomprar(int idMovimentacao)
        {
            // Supplies the type list and the id to the repurchase modal.
            ViewBag.TipoTitulo = ConsultaModOperacao();
            ViewBag.IdBaixado = idMovimentacao;
            return PartialView("_ModalRecomprar");
        }

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Inclusao)]
        public ActionResult Recomprar([Bind] RecomprarVM model)
        {
            try
            {
                if (!ModelState.IsValid)
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    return PartialView("_ModalRecomprar");
                }

                var calculado = BuscarCalculadosPorId(model.IdBaixado);

                if (string.IsNullOrEmpty(calculado.TipoTitulo))
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    AddModelError("", "Por favor, atualizar o Tipo Título");
                    return PartialView("_ModalRecomprar");
                }

                // Keeps the record's own due date, or the current time if it has none.
                // TipoRegistro comes from the posted TipoRecompra, and ValorPago is the posted
                // Valor, with no interest or renegotiated value.
                var inclusaoManual = new InclusaoManual()
                {
                    Guid = Guid.NewGuid(),
                    DataOperacao = model.DataMovimentacao,
                    IdCarteira = calculado.IdCarteira,
                    Originador = calculado.NomeCedente,
                    CnpjOriginador = calculado.CpfCnpjCedente,
                    Cedente = calculado.NomeCedente,
                    CnpjCedente = calculado.CpfCnpjCedente,
                    Sacado = calculado.NomeSacado,
                    CnpjSacado = calculado.CpfCnpjSacado,
                    DataEmissao = calculado.DataEmissaoTitulo.HasValue ? calculado.DataEmissaoTitulo.Value : DateTime.Now,
                    DataAquisicao = calculado.DataAquisicaoTitulo.HasValue ? calculado.DataAquisicaoTitulo.Value : DateTime.Now,
                    DataVencimento = calculado.DataVencimento.HasValue ? calculado.DataVencimento.Value : DateTime.Now,
                    TipoTitulo = calculado.TipoTitulo,
                    TipoRegistro = model.TipoRecompra,
                    SeuNumero = calculado.SeuNumero,
                    NumeroTitulo = calculado.NumeroDocumento,
                    IdentificacaoAdicional = model.IdentificacaoAdicional,
                    ValorPago = model.Valor,
                    ValorNominal = calculado.ValorNominal.GetValueOrDefault(),
                    ValorEmissao = calculado.ValorAquisicao.GetValueOrDefault(),
                    ValorAquisicao = calculado.ValorAquisicao.GetValueOrDefault()
                };

                new InclusaoManualNegocio().Inserir(inclusaoManual);

                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }
        #endregion

        #region Repactuar

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Inclusao)]
        public ActionResult Repactuar([Bind] RepactuacaoVM model)
        {
            try
            {
                // Set before any check, so every early return below renders the modal with the
                // type list.
                ViewBag.TipoTitulo = ConsultaModOperacao();
                if (!ModelState.IsValid)
                {
                    ViewBag.IdBaixado = model.IdBaixado;
                    return PartialView("_ModalRepactuar");
                }

                // At least one of the new due date or the new nominal value must be posted.
                if (model.DataVencimento == null && model.Valor == null)
                {
                    ViewBag.IdBaixado = model.IdBaixado;
                    AddModelError("", "Por favor, informar uma Data de Vencimento e/ou Valor Nominal");
                    return PartialView("_ModalRepactuar");
                }

                //Valor ou DataVencimento tem q ser diferente
                var calculado = BuscarCalculadosPorId(model.IdBaixado);

                var isDataVencimentoDiferente = false;

                // The new due date must be strictly later than the stored one. If the stored date
                // is null, the lifted comparison is false.
                if (model.DataVencimento != null)
                    isDataVencimentoDiferente = model.DataVencimento.Value > calculado.DataVencimento;

                var isValorMaior = false;

                // Same rule for value: with a stored nominal of 1000, a posted 1000 fails and
                // 1000.01 passes. Only one of the two tests has to pass. A later date therefore
                // lets a smaller posted value through, and that value becomes the new nominal.
                if (model.Valor != null)
                    isValorMaior = model.Valor.Value > calculado.ValorNominal;

                if (!isDataVencimentoDiferente && !isValorMaior)
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    AddModelError("", "Por favor, informar uma Data de Vencimento ou Valor Nominal maior que o original.");
                    return PartialView("_ModalRepactuar");
                }

                if (string.IsNullOrEmpty(calculado.TipoTitulo))
                {
                    ViewBag.TipoTitulo = ConsultaModOperacao();
                    ViewBag.IdBaixado = model.IdBaixado;
                    AddModelError("", "Por favor, atualizar o Tipo Título");
                    return PartialView("_ModalRepactuar");
                }

                // TipoRegistro is the fixed value 7, and ValorPago is 0. The due date and
                // ValorNominal take the posted values when given, otherwise the stored ones.
                // ValorRenegociado adds Juros and Mora, with null treated as 0, to the posted
                // value or else the stored nominal. For example, juros 10, mora 5, no posted value
                // and a stored nominal of 1000 give 1015.
                var inclusaoManual = new InclusaoManual()
                {
                    Guid = Guid.NewGuid(),
                    DataOperacao = model.DataRepactuacao,
                    IdCarteira = calculado.IdCarteira,
                    Originador = calculado.NomeCedente,
                    CnpjOriginador = calculado.CpfCnpjCedente,
                    Cedente = calculado.NomeCedente,
                    CnpjCedente = calculado.CpfCnpjCedente,
                    Sacado = calculado.NomeSacado,
                    CnpjSacado = calculado.CpfCnpjSacado,
                    DataEmissao = calculado.DataEmissaoTitulo.HasValue ? calculado.DataEmissaoTitulo.Value : DateTime.Now,
                    DataAquisicao = calculado.DataAquisicaoTitulo.HasValue ? calculado.DataAquisicaoTitulo.Value : DateTime.Now,
                    DataVencimento = model.DataVencimento.HasValue ?
                    model.DataVencimento.Value : calculado.DataVencimento.GetValueOrDefault(),
                    TipoTitulo = calculado.TipoTitulo,
                    TipoRegistro = 7,
                    SeuNumero = calculado.SeuNumero,
                    NumeroTitulo = calculado.NumeroDocumento,
                    IdentificacaoAdicional = model.IdentificacaoAdicional,
                    Juros = model.Juros.GetValueOrDefault(),
                    Mora = model.Mora.GetValueOrDefault(),
                    ValorRenegociado = (((model.Juros == null ? Convert.ToDecimal(0) : model.Juros) +
                    (model.Mora == null ? Convert.ToDecimal(0) : model.Mora)) +
                    (model.Valor ?? calculado.ValorNominal.GetValueOrDefault())) ?? calculado.ValorNominal.GetValueOrDefault(),

                    ValorPago = 0,
                    ValorNominal = model.Valor ?? calculado.ValorNominal.GetValueOrDefault(),
                    ValorEmissao = calculado.ValorAquisicao.GetValueOrDefault(),
                    ValorAquisicao = calculado.ValorAquisicao.GetValueOrDefault()
                };

                new InclusaoManualNegocio().Inserir(inclusaoManual);

                return Json(new { data = true });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public JsonResult CalcularPC([Bind] RepactuacaoVM model)
        {
            try
            {
                // Turns percentages into amounts of ValorCalc, rounded to two places with the
                // default banker's rounding of Math.Round. A JurosPC of 2 on 1500 gives 30. A zero
                // or null rate gives 0. A null ValorCalc converts to 0, so the result is also 0.
                var valueJuros = model.JurosPC == 0 || model.JurosPC == null ? 0 : Math.Round(Convert.ToDouble(model.JurosPC) / 100 * Convert.ToDouble(model.ValorCalc), 2);
                var valueMora = model.MoraPC == 0 || model.MoraPC == null ? 0 : Math.Round(Convert.ToDouble(model.MoraPC) / 100 * Convert.ToDouble(model.ValorCalc), 2);
                return Json(new { data = true, valueJuros, valueMora });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public JsonResult CalcularFIN([Bind] RepactuacaoVM model)
        {
            try
            {
                // The inverse of CalcularPC: here JurosPC and MoraPC hold amounts, which are
                // turned into percentages of ValorCalc, so 30 on 1500 gives 2. A null amount
                // converts to 0. Because the division is in double, a ValorCalc of 0 yields
                // infinity or NaN rather than an exception.
                var valueJuros = model.JurosPC == 0 ? 0 : Math.Round(Convert.ToDouble(model.JurosPC) / Convert.ToDouble(model.ValorCalc) * 100, 2);
                var valueMora = model.MoraPC == 0 ? 0 : Math.Round(Convert.ToDouble(model.MoraPC) / Convert.ToDouble(model.ValorCalc) * 100, 2);
                return Json(new { data = true, valueJuros, valueMora });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }

        [HttpPost, ValidateInput(false)]
        [RecAuthorize("Titulos", PermissionType.Consultar)]
        public JsonResult CalcularValorAtualizado([Bind] RepactuacaoVM model)
        {
            try
            {
                // Adds the two amounts to ValorCalc with lifted decimal arithmetic: 30 + 15 + 1500
                // gives 1545. If any operand is null, value is null.
                var jurosMora = model.JurosPC + model.MoraPC;
                decimal? valueTituloALiquidar = model.ValorCalc;

                var value = jurosMora + valueTituloALiquidar;
                return Json(new { data = true, value });
            }
            catch (Exception x)
            {
                return Json(new { data = false, message = "Erro ao incluir a despesa" });
            }
        }

        #endregion

        #region Private Methods

        // Consultar Modelos de Operação (Tipo de Título)
        private IEnumerable<ModOperacao> ConsultaModOperacao()
        {
            // Creates a new business object on every call, so each modal and view that uses it
            // queries the full list again.
            return new ModOperacaoNegocio().Listar();
        }

        // Consultar Modelos de Operação (Tipo de Título)
        private ModOperacao ConsultaModOperacaoPorId(int id)
        {
            // Called only by AtualizarTipoTitulo, which reads DescSub from the result.
            return new ModOperacaoNegocio().ListarPorId(id);
        }

        private CaracteristicasDocumentosBaixadosVM BuscarCaracteristica(int idBaixado)
        {
            // Supplies the detail record that Visualizar renders.
            return new DadosRecCalculadoBaixadosNegocio().ConsultaCaracteristicasDocumentosBaixados(idBaixado);
        }

        private DadosRecCalculadoBaixados BuscarCalculadosPorId(int idBaixado)
        {
            // Source record for every manual movement. Liquidar, Retirar, Recomprar and Repactuar
            // copy its fields and check its TipoTitulo before inserting.
            return new DadosRecCalculadoBaixadosNegocio().ListarPorId(idBaixado);
        }
        #endregion
    }
}
