using System;
using System.Globalization;

namespace com.bribevex.Common
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class StringUtils
    {
        // The enum member with that exact name, or defaultValue.
        public static T ToEnum<T>(this string value, T defaultValue) where T : struct, Enum
        {
            T result;
            if (!string.IsNullOrEmpty(value) && Enum.TryParse(value, out result) && Enum.IsDefined(typeof(T), result))
            {
                return result;
            }
            return defaultValue;
        }

        public static string LinkText(params string[] texts)
        {
            return string.Concat(texts);
        }

        public static bool HasText(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }

        // Unix time in seconds.
        public static int GetTimeStamp()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        // 9999 -> "9999", 12345 -> "1.23万", 250000000 -> "2.5亿".
        public static string ToLargeNum(this double num)
        {
            if (Math.Abs(num) >= 1e8)
            {
                return (num / 1e8).ToString("0.##", CultureInfo.InvariantCulture) + "亿";
            }
            if (Math.Abs(num) >= 1e4)
            {
                return (num / 1e4).ToString("0.##", CultureInfo.InvariantCulture) + "万";
            }
            return num.ToString("0.##", CultureInfo.InvariantCulture);
        }

        // Width in pixels of the text at that font size: a full-width (CJK) character is fontSize
        // wide, any other one half of it. No font file is read, so the answer comes at once.
        public static void GetStrWight(string text, string fontPath, int fontSize, Action<int> onWidth)
        {
            int width = 0;
            foreach (char c in text ?? string.Empty)
            {
                width += c > 0xFF ? fontSize : fontSize / 2;
            }
            if (onWidth != null)
            {
                onWidth(width);
            }
        }
    }
}
