// Stand-in server (see Server.cs): images (ad pictures, avatars). Every image path answers the same blank
// picture, a 1x1 transparent PNG; a route of the table names each path that serves images.
using System;

namespace Standin
{
    public static class ImageRoutes
    {
        private static readonly byte[] blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        /// <summary>GET of an image: the blank PNG, whatever the query asks for.</summary>
        public static ServerReply BlankPng(ServerRequest request)
        {
            return new ServerReply { Status = 200, ContentType = "image/png", Body = blankPng };
        }
    }
}
