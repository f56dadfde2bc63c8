/*
 * Holds three string keys and an int IdCarteira, which reads 0 when not supplied; no matching
 * logic lives here.
 */
namespace ALROREN.Model.ViewModel.TelaDocumentos
{
    public class FiltroDocumentosBaixadosVM
    {
        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }
        public string CpfCnpjSacado { get; set; }
        public int IdCarteira { get; set; }
    }
}
