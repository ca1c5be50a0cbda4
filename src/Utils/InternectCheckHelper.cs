using System.Collections.Generic;

namespace PublicLibrary.Utils
{
    public class InternectCheckHelper
    {
        /// <summary>
        /// The addresses the internet connection is checked against.
        /// </summary>
        public static List<string> InternetUrls = new List<string>();

        public static void AddInterneturls(string url)
        {
            if (!InternetUrls.Contains(url))
            {
                InternetUrls.Add(url);
            }
        }
    }
}
