/*
 * Log entry for one certifying-service call: header, layout, method, time, payload data,
 * assignment term and remittance number.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ALROREN.Model
{
    [Table("LogIntegracaoCertificadora")]
    public class LogIntegracaoCertificadora : BaseModel
    {
        public Guid Guid { get; set; }
        public int IdHeader { get; set; }
        public string Layout { get; set; }
        //O certificadora guarda a consulta do retorno
        public string Certificadora { get; set; }
        public string Metodo { get; set; }
        public DateTime Data { get; set; }
        public string Dados { get; set; }
        public string TermoCessao { get; set; }
        public int NrRemessa { get; set; }
    }
}
