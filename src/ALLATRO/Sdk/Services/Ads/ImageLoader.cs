using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Services.Ads
{
    /// <summary>
    /// Downloads the pictures of ads and keeps them: one picture per ad and image type, downloaded
    /// again only when its URL changes.
    /// </summary>
    public class ImageLoader : MonoBehaviour
    {
        private class CachedImage
        {
            public string url;
            public Sprite sprite;
        }

        private readonly Dictionary<string, CachedImage> cache = new Dictionary<string, CachedImage>();

        /// <summary>
        /// Sets the image's sprite to the picture at url: at once when it is kept, else once it is
        /// downloaded. A failed download or a bad URL leaves the image as it is.
        /// </summary>
        public void GetImage(string id, string url, AdEnums.ImageType type, Image image)
        {
            string key = type + "_" + id;
            CachedImage cached;
            if (cache.TryGetValue(key, out cached) && cached.url == url)
            {
                image.sprite = cached.sprite;
                return;
            }
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                return;
            }
            new HTTPRequest(uri, HTTPMethods.Get, (request, response) => OnDownloaded(key, url, image, response)).Send();
        }

        private void OnDownloaded(string key, string url, Image image, HTTPResponse response)
        {
            Texture2D texture = new Texture2D(2, 2);
            if (response == null || !response.IsSuccess || !texture.LoadImage(response.Data))
            {
                return;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            cache[key] = new CachedImage { url = url, sprite = sprite };
            if (image != null)
            {
                image.sprite = sprite;
            }
        }
    }
}
