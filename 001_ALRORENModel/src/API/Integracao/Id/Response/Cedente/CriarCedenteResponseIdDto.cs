/*
 * Response holding Result and Message as unparsed strings.
 */
namespace ALROREN.Model.API.Integracao.Id.Response.Cedente
{
    public class CriarCedenteResponseIdDto
    {
        public string Result { get; set; }
        public string Message { get; set; }
    }

}
