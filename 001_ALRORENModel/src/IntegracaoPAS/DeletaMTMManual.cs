/*
 * Newtonsoft.Json payload of three fields (a CPF/CNPJ, an asset code and an effective date), each
 * bound to a JSON key equal to its property name.
 */
using Newtonsoft.Json;
using System;

namespace ALROREN.Model.IntegracaoPAS
{
    public class DeletaMTMManual
    {
        [JsonProperty("CpfCnpj")]
        public string CpfCnpj { get; set; }
        [JsonProperty("CodigoAtivo")]
        public string CodigoAtivo { get; set; }
        [JsonProperty("DataVigencia")]
        public DateTime DataVigencia { get; set; }
    }
}
