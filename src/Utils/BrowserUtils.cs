using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Win32;
using PublicLibrary.Common;
using PublicLibrary.Model;

namespace PublicLibrary.Utils
{
    public class BrowserUtils
    {
        private const string CLIENTS_KEY = @"SOFTWARE\Clients\StartMenuInternet";

        /// <summary>
        /// The browsers Windows records under HKLM and HKCU that are recognised by name as one of
        /// the keys of Constants.REQUEST_OPEN_URL_BY_*, each key listed once.
        /// </summary>
        public static ObservableCollection<InstalledBrowser> GetBrowsers()
        {
            ObservableCollection<InstalledBrowser> browsers = new ObservableCollection<InstalledBrowser>();
            // HKLM is read first, so a browser listed in both hives keeps its machine-wide entry
            // and the HKCU duplicate is skipped.
            foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                try
                {
                    using (RegistryKey clients = root.OpenSubKey(CLIENTS_KEY))
                    {
                        if (clients == null)
                        {
                            continue;
                        }
                        foreach (string subName in clients.GetSubKeyNames())
                        {
                            using (RegistryKey browser = clients.OpenSubKey(subName))
                            using (RegistryKey command = browser.OpenSubKey(@"shell\open\command"))
                            {
                                // The key's default value is the display name; the subkey name
                                // stands in when it has none.
                                string name = browser.GetValue("") as string ?? subName;
                                // Both names are matched, so a recognised word in either one is
                                // enough.
                                string key = GetBrowserKey(subName + " " + name);
                                if (key == null || browsers.Any(b => b.Key == key))
                                {
                                    continue;
                                }
                                // A browser with no open command is still listed, with an empty
                                // Path.
                                string path = (command?.GetValue("") as string ?? "").Trim();
                                // A quoted executable may be followed by arguments.
                                if (path.StartsWith("\""))
                                {
                                    // For example, "\"/opt/Firefox-test\" -osint" becomes
                                    // "/opt/Firefox-test". An unquoted command is kept whole,
                                    // arguments included.
                                    path = path.Split('"')[1];
                                }
                                browsers.Add(new InstalledBrowser { Key = key, Name = name, Path = path });
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure is logged and ends the reading of this hive only; the other hive
                    // is still read.
                    Log.Error("Read installed browsers error. " + ex.ToString());
                }
            }
            return browsers;
        }

        /// <summary>
        /// The first match wins, so the order of checks decides the key. Null means unrecognised,
        /// and the caller skips that browser.
        /// </summary>
        private static string GetBrowserKey(string name)
        {
            name = name.ToLowerInvariant();
            // 360 first: its browsers' names also say chrome.
            if (name.Contains("360"))
            {
                return "360";
            }
            if (name.Contains("edge"))
            {
                return "edge";
            }
            if (name.Contains("firefox"))
            {
                return "firefox";
            }
            if (name.Contains("chrome") || name.Contains("google"))
            {
                return "google";
            }
            if (name.Contains("internet explorer") || name.Contains("iexplore"))
            {
                return "ie";
            }
            return null;
        }
    }
}
