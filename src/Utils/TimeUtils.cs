using System;

namespace PublicLibrary.Utils
{
    public class TimeUtils
    {
        /// <summary>
        /// Milliseconds since the Unix epoch.
        /// </summary>
        public static long GetCurrentTimeMillis()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }
    }
}
