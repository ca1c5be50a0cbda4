using System.IO;

namespace PublicLibrary.Utils
{
    public class FileUtils
    {
        /// <summary>
        /// Copies src to dest, making dest's folder when missing and overwriting dest.
        /// </summary>
        public static void FileCoppy(string src, string dest)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            File.Copy(src, dest, true);
        }

        public static string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }

        public static void WriteFile(string path, string text)
        {
            File.WriteAllText(path, text);
        }
    }
}
