/*
 * Same three keys as DeletaMTMManual plus PuMTM, a decimal price; each JsonProperty name pins the
 * wire key, so renaming a C# property keeps the JSON unchanged.
 */
using Newtonsoft.Json;
using System;

namespace ALROREN.Model.IntegracaoPAS
{
    public class InsereMTMManualModel
    {
        [JsonProperty("CpfCnpj")]
        public string CpfCnpj { get; set; }
        [JsonProperty("CodigoAtivo")]
        public string CodigoAtivo { get; set; }
        [JsonProperty("DataVigencia")]
        public DateTime DataVigencia { get; set; }
        [JsonProperty("PuMTM")]
        public decimal PuMTM { get; set; }
    }
}
