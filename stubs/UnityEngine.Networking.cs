// Stand-in for Unity's UnityWebRequest and UnityWebRequestTexture: HTTP over HttpClient and file:// or
// plain paths from disk, done when sent, with Unity's error flags. Not Unity's code: written from the
// game's calls.
using System;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data;
        public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string url;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public bool isNetworkError, isHttpError;
        public string error;

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest { url = uri }; }

        /// <summary>
        /// Unity sends in the background, but this stub blocks until the response or file read ends
        /// and returns an operation that is already done.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                {
                    var response = client.GetAsync(url).Result;
                    if (!response.IsSuccessStatusCode)
                    {
                        isHttpError = true;
                        error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    else downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
                }
                else downloadHandler.data = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
            }
            catch (Exception)
            {
                isNetworkError = true;
                error = "Cannot connect to destination host";
            }
            if (downloadHandler is DownloadHandlerTexture t && downloadHandler.data != null)
            {
                var tex = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(url) };
                t.texture = tex.LoadImage(t.data) ? tex : null;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return new UnityWebRequest { url = uri, downloadHandler = new DownloadHandlerTexture() }; }
    }
}
