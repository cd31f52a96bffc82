// Stand-in server (see Server.cs): the answer of a handler.
using System.Text;
using Newtonsoft.Json;

namespace Standin
{
    public class ServerReply
    {
        public int Status;
        public string ContentType;
        public byte[] Body;

        public static ServerReply Text(int status, string text)
        {
            return new ServerReply { Status = status, ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(text) };
        }

        public static ServerReply Json(object value)
        {
            return new ServerReply { Status = 200, ContentType = "application/json", Body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value)) };
        }
    }
}
