/*
 * Holds a document's key fields and can be filled by copying them from a TitulosBase.
 */
namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class DadosDocumentosBaixadosVM
    {
        /// <summary>
        /// Leaves every property at its default value.
        /// </summary>
        public DadosDocumentosBaixadosVM() {        
        }

        /// <summary>
        /// Copies five fields from titulosBase; Id is not copied and stays 0, and a null argument
        /// throws NullReferenceException on the first read.
        /// </summary>
        public DadosDocumentosBaixadosVM(TitulosBase titulosBase) { 
            this.IdCarteira = titulosBase.IdCarteira;
            this.TipoTitulo = titulosBase.TipoTitulo;
            this.NumeroDocumento = titulosBase.NumeroDocumento;
            this.SeuNumero = titulosBase.SeuNumero;
            this.CpfCnpjSacado = titulosBase.CpfCnpjSacado;
        }

        public int Id { get; set; }
        public int IdCarteira { get; set; }
        public string TipoTitulo  { get; set; }
        public string NumeroDocumento  { get; set; }
        public string SeuNumero  { get; set; }
        public string CpfCnpjSacado  { get; set; }
    }
}
