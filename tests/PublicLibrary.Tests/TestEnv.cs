using System;
using System.IO;
using PublicLibrary.Common;
using Xunit;

// Constants' paths are static and shared, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PublicLibrary.Tests
{
    /// <summary>
    /// Points Constants' data and install paths at a new temporary folder.
    /// </summary>
    public class TestEnv
    {
        public readonly string Dir;
        public readonly string InstallDir;

        public TestEnv()
        {
            char sep = Path.DirectorySeparatorChar;
            Dir = Path.Combine(Path.GetTempPath(), "publiclibrary-tests-" + Guid.NewGuid().ToString("N")) + sep;
            InstallDir = Dir + "install" + sep + "resource" + sep;
            Constants.TEMP_PATH = Dir;
            Constants.LOG_PATH = Dir + "log" + sep;
            Constants.RESOURCE_PATH = Dir + "resource" + sep;
            Constants.CONFIG_FILE = Constants.RESOURCE_PATH + "Config.ini";
            Constants.APP_TEMP_REG_FILE = Constants.RESOURCE_PATH + "important.reg";
            Constants.WEB_BROWER_CACHE_PATH = Dir + "webcache";
            Constants.APP_RUN_SETTINGS_FILE = InstallDir + "settings.properties";
            Constants.APP_RUN_REG_FILE = InstallDir + "important.reg";
            Directory.CreateDirectory(Constants.RESOURCE_PATH);
            Directory.CreateDirectory(InstallDir);
        }
    }
}
