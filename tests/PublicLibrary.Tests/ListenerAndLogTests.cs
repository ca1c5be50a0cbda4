using System.IO;
using System.Net.Sockets;
using System.Threading;
using PublicLibrary.Common;
using Xunit;

namespace PublicLibrary.Tests
{
    public class ListenerAndLogTests
    {
        private readonly TestEnv env = new TestEnv();

        [Fact]
        public void ListenerAcceptsUntilStoppedFromAnotherThread()
        {
            BackgroundTCPListiener listener = new BackgroundTCPListiener();
            Thread thread = new Thread(listener.Start);
            thread.Start();
            using (TcpClient client = new TcpClient())
            {
                // The listener thread may not be bound yet, so the test retries up to 50 times,
                // 100 ms apart (about 5 s).
                for (int i = 0; !client.Connected && i < 50; i++)
                {
                    try { client.Connect("127.0.0.1", Constants.DEFAULT_BACKGROUND_LISTENER_TCP_PORT); }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                Assert.True(client.Connected);
                // The accept is logged on the listener's thread, so the log is polled rather than
                // read once.
                for (int i = 0; !LogHas("New TCP connect coming") && i < 50; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(LogHas("New TCP connect coming"));
                // Stop is called from another thread, and Join(5000) shows that Start returns
                // within 5 s.
                listener.Stop();
                Assert.True(thread.Join(5000));
            }
        }

        /// <summary>
        /// Reads the log while the listener's thread may be writing to it.
        /// </summary>
        private static bool LogHas(string text)
        {
            string file = Constants.LOG_PATH + Constants.LOG_NAME;
            if (!File.Exists(file))
            {
                return false;
            }
            using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd().Contains(text);
            }
        }

        [Fact]
        public void LogRollsOverPastMaxSize()
        {
            int max = Constants.MAX_LOG_SIZE;
            // At 10 bytes, the first entry alone exceeds the limit, so the second write rolls it
            // into a tcds-*.log file. The static limit is restored in finally so other tests keep
            // the real size.
            Constants.MAX_LOG_SIZE = 10;
            try
            {
                Log.Info("first line");
                Log.Warning("second line");
            }
            finally
            {
                Constants.MAX_LOG_SIZE = max;
            }
            string log = File.ReadAllText(Constants.LOG_PATH + Constants.LOG_NAME);
            Assert.Contains("[WARNING] second line", log);
            Assert.DoesNotContain("first line", log);
            // Exactly one rolled file is expected, named to match tcds-*.log.
            string rolled = Assert.Single(Directory.GetFiles(Constants.LOG_PATH, "tcds-*.log"));
            Assert.Contains("[INFO] first line", File.ReadAllText(rolled));
        }
    }
}
