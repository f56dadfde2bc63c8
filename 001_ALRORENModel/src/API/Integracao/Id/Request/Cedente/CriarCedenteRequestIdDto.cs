namespace ALROREN.Model.API.Integracao.Id.Request.Cedente
{
    /// <summary>
    /// The DocumentId returned in DD22000X operation must be used on DocumentId parameter. 
    /// Kit parameter must be used with unique value for each combination of Cedente/Sacado and Documento. 
    /// </summary>
    public class CriarCedenteRequestIdDto
    {
        /// <summary>
        /// Set only through the constructor; there is no parameterless constructor, so
        /// deserializers needing one cannot build this type.
        /// </summary>
        public string DocumentId { get; set; }
        public string CnpjFundo { get; set; }
        public string Kit { get; set; }

        /// <summary>
        /// Argument order is documentId, kit, cnpjFundo, which differs from the property order;
        /// swapping the strings compiles silently.
        /// </summary>
        public CriarCedenteRequestIdDto(string documentId, string kit, string cnpjFundo)
        {
            DocumentId = documentId;
            Kit = kit;
            CnpjFundo = cnpjFundo;
        }
    }
}
