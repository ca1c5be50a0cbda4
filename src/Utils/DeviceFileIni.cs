using System.Collections.Generic;
using System.IO;

namespace PublicLibrary.Utils
{
    /// <summary>
    /// A plain ini file of key=value lines, read as PropertyOper reads them.
    /// </summary>
    public class DeviceFileIni
    {
        /// <summary>
        /// Gives "" for a missing file or key.
        /// </summary>
        public static string ReadConfig(string path, string key)
        {
            return new PropertyOper(path).getProperty(key, "");
        }

        /// <summary>
        /// Replaces the key's line or adds it, keeping the other lines.
        /// </summary>
        public static void WriteConfig(string path, string key, string val)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int index = lines.FindIndex(line => KeyOf(line) == key);
            if (index < 0)
            {
                lines.Add(key + "=" + val);
            }
            else
            {
                lines[index] = key + "=" + val;
            }
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// True also for a key stored with an empty value.
        /// </summary>
        public static bool ContainsKey(string path, string key)
        {
            return new PropertyOper(path).ContainsKey(key);
        }

        private static string KeyOf(string line)
        {
            int index = line.IndexOf('=');
            return index < 0 ? null : line.Substring(0, index).Trim();
        }
    }
}
