// Stand-in server (see Server.cs): what a handler reads of a request.
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;

namespace Standin
{
    public class ServerRequest
    {
        public readonly string Method;
        /// <summary>The path without the query and the outer slashes, repeated slashes as one, e.g. "auth/token".</summary>
        public readonly string Path;
        public readonly NameValueCollection Query;
        public readonly NameValueCollection Headers;
        public readonly string Body;
        /// <summary>The fields of a form (application/x-www-form-urlencoded) body; empty for other bodies.</summary>
        public readonly NameValueCollection Form;

        public ServerRequest(HttpListenerRequest request)
        {
            Method = request.HttpMethod;
            Path = Regex.Replace(request.Url.AbsolutePath, "/+", "/").Trim('/');
            Query = HttpUtility.ParseQueryString(request.Url.Query);
            Headers = request.Headers;
            using (StreamReader reader = new StreamReader(request.InputStream))
            {
                Body = reader.ReadToEnd();
            }
            bool isForm = request.ContentType != null && request.ContentType.StartsWith("application/x-www-form-urlencoded");
            Form = HttpUtility.ParseQueryString(isForm ? Body : string.Empty);
        }
    }
}
