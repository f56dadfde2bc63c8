using System;

namespace ALROREN.Model
{
    /// <summary>
    /// Row of TitulosBase (read with Dapper): titles known to the fund. NrDocPadronizado is the
    /// document number left-padded with zeros to 25 characters; CpfCnpjSacado is padded to 15.
    /// </summary>
    public class TitulosBase
    {
        public int IdCarteira { get; set; }
        public string TipoTitulo { get; set; }
        public string NumeroDocumento { get; set; }
        public string SeuNumero { get; set; }
        public string CpfCnpjSacado { get; set; }
        public string NrDocPadronizado { get; set; }
        public DateTime DataCompa { get; set; }
    }
}
