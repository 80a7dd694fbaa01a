/*
 * Turns an object into a value of enum T from either its numeric text or a member name matched
 * without regard to case. Parse returns the given default when TryParse fails.
 */
using System;

namespace Mmo
{
    public class EnumUtils
    {
        public static T Parse<T>(object param, T defaultVal = default) where T : struct
        {
            if (TryParse(param, out T enumVal))
            {
                return enumVal;
            }

            return defaultVal;
        }

        public static bool TryParse<T>(object param, out T returnVal) where T : struct
        {
            // A null param fails at once with returnVal left at default.
            string returnStr = param?.ToString();
            returnVal = default;
            if (returnStr == null)
            {
                return false;
            }

            // Numeric text is accepted only when it matches a defined member, so for an enum with
            // values 0 and 1 the text "5" fails. Any text that is not an integer goes to the name
            // lookup instead.
            if (int.TryParse(returnStr, out int result1))
            {
                object enumObj = Enum.ToObject(typeof(T), result1);
                if (Enum.IsDefined(typeof(T), enumObj) && Convert.ToDecimal(enumObj) == result1)
                {
                    returnVal = (T) enumObj;
                    return true;
                }
            }
            else
            {
                if (Enum.TryParse(returnStr, true, out T result2))
                {
                    returnVal = result2;
                    return true;
                }
            }

            return false;
        }
    }
}
