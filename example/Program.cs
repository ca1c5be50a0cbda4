using System;
using System.Threading;
using PublicLibrary.Common;
using PublicLibrary.Model;

namespace Example
{
    /// <summary>
    /// A calling program's part: set up the environment, print the computer id, a web URL with
    /// params for the account given as the first argument and the installed browsers, then run
    /// the background TCP listener until Enter.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Constants.InitEnvParam();
            Console.WriteLine("Computer id: " + Constants.GetComputerId());
            Console.WriteLine("Web URL: " + Constants.GetWebURLWithParams(Constants.IndexUrl, args.Length > 0 ? args[0] : ""));
            Console.WriteLine("Installed browsers:");
            foreach (InstalledBrowser browser in Constants.BROWSERS_COMBOBOX)
            {
                Console.WriteLine("  " + browser.Key + ": " + browser.Name + " (" + browser.Path + ")");
            }

            BackgroundTCPListiener listener = new BackgroundTCPListiener();
            Thread thread = new Thread(listener.Start) { IsBackground = true };
            thread.Start();
            Console.WriteLine("Listening on port " + Constants.DEFAULT_BACKGROUND_LISTENER_TCP_PORT + ". Press Enter to stop.");
            Console.ReadLine();
            listener.Stop();
            thread.Join();
        }
    }
}
