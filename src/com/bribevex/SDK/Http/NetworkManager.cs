using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.SDK.Http
{
    // Posts the game's requests on a worker thread. A reply waits in a buffer until the main
    // thread takes it (MessageManager.Update, one per frame); a failed request or one that takes
    // longer than its time-out runs errorHandlerAction on the main thread instead.
    public static class NetworkManager
    {
        public static event Action errorHandlerAction;

        private static readonly ConcurrentQueue<Message> _buffer = new ConcurrentQueue<Message>();
        private static HttpClient _client;
        private static UnityMainThreadDispatcher _mainThread;

        // Called on the main thread, so the dispatcher that carries errors back is made there.
        public static void Init()
        {
            if (_client != null)
            {
                return;
            }
            _client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
            _mainThread = UnityMainThreadDispatcher.Instance;
        }

        // type names the request (its action); the reply is buffered under the same name.
        public static void SendMessage(string url, string type, byte[] body, int timeoutMs)
        {
            Init();
            Task.Run(async () =>
            {
                try
                {
                    using (var timeout = new CancellationTokenSource(timeoutMs))
                    using (var content = new ByteArrayContent(body))
                    {
                        content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                        HttpResponseMessage response = await _client.PostAsync(url, content, timeout.Token);
                        response.EnsureSuccessStatusCode();
                        byte[] payload = await response.Content.ReadAsByteArrayAsync(timeout.Token);
                        _buffer.Enqueue(new Message { Type = type, Payload = payload });
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning("[Network] " + type + " failed: " + (e is OperationCanceledException ? "time-out" : e.Message));
                    _mainThread.Enqueue(() => errorHandlerAction?.Invoke());
                }
            });
        }

        public static bool HasBufferedMessage()
        {
            return !_buffer.IsEmpty;
        }

        public static Message GetBufferedMessage()
        {
            Message msg;
            return _buffer.TryDequeue(out msg) ? msg : null;
        }
    }
}
