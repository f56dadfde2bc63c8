/*
 * Pairs an uploaded HttpPostedFileBase with its Descricao and the IdBaixado it belongs to.
 */
using System.Web;

namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class UploadDocumentoBaixadoVM
    {
        public int IdBaixado { get; set; }

        public string Descricao { get; set; }

        public HttpPostedFileBase Arquivo  { get; set; }
    }
}
