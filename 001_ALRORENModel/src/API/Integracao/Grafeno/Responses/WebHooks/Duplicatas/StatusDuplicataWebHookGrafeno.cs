/*
 * Webhook payload with only Id and State, bound by default naming.
 */
namespace ALROREN.Model.API.Integracao.Grafeno.Responses.WebHooks.Duplicatas
{
    public class StatusDuplicataWebHookGrafeno
    {
        public string Id { get; set; }
        public string State { get; set; }
    }
}
