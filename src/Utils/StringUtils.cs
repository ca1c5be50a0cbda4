using System;

namespace PublicLibrary.Utils
{
    public class StringUtils
    {
        public static bool IsNullOrEmpty(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool EqualsIgnoreCase(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Missing or unparsable text gives defaultValue.
        /// </summary>
        public static int ParseInt(string str, int defaultValue)
        {
            return int.TryParse(str, out int val) ? val : defaultValue;
        }

        /// <summary>
        /// Missing or unparsable text gives defaultValue; "true" and "false" in any case parse.
        /// </summary>
        public static bool ParseBool(string str, bool defaultValue)
        {
            return bool.TryParse(str, out bool val) ? val : defaultValue;
        }
    }
}
