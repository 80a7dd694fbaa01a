// Stand-in for Unity's WWW and UnityEngine.Networking (UnityWebRequest, download/upload handlers): real HTTP through
// System.Net.Http on a worker thread; the player loop sees the result in a later frame. Images are not decoded:
// a downloaded texture is blank.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text { get { return data == null ? "" : System.Text.Encoding.UTF8.GetString(data); } }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public static Texture2D GetContent(UnityWebRequest www) { return new Texture2D(0, 0); }
    }

    public class UploadHandler { public byte[] data { get; internal set; } }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
        /// <summary>
        /// This value is only stored, and the body is sent without it; Unity sends the content type
        /// of UploadHandlerRaw as the request's Content-Type header.
        /// </summary>
        public string contentType { get; set; }
    }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";
        public const string kHttpVerbPUT = "PUT";

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        /// <summary>
        /// Every request gets a buffer here, including one made with the two-argument constructor,
        /// which in Unity has no download handler.
        /// </summary>
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get { return responseCode >= 400; } }

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, kHttpVerbPUT) { uploadHandler = new UploadHandlerRaw(bodyData) };
        }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation();
            Http.Start(method, url, uploadHandler?.data, timeout, r =>
            {
                responseCode = r.code;
                error = r.error;
                isNetworkError = r.code == 0;
                downloadHandler.data = r.body;
                op.Finish();
            });
            return op;
        }

        /// <summary>
        /// Nothing is released here; Unity's Dispose frees the request's native resources and, by
        /// default, disposes its handlers.
        /// </summary>
        public void Dispose() { }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET) { downloadHandler = new DownloadHandlerTexture() };
        }
    }

    internal static class Http
    {
        internal sealed class Result { public long code; public string error; public byte[] body; }

        static readonly HttpClient client = new HttpClient();

        // Sends on a worker; done is called on the player loop once the answer is in. The loop waits for the
        // answer in the next frame (the request's time-out bounds the wait), so a run does not depend on how
        // fast the machine is: the servers here are all on this machine.
        internal static void Start(string method, string url, byte[] body, int timeoutSeconds, Action<Result> done)
        {
            var task = Task.Run(() => Send(method, url, body, timeoutSeconds));
            EngineLoop.Poll(() =>
            {
                task.Wait();
                done(task.Result);
                return true;
            });
        }

        static async Task<Result> Send(string method, string url, byte[] body, int timeoutSeconds)
        {
            var r = new Result();
            try
            {
                using (var req = new HttpRequestMessage(new HttpMethod(method), url))
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 100)))
                {
                    if (body != null) req.Content = new ByteArrayContent(body);
                    using (var resp = await client.SendAsync(req, cts.Token))
                    {
                        r.code = (long)resp.StatusCode;
                        r.body = await resp.Content.ReadAsByteArrayAsync();
                        if (!resp.IsSuccessStatusCode) r.error = "HTTP/1.1 " + r.code + " " + resp.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                r.error = e is TaskCanceledException ? "Request timeout" : e.Message;
            }
            return r;
        }
    }
}

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        byte[] data;

        public WWW(string url)
        {
            Http.Start("GET", url, null, 0, r => { data = r.body; error = r.error; isDone = true; });
        }

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get { return data == null ? "" : System.Text.Encoding.UTF8.GetString(data); } }
        public Texture2D texture { get { return new Texture2D(0, 0); } }
        public override bool keepWaiting { get { return !isDone; } }
    }
}
