/*
 * Runs network and log work as coroutines started through
 * ContextEntranceUtils.StaticStartCoroutine, so callers return at once and results come later. Log
 * upload only waits for LogManager to compress all log files. Download fetches a URL with WWW and
 * hands the response text to the caller's callback.
 */
using UnityEngine;
using System;
using System.Collections;

namespace com.bribevex.Common
{
    [Hotfix]
    public class HttpManager
    {
        private const int UploadLogMaxNum = 5;

        public void UploadLogFiles()
        {
            ContextEntranceUtils.StaticStartCoroutine(WWWUpload());
        }

        private IEnumerator WWWUpload()
        {
            yield return LogManager.Instance.CompressAllLogFiles();
        }


        public void DownloadFile(string remoteConfigUrl, Action<string> action)
        {
            ContextEntranceUtils.StaticStartCoroutine(WWWDownload(remoteConfigUrl, action));
        }

        private IEnumerator WWWDownload(string remoteConfigUrl, Action<string> action)
        {
            WWW www = new WWW(remoteConfigUrl);
            yield return www;
            // A request error and an empty body both count as failure, so the callback only ever
            // receives non-empty text; with an empty body and no error, the logged error is empty.
            if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(www.text))
            {
                LogManager.LogError(www.error);
            }
            else
            {
                // An exception thrown by the callback is caught and logged here, so it does not
                // propagate out of the coroutine.
                try
                {
                    if (action != null)
                        action(www.text);
                }
                catch (System.Exception ex)
                {
                    LogManager.LogError(ex);
                }
            }
        }
    }
}
