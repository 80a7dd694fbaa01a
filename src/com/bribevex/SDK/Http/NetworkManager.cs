using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// Posts the game's requests through the engine. A reply waits in a buffer until the main thread
    /// takes it (MessageManager.Update, one per frame); a failed request or one that takes longer
    /// than its time-out runs errorHandlerAction instead.
    /// </summary>
    public static class NetworkManager
    {
        public static event Action errorHandlerAction;

        private static readonly Queue<Message> _buffer = new Queue<Message>();

        public static void Init()
        {
        }

        // type names the request (its action); the reply is buffered under the same name.
        public static void SendMessage(string url, string type, byte[] body, int timeoutMs)
        {
            var request = new UnityWebRequest(url, UnityWebRequest.kHttpVerbPOST)
            {
                uploadHandler = new UploadHandlerRaw(body) { contentType = "application/json" },
                downloadHandler = new DownloadHandlerBuffer(),
                timeout = Math.Max(1, timeoutMs / 1000)
            };
            request.SendWebRequest().completed += op =>
            {
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogWarning("[Network] " + type + " failed: " + request.error);
                    errorHandlerAction?.Invoke();
                }
                else
                {
                    _buffer.Enqueue(new Message { Type = type, Payload = request.downloadHandler.data });
                }
                request.Dispose();
            };
        }

        public static bool HasBufferedMessage()
        {
            return _buffer.Count > 0;
        }

        public static Message GetBufferedMessage()
        {
            return _buffer.Count > 0 ? _buffer.Dequeue() : null;
        }
    }
}
