/*
 * Static helpers shared across the game. They cover Unix-epoch millisecond time math, countdown
 * formatting, lowercase-hex MD5 digests, a dotted version comparator, lookup of types by name
 * through reflection, and a device identifier generated once and kept in PlayerPrefs. The time
 * helpers all measure from the same 1970 base and compare UTC dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using UnityEngine;
using System.Reflection;
using System.Runtime.CompilerServices;

    public class GameUtils
    {
        public static String CommonUtils_UDID = "__CommonUtils_UDID___";

        /// <summary>
        /// These products stay within int range (a day is 86,400,000) before being widened to long.
        /// </summary>
        public static long DAY_IN_MILLIS = 1000 * 60 * 60 * 24;
         public static long HOUR_IN_MILLIS = 1000 * 60 * 60;
         public static long MINUTE_IN_MILLIS = 1000 * 60;


        /// <summary>
        /// Unix epoch base; subtracting it from UtcNow yields milliseconds since 1970, because
        /// DateTime subtraction ignores Kind.
        /// </summary>
        private static readonly DateTime Jan1st1970 = new DateTime (1970, 1, 1, 0, 0, 0);

        public static string GetUserLabel()
        {
            return PlayerPrefs.GetString("userLabel");
        }

        public static long CurrentTimeMillis()
        {
            return (long) (DateTime.UtcNow - Jan1st1970).TotalMilliseconds;
        }

        public static DateTime ConvertTimeMillis(long timeInMillis)
        {
            return Jan1st1970
                .AddMilliseconds(timeInMillis);
        }

        /// <summary>
        /// Zero is treated as no timestamp and returns false; otherwise the stamp's UTC calendar
        /// date is compared with today's UTC date.
        /// </summary>
        public static bool isSameDay(long timeInMillis)
        {
            if (timeInMillis == 0)
            {
                return false;
            }

            var dateTime = ConvertTimeMillis(timeInMillis);

            var day = dateTime.Date;

            return day.Equals(DateTime.UtcNow.Date);
        }

        /// <summary>
        /// Returns UTC midnight of the given day in epoch milliseconds, or of today when given
        /// zero; for example, 90,000,000 (1970-01-02 01:00) gives 86,400,000.
        /// </summary>
        public static long getTodayZeroTime(long timeInMillis = 0)
        {
            var curTime = DateTime.UtcNow;
            if (timeInMillis != 0)
                curTime = ConvertTimeMillis(timeInMillis);
            return (long)(curTime.Date - Jan1st1970).TotalMilliseconds;

        }

        /// <summary>
        /// Splits a millisecond span into hours, minutes and seconds, dropping leftover
        /// milliseconds and not wrapping hours at 24. For example, 3,725,000 gives 1 h, the
        /// remaining 125,000 gives 2 min, and the last 5,000 gives 5 s, printed as 01:02:05.
        /// </summary>
        public static string formatLeftTime(long leftTime) {
            
            long hoursLeft = leftTime / HOUR_IN_MILLIS;
            leftTime -= HOUR_IN_MILLIS * hoursLeft;
          
            long minLeft = leftTime / MINUTE_IN_MILLIS;
            leftTime -= MINUTE_IN_MILLIS * minLeft;

            long sLeft = leftTime / 1000;

            
            string hours = hoursLeft == 0 ? "00" : hoursLeft < 10 ? "0" + hoursLeft : "" + hoursLeft;
            string minutes = minLeft == 0 ? "00" : minLeft < 10 ? "0" + minLeft : "" + minLeft;
            string seconds = sLeft == 0 ? "00" : sLeft < 10 ? "0" + sLeft : "" + sLeft;


            return string.Format("{0}:{1}:{2}", hours, minutes, seconds);
        }

        /// <summary>
        /// Every value is written as a JSON string, with entries joined by commas in dictionary
        /// enumeration order; an empty dictionary yields {}.
        /// </summary>
        public static string DictionaryToJson(Dictionary<string, string> dict)
        {
            var entries = dict.Select(d =>
                string.Format("\"{0}\": \"{1}\"", d.Key, d.Value));
            return "{" + string.Join(",", entries) + "}";
        }

        public static string Capitialize(string s)
        {
            if (String.IsNullOrEmpty(s))
                return String.Empty;

            return char.ToUpper(s[0]) + s.Substring(1);
        }

        public static string MD5Encrypt(string input)
        {
            return MD5Encrypt(input, new System.Text.UTF8Encoding());
        }

        /// <summary>
        /// A length of 16 keeps the middle sixteen hex digits (from offset 8) of the 32-digit
        /// digest; any other length returns all 32.
        /// </summary>
        public static string MD5Encrypt(string input, int length)
        {
            string hash = MD5Encrypt(input, new System.Text.UTF8Encoding());
            if (length == 16)
            {
                hash = hash.Substring(8, 16);
            }
            return hash;
        }

        /// <summary>
        /// Returns null for null or empty input; otherwise each of the 16 digest bytes becomes two
        /// lowercase hex digits.
        /// </summary>
        public static string MD5Encrypt(string input, System.Text.Encoding encode)
        {
            if (string.IsNullOrEmpty(input))
                return null;

			var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            byte[] data = md5.ComputeHash(encode.GetBytes(input));

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < data.Length; ++i)
                sb.Append(data[i].ToString("x2"));

            return sb.ToString();
        }


        public static void RecordTime(Action action, string name = "")
        {
            var start = CurrentTimeMillis();
            action.Invoke();
            var stop = CurrentTimeMillis();
            Debug.Log("Execute " + name + ": " + (stop - start) + "ms");
        }

        /// <summary>
        /// Compares dotted integer segments from left to right, treating missing segments as zero,
        /// so 1.2 equals 1.2.0 and 1.10 against 1.9 returns 1. The loop ends only after both arrays
        /// are exhausted, and a non-numeric segment makes int.Parse throw.
        /// </summary>
        public static int compareVersion(string versionOne, string versionTwo)
        {
            string[] versionOneArr = versionOne.Split('.');
            string[] versionTwoArr = versionTwo.Split('.');
            var idx = 0;
            while (true) {
                var oneVar = 0;
                var twoVar = 0;
                if (idx <= versionOneArr.Length - 1)
                {
                    oneVar = int.Parse(versionOneArr[idx]);
                }
                if (idx <= versionTwoArr.Length - 1) {
                    twoVar = int.Parse(versionTwoArr[idx]);
                }
                if (idx >= versionOneArr.Length && idx >= versionTwoArr.Length) {
                    break;
                }
                if (oneVar > twoVar)
                {
                    return 1;
                }
                else if (twoVar > oneVar) {
                    return -1;
                }
                idx++;
            }
            return 0;
        }
             


        /// <summary>
        /// First asks each loaded assembly for an exact full-name match. It then scans every type
        /// for a matching simple name and returns the first hit in assembly order, or null when
        /// nothing matches.
        /// </summary>
        public static Type GetClassByName(String typeName)
        {
            Type type = null;
            Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            int numAssemblys = assemblies.Length;
            for (int i = 0; i < numAssemblys; i++)
            {
                type = assemblies[i].GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }

            for (int i = 0; i < numAssemblys; i++)
            {
                Type[] types = assemblies[i].GetTypes();
                int size = types.Length;
                for (int j = 0; j < size; j++)
                {
                    if (types[j].Name.Equals(typeName))
                    {
                        return types[j];
                    }
                }
            }

            return type;

        }

        /// <summary>
        /// The identifier is a new GUID plus the current epoch time; it is stored on the first
        /// call, so later calls return the same string.
        /// </summary>
        public static string GetUDID()
        {
            if (PlayerPrefs.HasKey(CommonUtils_UDID))
            {
                return PlayerPrefs.GetString(CommonUtils_UDID);
            }

            else
            {
                var udid = Guid.NewGuid() + "-" + CurrentTimeMillis();
                PlayerPrefs.SetString(CommonUtils_UDID, udid);
                return udid;
            }
        }


    }
