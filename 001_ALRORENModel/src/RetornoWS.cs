/*
 * Wraps an HTTP reply's status and body text.
 */
using Atlas.Rec.Utils.Utils;
using Newtonsoft.Json;
using System.Net;

namespace ALROREN.Model
{
    public class RetornoWS
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public int StatusCode { get; set; }
        public string Content { get; set; }
        /// <summary>
        /// True only for the exact text []; reading it while Content is null throws.
        /// </summary>
        public bool IsContentEmpty { get => Content.Equals("[]"); }
        /// <summary>
        /// True for 200 and 201 only.
        /// </summary>
        public bool IsSuccessCreated { get => HttpStatusCode == HttpStatusCode.OK || HttpStatusCode == HttpStatusCode.Created; }

        public T ToObject<T>() where T : class => Content.FromJson<T>();
    }
}
