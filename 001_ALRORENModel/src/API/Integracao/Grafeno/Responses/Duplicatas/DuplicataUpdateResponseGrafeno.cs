using System;
using System.Text.Json.Serialization;

namespace ALROREN.Model.API.Integracao.Grafeno.Responses.Duplicatas
{
    using System;

    /// <summary>
    /// Data has no JsonPropertyName, so it binds to "data" only under case-insensitive or camelCase
    /// options.
    /// </summary>
    public class DuplicataUpdateResponseGrafeno
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        public DuplicataUpdateResponseGrafenoData Data { get; set; }
    }

    /// <summary>
    /// Class for data.
    /// </summary>
    public class DuplicataUpdateResponseGrafenoData
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [JsonPropertyName("type")]
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the attributes.
        /// </summary>
        [JsonPropertyName("attributes")]
        public DuplicataUpdateResponseGrafenoDataAttributes Attributes { get; set; }
    }

    /// <summary>
    /// Attributes of the updated trade bill; none of them is read.
    /// </summary>
    public class DuplicataUpdateResponseGrafenoDataAttributes
    {
    }
}
