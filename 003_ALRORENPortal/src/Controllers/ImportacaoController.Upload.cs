using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ALROREN.Model.Importacao;
using ALROREN.Portal.Models;
using EvraTix;

namespace ALROREN.Portal.Controllers
{
    // Envio dos arquivos da tela de Carga para a importação, que os registra na fila (ControleImportacao).
    public partial class ImportacaoController
    {
        /// <summary>
        /// Tipo vem da tela como "guidLayout|tipo" (Remessa, Baixa, Retorno, Cessão…); cada arquivo
        /// (Arquivo ou ArquivoList) vira uma importação do usuário na carteira escolhida.
        /// </summary>
        [HttpPost]
        public ActionResult Upload([Bind] CargaVM model)
        {
            var arquivos = (model.ArquivoList ?? new HttpPostedFileBase[0]).Where(x => x != null).ToList();
            if (model.Arquivo != null)
                arquivos.Insert(0, model.Arquivo);

            if (!arquivos.Any())
                return Json(new { success = false, message = "Por favor, subir um arquivo" });

            var usuario = GetUsuarioNome();
            var importacoes = new List<ImportacaoDTO>();
            foreach (var arquivo in arquivos)
            {
                var conteudo = new MemoryStream();
                arquivo.InputStream.CopyTo(conteudo);
                conteudo.Position = 0;

                importacoes.Add(new ImportacaoDTO
                {
                    Tipo = model.Tipo,
                    Arquivo = conteudo,
                    IdCarteira = model.IdCarteira,
                    Usuario = usuario,
                    NomeArquivo = Path.GetFileName(arquivo.FileName),
                    IdCedente = model.IdCedente,
                    DataBaixa = model.DataBaixa ?? (model.Data == default(DateTime) ? (DateTime?)null : model.Data)
                });
            }

            //Assíncrono para liberar requisição
            Task.Run(() => new CargaArquivosNegocio().RealizarImportacoes(importacoes));
            return Json(new { success = true, message = "Arquivo enviado para importação, consulte a fila de importação." });
        }
    }
}
