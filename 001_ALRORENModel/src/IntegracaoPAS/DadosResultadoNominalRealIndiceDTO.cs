/*
 * Groups fund and index return collections under the plural JSON keys RentabilidadeFundos and
 * RentabilidadeIndices for Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ALROREN.Model.IntegracaoPAS
{
    public class DadosResultadoNominalRealIndiceDTO
    {
        /// <summary>
        /// Both collections start null, not empty, so a payload missing a key leaves that
        /// collection null.
        /// </summary>
        [JsonProperty("RentabilidadeFundos")]
        public ICollection<RentabilidadeFundo> RentabilidadeFundo { get; set; } = null;
        [JsonProperty("RentabilidadeIndices")]
        public ICollection<RentabilidadeIndice> RentabilidadeIndice { get; set; } = null;
    }
}
