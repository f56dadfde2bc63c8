/*
 * Stores one returned file for a portfolio and NumeroTermoCessao: raw P7S and PDF bytes, the
 * origin name and return date.
 */
using System;

namespace ALROREN.Model.Importacao
{
    public class RetornoCRDC : BaseModel
    {
        public int IdCarteira { get; set; }
        public string NumeroTermoCessao { get; set; }
        public string ArquivoOrigem { get; set; }
        public byte[] ArquivoP7S { get; set; }
        public byte[] ArquivoPDF { get; set; }
        public DateTime DataRetorno { get; set; }
    }
}
