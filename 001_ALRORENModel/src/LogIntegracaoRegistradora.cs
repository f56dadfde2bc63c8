using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Log of one call to the registry (CERC, Grafeno) for a header: the method, the payload sent
    /// or received and when. Certificadora holds the registry's name.
    /// </summary>
    public class LogIntegracaoRegistradora : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public string Layout { get; set; }
        public string Certificadora { get; set; }
        public string Metodo { get; set; }
        public DateTime Data { get; set; }
        public string Dados { get; set; }
    }
}
