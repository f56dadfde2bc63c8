/*
 * Holds the fields of a file-upload view: one posted file or an array of them, option lists for
 * portfolios, layouts and headers, the chosen identifiers and dates, and the rows that come back.
 * It has no logic of its own, so whatever fills or reads it decides which members are set.
 */
using System;
using System.Collections.Generic;
using System.Web;
using ALROREN.Model;
using ALROREN.Model.ViewModel;

namespace ALROREN.Portal.Models
{
    public class CargaVM
    {
        public string Tipo { get; set; }
        /// <summary>
        /// Single posted file; ArquivoList carries several files when more than one is sent in one
        /// request.
        /// </summary>
        public HttpPostedFileBase Arquivo { get; set; }
        public HttpPostedFileBase[] ArquivoList { get; set; }

        public IEnumerable<CarteiraModel> Carteiras { get; set; }
        public IEnumerable<RecConfigLayoutArquivo> TipoLayout { get; set; }
        public IEnumerable<HeaderArquivo> HeaderArquivo { get; set; }

        public int IdCarteira { get; set; }
        public string Message { get; set; }
        public List<ConciliacaoVM> Dados { get; set; }
        public DateTime Data { get; set; }
        /// <summary>
        /// Nullable, so a missing date stays null rather than becoming DateTime.MinValue as Data
        /// would.
        /// </summary>
        public DateTime? DataBaixa { get; set; }
        public string Modelo { get; set; }
        public int IdHeader { get; set; }
        /// <summary>
        /// Nullable, so an unset value is null instead of 0.
        /// </summary>
        public int? IdCedente { get; set; }
        public string Layout { get; set; }
        public string TipoImportacao { get; set; }
        /// <summary>
        /// The setter is internal, so only code in this assembly can assign it; other assemblies
        /// can only read it.
        /// </summary>
        public string NomeCarteira { get; internal set; }
        public List<CarteiraAgrupamento> DadosAgrupados { get; set; }
        public List<DocumentosHeaderVM> Anexos { get; set; }
    }
}
