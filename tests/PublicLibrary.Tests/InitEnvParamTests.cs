using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using PublicLibrary.Common;
using PublicLibrary.Utils;
using Xunit;

namespace PublicLibrary.Tests
{
    public class InitEnvParamTests
    {
        /// <summary>
        /// The trailing backslash lets a browser name be appended directly.
        /// </summary>
        private const string CLIENTS_KEY = @"SOFTWARE\Clients\StartMenuInternet\";

        private readonly TestEnv env = new TestEnv();

        [Fact]
        public void SetsUpIdInstallFilesServerBrowsersAndCache()
        {
            // INTERNATIONAL=true selects the global server checked below. The "#" line is expected
            // to be ignored.
            File.WriteAllText(Constants.APP_RUN_SETTINGS_FILE, "# install\nversion=2.0\nINTERNATIONAL=true\n");
            // The placeholder is expected to become the quoted path of the running executable
            // followed by "%1".
            File.WriteAllText(Constants.APP_RUN_REG_FILE, "@=\"##undefined##\"");
            // Only the Cookies files, at top level and in Default, are expected to survive; the
            // sub folder and the data files go.
            string cache = Constants.WEB_BROWER_CACHE_PATH + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(cache + "sub");
            File.WriteAllText(cache + "sub" + Path.DirectorySeparatorChar + "f", "x");
            string profile = cache + "Default" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(profile);
            File.WriteAllText(profile + "Cookies", "x");
            File.WriteAllText(profile + "data_2", "x");
            File.WriteAllText(cache + "Cookies", "x");
            File.WriteAllText(cache + "data_1", "x");
            // Both Firefox entries map to the key "firefox", so only one is kept. "Some Browser"
            // matches no key and is left out.
            string[] names = { "Firefox-test", "Firefox-test2", "Unknown-test" };
            foreach (string name in names)
            {
                using (RegistryKey browser = Registry.CurrentUser.CreateSubKey(CLIENTS_KEY + name))
                {
                    browser.SetValue("", name.StartsWith("Firefox") ? "Mozilla Firefox" : "Some Browser");
                    browser.CreateSubKey(@"shell\open\command").SetValue("", "\"/opt/" + name + "\" -osint");
                }
            }
            // The finally block removes the HKCU keys even if InitEnvParam throws, so later runs
            // start clean.
            try
            {
                Constants.InitEnvParam();
            }
            finally
            {
                foreach (string name in names)
                {
                    Registry.CurrentUser.DeleteSubKeyTree(CLIENTS_KEY + name);
                }
            }

            Assert.Contains("COMPUTER_ID=" + DeviceIdentifier.Value(), File.ReadAllLines(Constants.CONFIG_FILE));
            Assert.True(Constants.INTERNATIONAL);
            Assert.StartsWith("https://tcdisplay-global.vendor.example/", Constants.IndexUrl);
            Assert.Contains(Constants.GetServerIp(Constants.IndexUrl), InternectCheckHelper.InternetUrls);
            // Backslashes are doubled because .reg string values escape them.
            string exe = Process.GetCurrentProcess().MainModule.FileName.Replace("\\", "\\\\");
            Assert.Equal("@=\"\\\"" + exe + "\\\" \\\"%1\\\"\"", File.ReadAllText(Constants.APP_TEMP_REG_FILE));
            Assert.Equal(new[] { cache + "Cookies", cache + "Default" }, Directory.GetFileSystemEntries(cache).OrderBy(e => e, System.StringComparer.Ordinal));
            Assert.Equal(new[] { profile + "Cookies" }, Directory.GetFileSystemEntries(profile));
            var firefox = Assert.Single(Constants.BROWSERS_COMBOBOX, b => b.Key == "firefox");
            Assert.Equal("Mozilla Firefox", firefox.Name);
            // StartsWith, because either Firefox entry may come first, depending on subkey order.
            Assert.StartsWith("/opt/Firefox-test", firefox.Path);
            Assert.DoesNotContain(Constants.BROWSERS_COMBOBOX, b => b.Name == "Some Browser");
        }

        [Fact]
        public void WithoutInstallFilesLogsAndUsesTheLiveServer()
        {
            // With no install files present, the defaults apply and the missing registration file
            // is logged.
            Constants.InitEnvParam();

            Assert.False(Constants.INTERNATIONAL);
            Assert.StartsWith("https://tcds.vendor.example/", Constants.IndexUrl);
            Assert.Contains("The registration file of the software installation directory is missing!",
                File.ReadAllText(Constants.LOG_PATH + Constants.LOG_NAME));
        }
    }
}
