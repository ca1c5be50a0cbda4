using PublicLibrary.Common;

namespace PublicLibrary.Utils
{
    /// <summary>
    /// The app settings in Constants.CONFIG_FILE.
    /// </summary>
    public class FileIni
    {
        /// <summary>
        /// These wrappers fix the file to Constants.CONFIG_FILE; other ini files go through
        /// DeviceFileIni with their own path.
        /// </summary>
        public static string ReadConfig(string key)
        {
            return DeviceFileIni.ReadConfig(Constants.CONFIG_FILE, key);
        }

        public static void WriteConfig(string key, string val)
        {
            DeviceFileIni.WriteConfig(Constants.CONFIG_FILE, key, val);
        }

        public static bool ContainsKey(string key)
        {
            return DeviceFileIni.ContainsKey(Constants.CONFIG_FILE, key);
        }
    }
}
