/*
 * Sends messages to the Unity console and appends warnings, errors and exceptions to a per-day
 * file through WriteFile, which swallows its own failures; CompressAllLogFiles zips those files.
 * The singleton instance also keeps named stopwatches: a Start call creates or replaces the watch
 * under a key, and a later Print call with the same type (and step) logs its elapsed milliseconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Logs to the console and appends warnings and errors to a daily file under
    /// persistentDataPath/Log; also times steps with named stopwatches.
    /// </summary>
    public class LogManager : Singleton<LogManager>
    {
        /// <summary>
        /// Member names become the stopwatch keys, alone or as the prefix of "type/step".
        /// </summary>
        public enum StopWatchType
        {
            Default,
            UI,
            PreloadSceneSingleDetail,
        }

        private readonly Dictionary<string, Stopwatch> _watches = new Dictionary<string, Stopwatch>();

        private static string LogFolder
        {
            // Falls back to the working directory when persistentDataPath is null.
            get { return Path.Combine(Application.persistentDataPath ?? ".", "Log"); }
        }

        public static void Log(string message)
        {
            UnityEngine.Debug.Log(message);
        }

        public static void LogWarning(params object[] args)
        {
            string message = Join(args);
            UnityEngine.Debug.LogWarning(message);
            // Each file line carries a one-letter level: W here, E for errors, X for exceptions.
            WriteFile("W", message);
        }

        public static void LogError(params object[] args)
        {
            string message = Join(args);
            UnityEngine.Debug.LogError(message);
            WriteFile("E", message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception e)
        {
            UnityEngine.Debug.LogException(e);
            WriteFile("X", e.ToString());
        }

        private static string Join(object[] args)
        {
            // Null arguments print as "null", e.g. ("id", null, 3) gives "id null 3"; a null array
            // gives "null".
            return args == null ? "null" : string.Join(" ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
        }

        private static void WriteFile(string level, string message)
        {
            try
            {
                Directory.CreateDirectory(LogFolder);
                // One file per local calendar day, named yyyyMMdd.log; each line starts with the
                // local time to the millisecond.
                File.AppendAllText(Path.Combine(LogFolder, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                    DateTime.Now.ToString("HH:mm:ss.fff") + " " + level + " " + message + Environment.NewLine);
            }
            catch (Exception)
            {
                // A log that cannot be written must never break the caller.
            }
        }

        // Packs every log file into Log/logs.zip (replaced each time), for upload.
        public IEnumerator CompressAllLogFiles()
        {
            string zipPath = Path.Combine(LogFolder, "logs.zip");
            try
            {
                if (Directory.Exists(LogFolder))
                {
                    // Deleting first makes each call build a fresh archive; a missing zip raises
                    // no error here.
                    File.Delete(zipPath);
                    using (ZipArchive zip = ZipFile.Open(zipPath, ZipArchiveMode.Create))
                    {
                        foreach (string file in Directory.GetFiles(LogFolder, "*.log"))
                        {
                            // Only *.log files are taken, so logs.zip is never packed into itself.
                            zip.CreateEntryFromFile(file, Path.GetFileName(file));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Written to the console only, not to the log files.
                UnityEngine.Debug.LogException(e);
            }
            // All the work runs during the coroutine's first step; it yields nothing.
            yield break;
        }

        public void StartWatch(StopWatchType type = StopWatchType.Default)
        {
            Restart(type.ToString());
        }

        public void PrintWatch(string message)
        {
            PrintWatch(StopWatchType.Default, message);
        }

        public void PrintWatch(StopWatchType type, string message)
        {
            Print(type.ToString(), message);
        }

        public void StartSingleStepWatch(StopWatchType type, string step)
        {
            Restart(type + "/" + step);
        }

        public void PrintSingleStepWatch(StopWatchType type, string step)
        {
            Print(type + "/" + step, step);
        }

        private void Restart(string key)
        {
            // Replaces any earlier watch under the key, so a second start times again from zero.
            _watches[key] = Stopwatch.StartNew();
        }

        private void Print(string key, string message)
        {
            Stopwatch watch;
            // A key that was never started logs nothing.
            if (_watches.TryGetValue(key, out watch))
            {
                Log(message + " " + watch.ElapsedMilliseconds + "ms");
            }
        }
    }
}
