/*
 * Queues, generates and serves regulatory export files per portfolio (carteira): an XML 3040
 * report, or a JSON 3044 remittance when tpEmissao is 3. ChamarExportar and ChamarExportarMultiplo
 * put a pending request into the shared static list under a new Guid. GerarArquivo, or
 * ChamarExportarMultiplo itself, then runs GerarExportacaoInforme on a background task. That
 * method reads the pending request, saves a control record, builds the file bytes, updates the
 * record and removes the pending entry. The download actions read the saved record by guid, so
 * generation has to finish before a download returns content.
 */
using Atlas.Rec.Utils;
using ALROREN.Model;
using EvraTix;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace ALROREN.Portal.Controllers
{
    /// <summary>
    /// A pending export request held in memory between queueing and generation, found by its Guid.
    /// tpEmissao 3 selects the JSON 3044 path, and any other value selects the XML 3040 exporter.
    /// </summary>
    public class ExportarInforme3040Exportacao
    {
        public Guid Guid { get; set; }
        public int IdCarteira { get; set; }
        public DateTime DataBase { get; set; }
        public int tpEmissao { get; set; }
        public int tpEnvio { get; set; }
        public byte[] Bytes { get; set; }
    }

    public class ExportacaoInforme3040Controller : BaseController
    {
        /// <summary>
        /// Shared by every request and every background task for the life of the process. Each
        /// access locks on the list itself. GerarExportacaoInforme removes an entry in its finally
        /// block, and Exportar also removes one.
        /// </summary>
        public static List<ExportarInforme3040Exportacao> _listExportacao = new List<ExportarInforme3040Exportacao>();

        // GET: ExportacaoBC3040
        [RecAuthorize("ExportacaoInforme3040", PermissionType.Acessar)]
        public ActionResult Index()
        {
            // ListCarteiras limits the choices to the portfolios the current user may access,
            // unless the user is SAT.
            ViewBag.Carteiras = ListCarteiras();

            return View();
        }

        [HttpPost]
        public JsonResult ConsultaUltimoDiaPosicao(int idCarteira)
        {
            var ultimaPosicao = new PosicaoNegocio().ConsultaUltimoDiaPosicao(idCarteira);

            // The date is sent as ISO text, for example 2024-03-31, so the client can fill a date
            // input directly.
            return Json(new { dataBase = ultimaPosicao.ToString("yyyy-MM-dd") });
        }

        [HttpPost]
        public JsonResult ChamarExportar(int idCarteira, DateTime dataBase, int tpEmissao, int tpEnvio = 1)
        {
            // A non-SAT user must have the portfolio in their access list. On rejection nothing is
            // queued and success is false.
            if (!UsuarioSat() && !new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id).Contains(idCarteira))
                return Json(new { success = false, message = "Carteira não autorizada." });

            // This call only queues the request. Generation waits until the client calls
            // GerarArquivo with the returned guid.
            var exportacao = new ExportarInforme3040Exportacao { Guid = Guid.NewGuid(), IdCarteira = idCarteira, DataBase = dataBase, tpEmissao = tpEmissao, tpEnvio = tpEnvio };
            lock (_listExportacao) _listExportacao.Add(exportacao);

            return Json(new { idExportacao = exportacao.Guid });
        }

        [HttpPost]
        [RecAuthorize("ExportacaoInforme3040", PermissionType.Acessar)]
        public JsonResult ChamarExportarMultiplo(int[] idCarteiras, DateTime dataBase, int tpEmissao, int tpEnvio = 1)
        {
            try
            {
                if (idCarteiras == null || idCarteiras.Length == 0)
                {
                    return Json(new { success = false, message = "Nenhuma carteira selecionada." });
                }

                // An id of 0 stands for all portfolios: [0, 5] becomes every id that ListCarteiras
                // returns. Otherwise Intersect keeps only the ids the user may see and drops
                // duplicates. For example, [5, 5, 9] with access to 5 only gives [5].
                if (idCarteiras.Contains(0))
                {
                    var todasCarteiras = ListCarteiras();
                    idCarteiras = todasCarteiras.Select(c => c.Id).ToArray();
                }
                else
                    idCarteiras = idCarteiras.Intersect(ListCarteiras().Select(c => c.Id)).ToArray();

                var guids = new List<Guid>();

                foreach (var idCarteira in idCarteiras)
                {
                    var exportacao = new ExportarInforme3040Exportacao
                    {
                        Guid = Guid.NewGuid(),
                        IdCarteira = idCarteira,
                        DataBase = dataBase,
                        tpEmissao = tpEmissao,
                        tpEnvio = tpEnvio
                    };
                    // Every request is queued before any task starts, so each task finds its own
                    // entry when it looks up its guid.
                    lock (_listExportacao) _listExportacao.Add(exportacao);
                    guids.Add(exportacao.Guid);
                }

                // Trigger async generation
                foreach (var guid in guids)
                {
                    // The tasks are not awaited, so the response returns at once. The foreach
                    // variable is new on each iteration, so each lambda captures its own guid. If
                    // filtering left no ids, totalCarteiras is 0 and success is still true.
                    System.Threading.Tasks.Task.Run(() => GerarExportacaoInforme(guid.ToString()));
                }

                return Json(new { success = true, totalCarteiras = idCarteiras.Length, guids = guids });
            }
            catch (Exception ex)
            {
                // Any exception is reported to the client as success false with its message rather
                // than as an HTTP error.
                return Json(new { success = false, message = ex.Message });
            }
        }

        [RecAuthorize("ExportacaoInforme3040", PermissionType.Acessar)]
        public ActionResult CarregarModalExportacao()
        {
            return PartialView("_ModalExportacaoInforme", ConsultaExportacoes());
        }

        /// <summary>
        /// Recarrega a modal com filtro de data inicial e final
        /// </summary>
        [HttpPost]
        [RecAuthorize("ExportacaoInforme3040", PermissionType.Acessar)]
        public ActionResult CarregarModalExportacaoComFiltro(string dataInicial, string dataFinal)
        {
            // A date that is empty or fails to parse stays null and is passed on as no bound for
            // that side of the filter.
            DateTime? dataInicioFiltro = null;
            DateTime? dataFimFiltro = null;

            // Parse data inicial
            if (!string.IsNullOrEmpty(dataInicial))
            {
                if (DateTime.TryParse(dataInicial, out DateTime parsedDataInicial))
                {
                    dataInicioFiltro = parsedDataInicial;
                }
            }

            // Parse data final
            if (!string.IsNullOrEmpty(dataFinal))
            {
                if (DateTime.TryParse(dataFinal, out DateTime parsedDataFinal))
                {
                    dataFimFiltro = parsedDataFinal;
                }
            }

            return PartialView("_ModalExportacaoInforme", ConsultaExportacoesComFiltro(dataInicioFiltro, dataFimFiltro));
        }

        [HttpPost]
        public JsonResult GerarArquivo(string guid)
        {
            // Fire-and-forget: result true only means the task was started. Progress and errors
            // show up in the saved record's Status.
            System.Threading.Tasks.Task.Run(() => GerarExportacaoInforme(guid));

            return Json(new { result = true, numero = guid });
        }

        public FileResult DownloadArquivo(string guid)
        {
            var controleExportacaoNegocio = new ControleExportacaoInforme3040Negocio();
            // The record is looked up by the guid as given. Its TpEmissao decides the content type
            // and the file name.
            var exportacao = controleExportacaoNegocio.ConsultaPorGuid(guid);

            // Se tpEmissao = 3, é JSON (Remessa 3044), caso contrário XML
            if (exportacao.TpEmissao == 3)
            {
                return File(exportacao.FileBytes, "application/json", "Remessa3044.json");
            }
            else
            {
                return File(exportacao.FileBytes, "text/xml", "InformeBc3040.xml");
            }
        }

        public FileResult DownloadJson(string guid)
        {
            var controleExportacaoNegocio = new ControleExportacaoInforme3040Negocio();
            var exportacao = controleExportacaoNegocio.ConsultaPorGuid(guid);

            // The file is always served as JSON whatever the record's TpEmissao.
            return File(exportacao.FileBytes, "application/json", "Remessa3044.json");
        }

        [RecAuthorize("ExportacaoInforme3040", PermissionType.Acessar)]
        public FileResult DownloadMultiplos(string guids)
        {
            try
            {
                if (string.IsNullOrEmpty(guids))
                {
                    throw new Exception("Nenhum arquivo selecionado.");
                }

                // Expects a comma-separated list of guids. Each one is trimmed before lookup, so
                // "a, b" works.
                var guidList = guids.Split(',').ToList();
                var controleExportacaoNegocio = new ControleExportacaoInforme3040Negocio();
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    // leaveOpen is true so the memory stream is still readable after the archive
                    // is disposed. The archive must be disposed first to write the zip's central
                    // directory, which is why ToArray runs after the inner using block.
                    using (var archive = new System.IO.Compression.ZipArchive(memoryStream, System.IO.Compression.ZipArchiveMode.Create, true))
                    {
                        // Incremented only when a file is added, so entries stay numbered without
                        // gaps, for example InformeBc3040_001_Carteira12.xml.
                        int contador = 1;

                        foreach (var guid in guidList)
                        {
                            try
                            {
                                var exportacao = controleExportacaoNegocio.ConsultaPorGuid(guid.Trim());

                                // A record that is missing or has no bytes, such as a generation
                                // still running or one that failed, is skipped. Skipping it does
                                // not break the archive.
                                if (exportacao != null && exportacao.FileBytes != null && exportacao.FileBytes.Length > 0)
                                {
                                    // Determina a extensão baseado no tpEmissao
                                    string extensao = exportacao.TpEmissao == 3 ? "json" : "xml";
                                    string prefixoArquivo = exportacao.TpEmissao == 3 ? "Remessa3044" : "InformeBc3040";

                                    var nomeArquivo = $"{prefixoArquivo}_{contador:D3}_Carteira{exportacao.IdCarteira}.{extensao}";

                                    var zipEntry = archive.CreateEntry(nomeArquivo, System.IO.Compression.CompressionLevel.Optimal);

                                    using (var entryStream = zipEntry.Open())
                                    {
                                        entryStream.Write(exportacao.FileBytes, 0, exportacao.FileBytes.Length);
                                    }

                                    contador++;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Log do erro mas continua processando outros arquivos
                                System.Diagnostics.Debug.WriteLine($"Erro ao processar GUID {guid}: {ex.Message}");
                            }
                        }
                    }

                    // Uses the server's local time, for example
                    // Exportacoes_Informe_20240131_154500.zip.
                    var nomeZip = $"Exportacoes_Informe_{DateTime.Now:yyyyMMdd_HHmmss}.zip";
                    return File(memoryStream.ToArray(), "application/zip", nomeZip);
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown with a prefixed message, so the action fails instead
                // of returning a partial file.
                throw new Exception("Erro ao gerar arquivo ZIP: " + ex.Message);
            }
        }

        [HttpPost]
        public JsonResult ExcluirExportacaoInforme(string guid)
        {
            try
            {
                var controleExportacaoNegocio = new ControleExportacaoInforme3040Negocio();
                controleExportacaoNegocio.Excluir(guid);

                return Json(new { result = true });
            }
            catch (Exception)
            {
                // Any failure while deleting is reported only as result false, with no message.
                return Json(new { result = false });
            }
        }

        public FileResult Exportar(string guid)
        {
            ExportarInforme3040Exportacao exportacao;
            // The pending entry is read and then removed, so a second call with the same guid
            // finds nothing.
            lock (_listExportacao) exportacao = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);

            byte[] fileBytes = exportacao.Bytes;

            lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);

            if (exportacao.tpEmissao == 3)
            {
                return File(fileBytes, "application/json", "Remessa3044.json");
            }
            else
            {
                return File(fileBytes, "text/xml", "InformeBc3040.xml");
            }
        }

        #region Métodos Privados

        /// <summary>
        /// SAT users see every child portfolio. Other users see only the child portfolios whose Id
        /// is in their access list.
        /// </summary>
        private IEnumerable<CarteiraModel> ListCarteiras()
        {
            using (var negocio = new CarteiraNegocio())
            {
                var carteiras = negocio.ListarCarteirasFilhas();
                if (UsuarioSat())
                {
                    return carteiras;
                }
                else
                {
                    //Lista apenas carteiras que o usuário possui acesso

                    var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);
                    carteiras = carteiras.Where(x => carteirasLiberadas.Contains(x.Id)).ToList();

                }
                return carteiras;
            }
        }

        /// <summary>
        /// For non-SAT users the result is all saved records whose portfolio is in the user's
        /// access list. This is reached by first collecting the distinct portfolio ids that have
        /// records and then filtering the records a second time.
        /// </summary>
        private IEnumerable<ControleExportacaoInforme3040VM> ConsultaExportacoes()
        {
            if (!UsuarioSat())
            {
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                var idsCarteirasComArquivos = new ControleExportacaoInforme3040Negocio().ConsultaTodos()
                    .Select(a => a.IdCarteira).Distinct().ToList();

                var carteirasFiltradas = idsCarteirasComArquivos.Where(x => carteirasLiberadas.Contains(x)).ToList();

                var miniLista = new ControleExportacaoInforme3040Negocio().ConsultaTodos()
                    .Where(a => carteirasFiltradas.Contains(a.IdCarteira)).ToList();

                return miniLista;
            }

            return new ControleExportacaoInforme3040Negocio().ConsultaTodos();
        }

        /// <summary>
        /// Consulta as exportações aplicando filtros de data
        /// </summary>
        private IEnumerable<ControleExportacaoInforme3040VM> ConsultaExportacoesComFiltro(DateTime? dataInicial, DateTime? dataFinal)
        {
            if (!UsuarioSat())
            {
                var carteirasLiberadas = new UsuarioCarteiraNegocio().ConsultaCarteirasUsuario(GetUsuario().Id);

                var idsCarteirasComArquivos = new ControleExportacaoInforme3040Negocio()
                    .ConsultaTodosComFiltro(dataInicial, dataFinal)
                    .Select(a => a.IdCarteira).Distinct().ToList();

                var carteirasFiltradas = idsCarteirasComArquivos.Where(x => carteirasLiberadas.Contains(x)).ToList();

                var miniLista = new ControleExportacaoInforme3040Negocio()
                    .ConsultaTodosComFiltro(dataInicial, dataFinal)
                    .Where(a => carteirasFiltradas.Contains(a.IdCarteira)).ToList();

                return miniLista;
            }

            return new ControleExportacaoInforme3040Negocio().ConsultaTodosComFiltro(dataInicial, dataFinal);
        }

        /// <summary>
        /// Runs on a background task started by GerarArquivo or ChamarExportarMultiplo. The guid
        /// must already be in the pending list, because its portfolio, date and types drive the
        /// whole generation.
        /// </summary>
        private void GerarExportacaoInforme(string guid)
        {
            ExportarInforme3040Exportacao exportacao;
            lock (_listExportacao) exportacao = _listExportacao.FirstOrDefault(x => x.Guid.ToString() == guid);

            // Determina a descrição baseado no tpEmissao
            string descricaoInforme = exportacao.tpEmissao == 3 ? "Informe 3044" : "Informe 3040";

            // The record is saved with status Iniciado before any work starts, so the modal
            // listing can show the export as in progress.
            var controle = new ControleExportacaoInforme3040
            {
                DataIniciado = DateTime.Now,
                Status = "Iniciado",
                Observacao = descricaoInforme,
                IdCarteira = exportacao.IdCarteira,
                Usuario = GetUsuarioLogin(),
                TpEmissao = exportacao.tpEmissao
            };

            var negocio = new ControleExportacaoInforme3040Negocio();
            // Criar returns the saved record, which is then kept and passed to Atualizar in the
            // finally block.
            controle = negocio.Criar(controle);

            try
            {
                byte[] fileBytes;

                // tpEmissao == 3 é Remessa 3044 (JSON)
                if (exportacao.tpEmissao == 3)
                {
                    var exportarNegocio = new ExportarRemessa3044Negocio();
                    // tpEnvio is used only on this JSON path. The XML exporter receives tpEmissao
                    // instead.
                    var remessa3044 = exportarNegocio.GerarRemessa3044(exportacao.IdCarteira, exportacao.DataBase, exportacao.tpEnvio);

                    // Serializa para JSON
                    var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(remessa3044, Newtonsoft.Json.Formatting.Indented);
                    fileBytes = System.Text.Encoding.UTF8.GetBytes(jsonString);
                }
                // tpEmissao == 1 ou 2 é BC 3040 (XML)
                else
                {
                    var exportarNegocio = new ExportarBc3040Negocio();
                    // tpEmissao is passed through unchanged, so both 1 and 2 reach the XML
                    // exporter.
                    fileBytes = exportarNegocio.ExportarArquivo(exportacao.IdCarteira, exportacao.DataBase, exportacao.tpEmissao);
                }

                controle.FileBytes = fileBytes;
                controle.Status = "Finalizado";
            }
            catch (Exception ex)
            {
                // On failure no bytes are stored, and the exception message replaces the report
                // description. The multi-download then skips this record.
                controle.Status = "Erro";
                controle.Observacao = ex.Message;
            }
            finally
            {
                // The finally block runs whether generation succeeded or failed. The record always
                // gets a finish time and is saved, and the pending entry is always removed.
                controle.DataFinalizacao = DateTime.Now;
                negocio.Atualizar(controle);

                // Remove o arquivo da lista temporária
                lock (_listExportacao) _listExportacao.RemoveAll(x => x.Guid.ToString() == guid);
            }
        }

        #endregion Métodos Privados
    }
}
