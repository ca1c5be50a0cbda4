using System;
using System.IO;

namespace PublicLibrary.Common
{
    /// <summary>
    /// Appends time, level and message to Constants.LOG_PATH + Constants.LOG_NAME; a file past
    /// Constants.MAX_LOG_SIZE is renamed by Constants.LOG_NEW_NAME and a new one begun. Logging
    /// never throws to its caller.
    /// </summary>
    public class Log
    {
        private static readonly object locker = new object();

        public static void Info(string msg)
        {
            Write("INFO", msg);
        }

        public static void Warning(string msg)
        {
            Write("WARNING", msg);
        }

        public static void Error(string msg)
        {
            Write("ERROR", msg);
        }

        public static void Error(string msg, Exception ex)
        {
            // The exception text follows msg with no separator.
            Write("ERROR", msg + ex);
        }

        private static void Write(string level, string msg)
        {
            try
            {
                // The lock makes the size check, the rename and the append one step, so two
                // threads cannot both roll over the same file or write between them.
                lock (locker)
                {
                    Directory.CreateDirectory(Constants.LOG_PATH);
                    string file = Constants.LOG_PATH + Constants.LOG_NAME;
                    // Size is checked before appending, so the entry that takes a file past the
                    // limit still goes into it, and the next write rolls it over.
                    if (File.Exists(file) && new FileInfo(file).Length > Constants.MAX_LOG_SIZE)
                    {
                        File.Move(file, Constants.LOG_PATH + string.Format(Constants.LOG_NEW_NAME, DateTime.Now.ToString("yyyyMMddHHmmssfff")));
                    }
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level + "] " + msg + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
