/*
 * Deserialization target for a login response. The JSON "resultado" object maps to Dados, whose
 * admin and master flags, last-login time and email are read from the lower-case keys named in the
 * JsonProperty attributes.
 */
using Newtonsoft.Json;
using System;

namespace ALROREN.Model.ViewModel
{
    public class LoginRetornoVM
    {
        [JsonProperty("resultado")]
        public Dados Resultado { get; set; }
    }

    public class Dados
    {
        [JsonProperty("adm")]
        public bool ADM { get; set; }

        [JsonProperty("master")]
        public bool Master { get; set; }

        [JsonProperty("ultimoLogin")]
        public DateTime? UltimoLogin { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }
    }
}
