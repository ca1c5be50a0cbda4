using System.Collections;
using System.IO;

namespace PublicLibrary.Utils
{
    /// <summary>
    /// The key=value lines of a .properties file; blank and # lines are skipped, and a missing
    /// file gives no keys.
    /// </summary>
    public class PropertyOper : Hashtable
    {
        public PropertyOper(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                int index = text.IndexOf('=');
                if (text.Length == 0 || text.StartsWith("#") || index < 0)
                {
                    continue;
                }
                this[text.Substring(0, index).Trim()] = text.Substring(index + 1).Trim();
            }
        }

        public string getProperty(string key, string defaultValue)
        {
            return ContainsKey(key) ? this[key].ToString() : defaultValue;
        }
    }
}
